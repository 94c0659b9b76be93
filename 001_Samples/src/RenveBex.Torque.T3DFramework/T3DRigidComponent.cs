using Microsoft.Xna.Framework;
using RenveBex.Torque.T3D.RigidCollision;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// The rigid body of an object, and what its contacts do.
    /// </summary>
    public class T3DRigidComponent
    {
        /// <summary>
        /// Called with the contacts of a collision, first this component, then the other one.
        /// </summary>
        public delegate void OnCollisionDelegate(T3DRigidComponent ourObject, T3DRigidComponent theirObject,
            RigidContactConstraint.Contact[] contacts, int contactCount, float dt);

        #region Private member variables

        private RigidBody _rigidBody = new RigidBody();
        private bool _resolveCollisions = true;
        private OnCollisionDelegate _onCollision;
        #endregion

        #region Public access

        public RigidBody RigidBody { get { return _rigidBody; } }

        /// <summary>
        /// Do this object's contacts push it apart from others?
        /// </summary>
        public bool ResolveCollisions { get { return _resolveCollisions; } set { _resolveCollisions = value; } }

        public OnCollisionDelegate OnCollision { get { return _onCollision; } set { _onCollision = value; } }

        public Vector3 Velocity { get { return _rigidBody.LinearVelocity; } set { _rigidBody.LinearVelocity = value; } }
        #endregion
    }
}
