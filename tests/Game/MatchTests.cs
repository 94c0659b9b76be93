/*
 * Plays whole matches from the title menu through MatchRun. ToMatch picks the type and each
 * control, and Play steps frames with Fight feeding keys until a result image shows. The winner,
 * the loser's state and the final fields are then checked, and BackToTitle leaves. Winner ties the
 * shown image to who won, and HumanAnd builds a control list with the keyboard player first. Each
 * Play has a limit in game seconds, so a match that stalls fails with the "not reached" message
 * instead of running on.
 */
using System;
using ArcadeWrestling;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // Each match mode from the title menu, through its menus, the bell and the match, to its result and back.
    public class MatchTests
    {
        /// <summary>
        /// Holds five entries, enough for the largest list used here: a human and five CPUs in the
        /// rumble. HumanAnd therefore takes 0 to 5.
        /// </summary>
        static readonly string[] _cpus = { "Computer AI", "Computer AI", "Computer AI", "Computer AI", "Computer AI" };

        static string[] HumanAnd(int cpus)
        {
            // Example: HumanAnd(3) gives Controller 1 followed by three Computer AI, four picks in
            // all.
            string[] controls = new string[cpus + 1];
            controls[0] = "Controller 1";
            Array.Copy(_cpus, 0, controls, 1, cpus);
            return controls;
        }

        static bool Result()
        {
            // The result image stays nothing.png until the match is decided, so any other image
            // ends Play.
            return Game.Match.message != "data/images/nothing.png";
        }

        // The winner. The result image says whether a player won (a rumble crowns its king): the last one standing
        // shows "loser" when a CPU, a pin or an escape only when a CPU beat a player.
        static Wrestler Winner()
        {
            // Takes the first wrestler marked winner, so the result must already be set when this
            // is called.
            Wrestler winner = Array.Find(Game.wrestlers, w => w.pdecision == "winner");
            bool lastStanding = Game.Match.name == "royal" || Game.Match.name == "rumble" || Game.Match.name == "survival";
            // Example: in a singles match, a CPU that pinned the keyboard player makes playerLost
            // true, while a CPU winner over another CPU does not. In royal, rumble and survival,
            // any CPU winner makes it true.
            bool playerLost = winner.pcontrol == "cpu" && (lastStanding || winner.pfocus.pcontrol != "cpu");
            string won = Game.Match.name == "rumble" ? "data/images/kingRumble.png" : "data/images/winner.png";
            Assert.Equal(playerLost ? "data/images/loser.png" : won, Game.Match.message);
            return winner;
        }

        [Fact]
        public void ExhibitionSingleAgainstTheCpuEndsWithAThreeCountAndGoesBackToTheTitle()
        {
            MatchRun.ToMatch(0, HumanAnd(1));
            Assert.Equal(new[] { "one", "cpu" }, new[] { Game.wrestlers[0].pcontrol, Game.wrestlers[1].pcontrol });

            MatchRun.Play(Result, 600, MatchRun.Fight);

            Wrestler winner = Winner();
            Assert.Equal("loser", winner.pfocus.pdecision);
            Assert.Equal("pinrec3", winner.pfocus.pstate);
            // A pin count of 3 on the winner shows the match ended on a full count and not by
            // another route.
            Assert.Equal(3, winner.pmyPinCount);
            Assert.True(winner.pfocus.penergy < 230);
            MatchRun.BackToTitle();
        }

        [Fact]
        public void ExhibitionSingleWithASecondPlayerOnPadTwoEndsWithAThreeCount()
        {
            MatchRun.ToMatch(0, new[] { "Controller 1", "Controller 2" });
            Assert.Equal(new[] { "one", "two" }, new[] { Game.wrestlers[0].pcontrol, Game.wrestlers[1].pcontrol });
            // The keyboard walks player one only; pad two's stick walks player two.
            RenveBex.Torque.T2D.T2DShape3D one = Game.wrestlers[0].pmodel, two = Game.wrestlers[1].pmodel;
            // Each key is checked against both positions, so a key that moved the wrong wrestler,
            // or both, fails.
            float x1 = one.Position.X, x2 = two.Position.X;
            MatchRun.Press("Right", null);
            Assert.True(one.Position.X > x1);
            Assert.Equal(x2, two.Position.X);
            x1 = one.Position.X;
            MatchRun.Press("Two.LeftThumbstickLeft", null);
            Assert.Equal(x1, one.Position.X);
            Assert.True(two.Position.X < x2);

            // Both players are scripted: the keyboard by Fight() and pad two by Fight("two"), each
            // before every frame.
            MatchRun.Play(Result, 900, () => { MatchRun.Fight(); MatchRun.Fight("two"); });

            Wrestler winner = Winner();
            Assert.Equal("pinrec3", winner.pfocus.pstate);
            MatchRun.BackToTitle();
        }

        // Pause, X cycles the grapple style; the grapples (the player's and the CPU's) then go by the timing press (japan)
        // or the B grab (american).
        [Theory]
        [InlineData(1, "japan")]
        [InlineData(2, "american")]
        public void ThePauseMenuSwitchesTheGrappleStyle_AndTheMatchStillEnds(int presses, string style)
        {
            MatchRun.ToMatch(0, HumanAnd(1));
            // In the pause menu, one J press gives japan and two give american, as the InlineData
            // pairs state. The second Enter resumes the match.
            MatchRun.Press("Enter", () => Game.paused);
            for (int i = 0; i < presses; i++)
                MatchRun.Press("J", null);
            MatchRun.Press("Enter", () => !Game.paused);
            Assert.Equal(style, Game.grapplestyle);

            Wrestler human = Game.wrestlers[0];
            bool styled = false;
            MatchRun.Play(Result, 900, () =>
            {
                MatchRun.Fight();
                // Records whether the chosen style's grapple appeared on any frame: fireproGrapple
                // on the human for japan, or any wrestler in grapplenew for american.
                styled |= style == "japan" ? human.pcondition == "fireproGrapple" : Array.Exists(Game.wrestlers, w => w.pstate == "grapplenew");
            });

            Assert.True(styled);
            Winner();
            MatchRun.BackToTitle();
        }

        [Fact]
        public void TagTeamTagsThePartnerInAtTheCornerAndEndsWithAThreeCount()
        {
            // Type 1 with three CPUs; the human starts in the ring and his partner outside.
            MatchRun.ToMatch(1, HumanAnd(3));
            Wrestler human = Game.wrestlers[0];
            Wrestler partner = human.ppartner;
            Assert.True(human.pactive);
            Assert.False(partner.pactive);

            // TagOut returns once the human is tagging. The Play after it feeds no keys and
            // records whether wrestlers[3] ever tagged and whether anyone was ever hot.
            MatchRun.TagOut(human);
            bool theirTag = false, hot = false;
            MatchRun.Play(Result, 900, () =>
            {
                theirTag |= Game.wrestlers[3].pcondition == "tagging";
                hot |= Array.Exists(Game.wrestlers, w => w.pcurrentlyhot);
            });

            Assert.False(human.pactive);
            Assert.True(partner.pactive);
            Assert.True(theirTag);
            Assert.True(hot);
            Wrestler winner = Winner();
            Assert.Equal("pinrec3", winner.pfocus.pstate);
            MatchRun.BackToTitle();
        }

        [Fact]
        public void RoyalEndsWhenThreeAreThrownOverTheTop()
        {
            // Type 2 with four wrestlers. Pins play no part here: every pin count must stay 0, and
            // every loser must end at X -100000.
            MatchRun.ToMatch(2, HumanAnd(3));

            MatchRun.Play(Result, 600, MatchRun.Fight);

            Wrestler winner = Winner();
            Assert.All(Array.FindAll(Game.wrestlers, w => w != winner), w => Assert.Equal(-100000, w.pmodel.Position.X));
            Assert.All(Game.wrestlers, w => Assert.Equal(0, w.pmyPinCount));
            MatchRun.BackToTitle();
        }

        [Fact]
        public void RumbleInShuffledOrderBringsANewEntrantForEachEliminationUntilOneIsLeft()
        {
            MatchRun.ToMatch(3, HumanAnd(5), "J", "I");
            Assert.True(Game.rumbleRandom);
            Assert.Equal(6, Game.singleChampWrestlers.Length);

            MatchRun.Play(Result, 900, MatchRun.Fight);

            Wrestler winner = Winner();
            Assert.Equal(3 + 5, Game.singleChampNum);
            Assert.All(Array.FindAll(Game.singleChampWrestlers, w => w != winner), w => Assert.Equal("done", w.pstate));
            MatchRun.BackToTitle();
        }

        // X (J) opens the rumble's options only once four are picked, as its prompt says; before, the picking goes on.
        [Fact]
        public void RumbleTakesXOnlyOnceFourArePicked()
        {
            // Only a human and two CPUs are picked, so J must leave the game in wselect.
            MatchRun.Pick(3, HumanAnd(2));
            MatchRun.Press("J", null);
            Assert.Equal("wselect", Game.state);

            // A third CPU pick brings the "Press X to begin" prompt into playerControl, and only
            // after it does J open rumbleoptions.
            MatchRun.Press("M", () => Game.playerControl == "Press X to begin");
            MatchRun.Press("J", () => Game.state == "rumbleoptions");
        }

        [Fact]
        public void SteelCageIsWonByClimbingOut()
        {
            // Type 6 is the cage. Fight climbs when the CPU is down or climbing, so the winner's
            // condition must show that he climbed out.
            MatchRun.ToMatch(6, HumanAnd(1));

            MatchRun.Play(Result, 600, MatchRun.Fight);

            Assert.Equal("cagewin", Winner().pcondition);
            MatchRun.BackToTitle();
        }

        [Theory]
        [InlineData(7, 3)]
        [InlineData(8, 4)]
        public void SurvivalIsWonByTheLastOneNotPinned(int type, int wrestlers)
        {
            // Types 7 and 8 take three and four wrestlers; every one but the winner must end
            // inactive.
            MatchRun.ToMatch(type, HumanAnd(wrestlers - 1));
            Assert.Equal(wrestlers, Game.wrestlers.Length);

            MatchRun.Play(Result, 900, MatchRun.Fight);

            Wrestler winner = Winner();
            Assert.All(Array.FindAll(Game.wrestlers, w => w != winner), w => Assert.False(w.pactive));
            MatchRun.BackToTitle();
        }
    }
}
