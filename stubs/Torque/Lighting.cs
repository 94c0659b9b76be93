// Stand-in for Torque X lights (RenveBex.Torque.Lighting): lights keep what they are given.
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.Lighting
{
    public class Light
    {
        public Vector3 AmbientColor;
        public Vector3 DiffuseColor;
        public float ConstantAttenuation;
        public float LinearAttenuation;
    }

    public class DirectionalLight : Light
    {
        public Vector3 Direction;
    }
}
