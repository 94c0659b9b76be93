/*
 * Checks single match rules by setting wrestler fields directly and then calling the game's own
 * methods by hand: input, update, AI, energy loss and animation triggers. Most tests first let
 * MatchRun.ToMatch bring up a real match, so the wrestlers and Game statics are the ones the menus
 * built. Outcomes that rest on a random draw are checked by counting over many tries against a
 * wide range. The Game statics are shared between calls, so each step first sets every field it
 * later reads.
 */
using System;
using ArcadeWrestling;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // The rules the match modes rest on.
    public class MatchRulesTests
    {
        // The player presses B (K) at the head of the downed CPU with this much energy; true if the CPU stays down.
        static bool PinStaysDown(Wrestler human, Wrestler cpu, float energy)
        {
            // Every call rewrites both wrestlers' conditions and puts the player 5 units right of
            // the CPU, so repeated tries start from the same downed setup whatever the last try
            // left behind.
            cpu.penergy = energy;
            cpu.pcondition = "down";
            cpu.pstate = "down";
            cpu.pdecision = "notyet";
            human.pcondition = "fine";
            human.pstate = "stand";
            human.buttonB = false;
            human.pmodel.Position = cpu.pmodel.Position + new Vector2(5, 0);
            // Reset drops any key left over from earlier input. Stepping the feed by zero time
            // lets WrestlerInput read the K press in this same call, without running a game frame.
            InputFeed.Reset();
            InputFeed.Feed("K");
            InputFeed.Step(TimeSpan.Zero);
            human.WrestlerInput();
            // A try where the press did not start a pin fails the test, so it is never counted as
            // a kick-out.
            Assert.Equal("pin", human.pcondition);
            // Only pinrec3 counts as staying down; any other state the CPU ends in is treated as a
            // kick-out.
            return cpu.pstate == "pinrec3";
        }

        /// <summary>
        /// Makes `tries` fresh pin attempts at one energy. For example, 300 tries at energy 5 must
        /// give between 60 and 140 stays.
        /// </summary>
        static int StaysDown(Wrestler human, Wrestler cpu, float energy, int tries)
        {
            int down = 0;
            for (int i = 0; i < tries; i++)
                if (PinStaysDown(human, cpu, energy))
                    down++;
            return down;
        }

        [Fact]
        public void APinCountsThreeAndWinsOnlyOverAVictimThatStaysDown_WhoStaysDownRarelyUnlessSpent()
        {
            MatchRun.ToMatch(0, new[] { "Controller 1", "Computer AI" });
            Wrestler human = Game.wrestlers[0];
            Wrestler cpu = Game.wrestlers[1];

            // Negative energy must hold the victim down every time, 300 of 300. At 5 about a third
            // should stay down, and at 100 only a few; the ranges are wide enough for the random
            // draw.
            Assert.Equal(300, StaysDown(human, cpu, -1, 300));
            Assert.InRange(StaysDown(human, cpu, 5, 300), 60, 140);
            Assert.InRange(StaysDown(human, cpu, 100, 300), 1, 35);

            // Repeats until a try ends in a kick-out, so the three count triggers below run with
            // the victim no longer in pinrec3.
            while (PinStaysDown(human, cpu, 100))
            {
            }
            // A full count of three triggers on a victim who kicked out must decide nothing.
            for (int count = 0; count < 3; count++)
                human.OnAnimationTrigger(3);
            Assert.Equal("notyet", cpu.pdecision);

            // A fresh pin at -1 energy keeps the CPU in pinrec3. The decision is still open after
            // two counts and is made only on the third, which sets loser, winner and the result
            // image.
            PinStaysDown(human, cpu, -1);
            human.OnAnimationTrigger(3);
            human.OnAnimationTrigger(3);
            Assert.Equal("notyet", cpu.pdecision);
            human.OnAnimationTrigger(3);
            Assert.Equal("loser", cpu.pdecision);
            Assert.Equal("winner", human.pdecision);
            Assert.Equal("data/images/winner.png", Game.Match.message);
        }

        // Two CPUs grappling in the japan style (as the pause menu's X sets it): neither presses, so the dice name the winner at once.
        [Fact]
        public void TwoCpusGrapplingInTheJapanStyleHaveTheirWinnerAtOnce()
        {
            MatchRun.ToMatch(0, new[] { "Computer AI", "Computer AI" });
            // The style is set after ToMatch, so it is already in force for the first update
            // below.
            Game.grapplestyle = "japan";
            Wrestler a = Game.wrestlers[0], b = Game.wrestlers[1];
            GameRun.Frames(1);
            // One frame after the bell, both wrestlers are forced to fine and placed 5 units
            // apart, close enough for a's update to start a grapple.
            a.pcondition = "fine";
            b.pcondition = "fine";
            b.pmodel.Position = a.pmodel.Position + new Vector2(5, 0);

            // A single update of a, with no key fed, must both start the grapple and settle it:
            // the two firepro results have to be opposite.
            a.WrestlerUpdate();

            Assert.Equal("fireproGrapple", b.pcondition);
            Assert.Contains(a.firepro, new[] { "winner", "loser" });
            Assert.Equal(a.firepro == "winner" ? "loser" : "winner", b.firepro);
        }

        [Fact]
        public void DamageIsTheAmountByTheMatchFactorAndTheOptions_LevelsFallBelow155_81And10()
        {
            // The statics this test changes are saved here and restored in finally, because other
            // tests read the same Game.Match and Game.damage.
            Match match = Game.Match;
            int damage = Game.damage;
            int select = Game.currentWrestlerSelect;
            Game.Match = new Match("royal", 1.0, 4, 3, false, false);
            // With these settings, each unit passed to energyDown costs 6 energy. Worked example:
            // 230 - 12×6 = 158.
            Game.damage = 2;
            Wrestler w = new Wrestler();
            w.penergy = 230;
            w.plevel = 1;
            try
            {
                w.energyDown(12);
                Assert.Equal(158, w.penergy);
                // 158 is still at or above 155, so the level stays 1. One more unit gives 152,
                // which is below 155, so the level becomes 2.
                Assert.Equal(1, w.plevel);
                w.energyDown(1);
                Assert.Equal(2, w.plevel);
                // 152 - 72 = 80, just under 81, gives level 3. Then 80 - 72 = 8, under 10, gives
                // level 4.
                w.energyDown(12);
                Assert.Equal(80, w.penergy);
                Assert.Equal(3, w.plevel);
                w.energyDown(12);
                Assert.Equal(8, w.penergy);
                Assert.Equal(4, w.plevel);
            }
            finally
            {
                Game.Match = match;
                Game.damage = damage;
                Game.currentWrestlerSelect = select;
            }
        }

        [Fact]
        public void AnEliminationInTheRumbleBringsTheNextPickUntilNoneAreLeft()
        {
            // Type 3 with five picks; J and M are the keys that take the menus past the rumble
            // options. Only four wrestlers enter the ring, and the fifth pick waits in
            // singleChampWrestlers.
            MatchRun.ToMatch(3, new[] { "Controller 1", "Computer AI", "Computer AI", "Computer AI", "Computer AI" }, "J", "M");
            Assert.Same(Game.singleChampWrestlers[0], Game.wrestlers[0]);
            Assert.Equal(new[] { "one", "cpu", "cpu", "cpu" }, Array.ConvertAll(Game.wrestlers, w => w.pcontrol));
            Wrestler first = Game.wrestlers[2];

            // An elimination is completed by setting the condition and firing the end trigger (1).
            // The slot in Game.wrestlers is then refilled with the next unused pick, index 4.
            first.pcondition = "eliminated";
            first.OnAnimationTrigger(1);

            Assert.Equal("done", first.pstate);
            Assert.Same(Game.singleChampWrestlers[4], Game.wrestlers[2]);
            Assert.Equal("waitingformatch", Game.wrestlers[2].pcondition);
            // After 40 frames the entrant's position is compared, so the check covers where the
            // game moves it to, not only where it is put.
            GameRun.Frames(40);
            Assert.Equal(-0.428f, Game.wrestlers[2].pmodel.Position.X);
            Assert.True(Game.wrestlers[2].pmodel.Position.Y < -30);

            Wrestler second = Game.wrestlers[3];
            // With all five picks used, the second elimination only marks the wrestler done and
            // leaves the slot as it was.
            second.pcondition = "eliminated";
            second.OnAnimationTrigger(1);

            Assert.Same(second, Game.wrestlers[3]);
            Assert.Equal("done", second.pstate);
            Assert.Equal(5, Game.singleChampNum);
        }

        [Fact]
        public void TheCpuDraggingPicksAGrappleMoveByTheOpponentsLevel_OrAnIrishWhip_OrWaits()
        {
            MatchRun.ToMatch(0, new[] { "Controller 1", "Computer AI" });
            Wrestler human = Game.wrestlers[0];
            Wrestler cpu = Game.wrestlers[1];
            // One energy per opponent level, each on that level's side of the 155, 81 and 10
            // limits, so setting plevel and penergy stays consistent.
            float[] energies = { 230, 150, 70, 5 };
            for (int level = 1; level <= 4; level++)
            {
                // The grapple moves allowed for each level: myMoves entries 0–1 for level 1, 2–3
                // for level 2, 4–5 for level 3, and only entry 9 for level 4.
                string[] tier = level == 4 ? new[] { cpu.myMoves[9][0] } : new[] { cpu.myMoves[2 * level - 2][0], cpu.myMoves[2 * level - 1][0] };
                bool moved = false;
                for (int i = 0; i < 40; i++)
                {
                    // Both wrestlers are reset before every call, because AI(cpu) changes the
                    // CPU's pcondition and pstate.
                    cpu.pcondition = "drag";
                    cpu.pstate = "grapstand";
                    human.pcondition = "dragrec";
                    human.penergy = energies[level - 1];
                    human.plevel = level;
                    WrestlerAI.AI(cpu);
                    if (cpu.pcondition == "move" && cpu.pstate != "iwhip")
                    {
                        Assert.Contains(cpu.pstate, tier);
                        moved = true;
                    }
                    else
                        Assert.Contains(cpu.pstate, new[] { "iwhip", "grapstand" });
                }
                // Within 40 calls at least one must be a grapple move and not only whips or waits;
                // otherwise the level's branch was never reached.
                Assert.True(moved);
            }
        }
    }
}
