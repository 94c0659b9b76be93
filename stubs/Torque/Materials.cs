// Stand-in for Torque X materials (RenveBex.Torque.Materials): render, simple, lighting, post-process and terrain
// detail materials, per-instance material data, the XNA effect wrapper, the material registry and the effect
// parameters, with only the members this code base calls. Materials keep their textures and effect names;
// the effect passes and parameters are set up as the engine would call them; nothing is drawn.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;

namespace RenveBex.Torque.Materials
{
    public class MaterialInstanceData
    {
    }

    public class RenderMaterial
    {
        protected Effect _effect;
        protected int _nextPass;

        public Effect Effect
        {
            get { return _effect; }
        }

        protected virtual string _SetupEffect(SceneRenderState srs, MaterialInstanceData materialData)
        {
            return string.Empty;
        }

        protected virtual void _SetupGlobalParameters(SceneRenderState srs, MaterialInstanceData materialData)
        {
        }

        protected virtual void _SetupObjectParameters(RenderInstance renderInstance, SceneRenderState srs)
        {
        }

        protected virtual void _LoadParameters()
        {
        }

        protected virtual void _ClearParameters()
        {
        }

        /// <summary>Moves on to the next pass of the effect; false when there is none.</summary>
        public virtual bool SetupPass()
        {
            if (_nextPass >= 1)
                return false;
            _nextPass++;
            return true;
        }
    }

    public class SimpleMaterial : RenderMaterial
    {
        private Texture _texture;

        public Texture Texture
        {
            get { return _texture; }
        }

        public void SetTexture(Texture texture)
        {
            _texture = texture;
        }
    }

    public class LightingMaterial : SimpleMaterial
    {
    }

    public class PostProcessMaterial : RenderMaterial
    {
        public string EffectFilename;
    }

    public static class EffectManager
    {
        public static EffectParameter GetParameter(Effect effect, string name)
        {
            if (effect == null)
                return null;
            EffectParameter parameter = new EffectParameter();
            return parameter;
        }

        public static void SetParameter(EffectParameter parameter, float value) { }
        public static void SetParameter(EffectParameter parameter, Vector2 value) { }
        public static void SetParameter(EffectParameter parameter, Vector4 value) { }
        public static void SetParameter(EffectParameter parameter, Matrix value) { }
    }

    public class DetailMaterial : RenderMaterial
    {
        private float _detailDistance;

        public float DetailDistance
        {
            get { return _detailDistance; }
            set { _detailDistance = value; }
        }
    }

    /// <summary>
    /// Material drawing with an XNA effect.
    /// </summary>
    public class XNABasicEffect : RenderMaterial
    {
        private Effect _effect;

        public XNABasicEffect(Effect effect)
        {
            _effect = effect;
        }

        public Effect Effect
        {
            get { return _effect; }
        }
    }

    /// <summary>
    /// The materials known by name.
    /// </summary>
    public static class MaterialManager
    {
        private static Dictionary<string, RenderMaterial> _materials = new Dictionary<string, RenderMaterial>();

        public static void Add(string name, RenderMaterial material)
        {
            _materials[name] = material;
        }

        /// <summary>
        /// The material of that name, or null.
        /// </summary>
        public static RenderMaterial Lookup(string name)
        {
            RenderMaterial material;
            _materials.TryGetValue(name, out material);
            return material;
        }
    }
}
