using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class is the base class for all Animations that may be attached
    /// to a T3DAnimationComponent.
    /// @ingroup T3DAnimations
    /// </summary>
    public abstract class Animation
    {
        /// <summary>
        /// Time scale of animation.
        /// </summary>
        private float _timeScale = 1.0f;

        /// <summary>
        /// Name associated with this animation.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Animation Component that is controlling this animation.
        /// </summary>
        private T3DAnimationComponent _manager;

        /// <summary>
        /// Get/Set the time scale of this animation.
        /// </summary>
        public float TimeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        /// <summary>
        /// Get/Set the name of this animation.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Get the animation component that is controlling this animation.
        /// </summary>
        public T3DAnimationComponent Manager
        {
            get { return _manager; }
        }
        
        /// <summary>
        /// Indicates whether this animation is initialized and is capable 
        /// of playing.
        /// </summary>
        public virtual bool IsValid
        {
            // The base default is true. AnimationState checks this before playing, so an override
            // returning false makes entering the state stop the FSM instead.
            get { return true; }
        }

        /// <summary>
        /// Stores the controlling component. Overrides call this first and return false as soon as
        /// it fails; a false result means the animation cannot play.
        /// </summary>
        public virtual bool Setup(T3DAnimationComponent manager)
        {
            _manager = manager;
            return true;
        }

        /// <summary>
        /// Play this animation.
        /// </summary>
        public abstract void Play();
        /// <summary>
        /// Pause this animation.
        /// </summary>
        public abstract void Pause();
        /// <summary>
        /// Stop this animation.  
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Updates the animation
        /// </summary>
        /// <param name="dt">Elapsed time</param>
        public virtual void Update(float dt)
        { }

        /// <summary>
        /// Sets the animation to be at a percentage of completion
        /// </summary>
        /// <param name="pos">Position</param>
        public abstract void SetPosition(float pos);

        /// <summary>
        /// Gets the percentage of completion of the animation
        /// </summary>
        /// <returns>Position</returns>
        public abstract float GetPosition();

        /// <summary>
        /// Clones the animation.
        /// </summary>
        /// <returns>Cloned animation.</returns>
        public Animation Clone()
        {
            // The instance comes from the object pooler, not a constructor, so any field that
            // _CopyTo does not set keeps whatever value the pooler gives it.
            Animation anim = (Animation)ObjectPooler.Construct(this);
            // Only the copied members carry over; the manager is not copied, so the clone has no
            // Manager until its own Setup runs.
            _CopyTo(anim);
            return anim;
        }

        /// <summary>
        /// Copy all member variables to the given animation.
        /// </summary>
        /// <param name="animation">Animation to copy to.</param>
        protected virtual void _CopyTo(Animation animation)
        {
            // Overrides must call this first, then cast the target to their own type, so the
            // target must be the same type as this animation.
            animation.TimeScale = this.TimeScale;
            animation.Name = this.Name;
        }
    }
}
