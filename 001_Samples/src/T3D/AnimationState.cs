/*
 * Base FSM state for animations: on entry it looks up the animation registered under the state's
 * name in the owning AnimationFSM, resumes the FSM if it was paused, and plays that animation.
 */
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core.MMath;
using RenveBex.Torque.T3D;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// Base class for all AnimationStates.
    /// </summary>
    public abstract class AnimationState : FSMState
    {
        public override void Enter(IFSMObject obj)
        {
            Assert.Fatal(obj is AnimationFSM, "AnimationState.Enter - IFSMObject is not an AnimationFSM!");
            AnimationFSM animfsm = (AnimationFSM)obj;
            Animation anim = animfsm.GetAnimation(StateName);
            // A missing or invalid animation, such as a TSAnimation without a thread, stops the
            // whole FSM instead.
            if (anim != null && anim.IsValid)
            {
                if (!animfsm.IsActive)
                    animfsm.Play();
                anim.Play();
            }
            else
                animfsm.Stop();
        }
    }
}
