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
            { "pin", 70 }, { "pplex", 70 }, { "pinrec3", 72 }, { "pplexrec", 72 }, { "pinrec2", 44 }, { "grapple", 90 }, { "cageout", 300 }
        };
        /// <summary>
        /// Counts Fight calls, not frames. With two controls fighting each frame it rises twice per
        /// frame, so their quarter-second beats come twice as often.
        /// </summary>
        static int _tick;
        /// <summary>
        /// Keyed by Wrestler object. Pick clears both maps, so a new match never carries over frame
        /// counts from an earlier match's wrestlers.
        /// </summary>
        static Dictionary<Wrestler, string> _playing = new Dictionary<Wrestler, string>();
        static Dictionary<Wrestler, int> _frame = new Dictionary<Wrestler, int>();

        // A first run's title menu → type `type` (trial off for any other than 0) → for each pick its control ("Controller 1"..,
        // "Computer AI"; the menu asks only where the mode lets it) and the wrestler as many rows down the list; returns
        // when, after `thenKeys` (each moving the menu on), the bell has rung.
        public static void ToMatch(int type, string[] controls, params string[] thenKeys)
        {
            Pick(type, controls);
            foreach (string key in thenKeys)
            {
                // Each extra key must change Game.state, or Press keeps waiting on it.
                string before = Game.state;
                Press(key, () => Game.state != before);
            }
            GameRun.RunUntil(() => Game.state == "match", 10);
        }

        // ToMatch's menus up to the last pick.
        public static void Pick(int type, string[] controls)
        {
            EditorTests.FirstRunToTitleMenu();
            // Only exhibition single (type 0) runs in trial. Any other type would meet the
            // purchase prompt instead of the controller menu.
            Guide.IsTrialMode = type == 0;
            _playing.Clear();
            _frame.Clear();
            // Brings the cursor to row 0, so `type` Down presses land on that row.
            while (Game.titleYsPos > 0)
                Press("Up", null);
            Press("M", () => Game.state == "type");
            for (int i = 0; i < type; i++)
                Press("Down", null);
            Press("M", () => Game.state == "controllerselect");
            for (int i = 0; i < controls.Length; i++)
            {
                // Some modes skip the controller menu for a pick, and then only the wrestler is
                // chosen.
                if (Game.state == "controllerselect")
                {
                    // At most five Right presses. If the wanted control never shows, the pick goes
                    // on with whichever control is showing.
                    for (int n = 0; n < 5 && Game.playerControl != controls[i]; n++)
                        Press("Right", null);
                    Press("M", () => Game.state == "wselect");
                }
                // Pick i moves the cursor i rows down before confirming.
                for (int n = 0; n < i; n++)
                    Press("Down", null);
                int pick = Game.currentWrestlerSelect;
                // The last pick leaves wselect, while earlier picks stay in it and change the
                // selection, so either change ends the wait.
                Press("M", () => Game.state != "wselect" || Game.currentWrestlerSelect != pick);
            }
        }

        // Leaves the result for the title: the keyboard wrestler presses A (M) if still in the ring, else through the
        // pause menu's quit (Start, Y).
        public static void BackToTitle()
        {
            // The keyboard wrestler is the one with pcontrol "one". Array.Find gives null when
            // there is none, and that null takes the pause-menu path.
            Wrestler w = Array.Find(Game.wrestlers, x => x.pcontrol == "one");
            if (w != null && w.pactive)
                Play(() => Game.state != "match", 10, () => { if (InputFeed.Idle) InputFeed.Feed("M"); });
            else
            {
                Press("Enter", () => Game.paused);
                Press("I", () => Game.state != "match");
            }
            GameRun.RunUntil(() => Game.state == "menu", 10);
        }

        // Feeds a key line and steps until `done` holds (or the key is let go).
        public static void Press(string line, Func<bool> done)
        {
            // "subload" must be in the scene. If FindObject finds nothing, reading Position
            // throws.
            GameRun.RunUntil(() => ((T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload")).Position.X < 0, 5);
            InputFeed.Feed(line);
            GameRun.RunUntil(() => InputFeed.Idle && (done == null || done()), 10);
            GameRun.Frames(2);
        }

        // Steps match frames, with the art's triggers, until `done`; `each` runs before every frame (scripted keys).
        public static void Play(Func<bool> done, double seconds, Action each = null)
        {
            // 60 frames per second of game time, so 600 s allows 36000 frames. If `done` already
            // holds, no frame is stepped.
            for (int frame = 0; frame < seconds * 60 && !done(); frame++)
            {
                if (each != null)
                    each();
                Game.Instance.Tick();
                // Runs after Tick, so the triggers follow the state this frame's tick set.
                Art();
            }
            Xunit.Assert.True(done(), "not reached in " + seconds + " s of game time");
        }

        // The keyboard wrestler backs into his own corner (top left), fighting whatever comes, and tags his partner in with A.
        public static void TagOut(Wrestler human)
        {
            Play(() => human.pcondition == "tagging", 60, () =>
            {
                // When hit, grappled or busy, the wrestler fights back. Otherwise he walks left to
                // X ≤ -24, then up to Y ≤ -6, then presses A.
                if (human.pcondition != "fine")
                    Fight();
                else if (InputFeed.Idle)
                    InputFeed.Feed(human.pmodel.Position.X > -24 ? "Left" : human.pmodel.Position.Y > -6 ? "Up" : "M");
            });
        }

        // A player's plan (the keyboard for "one", else its pad, which here does not walk), while in
        // the ring: mash the colour shown; press the button the quick-time event shows; while dragging, a grapple move,
        // or with no referee and the opponent at level 4, drag them (backing away) to the ropes and over. Else every quarter second: in a
        // cage, climb out (or pull the climber down) while the opponent is down or climbing; a pin at a downed head;
        // else walk up to the opponent and punch (in the american style, grab with B). The keyboard goes for the pin at
        // once, not at the next quarter: a move leaves the opponent just out of reach, and another CPU could grab first,
        // each time in the same beat.
        public static void Fight()
        {
            Fight("one");
        }

        public static void Fight(string control)
        {
            // Incremented before the early returns, so the beat advances even on calls that do
            // nothing.
            _tick++;
            Wrestler w = Array.Find(Game.wrestlers, x => x.pcontrol == control);
            if (!InputFeed.Idle || w == null || !w.pactive || Game.state != "match")
                return;
            Wrestler o = w.pfocus;
            bool pin = Game.Match.pin && o.pcondition == "down" && w.distanceToXY(o.pmodel.MyHeadX, o.pmodel.MyHeadY, 10f, 3f);
            // A pad prefix is the capitalised control plus a dot: "two" gives "Two.", so A becomes
            // "Two.A".
            string pad = control == "one" ? null : char.ToUpper(control[0]) + control.Substring(1) + ".";
            // Keyboard buttons: A is M, B is K, X is J, Y is I.
            string a = pad == null ? "M" : pad + "A", b = pad == null ? "K" : pad + "B";
            string x = pad == null ? "J" : pad + "X", y = pad == null ? "I" : pad + "Y";
            // Green mashes A, blue mashes X, yellow mashes Y, and anything else mashes B.
            if (w.pMinigame2)
                InputFeed.Feed(w.minigreen.Visible ? a : w.miniblue.Visible ? x : w.miniyellow.Visible ? y : b);
            else if (w.pcondition == "playingthegame" && w.pmini == "")
                InputFeed.Feed(w.pminigoal == "a" ? a : w.pminigoal == "b" ? b : w.pminigoal == "x" ? x : y);
            else if (w.pcondition == "drag" && !Game.Match.referee && o.plevel == 4 && pad == null)
                InputFeed.Feed(o.pmodel.Position.X > w.pmodel.Position.X ? "Left" : "Right");
            else if (_tick % 15 != 0 && !(pad == null && pin))
                return;
            else if (w.pcondition == "drag")
                InputFeed.Feed(a);
            else if (w.pcondition != "fine")
                return;
            else if (pin)
                InputFeed.Feed(b);
            else if (pad != null)
                InputFeed.Feed(x);
            else if (Game.Match.name == "cage" && (o.pcondition == "down" || o.pcondition == "cage"))
                InputFeed.Feed(w.pmodel.Position.Y < -8.9 ? "Up+I" : "Up");
            else if (Math.Abs(o.pmodel.Position.X - w.pmodel.Position.X) > (o.pcondition == "fine" || o.pcondition == "strike" ? 12 : 8))
                InputFeed.Feed(o.pmodel.Position.X > w.pmodel.Position.X ? "Right" : "Left");
            else if (Math.Abs(o.pmodel.Position.Y - w.pmodel.Position.Y) > 2)
                InputFeed.Feed(o.pmodel.Position.Y > w.pmodel.Position.Y ? "Down" : "Up");
            else
                InputFeed.Feed(Game.grapplestyle == "american" ? b : x);
        }

        // A sequence fires its impact (2) after 10 frames (a cage climb at its top), its count or slam (3) after 14 (a pin counts three times), its end (1) last.
        // A top-rope dive leaves the rope (3) at once and lands (2) a second later.
        public static void Art()
        {
            if (Game.wrestlers == null || (Game.state != "match" && Game.state != "nextchal"))
                return;
            foreach (Wrestler w in Game.wrestlers)
            {
                if (w == null || w.pmodel == null || w.pmodel.OnAnimationTrigger == null)
                    continue;
                string playing;
                // A newly seen sequence starts at frame 0. The frame it is first seen on is not
                // counted.
                if (!_playing.TryGetValue(w, out playing) || playing != w.pstate)
                {
                    _playing[w] = w.pstate;
                    _frame[w] = 0;
                    continue;
                }
                // A null or held sequence keeps its entry and frame count but never advances.
                if (w.pstate == null || _held.Contains(w.pstate))
                    continue;
                // Frames count from 1.
                int f = ++_frame[w];
                bool pin = w.pstate == "pin" || w.pstate == "pplex";
                bool dive = w.pcondition == "topropestrike";
                int end;
                if (!_length.TryGetValue(w.pstate, out end))
                    end = dive ? 70 : 24;
                if (f == (w.pstate == "cageout" ? 290 : dive ? 60 : 10))
                    w.OnAnimationTrigger(2);
                // A pin or pplex fires 3 at frames 14, 34 and 54, twenty frames apart, all before
                // its end at 70.
                if (f == (dive ? 2 : 14) || (pin && (f == 34 || f == 54)))
                    w.OnAnimationTrigger(3);
                // A trigger fired earlier this frame may have started another sequence. In that
                // case the old sequence gets no end trigger.
                if (f == end && w.pstate == _playing[w])
                {
                    w.OnAnimationTrigger(1);
                    _frame[w] = 0;
                    // Null makes the next frame see a change, so a sequence repeated under the
                    // same name is counted afresh.
                    _playing[w] = null;
                }
            }
        }
    }
}
