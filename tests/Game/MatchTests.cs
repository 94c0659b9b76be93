using ArcadeWrestling;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    public class MatchTests
    {
        [Fact]
        public void ExhibitionSingleAgainstTheCpuEndsWithAThreeCountAndGoesBackToTheTitle()
        {
            MatchRun.ToMatch(0, "Controller 1", "Computer AI");
            Wrestler human = Game.wrestlers[0];
            Wrestler cpu = Game.wrestlers[1];
            Assert.Equal(new[] { "one", "cpu" }, new[] { human.pcontrol, cpu.pcontrol });

            MatchRun.Play(() => human.pcondition == "over", 600, () => MatchRun.Fight(human));

            Wrestler winner = human.pdecision == "winner" ? human : cpu;
            Assert.Equal("loser", winner.pfocus.pdecision);
            Assert.Equal("pinrec3", winner.pfocus.pstate);
            Assert.Equal(3, winner.pmyPinCount);
            Assert.True(winner.pfocus.penergy < 230);
            Assert.Equal(winner == human ? "data/images/winner.png" : "data/images/loser.png", Game.Match.message);
            MatchRun.Play(() => Game.state == "menu", 10, () => MatchRun.Fight(human));
        }
    }
}
