/*
 * Collects translucent 3D render instances and draws them back to front during the translucent
 * pass only. The Z and opaque passes do nothing. Sorting uses a comparer fed with the current
 * camera position.
 */
using System.Collections.Generic;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.RenderManager
{
    public class TranslucentRenderManager3D : BaseRenderManager
    {
        private Comparer<RenderInstance> _2DComparer;

        public TranslucentRenderManager3D()
        {
            _elementList = new List<RenderInstance>();
            // The comparer must be this type, because Sort casts to it to set the camera position.
            this._comparer = new TranslucentInstance3DComparison();
        }

        #region IRenderManager Methods

        public override void Sort(SceneRenderState srs)
        {
            // Instances are sorted only under a T3D scene graph; otherwise they keep their
            // insertion order. The camera position is set first because the comparison depends on
            // it.
            if (srs.SceneGraph is T3DSceneGraph)
            {
                (_comparer as TranslucentInstance3DComparison).CameraPosition = srs.CameraPosition;
                _elementList.Sort(_comparer);
            }
        }

        #endregion

        #region BaseRenderManager Methods

        public override void RenderZPass(SceneRenderState srs)
        {
            // we will do nothing in this pass for translucency
        }

        public override void RenderOpaquePass(SceneRenderState srs)
        {
            // we don't render anything in the opaque render queue
        }

        public override void RenderTranslucentPass(SceneRenderState srs)
        {
            // Both base passes run here, so the opaque-style and translucent drawing of these
            // instances happen inside the translucent pass in this order.
            base.RenderOpaquePass(srs);
            base.RenderTranslucentPass(srs);
        }
        #endregion
    }
}
