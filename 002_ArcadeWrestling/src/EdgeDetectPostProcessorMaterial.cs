/*
 * Configures an edge-detection post-process pass that loads the effect file
 * "data/EdgeDetectEffect" and hands the name "Edge" to the base material. _LoadParameters looks up
 * two effect parameters by name, and _SetupGlobalParameters writes values into those handles, so
 * the lookup has to happen before values are set. _ClearParameters drops the screen-resolution
 * handle when parameters are released.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;
using RenveBex.Torque.GFX;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.RenderManager;        
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;

namespace ArcadeWrestling
{
    class EdgeDetectPostProcessorMaterial : PostProcessMaterial
    {
        /// <summary>
        /// Handle to the effect's "ScreenResolution" parameter, set from the current video mode's
        /// virtual size.
        /// </summary>
        private EffectParameter ScreenResolution;

        /// <summary>
        /// The name parameter to our EffectManager that the shader will use.
        /// </summary>
        private EffectParameter _worldViewProjectionParameter;

        public EdgeDetectPostProcessorMaterial()
        {
            EffectFilename = "data/EdgeDetectEffect";            
        }

        /// <summary>
        /// See Material.cs
        /// </summary>
        protected override string _SetupEffect(SceneRenderState srs, MaterialInstanceData materialData)
        {
            return "Edge";
        }

        /// <summary>
        /// See Material.cs
        /// </summary>
        protected override void _SetupGlobalParameters(SceneRenderState srs, MaterialInstanceData materialData)
        {
            base._SetupGlobalParameters(srs, materialData);
            // Uses the virtual size, so a 1280 by 720 virtual mode sends Vector2(1280, 720) to the
            // shader.
            EffectManager.SetParameter(ScreenResolution, new Vector2(GFXDevice.Instance.CurrentVideoMode.VirtualWidth, GFXDevice.Instance.CurrentVideoMode.VirtualHeight));
            // Identity leaves any position multiplied by this matrix in the shader unchanged.
            EffectManager.SetParameter(_worldViewProjectionParameter, Matrix.Identity);
        }


        /// <summary>
        /// Loads parameters
        /// </summary>
        protected override void _LoadParameters()
        {
            // Base parameters load first, then the two handles this material adds.
            base._LoadParameters();
            ScreenResolution = EffectManager.GetParameter(Effect, "ScreenResolution");
            _worldViewProjectionParameter = EffectManager.GetParameter(Effect, "worldViewProjection");
        }

        /// <summary>
        /// Clears parameters
        /// </summary>
        protected override void _ClearParameters()
        {
            base._ClearParameters();
            ScreenResolution = null;
        }
    }

}
