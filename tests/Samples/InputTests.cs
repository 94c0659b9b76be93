/*
 * Checks that registering an object with an input component makes it its player's control object
 * and sets up that player's gamepad and the keyboard. It also checks that each tick passes the
 * player's Move to the component and that unregistering clears the binding.
 */
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class InputTests : EngineTest
    {
        private class RecordingInput : T3DInputComponent
        {
            /// <summary>
            /// The value -2 stands for "not yet called", so the test can tell that _SetupInput ran
            /// and which device indices it received.
            /// </summary>
            public int Gamepad = -2;
            public int Keyboard = -2;
            public Move LastMove;

            protected override void _SetupInput(InputMap inputMap, int gamepad, int keyboard)
            {
                Gamepad = gamepad;
                Keyboard = keyboard;
            }

            protected override void _UpdateInput(Move move, float dt)
            {
                LastMove = move;
            }
        }

        [Fact]
        public void RegisteringBindsThePlayerAndItsDevicesAndTicksPassItsMoves()
        {
            RecordingInput input = new RecordingInput();
            // Player index 1 should select the "gamepad1" device.
            input.PlayerIndex = 1;
            TorqueObject obj = NewObject(new T3DSceneComponent(), input);

            Assert.True(TorqueObjectDatabase.Instance.Register(obj));
            Player player = PlayerManager.Instance.GetPlayer(1);
            Assert.Same(obj, player.ControlObject);
            Assert.Equal(InputManager.Instance.FindDevice("gamepad1"), input.Gamepad);
            Assert.Equal(InputManager.Instance.FindDevice("keyboard"), input.Keyboard);
            Assert.Same(input, obj.Components.GetInterface<TorqueInterfaceWrap<T3DInputComponent>>("input", "").Wrap);

            ProcessList.Instance.AdvanceTime(ProcessList.TickSec);
            // The component receives the player's own Move instance, not a copy.
            Assert.Same(player.Move, input.LastMove);

            TorqueObjectDatabase.Instance.Unregister(obj);
            Assert.Null(player.ControlObject);
        }
    }
}
