/*
 * Draws its queued shadow instances only in the translucent pass. It sets a small negative depth
 * bias around the base diffuse and fog helpers, then resets the bias.
 */
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.XNA;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.RenderManager
{
    class ShadowRenderManager : BaseRenderManager
    {
        public override void RenderZPass(SceneRenderState srs)
        {
        }

        public override void RenderOpaquePass(SceneRenderState srs)
        {
            // only render in the translucent pass
        }

        public override void RenderTranslucentPass(SceneRenderState srs)
        {
            if (_elementList.Count == 0)
            {
                return;
            }

            // The negative bias pulls shadow depth toward the camera so it wins against the
            // surface it lies on.
            srs.Gfx.Device.RenderState.DepthBias = -0.00005f;

            _RenderDiffuse(srs, srs.Gfx.Device);
            _RenderFog(srs, srs.Gfx.Device);

            // Restoring zero keeps the bias from leaking into later passes that share the device
            // state.
            srs.Gfx.Device.RenderState.DepthBias = 0.0f;
        }
    }
}
