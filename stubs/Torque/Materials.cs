// Stand-in for the materials of the Torque X engine (RenveBex.Torque.Materials): materials, the terrain detail
// material, per-instance material data, the XNA effect wrapper and the material registry, with only the members
// this code base calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.Materials
{
    public class RenderMaterial
    {
    }

    public class MaterialInstanceData
    {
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
