using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ArcadeWrestling
{
    // Remembers the pads and the keyboard from the frame before, so that a press counts only on the frame it starts.
    public static class InputHelper
    {
        /// <summary>
        /// One slot for each of the four PlayerIndex values; index i is cast straight to the pad it
        /// reads.
        /// </summary>
        static GamePadState[] _currentPads = new GamePadState[4];
        static GamePadState[] _previousPads = new GamePadState[4];
        static KeyboardState _currentKeys;
        static KeyboardState _previousKeys;

        // Called once per frame, before anything reads input.
        public static void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                // The old state has to be copied before the new one is read. In the other order
                // both slots would hold this frame's state, and no press would ever count as new.
                _previousPads[i] = _currentPads[i];
                _currentPads[i] = GamePad.GetState((PlayerIndex)i);
            }
            _previousKeys = _currentKeys;
            _currentKeys = Keyboard.GetState();
        }

        // True on the frame the button goes down on any pad.
        public static bool IsNewPress(Buttons button)
        {
            for (int i = 0; i < 4; i++)
            {
                // Before the first Update both states are default, so no button reads as down.
                if (_currentPads[i].IsButtonDown(button) && _previousPads[i].IsButtonUp(button))
                    return true;
            }
            return false;
        }

        // True on the frame the key goes down.
        public static bool IsNewPress(Keys key)
        {
            // Down now and up last frame, so holding the key reports true for one frame only.
            return _currentKeys.IsKeyDown(key) && _previousKeys.IsKeyUp(key);
        }
    }
}
