// Stand-in for the render manager of the Torque X engine (RenveBex.Torque.RenderManager): render instances and the
// scene renderer that collects them, with only the members this code base calls. It draws nothing.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.RenderManager
{
    /// <summary>
    /// One draw call's worth of state.
    /// </summary>
    public class RenderInstance
    {
        public enum RenderInstanceType
        {
            Mesh,
            Translucent,
        }

        public RenderInstanceType Type;
        public Matrix ObjectTransform;
        public Box3F WorldBox;
        public VertexBuffer VertexBuffer;
        public int VertexSize;
        public VertexDeclaration VertexDeclaration;
        public int BaseVertex;
        public int VertexCount;
        public int StartIndex;
        public IndexBuffer IndexBuffer;
        public PrimitiveType PrimitiveType;
        public int PrimitiveCount;
        public TextureAddressMode UTextureAddressMode;
        public TextureAddressMode VTextureAddressMode;
        public RenderMaterial Material;
    }

    /// <summary>
    /// Allocates render instances and collects those added for the frame.
    /// </summary>
    public class SceneRenderer
    {
        private static SceneRenderer _renderManager = new SceneRenderer();
        private List<RenderInstance> _instances = new List<RenderInstance>();

        public static SceneRenderer RenderManager
        {
            get { return _renderManager; }
        }

        public RenderInstance AllocateInstance()
        {
            return new RenderInstance();
        }

        public void AddInstance(RenderInstance instance)
        {
            _instances.Add(instance);
        }
    }
}
