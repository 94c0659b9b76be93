/*
 * Draws the sky: sun instances go to their own list, and all other instances go to the base list
 * as the skybox. In the opaque pass each skybox element is moved to the camera, the base pass
 * draws them, and then the suns are drawn with alpha blending. The Z and translucent passes draw
 * nothing. The pass ends by turning depth testing back on, and depth writing too when the scene
 * graph skips its Z pass.
 */
using RenveBex.Torque.SceneGraph;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.RenderManager
{
    internal class SkyRenderManager : BaseRenderManager
    {
        /// <summary>
        /// Sun instances live here and not in the base element list, so the base opaque pass never
        /// draws them; Clear empties both lists.
        /// </summary>
        private List<RenderInstance> _sunList = new List<RenderInstance>();

        public override void AddElement(RenderInstance instance)
        {
            if (instance is SunRenderInstance)
            {
                _sunList.Add(instance);
                return;
            }
            base.AddElement(instance);
        }

        public override void Clear()
        {
            base.Clear();
            _sunList.Clear();
        }

        public override void RenderZPass(SceneRenderState srs)
        {
        }

        public override void RenderOpaquePass(SceneRenderState srs)
        {
            // set skybox to always be at camera position
            for (int i = 0; i < _elementList.Count; i++)
            {
                // Only the translation is set, from an identity matrix, so the skybox is centred
                // on the camera each frame with no rotation or scale of its own.
                RenderInstance ri = _elementList[i];
                Matrix ot = Matrix.Identity;
                Vector3 cp = srs.CameraPosition;
                ot.Translation = cp;
                ri.ObjectTransform = ot;
            }

            base.RenderOpaquePass(srs);
            if (_sunList.Count == 0)
            {
                // With no suns, the method restores the same depth state as at its end and returns
                // early.
                srs.Gfx.Device.RenderState.DepthBufferEnable = true;
                if (!srs.SceneGraph.DoZPass)
                    srs.Gfx.Device.RenderState.DepthBufferWriteEnable = true;
                return;
            }

            // enable alpha blend
            srs.Gfx.Device.RenderState.AlphaBlendEnable = true;

            for (int i = 0; i < _sunList.Count; i++)
            {
                // Each sun is drawn with its own material while alpha blending is on.
                _RenderObject(_sunList[i], _sunList[i].Material, null, srs, srs.Gfx.Device);
            }

            // restore depth testing if disabled for refelctions.
            srs.Gfx.Device.RenderState.AlphaBlendEnable = false;
            srs.Gfx.Device.RenderState.DepthBufferEnable = true;
            if (!srs.SceneGraph.DoZPass)
                srs.Gfx.Device.RenderState.DepthBufferWriteEnable = true;
        }

        public override void RenderTranslucentPass(SceneRenderState srs)
        {
        }
    }
}
