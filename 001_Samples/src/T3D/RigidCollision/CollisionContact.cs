using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A contact found by the narrow phase. The normal points from the second shape towards the first,
    /// a negative depth is a penetration.
    /// </summary>
    public struct CollisionContact
    {
        public int Id;
        public Vector3 Position;
        /// <summary>
        /// Points from the second shape toward the first, so moving the first along it separates
        /// them.
        /// </summary>
        public Vector3 Normal;
        public float Depth;
    }
}
