using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D
{
    // TEMPORARY: the rigid component comes with the collision issue (w2); this holds only what the
    // control states need until then.
    public class T3DRigidComponent : T3DSceneClient
    {
        private Vector3 _velocity;
        private float _gravityScale = 1.0f;

        public Vector3 Velocity
        {
            get { return _velocity; }
            set { _velocity = value; }
        }

        public float GravityScale
        {
            get { return _gravityScale; }
            set { _gravityScale = value; }
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            owner.RegisterCachedInterface("rigid", SceneGroupName, this, new TorqueInterfaceWrap<T3DRigidComponent>());
        }
    }
}
