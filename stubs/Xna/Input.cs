// Stand-in for XNA Framework 3.1 input (Microsoft.Xna.Framework.Input): gamepads and keyboard.
// There are no devices: InputFeed takes lines (from standard input, or from a test), each naming one Keys
// value ("Enter", "M") or one pad button ("One.A", "Two.DPadUp"; that pad is then connected), a left stick pushed
// all the way being a button too ("Two.LeftThumbstickRight"), or several joined by '+' ("Up+I") to be held together,
// and holds it down for 0.1 s of game time; lines that come sooner wait their turn. The keyboard is player One's
// chatpad. While the guide's on-screen keyboard shows, the next line is the text typed instead.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released = 0,
        Pressed = 1
    }

    [Flags]
    public enum Buttons
    {
        DPadUp = 1,
        DPadDown = 2,
        DPadLeft = 4,
        DPadRight = 8,
        Start = 16,
        LeftShoulder = 256,
        RightShoulder = 512,
        A = 4096,
        B = 8192,
        X = 16384,
        Y = 32768,
        LeftThumbstickLeft = 2097152,
        LeftThumbstickUp = 268435456,
        LeftThumbstickDown = 536870912,
        LeftThumbstickRight = 1073741824
    }

    public enum Keys
    {
        Enter = 13,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        I = 73, J, K, M = 77, O = 79, P
    }

    public static class InputFeed
    {
        private const double HoldSeconds = 0.1;

        private static Queue<string> _waiting = new Queue<string>();
        private static HashSet<Keys> _keys = new HashSet<Keys>();
        private static Buttons[] _buttons = new Buttons[4];
        private static bool[] _connected = new bool[4];
        private static double _heldFor = -1;
        private static bool _gap;

        /// <summary>Set while the guide's on-screen keyboard waits for the next line.</summary>
        internal static Action<string> TextWanted;

        /// <summary>Nothing held or waiting (the guide's keyboard may wait for a line that never comes).</summary>
        public static bool Idle
        {
            get { return _waiting.Count == 0 && _heldFor < 0; }
        }

        public static void Feed(string line)
        {
            if (TextWanted != null)
            {
                Action<string> typed = TextWanted;
                TextWanted = null;
                typed(line.TrimEnd('\r'));
                return;
            }
            line = line.Trim();
            if (line.Length > 0)
                _waiting.Enqueue(line);
        }

        /// <summary>Moves the held key or button on by one frame; called by Game before each Update.</summary>
        public static void Step(TimeSpan elapsed)
        {
            if (_heldFor >= 0)
            {
                _heldFor += elapsed.TotalSeconds;
                if (_heldFor >= HoldSeconds + 1e-9)
                {
                    _keys.Clear();
                    for (int i = 0; i < 4; i++)
                        _buttons[i] = 0;
                    _heldFor = -1;
                    _gap = true;
                }
                return;
            }
            if (_gap)
            {
                _gap = false;
                return;
            }
            while (_waiting.Count > 0 && _heldFor < 0)
                _Press(_waiting.Dequeue());
        }

        /// <summary>Lets go of everything and forgets what waits (tests start from here).</summary>
        public static void Reset()
        {
            _waiting.Clear();
            _keys.Clear();
            for (int i = 0; i < 4; i++)
            {
                _buttons[i] = 0;
                _connected[i] = false;
            }
            _heldFor = -1;
            _gap = false;
            TextWanted = null;
        }

        private static void _Press(string line)
        {
            if (line.Contains("+"))
            {
                foreach (string part in line.Split('+'))
                    _Press(part.Trim());
                return;
            }
            int dot = line.IndexOf('.');
            if (dot > 0)
            {
                PlayerIndex pad;
                Buttons button;
                if (Enum.TryParse(line.Substring(0, dot), true, out pad) && Enum.TryParse(line.Substring(dot + 1), true, out button))
                {
                    _connected[(int)pad] = true;
                    _buttons[(int)pad] |= button;
                    _heldFor = 0;
                    return;
                }
            }
            else
            {
                Keys key;
                if (Enum.TryParse(line, true, out key))
                {
                    _keys.Add(key);
                    _heldFor = 0;
                    return;
                }
            }
            Console.Error.WriteLine("input: no key or pad button named \"" + line + "\"");
        }

        internal static bool IsKeyDown(Keys key)
        {
            return _keys.Contains(key);
        }

        internal static Buttons ButtonsOf(PlayerIndex pad)
        {
            return _buttons[(int)pad];
        }

        internal static bool IsConnected(PlayerIndex pad)
        {
            return _connected[(int)pad];
        }
    }

    public struct KeyboardState
    {
        private Keys[] _pressed;

        internal KeyboardState(Keys[] pressed)
        {
            _pressed = pressed;
        }

        public bool IsKeyDown(Keys key)
        {
            return _pressed != null && Array.IndexOf(_pressed, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            List<Keys> pressed = new List<Keys>();
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
            {
                if (InputFeed.IsKeyDown(key))
                    pressed.Add(key);
            }
            return new KeyboardState(pressed.ToArray());
        }

        /// <summary>The given player's chatpad: the keyboard is player One's; the others have no keys down.</summary>
        public static KeyboardState GetState(PlayerIndex playerIndex)
        {
            return playerIndex == PlayerIndex.One ? GetState() : new KeyboardState();
        }
    }

    public struct GamePadButtons
    {
        private Buttons _buttons;

        public GamePadButtons(Buttons buttons)
        {
            _buttons = buttons;
        }

        public ButtonState A { get { return _State(Buttons.A); } }
        public ButtonState B { get { return _State(Buttons.B); } }
        public ButtonState X { get { return _State(Buttons.X); } }
        public ButtonState Y { get { return _State(Buttons.Y); } }
        public ButtonState Start { get { return _State(Buttons.Start); } }
        public ButtonState LeftShoulder { get { return _State(Buttons.LeftShoulder); } }
        public ButtonState RightShoulder { get { return _State(Buttons.RightShoulder); } }

        private ButtonState _State(Buttons button)
        {
            return (_buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;

        /// <summary>The left stick pushed all the way by the LeftThumbstick buttons held (up positive, as in XNA).</summary>
        internal GamePadThumbSticks(Buttons held)
        {
            Left = new Vector2(_Axis(held, Buttons.LeftThumbstickRight, Buttons.LeftThumbstickLeft), _Axis(held, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown));
        }

        private static float _Axis(Buttons held, Buttons plus, Buttons minus)
        {
            return ((held & plus) != 0 ? 1f : 0f) - ((held & minus) != 0 ? 1f : 0f);
        }
    }

    public struct GamePadState
    {
        private Buttons _buttons;

        internal GamePadState(Buttons buttons)
        {
            _buttons = buttons;
        }

        public GamePadButtons Buttons
        {
            get { return new GamePadButtons(_buttons); }
        }

        public GamePadThumbSticks ThumbSticks
        {
            get { return new GamePadThumbSticks(_buttons); }
        }

        public bool IsButtonDown(Buttons button)
        {
            return (_buttons & button) == button;
        }

        public bool IsButtonUp(Buttons button)
        {
            return !IsButtonDown(button);
        }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(InputFeed.ButtonsOf(playerIndex));
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return InputFeed.IsConnected(playerIndex);
        }
    }
}
