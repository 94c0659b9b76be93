// Stand-in for the graphics types of the XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): device with its
// render states, render targets and viewport, buffers, vertex declaration, Color (which 3.1 kept in this
// namespace), textures, SpriteBatch, effects, models and the enums, with only the members this code base calls.
// It draws nothing and keeps only the state that is read back. Models have public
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
    }

    public enum PrimitiveType
    {
        TriangleList = 4,
    }

    public enum TextureAddressMode
    {
        Wrap = 1,
    }

    public enum SurfaceFormat
    {
        Color
    }

    [Flags]
    public enum ClearOptions
    {
        Target = 1
    }

    public enum CullMode
    {
        CullClockwiseFace,
        CullCounterClockwiseFace
    }

    public class GraphicsDevice
    {
        private RenderState _renderState = new RenderState();
        /// <summary>
        /// The viewport is fixed at 1280 by 720 here, whatever the back buffer; XNA's device sizes
        /// it from the back buffer it presents.
        /// </summary>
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
        }

        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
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
        public VertexDeclaration(GraphicsDevice device)
        {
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
        public override string ToString() { return "{R:" + R + " G:" + G + " B:" + B + " A:" + A + "}"; }

        private static byte _Byte(int value)
        {
            return (byte)Math.Min(Math.Max(value, 0), 255);
        }
    }

    /// <summary>
    /// Base of the buffers here; nothing reads back the elements set into a buffer.
    /// </summary>
    public class GraphicsResource
    {
        public void SetData<T>(T[] data, int startIndex, int elementCount)
        {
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
        public DynamicVertexBuffer(int sizeInBytes)
        {
        }

        /// <summary>
        /// ContentLost is never raised in this stub, unlike XNA, which raises it when a lost or
        /// reset device has dropped the buffer's contents.
        /// </summary>
        public event EventHandler ContentLost;
    }

    public class DynamicIndexBuffer : IndexBuffer
    {
        public DynamicIndexBuffer(int sizeInBytes, IndexElementSize elementSize)
        {
        }

        /// <summary>
        /// Never raised here either, unlike XNA after a lost or reset device.
        /// </summary>
        public event EventHandler ContentLost;
    }

    public abstract class Texture : GraphicsResource
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
        }
    }

    public class RenderTarget2D : GraphicsResource
    {
        private Texture2D _texture;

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
        private bool _begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
        }

        /// <summary>
        /// A second Begin before End is accepted in this stub, unlike XNA, which throws.
        /// </summary>
        public void Begin()
        {
            _begun = true;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            if (!_begun)
                throw new InvalidOperationException("Begin must be called before Draw.");
        }

        /// <summary>
        /// End without a matching Begin is accepted here, while XNA throws.
        /// </summary>
        public void End()
        {
            _begun = false;
        }
    }

    public class EffectParameter
    {
    }
}
