using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// A control component for objects that walk on the ground: the settings and contact state that the
    /// ground and air control states read.
    /// </summary>
    public class T3DGroundControlComponent : T3DControlComponent
    {
        /// <summary>
        /// All contact flags start false.
        /// </summary>
        private bool _isInContact;
        private bool _forceGravityOff;
        private bool _hasMadeContact;
        private bool _isOnGround;
        /// <summary>
        /// Defaults to 1, which is unscaled gravity.
        /// </summary>
        private float _startGravityScale = 1.0f;
        /// <summary>
        /// Strafe, forward and air control all default to zero, so stick input moves nothing until
        /// they are set.
        /// </summary>
        private float _strafeSpeed;
        private float _forwardSpeed;
        private float _airControl;
        /// <summary>
        /// Starts as +Z. The property has no setter, so only code in this class can change it.
        /// </summary>
        private Vector3 _groundNormal = Vector3.UnitZ;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private T3DRigidComponent _groundObject;
        /// <summary>
        /// Zero by default, so it adds nothing to the stick velocity until set.
        /// </summary>
        private Vector3 _velocityMod;
        private Vector3 _relativeVelocity;

        /// <summary>
        /// True while the rigid body touches something.
        /// </summary>
        public bool IsInContact
        {
            get { return _isInContact; }
            set { _isInContact = value; }
        }

        /// <summary>
        /// Keeps gravity off even when not in contact.
        /// </summary>
        public bool ForceGravityOff
        {
            get { return _forceGravityOff; }
            set { _forceGravityOff = value; }
        }

        /// <summary>
        /// True once the rigid body has touched the ground.
        /// </summary>
        public bool HasMadeContact
        {
            get { return _hasMadeContact; }
            set { _hasMadeContact = value; }
        }

        /// <summary>
        /// True while the object stands on the ground.
        /// </summary>
        public bool IsOnGround
        {
            get { return _isOnGround; }
            set { _isOnGround = value; }
        }

        /// <summary>
        /// Gravity scale of the rigid body when not held by the ground.
        /// </summary>
        public float StartGravityScale
        {
            get { return _startGravityScale; }
            set { _startGravityScale = value; }
        }

        /// <summary>
        /// Speed at full sideways stick.
        /// </summary>
        public float StrafeSpeed
        {
            get { return _strafeSpeed; }
            set { _strafeSpeed = value; }
        }

        /// <summary>
        /// Speed at full forward stick; also the most speed air control gives.
        /// </summary>
        public float ForwardSpeed
        {
            get { return _forwardSpeed; }
            set { _forwardSpeed = value; }
        }

        /// <summary>
        /// Velocity change per tick at full stick while in the air.
        /// </summary>
        public float AirControl
        {
            get { return _airControl; }
            set { _airControl = value; }
        }

        /// <summary>
        /// Normal of the ground under the object.
        /// </summary>
        public Vector3 GroundNormal
        {
            get { return _groundNormal; }
        }

        /// <summary>
        /// The rigid object the object stands on, if any.
        /// </summary>
        public T3DRigidComponent GroundObject
        {
            get { return _groundObject; }
            set { _groundObject = value; }
        }

        /// <summary>
        /// Velocity added to the one the stick gives.
        /// </summary>
        public Vector3 VelocityMod
        {
            get { return _velocityMod; }
            set { _velocityMod = value; }
        }

        /// <summary>
        /// Velocity the stick gave, relative to the ground.
        /// </summary>
        public Vector3 RelativeVelocity
        {
            get { return _relativeVelocity; }
            set { _relativeVelocity = value; }
        }
    }
}
