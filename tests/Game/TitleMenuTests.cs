/*
 * Drives the title menu's arena editor, options, wrestler editor, trial type list and exit with
 * keys fed through GameRun.Press. It then checks the Game statics, the shown sprites and the save
 * read through XML.LoadHighScores. Most tests start at EditorTests.FirstRunToTitleMenu; three
 * others call XML's save and load straight after GameRun.Start or a restart. TopRopeIs is how the
 * tests see an arena change on screen: it compares the ring sprite's texture with the one the rope
 * table names.
 */
using System.IO;
using ArcadeWrestling;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.T2D;
using Xunit;
using Assert = Xunit.Assert;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // The title menu's arena editor, options, save file, trial prompts and exit, driven by keys from the title menu.
    public class TitleMenuTests
    {
        // The top rope texture the ring's sprite shows, and the one of the rope table's entry.
        static bool TopRopeIs(int rope)
        {
            // Looks up the scene object named et and compares its texture by reference with the
            // texture the resource manager loads for the rope table entry.
            SimpleMaterial material = (SimpleMaterial)((T2DStaticSprite)TorqueObjectDatabase.Instance.FindObject("et")).Material;
            return material.Texture == ResourceManager.Instance.LoadTexture("data/images/" + ArenaMaker.ropeArrayVert[rope]).Instance;
        }

        static void ToArenaEditor()
        {
            // Down then M opens the second title row, and J there enters the arena editor.
            GameRun.Press("Down", "M");
            GameRun.Press("J");
            GameRun.RunUntil(() => Game.state == "arenaedit", 1);
        }

        // Exhibition single: the first wrestler for pad one, the second for the computer, into the match.
        static void ToExhibitionMatch()
        {
            GameRun.Press("M");
            GameRun.RunUntil(() => GameRun.OnCanvas() == "WrestlerSelectDisplay", 1);
            GameRun.Press("M", "M", "M", "M", "Down", "M");
            GameRun.RunUntil(() => Game.state == "match", 3);
        }

        [Fact]
        public void AnEditedArenaIsSavedAndShownInTheMatch_ThePauseMenuPicksAnother()
        {
            EditorTests.FirstRunToTitleMenu();
            ToArenaEditor();
            // Right must step the rope one entry on, wrapping at the table's end. For example,
            // with 5 entries and a current rope of 4, the expected rope is 0.
            int rope = (Game.Arenas[0][0] + 1) % ArenaMaker.ropeArrayVert.Length;

            GameRun.Press("Right");
            Assert.True(TopRopeIs(rope));
            // K leaves the editor, and the save is written on the way back to the menu. pmyArena1
            // then starts with the new rope number.
            GameRun.Press("K");
            GameRun.RunUntil(() => Game.state == "menu", 1);

            Assert.StartsWith(rope + ",", XML.LoadHighScores("savegame.sav").pmyArena1);
            ToExhibitionMatch();
            Assert.True(TopRopeIs(rope));
            // Enter pauses the match and Right moves to arena 1; the ring's rope must then follow
            // arena 1's first value.
            GameRun.Press("Enter", "Right");
            Assert.Equal(1, Game.theArenaToDisplay);
            Assert.True(TopRopeIs(Game.Arenas[1][0]));
        }

        [Fact]
        public void OptionsAreSavedAndTheNextMatchTakesThem()
        {
            EditorTests.FirstRunToTitleMenu();
            GameRun.Press("Down", "Down", "M");
            Assert.Equal("options", Game.state);

            // M then J is one step of the cycle checked below: hard with damage 2. K then leaves
            // through menusave.
            GameRun.Press("M", "J", "K");
            Assert.Equal("menusave", Game.state);
            GameRun.RunUntil(() => Game.state == "menu", 5);

            XML.HighScoreData save = XML.LoadHighScores("savegame.sav");
            Assert.Equal("hard", save.pmyDifficulty);
            Assert.Equal(2, save.pmyDamage);
            // Two Ups take the cursor back to the top row, where M starts an exhibition.
            GameRun.Press("Up", "Up");
            ToExhibitionMatch();
            Assert.Equal("hard", Game.difficulty);
            Wrestler cpu = Game.wrestlers[1];
            float energy = cpu.penergy;
            // With damage 2 in an exhibition single, each unit costs 2 energy: energyDown(10)
            // takes 20.
            cpu.energyDown(10);
            Assert.Equal(energy - 20, cpu.penergy);
        }

        [Fact]
        public void WhatTheEditorsSaveIsReadBackOnTheNextStart()
        {
            EditorTests.ToEditor(8);
            // These keys build and name a new wrestler in slot 8. Trial mode is turned off before
            // Enter so the editor saves it.
            GameRun.Press("P", "J", "Right", "J", "One.Y");
            GameRun.Press("Big Joe");
            Guide.IsTrialMode = false;
            GameRun.Press("Enter", "M");
            GameRun.Frames(60);
            GameRun.Press("K");
            GameRun.RunUntil(() => Game.state == "menu", 1);
            ToArenaEditor();
            // Moves to arena 1, goes on to its second attribute and lowers it, then leaves, which
            // saves. The options row after it sets hard and damage 2.
            GameRun.Press("Down", "M", "Left", "K");
            GameRun.RunUntil(() => Game.state == "menu", 1);
            GameRun.Press("Down", "Down", "M", "M", "J", "K");
            XML.HighScoreData saved = Game.myWrestlers;
            int[][] arenas = Game.Arenas;

            // Restarting from launch reads the save back, and every field is compared with the
            // values held before the restart.
            StartupTests.ToTitleMenu();

            // A first run has 9 created wrestlers, so the new one makes 10.
            Assert.Equal(10, Game.numberOfCaws);
            Assert.Equal(saved.pmyName, Game.myWrestlers.pmyName);
            Assert.Equal("Big Joe", Game.myWrestlers.pmyName[8]);
            Assert.Equal(saved.pmyAttribues, Game.myWrestlers.pmyAttribues);
            Assert.Equal(saved.pmyColors, Game.myWrestlers.pmyColors);
            Assert.StartsWith("2,", Game.myWrestlers.pmyColors[8]);
            Assert.Equal(saved.pmyMoves, Game.myWrestlers.pmyMoves);
            Assert.StartsWith("grapplechop,grapplehit,", Game.myWrestlers.pmyMoves[8]);
            Assert.Equal("hard", Game.difficultyOriginal);
            Assert.Equal(2, Game.damage);
            // Only the first six numbers of each arena are saved, so only those six are compared.
            for (int a = 0; a < 10; a++)
                Assert.Equal(arenas[a][0..6], Game.Arenas[a]);
        }

        [Fact]
        public void InTrialEveryMatchTypeButExhibitionSingleMeetsThePurchasePrompt_AReturns()
        {
            EditorTests.FirstRunToTitleMenu();
            GameRun.Press("M");
            // The typesTrial image shows that the type list is in its trial form.
            GameRun.RunUntil(() => EditorTests.Shows("typesTrial"), 2);

            // Each of types 1 to 10 must open the purchase prompt. One.Y must leave the prompt up,
            // and M returns to the type list, one row further down each time.
            for (int type = 1; type <= 10; type++)
            {
                GameRun.Press("Down", "M");
                Assert.Equal("Selecttrial", Game.state);
                Assert.True(EditorTests.Shows("purchaseIndirect"));
                GameRun.Press("One.Y");
                Assert.Equal("Selecttrial", Game.state);
                GameRun.Press("M");
                Assert.Equal("type", Game.state);
                Assert.False(EditorTests.Shows("purchaseIndirect"));
            }
            // Ten Ups return to type 0, exhibition single, the one type that goes on to
            // controllerselect in trial.
            for (int type = 10; type > 0; type--)
                GameRun.Press("Up");
            GameRun.Press("M");
            Assert.Equal("controllerselect", Game.state);
        }

        [Fact]
        public void ExitOnTheTitleMenuEndsTheProgram()
        {
            EditorTests.FirstRunToTitleMenu();
            bool exited = false;
            // The Exiting event is how the test sees the program end; three Downs reach the last
            // title row.
            Game.Instance.Exiting += delegate { exited = true; };

            GameRun.Press("Down", "Down", "Down", "M");

            Assert.True(exited);
        }

        [Fact]
        public void TheArenaEditorKeepsToTenArenasAndCyclesSixAttributes()
        {
            EditorTests.FirstRunToTitleMenu();
            // Arena 0's first value is set to 3 before entering, so the editor's shown value can
            // only match if it was read from Game.Arenas.
            Game.Arenas[0][0] = 3;
            ToArenaEditor();
            Assert.Equal(3, Game.currArenaAttributeValue);

            // Up at arena 0 stays at 0, and ten Downs stop at 9, the last of the ten arenas.
            GameRun.Press("Up");
            Assert.Equal(0, Game.ArenaToBeEditted);
            for (int i = 0; i < 10; i++)
                GameRun.Press("Down");
            Assert.Equal(9, Game.ArenaToBeEditted);
            // Six M presses cycle the attribute through 1, 2, 3, 4, 5 and back to 0, and the shown
            // value follows arena 9's entry at each.
            for (int i = 1; i <= 6; i++)
            {
                GameRun.Press("M");
                Assert.Equal(i % 6, Game.currArenaAttribute);
                Assert.Equal(Game.Arenas[9][i % 6], Game.currArenaAttributeValue);
            }
        }

        [Fact]
        public void DifficultyCyclesEasyMediumHardAndDamageOneTwoFour()
        {
            EditorTests.FirstRunToTitleMenu();
            GameRun.Press("Down", "Down", "M");

            // Each M, J step moves difficulty and damage together: hard and 2, easy and 4, then
            // medium and 1, which is where it started.
            string[] difficulties = { "hard", "easy", "medium" };
            int[] damages = { 2, 4, 1 };
            for (int i = 0; i < 3; i++)
            {
                GameRun.Press("M", "J");
                Assert.Equal(difficulties[i], Game.difficultyOriginal);
                Assert.Equal(damages[i], Game.damage);
                Assert.True(EditorTests.Shows(new[] { "hard", "easy", "med" }[i]));
                Assert.True(EditorTests.Shows(new[] { "md2", "md3", "md1" }[i]));
            }
        }

        [Fact]
        public void TheSaveIsReadBackFieldByField()
        {
            GameRun.Start();
            // Sets the statics the save takes its damage, difficulty and arenas from, so the
            // read-back can be compared with them.
            Game.numberOfCaws = 2;
            Game.damage = 4;
            Game.difficultyOriginal = "easy";
            // Arena 9 is given ten values, but pmyArena10 keeps only the first six, "1,2,3,0,1,2".
            Game.Arenas[9] = new[] { 1, 2, 3, 0, 1, 2, 400, 400, 400, 400 };
            XML.HighScoreData data = new XML.HighScoreData(1);
            data.pmyName = new[] { "Ben Eiteef", "Big Joe" };
            data.pmyAttribues = new[] { "0,0,9,7,0,0,0,2,-12,2,9,0,1", "1,6,1,1,0,0,3,2,1,0,0,1,1" };
            data.pmyColors = new[] { "1,4,0,0,0,0,5,0,5,5,6,5,6", "2,3,0,0,0,0,5,0,6,0,0,5,6" };
            // Each moves string repeats a name pair 18 times, giving 36 names.
            data.pmyMoves = new[] { string.Concat(System.Linq.Enumerable.Repeat("bodyslam,bodyslamrec,", 18)), string.Concat(System.Linq.Enumerable.Repeat("snap,snaprec,", 18)) };

            XML.SaveHighScores(data);
            XML.HighScoreData read = XML.LoadHighScores("savegame.sav");

            Assert.Equal(data.pmyName, read.pmyName);
            Assert.Equal(data.pmyAttribues, read.pmyAttribues);
            Assert.Equal(data.pmyColors, read.pmyColors);
            Assert.Equal(data.pmyMoves, read.pmyMoves);
            Assert.Equal(4, read.pmyDamage);
            Assert.Equal("easy", read.pmyDifficulty);
            Assert.Equal(data.pmyArena1, read.pmyArena1);
            Assert.Equal("1,2,3,0,1,2", read.pmyArena10);
        }

        [Fact]
        public void OnTheConsoleAnEmptySaveGivesTheDefaults_AndTheNextSaveIsWritten()
        {
            GameRun.Start();
            // With Xbox360 set and a StorageDevice, the save goes through the device's container.
            // Writing the file empty tests that case.
            Game.Xbox360 = true;
            Game.device = new StorageDevice();
            string save = Path.Combine(Game.device.OpenContainer("ArcadeWrestling").Path, "savegame.sav");
            File.WriteAllText(save, "");

            // An empty file must read as the defaults, and saving those defaults must write the
            // file again.
            XML.HighScoreData read = XML.LoadHighScores("savegame.sav");
            Assert.Equal("Ben Eiteef", read.pmyName[0]);
            XML.SaveHighScores(read);

            Assert.Contains("<string>Ben Eiteef</string>", File.ReadAllText(save));
        }
    }
}
