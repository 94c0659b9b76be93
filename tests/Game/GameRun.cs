using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.GFX;
using RenveBex.Torque.GUI;

namespace Tests.Wrestling
{
    // Starts the game through Game.Main on the stand-ins, in its own folder, and steps it frame by frame.
    static class GameRun
    {
        public static StringWriter Start()
        {
            // Restores the statics first, so each run starts from the values the program began
            // with, not those an earlier test left.
            FreshStatics();
            // Relative paths such as "savegame.sav" resolve against the test output folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            StringWriter screen = new StringWriter();
            Screen.Out = screen;
            InputFeed.Reset();
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true;
            ArcadeWrestling.Game.state = null;
            ArcadeWrestling.Game.paused = false;
            // With Stepped set, Main returns and frames advance only through Tick.
            Microsoft.Xna.Framework.Game.Stepped = true;
            ArcadeWrestling.Game.Main();
            return screen;
        }

        // The game's static fields as the program starts, for each start to begin from (as a new program would).
        static readonly FieldInfo[] _statics = typeof(ArcadeWrestling.Game).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        /// <summary>
        /// Captured once, before any start. Arrays are deep-copied so the game's writes into them
        /// cannot reach the kept values, but other reference objects are shared.
        /// </summary>
        static readonly object[] _firstValues = Array.ConvertAll(_statics, field => Copy(field.GetValue(null)));

        static void FreshStatics()
        {
            for (int i = 0; i < _statics.Length; i++)
                _statics[i].SetValue(null, Copy(_firstValues[i]));
        }

        static object Copy(object value)
        {
            Array array = value as Array;
            if (array == null)
                return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Copy(copy.GetValue(i)), i);
            return copy;
        }

        // Steps frames until the condition holds; fails past the limit (in seconds of game time).
        public static void RunUntil(Func<bool> done, double seconds)
        {
            // Sixty frames per second of game time. The condition is checked before each frame and
            // once more past the limit.
            for (int frame = 0; frame < seconds * 60; frame++)
            {
                if (done())
                    return;
                ArcadeWrestling.Game.Instance.Tick();
            }
            Xunit.Assert.True(done(), "not reached in " + seconds + " s of game time");
        }

        // Presses each key or button in turn (or types the line into the guide's keyboard), then lets the game see them released.
        public static void Press(params string[] lines)
        {
            foreach (string line in lines)
                InputFeed.Feed(line);
            // The limit allows one second per line. A visible guide counts as done, because a
            // typed line waits for its keyboard.
            RunUntil(() => InputFeed.Idle || Microsoft.Xna.Framework.GamerServices.Guide.IsVisible, lines.Length);
            // Eight more frames let the game see the keys released before the next press.
            Frames(8);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                ArcadeWrestling.Game.Instance.Tick();
        }

        public static string OnCanvas()
        {
            GUIControl control = GUICanvas.Instance.ContentControl;
            return control == null ? null : control.GetType().Name;
        }
    }
}
