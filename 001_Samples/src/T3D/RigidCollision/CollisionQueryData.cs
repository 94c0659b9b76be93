using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A ray cast: the ray in, the hit out
    /// </summary>
    public class RayCastQueryData
    {
        public Vector3 Position;
        public Vector3 Direction;
        public float Length;
        public TorqueObject IgnoreObject;

        /// <summary>
        /// Outputs, written by the shape only on a hit; the sphere shape sets Time and Normal but
        /// not Intersection.
        /// </summary>
        public float Time;
        public Vector3 Normal;
        public Vector3 Intersection;
    }

    /// <summary>
    /// A sphere query: the sphere in, the intersection out
    /// </summary>
    public class SphereQueryData
    {
        public Vector3 Position;
        public float Radius;

        /// <summary>
        /// Written by QuerySphere only when the spheres overlap.
        /// </summary>
        public Vector3 Intersection;
    }
}
