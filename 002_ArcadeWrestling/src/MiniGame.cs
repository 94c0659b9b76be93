using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T2D;

namespace ArcadeWrestling
{
    // The grapple quick-time event: both wrestlers race to press the button shown (pminigoal). A human
    // presses it in WrestlerInput; a CPU presses it after a reaction time set by the difficulty (give or take 50 ms, so two CPUs do not tie). The
    // first right press wins (pminigamewinner); the "grapple" animation's end reads the outcome.
    public static class MiniGame
    {
        public static void StartMiniGame(Wrestler grappler)
        {
            Wrestler grappled = grappler.pfocus;
            grappler.pcondition = "playingthegame";
            grappled.pcondition = "playingthegame";
            grappler.pminigamewinner = false;
            grappled.pminigamewinner = false;

            // The grapple's own copy of that colour's sprite: the sprite itself is player one's button mash.
            T2DSceneObject prompt = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>(promptFor(grappler.pminigoal)).Clone() as T2DSceneObject;
            TorqueObjectDatabase.Instance.Register(prompt);
            // Centred between the two heads and 8 below the smaller head Y. Heads at x 10 and 30,
            // y 5 and 7, give (20, -3).
            prompt.Position = new Vector2((grappler.pmodel.MyHeadX + grappled.pmodel.MyHeadX) / 2.0f, Math.Min(grappler.pmodel.MyHeadY, grappled.pmodel.MyHeadY) - 8.0f);
            prompt.Layer = 1;
            prompt.Visible = true;
            grappler.pmyQT = prompt;
            // Both wrestlers hold the same prompt, so hiding it for one hides it for the other.
            grappled.pmyQT = prompt;

            if (grappler.pcontrol == "cpu")
            {
                // Delay in ms is the difficulty's reaction time plus 0 to 49 from this wrestler's
                // own random; easy gives 1200 to 1249.
                Game.Instance.Engine.RealTimeSchedule.Schedule(reactionTime() + grappler.prandom.Next(50), cpuPress, grappler);
            }
            if (grappled.pcontrol == "cpu")
            {
                Game.Instance.Engine.RealTimeSchedule.Schedule(reactionTime() + grappled.prandom.Next(50), cpuPress, grappled);
            }
        }

        // The colour of the button's sprite: green A, red B, blue X, yellow Y.
        static string promptFor(string goal)
        {
            switch (goal)
            {
                case "a":
                    return "minigreen1";
                case "b":
                    return "minired1";
                case "x":
                    return "miniblue1";
                // Any goal other than a, b or x, including y, gets the yellow sprite.
                default:
                    return "miniyellow1";
            }
        }

        /// <summary>
        /// Milliseconds before a CPU presses: hard 500, easy 1200, any other difficulty 800.
        /// </summary>
        static int reactionTime()
        {
            if (Game.difficulty == "hard")
            {
                return 500;
            }
            if (Game.difficulty == "easy")
            {
                return 1200;
            }
            return 800;
        }

        static void cpuPress(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            Wrestler cpu = (Wrestler)scheduleEventArguments.DataToSend;
            // The scheduled press can fire after the match or the grapple has ended, or after a
            // press is already in. In those cases it does nothing.
            if (Game.state != "match" || cpu.pcondition != "playingthegame" || cpu.pmini != "")
            {
                return;
            }
            cpu.pmini = cpu.pminigoal;
            cpu.pcondition = "mademychoice";
            // If the other wrestler already pressed the goal, they won first and this press
            // changes nothing more.
            if (cpu.pfocus.pmini != cpu.pminigoal)
            {
                cpu.pmyQT.Visible = false;
                // The other side may have pressed a wrong button: the prompt still hides, but
                // nobody is marked winner here.
                if (cpu.pfocus.pmini == "")
                {
                    cpu.pminigamewinner = true;
                    Audio.Play("pupsound");
                }
            }
        }
    }
}
