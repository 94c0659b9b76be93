/*
 * Composites thirteen tinted texture layers into one off-screen render target and gives the result
 * to a lighting material whose effect also gets a fixed extrusion amount and colour. Changing any
 * tint or texture to a different value, or a graphics-device reset, only sets a stale flag. The
 * rebuild happens in the next PreDraw call, so PreDraw must run before drawing for a change to
 * show. The effect is the base material's effect with a "Silhouette_" prefix, and each pass sets
 * its cull mode, with pass 1 culling the opposite winding to the others.
 */
using RenveBex.Torque.Materials;
using RenveBex.Torque.Core;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.GFX;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RenveBex.Torque.XNA;


namespace ArcadeWrestling
{
    public class WrestlerMaterial : LightingMaterial, IPreDraw
    {
        /// <summary>
        /// The layers are drawn into this off-screen target. It is created on the first rebuild at
        /// the size given to the constructor, and every later rebuild reuses it.
        /// </summary>
        private RenderTarget2D _renderTarget;
        private SpriteBatch _spriteBatch;
        private Vector2 _textureSize;
        /// <summary>
        /// Set when the composite no longer matches the tints, textures or device. It starts false,
        /// so no composite is built until a property changes or the device resets. PreDraw clears
        /// it, so any number of changes between two PreDraw calls cost one rebuild.
        /// </summary>
        private bool _invalidated;

        /// <summary>
        /// Layers of the composite. Each is drawn at the top-left corner at its own pixel size, in
        /// order 1 to 13, so a higher-numbered layer covers lower ones where it is opaque.
        /// </summary>
        private Texture2D _texture1;
        private Texture2D _texture2;
        private Texture2D _texture3;
        private Texture2D _texture4;
        private Texture2D _texture5;
        private Texture2D _texture6;
        private Texture2D _texture7;
        private Texture2D _texture8;
        private Texture2D _texture9;
        private Texture2D _texture10;
        private Texture2D _texture11;
        private Texture2D _texture12;
        private Texture2D _texture13;

        /// <summary>
        /// Tint for the layer with the same number. SpriteBatch multiplies each texel by it, so
        /// white leaves a layer unchanged and (255, 0, 0, 255) keeps only its red channel. An unset
        /// tint is default Color, all zeros, and under alpha blending that layer then adds nothing.
        /// </summary>
        private Color _colorTint1;
        private Color _colorTint2;
        private Color _colorTint3;
        private Color _colorTint4;
        private Color _colorTint5;
        private Color _colorTint6;
        private Color _colorTint8;
        private Color _colorTint7;
        private Color _colorTint9;
        private Color _colorTint10;
        private Color _colorTint11;
        private Color _colorTint12;
        private Color _colorTint13;

        /// <summary>
        /// Each tint setter marks the composite stale only when the new colour differs. Assigning
        /// the same colour every frame therefore causes no rebuild. A new colour shows after the
        /// next PreDraw.
        /// </summary>
        public Color ColorTint1
        {
            get { return _colorTint1; }
            set
            {
                if (_colorTint1 != value)
                {
                    _invalidated = true;
                    _colorTint1 = value;
                }
            }
        }
        public Color ColorTint2
        {
            get { return _colorTint2; }
            set
            {
                if (_colorTint2 != value)
                {
                    _invalidated = true;
                    _colorTint2 = value;
                }
            }
        }
        public Color ColorTint3
        {
            get { return _colorTint3; }
            set
            {
                if (_colorTint3 != value)
                {
                    _invalidated = true;
                    _colorTint3 = value;
                }
            }
        }
        public Color ColorTint4
        {
            get { return _colorTint4; }
            set
            {
                if (_colorTint4 != value)
                {
                    _invalidated = true;
                    _colorTint4 = value;
                }
            }
        }
        public Color ColorTint5
        {
            get { return _colorTint5; }
            set
            {
                if (_colorTint5 != value)
                {
                    _invalidated = true;
                    _colorTint5 = value;
                }
            }
        }
        public Color ColorTint6
        {
            get { return _colorTint6; }
            set
            {
                if (_colorTint6 != value)
                {
                    _invalidated = true;
                    _colorTint6 = value;
                }
            }
        }
        public Color ColorTint7
        {
            get { return _colorTint7; }
            set
            {
                if (_colorTint7 != value)
                {
                    _invalidated = true;
                    _colorTint7 = value;
                }
            }
        }
        public Color ColorTint8
        {
            get { return _colorTint8; }
            set
            {
                if (_colorTint8 != value)
                {
                    _invalidated = true;
                    _colorTint8 = value;
                }
            }
        }
        public Color ColorTint9
        {
            get { return _colorTint9; }
            set
            {
                if (_colorTint9 != value)
                {
                    _invalidated = true;
                    _colorTint9 = value;
                }
            }
        }
        public Color ColorTint10
        {
            get { return _colorTint10; }
            set
            {
                if (_colorTint10 != value)
                {
                    _invalidated = true;
                    _colorTint10 = value;
                }
            }
        }
        public Color ColorTint11
        {
            get { return _colorTint11; }
            set
            {
                if (_colorTint11 != value)
                {
                    _invalidated = true;
                    _colorTint11 = value;
                }
            }
        }
        public Color ColorTint12
        {
            get { return _colorTint12; }
            set
            {
                if (_colorTint12 != value)
                {
                    _invalidated = true;
                    _colorTint12 = value;
                }
            }
        }
        public Color ColorTint13
        {
            get { return _colorTint13; }
            set
            {
                if (_colorTint13 != value)
                {
                    _invalidated = true;
                    _colorTint13 = value;
                }
            }
        }

        /// <summary>
        /// Texture setters follow the same rule as the tints. Assigning a different texture marks
        /// the composite stale, and assigning the one already held does nothing.
        /// </summary>
        public Texture2D Texture1
        {
            get { return _texture1; }
            set
            {
                if (_texture1 != value)
                {
                    _invalidated = true;
                    _texture1 = value;
                }
            }
        }

        public Texture2D Texture2
        {
            get { return _texture2; }
            set
            {
                if (_texture2 != value)
                {
                    _invalidated = true;
                    _texture2 = value;
                }
            }
        }
        public Texture2D Texture3
        {
            get { return _texture3; }
            set
            {
                if (_texture3 != value)
                {
                    _invalidated = true;
                    _texture3 = value;
                }
            }
        }
        public Texture2D Texture4
        {
            get { return _texture4; }
            set
            {
                if (_texture4 != value)
                {
                    _invalidated = true;
                    _texture4 = value;
                }
            }
        }
        public Texture2D Texture5
        {
            get { return _texture5; }
            set
            {
                if (_texture5 != value)
                {
                    _invalidated = true;
                    _texture5 = value;
                }
            }
        }
        public Texture2D Texture6
        {
            get { return _texture6; }
            set
            {
                if (_texture6 != value)
                {
                    _invalidated = true;
                    _texture6 = value;
                }
            }
        }
        public Texture2D Texture7
        {
            get { return _texture7; }
            set
            {
                if (_texture7 != value)
                {
                    _invalidated = true;
                    _texture7 = value;
                }
            }
        }
        public Texture2D Texture8
        {
            get { return _texture8; }
            set
            {
                if (_texture8 != value)
                {
                    _invalidated = true;
                    _texture8 = value;
                }
            }
        }
        public Texture2D Texture9
        {
            get { return _texture9; }
            set
            {
                if (_texture9 != value)
                {
                    _invalidated = true;
                    _texture9 = value;
                }
            }
        }
        public Texture2D Texture10
        {
            get { return _texture10; }
            set
            {
                if (_texture10 != value)
                {
                    _invalidated = true;
                    _texture10 = value;
                }
            }
        }
        public Texture2D Texture11
        {
            get { return _texture11; }
            set
            {
                if (_texture11 != value)
                {
                    _invalidated = true;
                    _texture11 = value;
                }
            }
        }
        public Texture2D Texture12
        {
            get { return _texture12; }
            set
            {
                if (_texture12 != value)
                {
                    _invalidated = true;
                    _texture12 = value;
                }
            }
        }
        public Texture2D Texture13
        {
            get { return _texture13; }
            set
            {
                if (_texture13 != value)
                {
                    _invalidated = true;
                    _texture13 = value;
                }
            }
        }

        /// <summary>
        /// Fixed values passed to the effect for every object drawn with this material. The colour
        /// is an opaque dark grey, sent as the Vector4 (0.15, 0.15, 0.15, 1).
        /// </summary>
        private const float EXTRUSION_AMOUNT = 0.03f;
        private readonly Color EXTRUSION_COLOUR = new Color(0.15f, 0.15f, 0.15f, 1);

        /// <summary>
        /// Handles are looked up by name in _LoadParameters and written in _SetupObjectParameters;
        /// they stay null until the parameters are loaded.
        /// </summary>
        private EffectParameter _extrusionAmount;
        private EffectParameter _extrusionColour;

        /// <summary>
        /// size gives the render target's pixel dimensions, cut to whole numbers when the target is
        /// made. For example, a size of (256.7, 128) gives a 256 by 128 target.
        /// </summary>
        public WrestlerMaterial(Vector2 size)
            : base()
        {
            _textureSize = size;
            _invalidated = false;

            // Registers OnDeviceReset for the device's reset event, so the composite is redrawn
            // after a reset.
            TorqueEventManager.ListenEvents<bool>(GFXDevice.Instance.DeviceReset, OnDeviceReset);
        }

        /// <summary>
        /// In XNA, render target contents do not survive a device reset. This handler only marks
        /// the composite stale, and the next PreDraw redraws it.
        /// </summary>
        public void OnDeviceReset(string eventName, bool data)
        {
            _invalidated = true;
        }

        /// <summary>
        /// Rebuilds the composite only when something marked it stale. Otherwise the texture from
        /// the last rebuild stays in use.
        /// </summary>
        public void PreDraw(float dt)
        {
            if (!_invalidated)
                return;

            _invalidated = false;
            Texture2D compositeTexture = BuildCompositeTexture();
            // The new composite becomes the material's texture through the base class's
            // SetTexture.
            this.SetTexture(compositeTexture);
        }

        private Texture2D BuildCompositeTexture()
        {
            // One mip level in Color format. It is created once, since the size is fixed at
            // construction.
            if (_renderTarget == null)
                _renderTarget = new RenderTarget2D(Game.Instance.GraphicsDevice, (int)_textureSize.X, (int)_textureSize.Y, 1, SurfaceFormat.Color);
            
            // Sends device drawing to the target, so everything until the target is unset below
            // lands in the composite, not on screen.
            TorqueEngineComponent.Instance.Game.GraphicsDevice.SetRenderTarget(0, _renderTarget);
            // Clears only colour, to fully transparent, so pixels that no layer covers keep zero
            // alpha in the result.
            TorqueEngineComponent.Instance.Game.GraphicsDevice.Clear(ClearOptions.Target, Color.TransparentBlack, 0, 0);

            // The sprite batch is made on the first rebuild and reused afterwards.
            if (_spriteBatch == null)
                _spriteBatch = new SpriteBatch(TorqueEngineComponent.Instance.Game.GraphicsDevice);

            // Begin with no arguments uses alpha blending, which the zero-alpha tint rule above
            // depends on.
            _spriteBatch.Begin();

            // Every layer is drawn unscaled at the origin. A texture larger than the target is
            // clipped at its right and bottom edges. A smaller one leaves the rest of the target
            // showing lower layers.
            _spriteBatch.Draw(_texture1, new Vector2(0, 0), ColorTint1);
            _spriteBatch.Draw(_texture2, new Vector2(0, 0), ColorTint2);
            _spriteBatch.Draw(_texture3, new Vector2(0, 0), ColorTint3);
            _spriteBatch.Draw(_texture4, new Vector2(0, 0), ColorTint4);
            
            _spriteBatch.Draw(_texture5, new Vector2(0, 0), ColorTint5);
            _spriteBatch.Draw(_texture6, new Vector2(0, 0), ColorTint6);
            _spriteBatch.Draw(_texture7, new Vector2(0, 0), ColorTint7);
            _spriteBatch.Draw(_texture8, new Vector2(0, 0), ColorTint8);
            
            _spriteBatch.Draw(_texture9, new Vector2(0, 0), ColorTint9);
            _spriteBatch.Draw(_texture10, new Vector2(0, 0), ColorTint10);
            _spriteBatch.Draw(_texture11, new Vector2(0, 0), ColorTint11);
            _spriteBatch.Draw(_texture12, new Vector2(0, 0), ColorTint12);
            _spriteBatch.Draw(_texture13, new Vector2(0, 0), ColorTint13);
            

            // End submits the batched sprites. It must come before the render target is unset, or
            // the layers would not reach the composite.
            _spriteBatch.End();

            // Sets the back buffer as the draw target again, so normal scene drawing goes to the
            // screen.
            TorqueEngineComponent.Instance.Game.GraphicsDevice.SetRenderTarget(0, null);

            // Returns the render target's content as a texture for PreDraw to hand to the
            // material.
            return _renderTarget.GetTexture();
        }

        /// <summary>
        /// Runs for each drawn object. The base sets the standard lighting parameters first, then
        /// the two extrusion values are written through the handles found in _LoadParameters.
        /// </summary>
        protected override void _SetupObjectParameters(RenderInstance renderInstance, SceneRenderState srs)
        {
            base._SetupObjectParameters(renderInstance, srs);
            EffectManager.SetParameter(_extrusionAmount, EXTRUSION_AMOUNT);
            EffectManager.SetParameter(_extrusionColour, EXTRUSION_COLOUR.ToVector4());
        }

        protected override void _LoadParameters()
        {
            base._LoadParameters();
            // These names must match the parameter names in the effect exactly. The lookups run
            // after the base has loaded its own parameters.
            _extrusionAmount = EffectManager.GetParameter(Effect, "_extrusionAmount");
            _extrusionColour = EffectManager.GetParameter(Effect, "_extrusionColour");
        }

        /// <summary>
        /// Drops the extrusion amount handle, then lets the base clear its own parameters.
        /// </summary>
        protected override void _ClearParameters()
        {
            _extrusionAmount = null;
            base._ClearParameters();
        }

        protected override string _SetupEffect(SceneRenderState srs, MaterialInstanceData materialData)
        {
            // Picks the effect by prefixing the base material's effect name. If the base returns
            // "Foo", the effect used is "Silhouette_Foo", so a matching effect must exist for
            // every name the base can return.
            return "Silhouette" +"_"+ base._SetupEffect(srs, materialData);
        }

        /// <summary>
        /// Called before each pass. A false result from the base stops here and is passed on
        /// unchanged.
        /// </summary>
        public override bool SetupPass()
        {
            if (!base.SetupPass()) return false;

            // When _nextPass is 1, clockwise faces are culled; in every other case
            // counterclockwise faces are culled. That pass therefore draws the faces the others
            // hide.
            if (_nextPass == 1)
            {
                GFXDevice.Instance.Device.RenderState.CullMode = CullMode.CullClockwiseFace;
            }
            else
            {
                GFXDevice.Instance.Device.RenderState.CullMode = CullMode.CullCounterClockwiseFace;
            }
            return true;
        }
    }
}
