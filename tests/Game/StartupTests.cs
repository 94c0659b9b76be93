/*
 * Drives the game from launch through the splash, the start press and the controller claim to the
 * title menu, checking the logged screens and the save file along the way. ToTitleMenu is also
 * called from other test classes to restart the game, which makes it read back whatever they
 * saved.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using RenveBex.Torque.GFX;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    public class StartupTests
    {
        // Splash, press start, claim the pad, then the save, the loading steps and the title scene.
        internal static string ToTitleMenu(string claim = "M")
        {
            // Start returns the writer that collects the canvas, cue and scene lines. Screen.Out
            // is set back to the console before returning, so later output is not captured.
            StringWriter screen = GameRun.Start();
            GameRun.RunUntil(() => GameRun.OnCanvas() == "GuiSplashScreen", 10);
            InputFeed.Feed("Enter");
            GameRun.RunUntil(() => Game.state == "beforebegin", 1);
            // The claim key picks which controller takes the game; the second run claims with
            // Two.A and expects PlayerIndex.Two.
            InputFeed.Feed(claim);
            GameRun.RunUntil(() => Game.state == "menu", 15);
            Screen.Out = System.Console.Out;
            return screen.ToString();
        }

        [Fact]
        public void MainReachesTheTitleMenu_WritingTheSaveOnTheFirstRunAndReadingItOnTheNext()
        {
            string save = Path.Combine(StorageContainer.TitleLocation, "savegame.sav");
            // Deleting the save makes this a first run, which must then write the file.
            File.Delete(save);

            string shown = ToTitleMenu();

            Assert.True(File.Exists(save));
            Assert.Equal(9, Game.numberOfCaws);
            string[] lines = shown.Replace("\r", "").TrimEnd('\n').Split('\n');
            // Only the first five and the last three log lines are compared, so the test does not
            // fix how many loading lines come between them.
            Assert.Equal(new[] { "canvas: blanksplash", "cue: splash", "canvas: GuiSplashScreen", "canvas: GuiLoading", "canvas: GuiLoad1" }, lines[0..5]);
            Assert.Equal(new[] { "scene: data\\levels\\levelData.txscene", "canvas: GUISceneview", "cue: title" }, lines[^3..]);

            // Changes a name and the difficulty in the saved text, so the next start can only show
            // them by reading the file.
            File.WriteAllText(save, File.ReadAllText(save).Replace("Ben Eiteef", "Ben Read Back").Replace("<pmyDifficulty>medium", "<pmyDifficulty>hard"));
            ToTitleMenu("Two.A");

            Assert.Equal(PlayerIndex.Two, Game.controllingPlayer);
            Assert.Equal("Ben Read Back", Game.myWrestlers.pmyName[0]);
            Assert.Equal("hard", Game.difficultyOriginal);
        }

        [Fact]
        public void DownAndUpMoveTheTitleCursorWithinTheMenu()
        {
            ToTitleMenu();

            // Four Downs from the top leave the cursor at 3: the fourth press does not move past
            // the last row.
            InputFeed.Feed("Down");
            InputFeed.Feed("Down");
            InputFeed.Feed("Down");
            InputFeed.Feed("Down");
            GameRun.Frames(40);
            Assert.Equal(3, Game.titleYsPos);

            InputFeed.Feed("Up");
            GameRun.Frames(10);
            Assert.Equal(2, Game.titleYsPos);
        }
    }
}
