using ArcadeWrestling;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.T2D;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    public class MiniGameTests
    {
        // A human on pad one grappling a CPU, both asked for the same button, as StartTheMiniGame leaves them.
        static Wrestler[] Grapple(string goal)
        {
            // Sets up by hand only what StartMiniGame and the input read, with no menus and no
            // match loop.
            GameRun.Start();
            Game.state = "match";
            Game.difficulty = "medium";
            Wrestler human = new Wrestler();
            Wrestler cpu = new Wrestler();
            human.pcontrol = "one";
            human.pi = PlayerIndex.One;
            cpu.pcontrol = "cpu";
            human.pfocus = cpu;
            cpu.pfocus = human;
            human.pmodel = new T2DShape3D();
            cpu.pmodel = new T2DShape3D();
            human.pmini = "";
            cpu.pmini = "";
            human.pminigoal = goal;
            cpu.pminigoal = goal;
            MiniGame.StartMiniGame(human);
            return new[] { human, cpu };
        }

        // Game time for the engine's scheduled events only (a real match would also run its frame loop).
        static void Wait(int milliseconds)
        {
            // Only the engine's scheduled events advance; wrestler updates do not run.
            Game.Instance.Engine.RealTimeSchedule.Advance(milliseconds);
        }

        [Fact]
        public void TheCpuWinsAfterItsReactionTimeWhenTheHumanDoesNotPress()
        {
            Wrestler[] w = Grapple("x");
            Assert.Equal("playingthegame", w[0].pcondition);
            Assert.True(w[0].pmyQT.Visible);
            Assert.False(EditorTests.Shows("miniblue1")); // the grapple's own prompt: player one's blue mash sprite stays hidden
            Assert.Contains("show: miniblue1", RenveBex.Torque.GFX.Screen.Out.ToString()); // the prompt prints its colour's name

            // At medium difficulty the CPU has not won at 750 ms but has by 850 ms.
            Wait(750);
            Assert.False(w[1].pminigamewinner);
            Wait(100);

            Assert.True(w[1].pminigamewinner);
            Assert.False(w[0].pminigamewinner);
            Assert.False(w[1].pmyQT.Visible);
        }

        [Fact]
        public void TheHumanWhoPressesTheButtonShownFirstWinsAndTheCpuDoesNot()
        {
            Wrestler[] w = Grapple("a");
            InputFeed.Feed("M");
            // A zero step takes in the fed M (A) so that WrestlerInput sees it held.
            InputFeed.Step(System.TimeSpan.Zero);

            w[0].WrestlerInput();
            // Runs past the CPU's reaction time, so a CPU win would show here.
            Wait(1000);

            Assert.True(w[0].pminigamewinner);
            Assert.False(w[1].pminigamewinner);
        }
    }
}
