using System;
using System.Collections.Generic;
using ArcadeWrestling;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // Plays a match from the title menu: picks the type and each wrestler's control in the menus, then steps the
    // frames, firing each wrestler's animation triggers where the art would.
    static class MatchRun
    {
        // Held or looping sequences: they fire no trigger.
        static readonly HashSet<string> _held = new HashSet<string>
        {
            "stand", "walk", "walkb", "run", "down", "drag", "dragrec", "grapstand", "grapstandrec", "energy",
            "topropewait", "topropewaitright", "winner", "champion", "championtag", "standingdizzy", "done"
        };
        // Frames a sequence lasts where not the usual 24: a pin counts three, its victim stays down for it or kicks out.
        static readonly Dictionary<string, int> _length = new Dictionary<string, int>
        {
            { "pin", 70 }, { "pplex", 70 }, { "pinrec3", 72 }, { "pplexrec", 72 }, { "pinrec2", 44 }, { "grapple", 90 }
        };
        static int _tick;
        static Dictionary<Wrestler, string> _playing = new Dictionary<Wrestler, string>();
        static Dictionary<Wrestler, int> _frame = new Dictionary<Wrestler, int>();

        // Title menu → type `type` (trial off for any other than 0) → for each pick its control ("Controller 1"..,
        // "Computer AI") and the wrestler `picks` rows down the list; returns when the bell has rung.
        public static void ToMatch(int type, params string[] controls)
        {
            StartupTests.ToTitleMenu();
            Guide.IsTrialMode = type == 0;
            _playing.Clear();
            _frame.Clear();
            Press("M", () => Game.state == "type");
            for (int i = 0; i < type; i++)
                Press("Down", null);
            Press("M", () => Game.state == "controllerselect");
            for (int i = 0; i < controls.Length; i++)
            {
                GameRun.RunUntil(() => Game.state == "controllerselect", 5);
                for (int n = 0; n < 5 && Game.playerControl != controls[i]; n++)
                    Press("Right", null);
                Press("M", () => Game.state == "wselect");
                for (int n = 0; n < i; n++)
                    Press("Down", null);
                Press("M", () => Game.state != "wselect");
            }
            GameRun.RunUntil(() => Game.state == "match", 10);
        }

        // Feeds a key line and steps until `done` holds (or the key is let go).
        public static void Press(string line, Func<bool> done)
        {
            GameRun.RunUntil(() => ((T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload")).Position.X < 0, 5);
            InputFeed.Feed(line);
            GameRun.RunUntil(() => InputFeed.Idle && (done == null || done()), 10);
            GameRun.Frames(2);
        }

        // Steps match frames, with the art's triggers, until `done`; `each` runs before every frame (scripted keys).
        public static void Play(Func<bool> done, double seconds, Action each = null)
        {
            for (int frame = 0; frame < seconds * 60 && !done(); frame++)
            {
                if (each != null)
                    each();
                Game.Instance.Tick();
                Art();
            }
            Xunit.Assert.True(done(), "not reached in " + seconds + " s of game time");
        }

        // The keyboard player's plan, a key every quarter second: the button the quick-time event shows, a grapple move
        // while dragging, a pin at a downed head, else walk up to the opponent and punch.
        public static void Fight(Wrestler w)
        {
            if (!InputFeed.Idle || ++_tick % 15 != 0)
                return;
            Wrestler o = w.pfocus;
            if (w.pcondition == "playingthegame" && w.pmini == "")
                InputFeed.Feed(w.pminigoal == "a" ? "M" : w.pminigoal == "b" ? "K" : w.pminigoal == "x" ? "J" : "I");
            else if (w.pcondition == "drag" || w.pcondition == "over")
                InputFeed.Feed("M");
            else if (w.pcondition != "fine")
                return;
            else if (o.pcondition == "down" && w.distanceToXY(o.pmodel.MyHeadX, o.pmodel.MyHeadY, 10f, 3f))
                InputFeed.Feed("K");
            else if (Math.Abs(o.pmodel.Position.X - w.pmodel.Position.X) > 12)
                InputFeed.Feed(o.pmodel.Position.X > w.pmodel.Position.X ? "Right" : "Left");
            else if (Math.Abs(o.pmodel.Position.Y - w.pmodel.Position.Y) > 2)
                InputFeed.Feed(o.pmodel.Position.Y > w.pmodel.Position.Y ? "Down" : "Up");
            else
                InputFeed.Feed("J");
        }

        // A sequence fires its impact (2) after 10 frames, its count or slam (3) after 14 (a pin counts three times), its end (1) last.
        public static void Art()
        {
            if (Game.wrestlers == null || (Game.state != "match" && Game.state != "nextchal"))
                return;
            foreach (Wrestler w in Game.wrestlers)
            {
                if (w == null || w.pmodel == null || w.pmodel.OnAnimationTrigger == null)
                    continue;
                string playing;
                if (!_playing.TryGetValue(w, out playing) || playing != w.pstate)
                {
                    _playing[w] = w.pstate;
                    _frame[w] = 0;
                    continue;
                }
                if (w.pstate == null || _held.Contains(w.pstate))
                    continue;
                int f = ++_frame[w];
                bool pin = w.pstate == "pin" || w.pstate == "pplex";
                int end;
                if (!_length.TryGetValue(w.pstate, out end))
                    end = 24;
                if (f == 10)
                    w.OnAnimationTrigger(2);
                if (f == 14 || (pin && (f == 34 || f == 54)))
                    w.OnAnimationTrigger(3);
                if (f == end && w.pstate == _playing[w])
                {
                    w.OnAnimationTrigger(1);
                    _frame[w] = 0;
                    _playing[w] = null;
                }
            }
        }
    }
}
