/*
 * Drives a ground-control component through the engine's tick loop and checks the velocity and
 * gravity scale it writes to the rigid body, and which of its two named states is active. The
 * constructor builds one object from scene, rigid and control parts, registers both states and the
 * object, and gives player 0's stick to it. Each test then changes the contact flags between calls
 * to ProcessList.AdvanceTime and reads the results.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.Util;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class ControlTests : EngineTest
    {
        private T3DSceneComponent _scene = new T3DSceneComponent();
        private T3DRigidComponent _rigid = new T3DRigidComponent();
        private T3DGroundControlComponent _control = new T3DGroundControlComponent();
        private TorqueObject _obj;

        public ControlTests()
        {
            // A quarter turn about Z maps the stick's +Y onto -X, so full forward at ForwardSpeed
            // 10 should come out as (-10, 0, 0).
            _scene.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);
            _control.ForwardSpeed = 10.0f;
            _control.StrafeSpeed = 5.0f;
            _control.AirControl = 1.0f;
            _control.StartGravityScale = 2.0f;
            _control.IsOnGround = true;
            _control.IsInContact = true;
            _control.HasMadeContact = true;
            _control.StartState = "OnGround";
            // The states are registered before the object is. The first test expects the
            // "OnGround" start state to be active straight after construction.
            FSM.Instance.RegisterState(_control, "OnGroundControlState", "OnGround");
            FSM.Instance.RegisterState(_control, "RenveBex.Torque.T3D.InAirControlState", "InAir");
            _obj = NewObject(_scene, _rigid, _control);
            Assert.True(TorqueObjectDatabase.Instance.Register(_obj));
            // The tick reads the stick on the next line only because the object is player 0's
            // control object.
            PlayerManager.Instance.GetPlayer(0).ControlObject = _obj;
            PlayerManager.Instance.GetPlayer(0).Move.Sticks[0] = new Vector2(0, 1);
        }

        /// <summary>
        /// Compares to three decimals because a float quaternion rotation leaves tiny residues
        /// where exact zeros are expected.
        /// </summary>
        private static void AssertVector(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.X, actual.X, 3);
            Assert.Equal(expected.Y, actual.Y, 3);
            Assert.Equal(expected.Z, actual.Z, 3);
        }

        [Fact]
        public void TicksMoveTheObjectOnTheGroundAndInTheAirAndSwitchOnGroundContact()
        {
            Assert.IsType<OnGroundControlState>(_control.CurrentState);

            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);

            // full forward stick along the group's forward axis (turned to -X), gravity off while in contact
            AssertVector(new Vector3(-10, 0, 0), _rigid.Velocity);
            AssertVector(new Vector3(-10, 0, 0), _control.RelativeVelocity);
            Assert.Equal(0.0f, _rigid.GravityScale);

            _control.IsOnGround = false;
            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);

            Assert.IsType<InAirControlState>(_control.CurrentState);
            // Leaving the ground restores StartGravityScale, 2, on the rigid body.
            Assert.Equal(2.0f, _rigid.GravityScale);
            // air control pushes forward but the horizontal speed stays at ForwardSpeed
            AssertVector(new Vector3(-10, 0, 0), _rigid.Velocity);

            _control.IsOnGround = true;
            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);

            Assert.IsType<OnGroundControlState>(_control.CurrentState);
            Assert.IsType<InAirControlState>(_control.PreviousState);
        }

        [Fact]
        public void GroundStateKeepsTheFallBeforeContactAndCarriesTheObjectWithTheGroundAfter()
        {
            _control.HasMadeContact = false;
            _control.IsInContact = false;
            // Before contact the existing fall of -3 on Z is kept and only the horizontal -10 is
            // added, with gravity scale 2.
            _rigid.Velocity = new Vector3(0, 0, -3);
            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);
            AssertVector(new Vector3(-10, 0, -3), _rigid.Velocity);
            Assert.Equal(2.0f, _rigid.GravityScale);

            T3DRigidComponent ground = new T3DRigidComponent();
            ground.Velocity = new Vector3(0, 1, 0);
            _control.GroundObject = ground;
            _control.HasMadeContact = true;
            _control.VelocityMod = new Vector3(0, 0, 0.5f);
            _control.ForceGravityOff = true;
            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);
            // After contact the ground's (0, 1, 0) is added and the fall is dropped, leaving Z at
            // VelocityMod's 0.5: (-10, 1, 0.5).
            AssertVector(new Vector3(-10, 1, 0.5f), _rigid.Velocity);
            Assert.Equal(0.0f, _rigid.GravityScale);
        }
    }
}
