// Stand-in for the render manager of the Torque X engine (RenveBex.Torque.RenderManager): render instances, the
// scene renderer that collects them and the render bins' base, with only the members this code base calls. It draws
// nothing: a bin hands each instance it would draw to _RenderObject, which does nothing.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;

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
        public MaterialInstanceData MaterialInstanceData;

        /// <summary>
        /// Point the bins sort by: the centre of the world box when the instance is added.
        /// </summary>
        public Vector3 SortPoint;

        /// <summary>
        /// Clears the instance for reuse.
        /// </summary>
        public virtual void Reset()
        {
            Material = null;
            MaterialInstanceData = null;
            VertexBuffer = null;
            IndexBuffer = null;
            VertexDeclaration = null;
        }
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

        /// <summary>
        /// Starts afresh (tests start from here).
        /// </summary>
        public static void Reset()
        {
            _renderManager = new SceneRenderer();
        }

        /// <summary>
        /// The instances added since the renderer was made.
        /// </summary>
        public List<RenderInstance> Instances
        {
            get { return _instances; }
        }

        public RenderInstance AllocateInstance()
        {
            return new RenderInstance();
        }

        public void AddInstance(RenderInstance instance)
        {
            instance.SortPoint = (instance.WorldBox.Min + instance.WorldBox.Max) * 0.5f;
            _instances.Add(instance);
        }
    }

    /// <summary>
    /// A render bin: the instances of one kind, sorted and drawn in the z, opaque and translucent passes.
    /// </summary>
    public class BaseRenderManager
    {
        protected List<RenderInstance> _elementList = new List<RenderInstance>();
        protected Comparer<RenderInstance> _comparer;

        public virtual void AddElement(RenderInstance instance)
        {
            _elementList.Add(instance);
        }

        public virtual void Clear()
        {
            _elementList.Clear();
        }

        public virtual void Sort(SceneRenderState srs)
        {
            if (_comparer != null)
                _elementList.Sort(_comparer);
        }

        public virtual void RenderZPass(SceneRenderState srs)
        {
        }

        public virtual void RenderOpaquePass(SceneRenderState srs)
        {
            _RenderDiffuse(srs, srs.Gfx.Device);
        }

        public virtual void RenderTranslucentPass(SceneRenderState srs)
        {
        }

        /// <summary>
        /// Draws each element with its own material.
        /// </summary>
        protected void _RenderDiffuse(SceneRenderState srs, GraphicsDevice d3d)
        {
            for (int i = 0; i < _elementList.Count; i++)
                _RenderObject(_elementList[i], _elementList[i].Material, _elementList[i].MaterialInstanceData, srs, d3d);
        }

        /// <summary>
        /// Draws the fog over the elements; there is no fog to draw here.
        /// </summary>
        protected void _RenderFog(SceneRenderState srs, GraphicsDevice d3d)
        {
        }

        /// <summary>
        /// Draws each instance of the list with one material.
        /// </summary>
        protected void _RenderGroup(List<RenderInstance> list, RenderMaterial material, MaterialInstanceData materialData, SceneRenderState srs, GraphicsDevice d3d)
        {
            for (int i = 0; i < list.Count; i++)
                _RenderObject(list[i], material, materialData, srs, d3d);
        }

        /// <summary>
        /// Draws one instance with the material; draws nothing.
        /// </summary>
        protected virtual void _RenderObject(RenderInstance instance, RenderMaterial material, MaterialInstanceData materialData, SceneRenderState srs, GraphicsDevice d3d)
        {
        }
    }
}
