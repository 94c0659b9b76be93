using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// The state of a rigid body: where it is, how it moves and how it answers impulses.
    /// </summary>
    public class RigidBody
    {
        #region Private member variables

        /// <summary>
        /// Body to world; Position derives the world center of mass from it.
        /// </summary>
        private Matrix _transform = Matrix.Identity;
        private Vector3 _centerOfMass = Vector3.Zero;
        private Vector3 _linearVelocity;
        private Vector3 _angularVelocity;
        /// <summary>
        /// 0 makes the body ignore the linear part of impulses.
        /// </summary>
        private float _invMass = 1.0f;
        private Matrix _invInertia = Matrix.Identity;
        private bool _frozen;
        private RigidMaterial _material = new RigidMaterial();
        private RigidScene _rigidScene;
        private RigidContactConstraint _contactChain;
        private object _data;
        #endregion

        #region Public access

        /// <summary>
        /// Body to world transform
        /// </summary>
        public Matrix Transform { get { return _transform; } set { _transform = value; } }

        /// <summary>
        /// Centre of mass in world space
        /// </summary>
        public Vector3 Position { get { return Vector3.Transform(_centerOfMass, _transform); } }

        public Vector3 LinearVelocity { get { return _linearVelocity; } set { _linearVelocity = value; } }

        /// <summary>
        /// Read only; it changes only through ApplyImpulse.
        /// </summary>
        public Vector3 AngularVelocity { get { return _angularVelocity; } }

        public float InvMass { get { return _invMass; } set { _invMass = value; } }

        /// <summary>
        /// Inverse inertia tensor in world space
        /// </summary>
        public Matrix InvInertia { get { return _invInertia; } set { _invInertia = value; } }

        /// <summary>
        /// A frozen body does not move: impulses leave it alone.
        /// </summary>
        public bool Frozen { get { return _frozen; } set { _frozen = value; } }

        public RigidMaterial Material { get { return _material; } set { _material = value; } }

        public RigidScene RigidScene { get { return _rigidScene; } set { _rigidScene = value; } }

        /// <summary>
        /// First contact constraint of this body's chain
        /// </summary>
        public RigidContactConstraint ContactChain { get { return _contactChain; } }

        public object Data { get { return _data; } set { _data = value; } }

        /// <summary>
        /// Data must be of type T or the cast throws; value types unbox only to their exact type.
        /// </summary>
        public T GetData<T>()
        {
            return (T)_data;
        }

        /// <summary>
        /// Velocity of the point at offset r from the centre of mass
        /// </summary>
        public Vector3 GetPointVelocity(Vector3 r)
        {
            // v + w x r: linear 0, angular (0,0,1) and r (1,0,0) give (0,1,0).
            return _linearVelocity + Vector3.Cross(_angularVelocity, r);
        }

        /// <summary>
        /// Change of the velocity along n of the point at offset r per unit of impulse along n
        /// </summary>
        public float GetStopConstant(Vector3 r, Vector3 n)
        {
            // A frozen body adds nothing, so a pair's sum reflects only the moving body; with both
            // frozen the sum is 0.
            if (_frozen) return 0.0f;
            // invMass + n . ((invInertia (r x n)) x r).
            Vector3 w = Vector3.TransformNormal(Vector3.Cross(r, n), _invInertia);
            return _invMass + Vector3.Dot(n, Vector3.Cross(w, r));
        }

        /// <summary>
        /// Applies an impulse at offset r from the centre of mass
        /// </summary>
        public void ApplyImpulse(Vector3 r, Vector3 impulse)
        {
            if (_frozen) return;
            // Linear change is invMass times impulse; the angular change comes from the torque r x
            // impulse through the inverse inertia.
            _linearVelocity += _invMass * impulse;
            _angularVelocity += Vector3.TransformNormal(Vector3.Cross(r, impulse), _invInertia);
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Set only from _AddContactChain, which links this body's chain.
        /// </summary>
        internal void _SetContactChain(RigidContactConstraint contact)
        {
            _contactChain = contact;
        }
        #endregion
    }
}
