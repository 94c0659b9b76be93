using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.TS;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This is the base class for animations that can have their positions
    /// set directly.
    /// </summary>
    public abstract class TrackAnimation : Animation
    {
        /// <summary>
        /// Name of the animation track interface to bind to.
        /// </summary>
        private string _trackInterfaceName;

        /// <summary>
        /// Reference to the float interface to bind to.
        /// </summary>
        private ValueInterface<float> _trackInterface;

        /// <summary>
        /// Get/Set the name of the track interface to bind to.
        /// </summary>
        public string TrackInterfaceName
        {
            get { return _trackInterfaceName; }
            set { _trackInterfaceName = value; }
        }

        ///////////////////////////////////////////////////////////////////////
        // Animation Interface
        ///////////////////////////////////////////////////////////////////////
        #region Animation Interface
        public override void Play() { }

        public override void Pause() { }

        public override void Stop() { }

        public override bool Setup(T3DAnimationComponent manager)
        {
            if (!base.Setup(manager)) return false;
            // Setup succeeds even when no interface is found under this name; Update then leaves
            // the position unchanged.
            _trackInterface = Manager.Owner.Components.GetInterface<ValueInterface<float>>("float", _trackInterfaceName);
            return true;
        }

        /// <summary>
        /// The position is taken straight from the bound value every update. dt is ignored, so
        /// TimeScale has no effect on this animation.
        /// </summary>
        public override void Update(float dt)
        {
            if (_trackInterface != null)
            {
                this.SetPosition(_trackInterface.Value);
            }
        }
        #endregion


        protected override void _CopyTo(Animation animation)
        {
            base._CopyTo(animation);
            // The target must be a TrackAnimation. The interface reference is not copied, so it is
            // bound again in the clone's Setup.
            TrackAnimation trackAnimation = (TrackAnimation)animation;
            trackAnimation.TrackInterfaceName = this.TrackInterfaceName;
        }
    }
}
