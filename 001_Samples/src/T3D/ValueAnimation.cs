using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class animate a value without it actually being bound to the
    /// runtime object/component.
    /// </summary>
    public class ValueAnimation<T> : Animation
    {
        /// <summary>
        /// Reference to the value being animated.
        /// </summary>
        private T _value = default(T);
        
        /// <summary>
        /// Reference to the value being animated.
        /// </summary>
        public T Value
        {
            get { return _value; }
        }

        ///////////////////////////////////////////////////////////////////////
        // Animation Interface
        ///////////////////////////////////////////////////////////////////////
        #region Animation Interface
        public override void Play() 
        { }

        /// <summary>
        /// Play, Pause and Stop keep no state, and IsValid stays true, so AnimationState will still
        /// play this animation.
        /// </summary>
        public override void Pause()
        { }

        public override void Stop()
        { }

        /// <summary>
        /// The position is discarded, and Update ignores dt, so this animation never advances.
        /// </summary>
        public override void SetPosition(float pos)
        {
        }

        /// <summary>
        /// Always 0, whatever SetPosition received. An AnimationSet whose first child is a
        /// ValueAnimation therefore reports 0.
        /// </summary>
        public override float GetPosition()
        {
            return 0.0f;
        }

        public override void Update(float dt)
        {
        }

        #endregion
    }
}
