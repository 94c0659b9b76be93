using System;
using System.Collections.Generic;
using System.Linq;
using ArcadeWrestling;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using Xunit;
using Assert = Xunit.Assert;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // The championship ladders and the steel (most pins in 5:00) matches, from the title menu to their result.
    public class ChampionshipTests
    {
        /// <summary>
        /// Controller 1 comes first, so the keyboard wrestler is always picks[0]; a slice of this
        /// array sets how many enter.
        /// </summary>
        static readonly string[] _picks = { "Controller 1", "Computer AI", "Computer AI", "Computer AI", "Computer AI", "Computer AI", "Computer AI", "Computer AI" };

        static bool Result()
        {
            return Game.Match.message != "data/images/nothing.png";
        }

        // Plays the ladder's match to its result (keyboard wrestler fighting, or idle), notes its type and difficulty,
        // then the keyboard wrestler presses A (M) and the result is taken.
        static string PlayLadderMatch(bool fight)
        {
            // Noted before the match is played, while Match and difficulty still describe it.
            string seen = Game.Match.name + " " + Game.difficulty;
            MatchRun.Play(Result, 900, fight ? MatchRun.Fight : (Action)null);
            // M is fed only when the input is idle, so a press is never queued on top of one not
            // yet read.
            MatchRun.Play(() => Game.state != "match", 10, () => { if (InputFeed.Idle) InputFeed.Feed("M"); });
            GameRun.Frames(1);
            return seen;
        }

        static void NextLadderMatch()
        {
            // Between ladder matches the winner is shown the victories screen before the next
            // match is set up.
            Assert.Equal("data/images/victories.png", Game.Match.message);
            GameRun.RunUntil(() => Game.state == "match", 10);
        }

        static void ChampionToTitle(Wrestler champion)
        {
            Assert.Equal("nextchal", Game.state);
            Assert.Equal("champ", champion.pcondition);
            Assert.Equal("data/images/champ.png", Game.Match.message);
            GameRun.Frames(1);
            // The belt is found one frame after the champ screen.
            T2DSceneObject belt = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelt");
            // The belt's X must lie within one of MyHandX - 1: with MyHandX at 50, anything from
            // 48 to 50 passes. Y must match exactly.
            Assert.InRange(belt.Position.X - champion.pmodel.MyHandX + 1, -1, 1);
            Assert.Equal(champion.pmodel.MyHandY, belt.Position.Y);
            MatchRun.Press("M", null);
            GameRun.RunUntil(() => Game.state == "menu", 10);
        }

        [Fact]
        public void SingleChampionshipBeatsThreeOpponentsInTurn_TheLastButOneInTheCage_AndEndsWithTheBelt()
        {
            // Four picks give the player and three opponents; picks[m] is the opponent of match m.
            MatchRun.ToMatch(4, _picks[0..4], "J");
            Wrestler[] picks = Game.singleChampWrestlers;
            Assert.Equal(4, picks.Length);
            List<string> seen = new List<string>();
            for (int m = 1; m <= 3; m++)
            {
                Assert.Same(picks[0], Game.wrestlers[0]);
                Assert.Same(picks[m], Game.wrestlers[1]);
                seen.Add(PlayLadderMatch(true));
                Assert.Equal("winner", picks[0].pdecision);
                if (m < 3)
                    NextLadderMatch();
            }
            // Only the second match is in the cage, and the difficulty stays easy until the final.
            Assert.Equal(new[] { "single easy", "cage easy", "single hard" }, seen);
            // The last opponent is still CPU-controlled when the belt is won.
            Assert.Equal("cpu", picks[3].pcontrol);
            ChampionToTitle(picks[0]);
        }

        [Fact]
        public void TagChampionshipBeatsThreeTeamsInTurnAndEndsWithTheBelts()
        {
            MatchRun.ToMatch(5, _picks, "J");
            Wrestler[] picks = Game.tagChampWrestlers;
            Assert.Equal(8, picks.Length);
            List<string> seen = new List<string>();
            for (int m = 1; m <= 3; m++)
            {
                Assert.Same(picks[0], Game.wrestlers[0]);
                Assert.Same(picks[1], Game.wrestlers[1]);
                // Match m is against picks 2m and 2m+1. Their order in the ring is not fixed, so
                // it is sorted by pick index before comparing.
                Assert.Equal(new[] { picks[2 * m], picks[2 * m + 1] }, new[] { Game.wrestlers[2], Game.wrestlers[3] }.OrderBy(w => Array.IndexOf(picks, w)));
                seen.Add(PlayLadderMatch(true));
                Assert.Equal("winner", picks[0].pdecision);
                if (m < 3)
                    NextLadderMatch();
            }
            Assert.Equal(new[] { "tag easy", "tag easy", "tag hard" }, seen);
            // The player's partner gets a champion condition of its own.
            Assert.Equal("champtoo", picks[1].pcondition);
            ChampionToTitle(picks[0]);
        }

        // The player tags his partner in and waits on the apron: the partner, in the ring at each result, leaves it with
        // A (M) each time, and the ladder goes on.
        [Fact]
        public void TagChampionshipGoesOnWhileThePlayerTagsOutAndWaitsOnTheApron()
        {
            MatchRun.ToMatch(5, _picks, "J");
            Game.difficulty = "medium"; // easy CPUs press later than the grapple here lasts, so two of them grapple on and on
            for (int m = 1; m <= 2; m++)
            {
                // The tag-out is done again each match, so the player waits on the apron in every
                // one.
                MatchRun.TagOut(Game.wrestlers[0]);
                PlayLadderMatch(false);
                NextLadderMatch();
            }
        }

        // Five picks: the second win makes it medium (for the cage match before the final), the final is hard; losing it
        // ends the ladder back at the title, with no belt.
        [Fact]
        public void SingleChampionshipOfFourOpponentsTurnsMediumAtTheCageAndHardAtTheFinal_AndALossEndsIt()
        {
            MatchRun.ToMatch(4, _picks[0..5], "J");
            Wrestler[] picks = Game.singleChampWrestlers;
            List<string> seen = new List<string>();
            for (int m = 1; m <= 4; m++)
            {
                Assert.Same(picks[m], Game.wrestlers[1]);
                // The final is played idle, so the player loses it.
                seen.Add(PlayLadderMatch(m < 4));
                if (m < 4)
                    NextLadderMatch();
            }

            Assert.Equal(new[] { "single easy", "single easy", "cage medium", "single hard" }, seen);
            Assert.Equal("loser", picks[0].pdecision);
            // A lost final never reaches the next-challenger screen.
            Assert.NotEqual("nextchal", Game.state);
            GameRun.RunUntil(() => Game.state == "menu", 10);
        }

        // The most pins at 0:00 win; the CPUs pin each other too, so the dice may let one of them win or tie (sudden death).
        [Theory]
        [InlineData(9, 2)]
        [InlineData(10, 4)]
        public void SteelMatchIsWonByTheMostPinsWhenTheClockRunsOut(int type, int wrestlers)
        {
            MatchRun.ToMatch(type, _picks[0..wrestlers]);
            // The clock already reads 4:59 once the match has started.
            Assert.Equal(4, Game.minutes);
            Assert.Equal(59, Game.seconds);

            MatchRun.Play(Result, 900, MatchRun.Fight);

            Assert.Equal(0, Game.minutes);
            // Result holds only once a result message shows, so any sudden death is over here and
            // exactly one winner is expected.
            Wrestler winner = Array.Find(Game.wrestlers, w => w.pdecision == "winner");
            // The message follows the winner: loser.png when a CPU wins, winner.png when a player
            // does.
            Assert.Equal(winner.pcontrol == "cpu" ? "data/images/loser.png" : "data/images/winner.png", Game.Match.message);
            Assert.All(Array.FindAll(Game.wrestlers, w => w != winner), w =>
            {
                Assert.Equal("loser", w.pdecision);
                // Strictly fewer pins: nobody ties the winner.
                Assert.True(w.psteelCount < winner.psteelCount);
            });
            // The steel clock text ends by naming the winner and the winner's pin count.
            Assert.Contains(winner.myName + ": " + winner.psteelCount, Game.steelTime);
            MatchRun.BackToTitle();
        }

        // Two idle players tie 0-0 at 0:00: sudden death, rechecked each half second, until the first pin decides it.
        [Fact]
        public void SteelTieAtTheEndGoesToSuddenDeathUntilAPinBreaksIt()
        {
            MatchRun.ToMatch(9, new[] { "Controller 1", "Controller 2" });

            MatchRun.Play(() => Game.minutes == 0 && Game.seconds <= 0, 310);
            // In sudden death the seconds keep counting below zero, one per half-second recheck,
            // so -4 comes two seconds in, within the 2.1 given.
            MatchRun.Play(() => Game.seconds == -4, 2.1);
            Assert.Contains("Sudden Death!", Game.steelTime);
            // No result shows while the score is still 0-0.
            Assert.False(Result());

            MatchRun.Play(Result, 600, MatchRun.Fight);

            // Only wrestler 0 fights, so the one pin, and the win, are his.
            Assert.Equal("winner", Game.wrestlers[0].pdecision);
            Assert.Equal(1, Game.wrestlers[0].psteelCount);
            Assert.Equal(0, Game.wrestlers[1].psteelCount);
            MatchRun.BackToTitle();
        }
    }
}
