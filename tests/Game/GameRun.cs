using System;
using System.IO;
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
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            StringWriter screen = new StringWriter();
            Screen.Out = screen;
            InputFeed.Reset();
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true;
            ArcadeWrestling.Game.state = null;
            ArcadeWrestling.Game.paused = false;
            Microsoft.Xna.Framework.Game.Stepped = true;
            ArcadeWrestling.Game.Main();
            return screen;
        }

        // Steps frames until the condition holds; fails past the limit (in seconds of game time).
        public static void RunUntil(Func<bool> done, double seconds)
        {
            for (int frame = 0; frame < seconds * 60; frame++)
            {
                if (done())
                    return;
                ArcadeWrestling.Game.Instance.Tick();
            }
            Xunit.Assert.True(done(), "not reached in " + seconds + " s of game time");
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
