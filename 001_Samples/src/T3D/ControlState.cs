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
            T3DGroundControlComponent control1 = (T3DGroundControlComponent)control;

            if (control1.IsInContact || control1.ForceGravityOff)
            {
                control1.Rigid.GravityScale = 0.0f;
            }
            else
            {
                control1.Rigid.GravityScale = control1.StartGravityScale;
            }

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
            #region basis vector determination

            Vector3 normal = control1.GroundNormal;
            Matrix groupTransform = control1.SceneGroup.Transform;
            Vector3 proj1 = (
                MatrixUtil.MatrixGetRow(0, ref groupTransform));
            Vector3 p1 = Vector3.Cross(normal, proj1);
            proj1 = Vector3.Cross(normal, p1);
            #endregion

            #region speed calculation

            float vel = (
                ((float)Math.Asin(Math.Abs(strafe)) * control1.StrafeSpeed) +
                ((float)Math.Asin(Math.Abs(forward)) * control1.ForwardSpeed)) * 2 / MathHelper.Pi;


            #endregion
            float v3 = control1.Rigid.Velocity.Z;
            Vector3 temp = (proj1 * -strafe + p1 * forward) * vel;
            if (!control1.HasMadeContact) temp.Z = v3;
            if (control1.GroundObject != null && control1.HasMadeContact)
            {
                control1.Rigid.Velocity = temp + control1.GroundObject.Velocity + control1.VelocityMod;
            }
            else control1.Rigid.Velocity = temp + control1.VelocityMod;
            control1.RelativeVelocity = temp;
        }
        #endregion
        #region overrides

        public override string Execute(IFSMObject obj)
        {
            Assert.Fatal(obj is T3DGroundControlComponent, "OnGroundState.Execute - This state can only be added to a GroundPhysicsManagerComponent!");
            T3DGroundControlComponent control1 = (T3DGroundControlComponent)obj;
            if (control1 == null) return (null);
            if (!control1.IsOnGround)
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
            T3DGroundControlComponent control1 = (T3DGroundControlComponent)control;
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

            Vector3 velocity = control1.Rigid.Velocity;
            float curVelocityZ = velocity.Z;
            Matrix xform = control1.SceneGroup.Transform;
            Vector3 forwardDirection = MatrixUtil.MatrixGetRow(1, ref xform);
            Vector3 strafeDirection = MatrixUtil.MatrixGetRow(0, ref xform);
            velocity = velocity + (strafeDirection * control1.AirControl * strafe) + (forwardDirection * control1.AirControl * forward);
            velocity.Z = 0;
            if (velocity.LengthSquared() > control1.ForwardSpeed * control1.ForwardSpeed)
            {
                velocity.Normalize();
                velocity = velocity * control1.ForwardSpeed;
            }
            velocity.Z = curVelocityZ;
            control1.Rigid.Velocity = velocity;
        }

        public override void Enter(IFSMObject obj)
        {
            Assert.Fatal(obj is T3DGroundControlComponent, "InAirState.Enter - This state can only be added to a GroundPhysicsManagerComponent!");
            T3DGroundControlComponent control1 = (T3DGroundControlComponent)obj;
            control1.Rigid.GravityScale = control1.StartGravityScale;
        }

        public override string Execute(IFSMObject obj)
        {
            T3DGroundControlComponent control1 = (T3DGroundControlComponent)obj;
            if (control1 == null) return (null);
            if (control1.IsOnGround)
            {
                return "OnGround";
            }
            return (null);
        }
        #endregion
    }
}
