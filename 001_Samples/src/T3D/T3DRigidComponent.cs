using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D.RigidCollision;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// The rigid body of an object, and what its contacts do.
    /// </summary>
    public class T3DRigidComponent : T3DSceneClient
    {
        /// <summary>
        /// Called with the contacts of a collision, first this component, then the other one.
        /// </summary>
        public delegate void OnCollisionDelegate(T3DRigidComponent ourObject, T3DRigidComponent theirObject,
            RigidContactConstraint.Contact[] contacts, int contactCount, float dt);

        #region Private member variables

        /// <summary>
        /// Each component owns its own rigid and collision bodies; they are linked to each other
        /// and to this component in _OnRegister.
        /// </summary>
        private RigidBody _rigidBody = new RigidBody();
        private CollisionBody _collisionBody = new CollisionBody();
        private bool _resolveCollisions = true;
        private OnCollisionDelegate _onCollision;
        private float _gravityScale = 1.0f;
        #endregion

        #region Public access

        /// <summary>
        /// The handle that T3DRigidConstraintComponent binds its constraint ends to.
        /// </summary>
        public RigidBody RigidBody { get { return _rigidBody; } }

        /// <summary>
        /// Do this object's contacts push it apart from others?
        /// </summary>
        public bool ResolveCollisions { get { return _resolveCollisions; } }

        public OnCollisionDelegate OnCollision { get { return _onCollision; } set { _onCollision = value; } }

        /// <summary>
        /// Reads and writes the rigid body's linear velocity directly, with no copy held here.
        /// </summary>
        public Vector3 Velocity { get { return _rigidBody.LinearVelocity; } set { _rigidBody.LinearVelocity = value; } }

        /// <summary>
        /// How much of the scene's gravity pulls this body.
        /// </summary>
        public float GravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        #endregion

        #region Registration

        /// <summary>
        /// Puts the body where the scene group is, in the rigid scene of the collision manager if there is one.
        /// </summary>
        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;

            // The back links let a contact found on a rigid body lead to its collision body, and
            // from there to this component.
            _collisionBody.RigidComponent = this;
            _rigidBody.Data = _collisionBody;
            RigidCollisionManager manager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>();
            // With no RigidCollisionManager in the database, the body is left without a rigid
            // scene.
            if (manager != null)
                _rigidBody.RigidScene = manager.RigidScene;
            if (SceneGroup != null)
                _rigidBody.Transform = SceneGroup.Transform;
            return true;
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            // Published as "rigid" under the scene group name. Constraint components look bodies
            // up by that name, so their Body1 and Body2 must match it.
            owner.RegisterCachedInterface("rigid", SceneGroupName, this, new TorqueInterfaceWrap<T3DRigidComponent>());
        }
        #endregion
    }
}
