// Stand-in for Torque X's shapes (RenveBex.Torque.TS): Shape and ShapeReader. The shape and animation files
// here are blank placeholders, so a shape read has no sequences, triggers, nodes, materials or meshes; the
// sequence data is settable, so shapes can share one animation set as the game does.
using System;
using System.IO;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;

namespace RenveBex.Torque.TS
{
    public class Material
    {
        public string Name;
        /// <summary>The render material drawn for this slot of the shape.</summary>
        public RenderMaterial _renderMaterial;
    }

    public class Shape
    {
        public class Sequence
        {
        }

        public class Trigger
        {
        }

        public class Mesh
        {
            public Vector3 Center;
        }

        private string _filePath;
        private Sequence[] _sequences = new Sequence[0];
        private Trigger[] _triggers = new Trigger[0];
        private Quaternion[] _groundRotations = new Quaternion[0];
        private Vector3[] _groundTranslations = new Vector3[0];
        private Quaternion[] _nodeRotations = new Quaternion[0];
        private Vector3[] _nodeTranslations = new Vector3[0];
        private string[] _names = new string[0];
        private Material[] _materialList = new Material[0];
        private Mesh[] _meshes = new Mesh[0];

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public Sequence[] Sequences
        {
            get { return _sequences; }
            set { _sequences = value; }
        }

        public Trigger[] Triggers
        {
            get { return _triggers; }
            set { _triggers = value; }
        }

        public Quaternion[] GroundRotations
        {
            get { return _groundRotations; }
            set { _groundRotations = value; }
        }

        public Vector3[] GroundTranslations
        {
            get { return _groundTranslations; }
            set { _groundTranslations = value; }
        }

        public Quaternion[] NodeRotations
        {
            get { return _nodeRotations; }
            set { _nodeRotations = value; }
        }

        public Vector3[] NodeTranslations
        {
            get { return _nodeTranslations; }
            set { _nodeTranslations = value; }
        }

        public string[] Names
        {
            get { return _names; }
            set { _names = value; }
        }

        public Material[] MaterialList
        {
            get { return _materialList; }
        }

        public Mesh[] Meshes
        {
            get { return _meshes; }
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

        /// <summary>Reads a shape from the stream (a blank file gives an empty shape).</summary>
        public Shape ReadShape(Stream stream)
        {
            _Read(stream);
            _shape = new Shape();
            return _shape;
        }

        /// <summary>Adds the sequences in the stream to the shape being read (a blank file adds none).</summary>
        public Shape ImportSequence(Stream stream)
        {
            _Read(stream);
            return _shape;
        }

        public Shape getShape()
        {
            return _shape;
        }

        private static void _Read(Stream stream)
        {
            if (stream.Length > 0)
                throw new NotSupportedException("The shape stand-in reads only blank placeholder files.");
        }
    }
}
