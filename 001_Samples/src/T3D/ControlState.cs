/*
 * Drives a ground-control component through two finite-state-machine states, grounded and
 * airborne, each turning the first stick of a Move into a rigid-body velocity. ProcessTick on the
 * control component first runs the FSM's Execute, where the current state returns the name of the
 * state to switch to ("InAir" or "OnGround") or null to stay. It then calls UpdateControl on
 * whichever state is current. The grounded state moves along the ground plane and zeroes gravity
 * while in contact. The airborne state steers the existing velocity and caps its horizontal speed.
 */
using System;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// A state for our control component
    /// </summary>
    public abstract class ControlState : FSMState
    {
        /// <summary>
        /// Called each tick for the control.  Allows the user to update the control.
        /// </summary>
        public abstract void UpdateControl(T3DControlComponent control, Move move, float dt);
    }

    /// <summary>
    /// State for updating an object on the ground
    /// </summary>
    public class OnGroundControlState : ControlState
    {
        #region Overrides

        public override void UpdateControl(T3DControlComponent control, Move move, float dt)
        {
            T3DGroundControlComponent groundControl = (T3DGroundControlComponent)control;

            // Gravity is switched off while touching the ground so the body does not slide down
            // slopes or sink into them; otherwise the scale saved at start is restored.
            if (groundControl.IsInContact || groundControl.ForceGravityOff)
            {
                groundControl.Rigid.GravityScale = 0.0f;
            }
            else
            {
                groundControl.Rigid.GravityScale = groundControl.StartGravityScale;
            }

            float strafe = 0;
            float forward = 0;
            if (move != null)
            {
                // Input is read only when the Move has at least two sticks, and only the first
                // stick is used; with fewer sticks both axes stay 0.
                if (move.Sticks.Count >= 2)
                {
                    strafe = move.Sticks[0].X;
                    forward = move.Sticks[0].Y;
                }
            }
            #region basis vector determination

            Vector3 normal = groundControl.GroundNormal;
            Matrix groupTransform = groundControl.SceneGroup.Transform;
            // Row 0 of the group transform is the object's side axis; crossing it with the ground
            // normal gives p1, a direction in the ground plane. Crossing the normal with p1 again
            // gives proj1, which for a unit normal is row 0 projected onto the plane and negated,
            // so strafe is negated below.
            Vector3 proj1 = (
                MatrixUtil.MatrixGetRow(0, ref groupTransform));
            Vector3 p1 = Vector3.Cross(normal, proj1);
            proj1 = Vector3.Cross(normal, p1);
            #endregion

            #region speed calculation

            // Asin scaled by 2/π maps each stick magnitude in [-1, 1] onto [0, 1] of its speed.
            // For example, forward 1 gives (π/2)·ForwardSpeed·2/π = ForwardSpeed, while forward
            // 0.5 gives (π/6)·2/π = ForwardSpeed/3.
            float vel = (
                ((float)Math.Asin(Math.Abs(strafe)) * groundControl.StrafeSpeed) +
                ((float)Math.Asin(Math.Abs(forward)) * groundControl.ForwardSpeed)) * 2 / MathHelper.Pi;


            #endregion
            float curVelocityZ = groundControl.Rigid.Velocity.Z;
            Vector3 velocity = (proj1 * -strafe + p1 * forward) * vel;
            // Until contact has been made, the current vertical velocity is kept so falling
            // continues.
            if (!groundControl.HasMadeContact) velocity.Z = curVelocityZ;
            // On a moving ground object, its velocity is added so the body rides along with it;
            // VelocityMod is added in both cases.
            if (groundControl.GroundObject != null && groundControl.HasMadeContact)
            {
                groundControl.Rigid.Velocity = velocity + groundControl.GroundObject.Velocity + groundControl.VelocityMod;
            }
            else groundControl.Rigid.Velocity = velocity + groundControl.VelocityMod;
            // RelativeVelocity holds only the input-driven part, without the ground object's
            // velocity or VelocityMod.
            groundControl.RelativeVelocity = velocity;
        }
        #endregion
        #region overrides

        public override string Execute(IFSMObject obj)
        {
            Assert.Fatal(obj is T3DGroundControlComponent, "OnGroundState.Execute - This state can only be added to a GroundPhysicsManagerComponent!");
            T3DGroundControlComponent groundControl = (T3DGroundControlComponent)obj;
            // The cast throws for a non-null object of another type, so this check only catches a
            // null object.
            if (groundControl == null) return (null);
            if (!groundControl.IsOnGround)
            {
                return "InAir";
            }
            return (null);
        }

        #endregion
    }

    /// <summary>
    /// Implements air control
    /// </summary>
    public class InAirControlState : ControlState
    {
        #region overrides

        public override void UpdateControl(T3DControlComponent control, Move move, float dt)
        {
            T3DGroundControlComponent groundControl = (T3DGroundControlComponent)control;
            float strafe = 0;
            float forward = 0;
            if (move != null)
            {
                if (move.Sticks.Count >= 2)
                {
                    strafe = move.Sticks[0].X;
                    forward = move.Sticks[0].Y;
                }
            }

            Vector3 velocity = groundControl.Rigid.Velocity;
            float curVelocityZ = velocity.Z;
            Matrix xform = groundControl.SceneGroup.Transform;
            Vector3 forwardDirection = MatrixUtil.MatrixGetRow(1, ref xform);
            Vector3 strafeDirection = MatrixUtil.MatrixGetRow(0, ref xform);
            // Steering adds AirControl-scaled input along transform row 0 (strafe) and row 1
            // (forward) to the current velocity. Only the horizontal part is clamped to
            // ForwardSpeed. For example, a horizontal velocity (3, 4) with ForwardSpeed 4 becomes
            // (2.4, 3.2).
            velocity = velocity + (strafeDirection * groundControl.AirControl * strafe) + (forwardDirection * groundControl.AirControl * forward);
            velocity.Z = 0;
            if (velocity.LengthSquared() > groundControl.ForwardSpeed * groundControl.ForwardSpeed)
            {
                velocity.Normalize();
                velocity = velocity * groundControl.ForwardSpeed;
            }
            // The vertical speed saved earlier is restored, so air control never alters falling or
            // jumping.
            velocity.Z = curVelocityZ;
            groundControl.Rigid.Velocity = velocity;
        }

        public override void Enter(IFSMObject obj)
        {
            Assert.Fatal(obj is T3DGroundControlComponent, "InAirState.Enter - This state can only be added to a GroundPhysicsManagerComponent!");
            T3DGroundControlComponent groundControl = (T3DGroundControlComponent)obj;
            // Restores the starting gravity scale, because the grounded state may have left it at
            // zero.
            groundControl.Rigid.GravityScale = groundControl.StartGravityScale;
        }

        public override string Execute(IFSMObject obj)
        {
            T3DGroundControlComponent groundControl = (T3DGroundControlComponent)obj;
            if (groundControl == null) return (null);
            if (groundControl.IsOnGround)
            {
                return "OnGround";
            }
            return (null);
        }
        #endregion
    }
}
