// Stand-in for the graphics types of the XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): device with its
// render states, render targets and viewport, buffers, vertex declaration, Color (which 3.1 kept in this
// namespace), textures, SpriteBatch, effects, models and the enums, with only the members this code base calls.
// It draws nothing; buffers keep the data given to them, the rest the state they are given. Models have public
// constructors here, as nothing builds them from content.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum IndexElementSize
    {
        SixteenBits,
        ThirtyTwoBits,
    }

    public enum PrimitiveType
    {
        PointList = 1,
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5,
        TriangleFan = 6,
    }

    public enum TextureAddressMode
    {
        Wrap = 1,
        Mirror = 2,
        Clamp = 3,
        Border = 4,
        MirrorOnce = 5,
    }

    public enum SurfaceFormat
    {
        Color
    }

    [Flags]
    public enum ClearOptions
    {
        Target = 1,
        DepthBuffer = 2,
        Stencil = 4
    }

    public enum CullMode
    {
        None,
        CullClockwiseFace,
        CullCounterClockwiseFace
    }

    public class GraphicsDevice
    {
        private RenderTarget2D[] _renderTargets = new RenderTarget2D[4];
        private RenderState _renderState = new RenderState();
        private Viewport _viewport = new Viewport(1280, 720);

        public RenderState RenderState
        {
            get { return _renderState; }
        }

        public Viewport Viewport
        {
            get { return _viewport; }
        }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            _renderTargets[renderTargetIndex] = renderTarget;
        }

        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
            RenderTarget2D target = _renderTargets[0];
            if (target != null && (options & ClearOptions.Target) != 0)
                target.ClearColor = color;
        }
    }

    /// <summary>
    /// The device's depth and blend states (XNA 3.1).
    /// </summary>
    public class RenderState
    {
        public bool DepthBufferEnable = true;
        public bool DepthBufferWriteEnable = true;
        public bool AlphaBlendEnable;
        public float DepthBias;
        public CullMode CullMode = CullMode.CullCounterClockwiseFace;
    }

    public struct Viewport
    {
        public int Width;
        public int Height;

        public Viewport(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public float AspectRatio
        {
            get { return (float)Width / Height; }
        }
    }

    public class Effect
    {
    }

    public class ModelBone
    {
        private string _name;
        private int _index;
        private ModelBone _parent;
        private Matrix _transform;

        public ModelBone(string name, int index, ModelBone parent, Matrix transform)
        {
            _name = name;
            _index = index;
            _parent = parent;
            _transform = transform;
        }

        public string Name
        {
            get { return _name; }
        }

        public int Index
        {
            get { return _index; }
        }

        public ModelBone Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Transform relative to the parent bone.
        /// </summary>
        public Matrix Transform
        {
            get { return _transform; }
            set { _transform = value; }
        }
    }

    public class ModelMeshPart
    {
        private int _numVertices;
        private int _primitiveCount;
        private int _vertexStride;
        private VertexDeclaration _vertexDeclaration;
        private Effect _effect;

        public ModelMeshPart(int numVertices, int primitiveCount, int vertexStride, VertexDeclaration vertexDeclaration, Effect effect)
        {
            _numVertices = numVertices;
            _primitiveCount = primitiveCount;
            _vertexStride = vertexStride;
            _vertexDeclaration = vertexDeclaration;
            _effect = effect;
        }

        public int NumVertices
        {
            get { return _numVertices; }
        }

        public int PrimitiveCount
        {
            get { return _primitiveCount; }
        }

        public int VertexStride
        {
            get { return _vertexStride; }
        }

        public VertexDeclaration VertexDeclaration
        {
            get { return _vertexDeclaration; }
        }

        public Effect Effect
        {
            get { return _effect; }
        }
    }

    /// <summary>
    /// A mesh of a model: its parts share the mesh's vertex and index buffers (XNA 3.1).
    /// </summary>
    public class ModelMesh
    {
        private string _name;
        private ModelBone _parentBone;
        private BoundingSphere _boundingSphere;
        private VertexBuffer _vertexBuffer;
        private IndexBuffer _indexBuffer;
        private ReadOnlyCollection<ModelMeshPart> _meshParts;

        public ModelMesh(string name, ModelBone parentBone, BoundingSphere boundingSphere, VertexBuffer vertexBuffer, IndexBuffer indexBuffer, IList<ModelMeshPart> meshParts)
        {
            _name = name;
            _parentBone = parentBone;
            _boundingSphere = boundingSphere;
            _vertexBuffer = vertexBuffer;
            _indexBuffer = indexBuffer;
            _meshParts = new ReadOnlyCollection<ModelMeshPart>(meshParts);
        }

        public string Name
        {
            get { return _name; }
        }

        public ModelBone ParentBone
        {
            get { return _parentBone; }
        }

        public BoundingSphere BoundingSphere
        {
            get { return _boundingSphere; }
        }

        public VertexBuffer VertexBuffer
        {
            get { return _vertexBuffer; }
        }

        public IndexBuffer IndexBuffer
        {
            get { return _indexBuffer; }
        }

        public ReadOnlyCollection<ModelMeshPart> MeshParts
        {
            get { return _meshParts; }
        }
    }

    public class Model
    {
        private ReadOnlyCollection<ModelBone> _bones;
        private ReadOnlyCollection<ModelMesh> _meshes;
        private object _tag;

        public Model(IList<ModelBone> bones, IList<ModelMesh> meshes)
        {
            _bones = new ReadOnlyCollection<ModelBone>(bones);
            _meshes = new ReadOnlyCollection<ModelMesh>(meshes);
        }

        public ReadOnlyCollection<ModelBone> Bones
        {
            get { return _bones; }
        }

        public ReadOnlyCollection<ModelMesh> Meshes
        {
            get { return _meshes; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Each bone's transform to model space: its own, then its parents' in turn.
        /// </summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            for (int i = 0; i < _bones.Count; i++)
            {
                Matrix transform = _bones[i].Transform;
                for (ModelBone parent = _bones[i].Parent; parent != null; parent = parent.Parent)
                    transform = transform * parent.Transform;
                destinationBoneTransforms[i] = transform;
            }
        }
    }

    public class VertexDeclaration
    {
        private GraphicsDevice _device;

        public VertexDeclaration(GraphicsDevice device)
        {
            _device = device;
        }
    }

    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public byte R, G, B, A;

        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            R = _Byte(r);
            G = _Byte(g);
            B = _Byte(b);
            A = _Byte(a);
        }

        public Color(Vector4 color)
        {
            R = (byte)(MathHelper.Clamp(color.X, 0, 1) * 255);
            G = (byte)(MathHelper.Clamp(color.Y, 0, 1) * 255);
            B = (byte)(MathHelper.Clamp(color.Z, 0, 1) * 255);
            A = (byte)(MathHelper.Clamp(color.W, 0, 1) * 255);
        }

        public Color(float r, float g, float b, float a)
            : this((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255), (int)Math.Round(a * 255))
        {
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f);
        }

        public static bool operator ==(Color a, Color b) { return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (R << 24) | (G << 16) | (B << 8) | A; }
        public override string ToString() { return "{R:" + R + " G:" + G + " B:" + B + " A:" + A + "}"; }

        private static byte _Byte(int value)
        {
            return (byte)Math.Min(Math.Max(value, 0), 255);
        }
    }

    /// <summary>
    /// Base of the buffers here; a buffer keeps a copy of the elements set into it.
    /// </summary>
    public class GraphicsResource
    {
        private Array _data;

        public void SetData<T>(T[] data, int startIndex, int elementCount)
        {
            T[] copy = new T[elementCount];
            System.Array.Copy(data, startIndex, copy, 0, elementCount);
            _data = copy;
        }
    }

    public class VertexBuffer : GraphicsResource
    {
    }

    public class IndexBuffer : GraphicsResource
    {
    }

    public class DynamicVertexBuffer : VertexBuffer
    {
        private int _sizeInBytes;

        public DynamicVertexBuffer(int sizeInBytes)
        {
            _sizeInBytes = sizeInBytes;
        }

        public event EventHandler ContentLost;
    }

    public class DynamicIndexBuffer : IndexBuffer
    {
        private int _sizeInBytes;
        private IndexElementSize _elementSize;

        public DynamicIndexBuffer(int sizeInBytes, IndexElementSize elementSize)
        {
            _sizeInBytes = sizeInBytes;
            _elementSize = elementSize;
        }

        public event EventHandler ContentLost;
    }

    public abstract class Texture : GraphicsResource
    {
    }

    public class Texture2D : Texture
    {
        private int _width;
        private int _height;

        public Texture2D()
        {
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            _width = width;
            _height = height;
        }

        public int Width { get { return _width; } }
        public int Height { get { return _height; } }
    }

    public class RenderTarget2D : GraphicsResource
    {
        private Texture2D _texture;
        internal Color ClearColor;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            _texture = new Texture2D(graphicsDevice, width, height);
        }

        public Texture2D GetTexture()
        {
            return _texture;
        }
    }

    public class SpriteBatch : GraphicsResource
    {
        private GraphicsDevice _graphicsDevice;
        private bool _begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            _graphicsDevice = graphicsDevice;
        }

        public void Begin()
        {
            _begun = true;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            if (!_begun)
                throw new InvalidOperationException("Begin must be called before Draw.");
        }

        public void End()
        {
            _begun = false;
        }
    }

    public class EffectParameter
    {
        public string Name;
        public object Value;
    }
}
