// Stand-in for the Torque X shape system (RenveBex.Torque.TS): DTS shapes with their nodes, names and
// sequences, shape instances and their animation threads, the shape reader, and 3D transforms, with only the
// members this code base calls.
// Shape art is blank here: a shape file read holds no nodes, sequences, materials or meshes; nothing is drawn.
// The sequence data is settable, so shapes can share one animation set as the game does.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;

namespace RenveBex.Torque.TS
{
    public class Material
    {
        public string Name;

        /// <summary>
        /// The render material drawn for this slot of the shape.
        /// </summary>
        public RenderMaterial _renderMaterial;
    }

    /// <summary>
    /// The material slots or meshes of a shape. The art is blank, so each slot the code reads holds a blank
    /// item until the code sets it.
    /// </summary>
    public class BlankArtList<T> where T : new()
    {
        private List<T> _items = new List<T>();

        public T this[int index]
        {
            get
            {
                while (_items.Count <= index)
                    _items.Add(new T());
                return _items[index];
            }
            set
            {
                while (_items.Count <= index)
                    _items.Add(new T());
                _items[index] = value;
            }
        }
    }

    public class Shape
    {
        public class Node
        {
            public int NameIndex;
        }

        public class Sequence
        {
            public int NameIndex;

            /// <summary>
            /// Length of the sequence in seconds.
            /// </summary>
            public float Duration = 1.0f;
        }

        public class Trigger
        {
        }

        public class Mesh
        {
            public Vector3 Center;
        }

        public Node[] Nodes = new Node[0];
        public string[] Names = new string[0];
        public Sequence[] Sequences = new Sequence[0];
        public Trigger[] Triggers = new Trigger[0];
        public Quaternion[] GroundRotations = new Quaternion[0];
        public Vector3[] GroundTranslations = new Vector3[0];
        public Quaternion[] NodeRotations = new Quaternion[0];
        public Vector3[] NodeTranslations = new Vector3[0];
        public BlankArtList<Material> MaterialList = new BlankArtList<Material>();
        public BlankArtList<Mesh> Meshes = new BlankArtList<Mesh>();
        public Box3F Bounds;
        private string _filePath;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public int FindNode(string name)
        {
            int nameIndex = Array.IndexOf(Names, name);
            for (int i = 0; i < Nodes.Length; i++)
            {
                if (Nodes[i].NameIndex == nameIndex)
                    return i;
            }
            return -1;
        }

        public int FindSequence(string name)
        {
            int nameIndex = Array.IndexOf(Names, name);
            for (int i = 0; i < Sequences.Length; i++)
            {
                if (Sequences[i].NameIndex == nameIndex)
                    return i;
            }
            return -1;
        }
    }

    public class ShapeReader
    {
        private Shape _shape;

        public ShapeReader()
        {
        }

        public ShapeReader(Shape shape)
        {
            _shape = shape;
        }

        /// <summary>
        /// Reads a shape file; the art is blank, so the shape has no nodes or sequences.
        /// </summary>
        public Shape ReadShape(Stream stream)
        {
            _shape = new Shape();
            return _shape;
        }

        /// <summary>
        /// Appends to the shape the sequence a .dsq file holds, named after the file.
        /// </summary>
        public Shape ImportSequence(Stream stream)
        {
            FileStream file = stream as FileStream;
            string name = file != null ? Path.GetFileNameWithoutExtension(file.Name) : string.Empty;
            Shape.Sequence sequence = new Shape.Sequence();
            sequence.NameIndex = _shape.Names.Length;
            List<string> names = new List<string>(_shape.Names);
            names.Add(name);
            _shape.Names = names.ToArray();
            List<Shape.Sequence> sequences = new List<Shape.Sequence>(_shape.Sequences);
            sequences.Add(sequence);
            _shape.Sequences = sequences.ToArray();
            return _shape;
        }

        /// <summary>
        /// The shape being read.
        /// </summary>
        public Shape getShape()
        {
            return _shape;
        }
    }

    /// <summary>
    /// An animation thread: the sequence it plays and its normalised position in it.
    /// </summary>
    public class Thread
    {
        private ShapeInstance _shapeInstance;
        private int _sequence = -1;
        private float _position;
        private float _timeScale = 1.0f;

        internal Thread(ShapeInstance shapeInstance)
        {
            _shapeInstance = shapeInstance;
        }

        public ShapeInstance ShapeInstance
        {
            get { return _shapeInstance; }
        }

        public int Sequence
        {
            get { return _sequence; }
            internal set { _sequence = value; }
        }

        public float Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public float TimeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        /// <summary>
        /// Moves the position by dt scaled by TimeScale over the sequence's duration, wrapping round.
        /// </summary>
        public void AdvanceTime(float dt)
        {
            if (_sequence < 0)
                return;
            _position += dt * _timeScale / _shapeInstance.Shape.Sequences[_sequence].Duration;
            _position -= (float)Math.Floor(_position);
        }
    }

    public class ShapeInstance
    {
        private Shape _shape;

        public ShapeInstance(Shape shape, bool loadMaterials)
        {
            _shape = shape;
        }

        public Shape Shape
        {
            get { return _shape; }
        }

        public Thread AddThread()
        {
            Thread thread = new Thread(this);
            return thread;
        }

        public void SetSequence(Thread thread, int sequence, float position)
        {
            thread.Sequence = sequence;
            thread.Position = position;
        }

        /// <summary>
        /// Switches the thread to the sequence at the position; the blend over duration is not computed.
        /// </summary>
        public void TransitionToSequence(Thread thread, int sequence, float position, float duration, bool continuePlay)
        {
            SetSequence(thread, sequence, position);
        }

        /// <summary>
        /// Poses the nodes from the threads; a blank shape has no nodes to pose.
        /// </summary>
        public void Animate()
        {
        }

        /// <summary>
        /// The detail level to draw from this view; a blank shape has none (-1).
        /// </summary>
        public int SelectCurrentDetail(SceneRenderState srs)
        {
            return -1;
        }

        /// <summary>
        /// Draws the detail level; draws nothing.
        /// </summary>
        public void Render(int detail, float intraDetail, Vector3 scale, SceneRenderState srs, int hiddenMeshMask)
        {
        }
    }

    public abstract class Transform3D
    {
        public interface IDirtyListener
        {
            void OnTransformDirty();
        }

        private Matrix _localMatrix = Matrix.Identity;
        private Transform3D _parentTransform;
        private IDirtyListener _dirtyListener;
        private Vector3 _scale = Vector3.One;

        public Matrix LocalMatrix
        {
            get { return _localMatrix; }
            set
            {
                _localMatrix = value;
                _MarkDirty();
            }
        }

        public Transform3D ParentTransform
        {
            get { return _parentTransform; }
            set
            {
                _parentTransform = value;
                _MarkDirty();
            }
        }

        public IDirtyListener DirtyListener
        {
            get { return _dirtyListener; }
            set { _dirtyListener = value; }
        }

        public Vector3 Scale
        {
            get { return _scale; }
        }

        /// <summary>
        /// The local matrix placed in the parent's world.
        /// </summary>
        public Matrix WorldMatrix
        {
            get { return _parentTransform != null ? _localMatrix * _parentTransform.WorldMatrix : _localMatrix; }
        }

        public Matrix ObjectMatrix
        {
            get { return WorldMatrix; }
        }

        private void _MarkDirty()
        {
            if (_dirtyListener != null)
                _dirtyListener.OnTransformDirty();
        }
    }

    public class Transform3DInPlace : Transform3D
    {
    }

    /// <summary>
    /// Transform of a node of a shape instance.
    /// </summary>
    public class TSTransform3D : Transform3D
    {
        private int _nodeIndex;

        public TSTransform3D(ShapeInstance shapeInstance, int nodeIndex)
        {
            _nodeIndex = nodeIndex;
        }

        public int NodeIndex
        {
            get { return _nodeIndex; }
        }
    }
}
