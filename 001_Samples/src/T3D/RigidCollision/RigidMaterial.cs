/*
 * Holds the restitution and the static and kinetic friction a body uses in its contacts. The
 * values are set only through the constructor and are read through get-only properties. The
 * parameterless constructor leaves all three at zero.
 */
namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// How a body bounces and grips in a contact
    /// </summary>
    public class RigidMaterial
    {
        private float _restitution;
        private float _staticFriction;
        private float _kineticFriction;

        public RigidMaterial() { }

        public RigidMaterial(float restitution, float staticFriction, float kineticFriction)
        {
            _restitution = restitution;
            _staticFriction = staticFriction;
            _kineticFriction = kineticFriction;
        }

        public float Restitution { get { return _restitution; } }

        public float StaticFriction { get { return _staticFriction; } }

        public float KineticFriction { get { return _kineticFriction; } }
    }
}
