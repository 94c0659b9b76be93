/*
 * Drives the wrestler editor with simulated key presses from the title menu, then checks the
 * game's static state, scene objects and the save file. Each test begins with a first run:
 * deleting the save file leaves the nine default entries, and ToEditor walks the menus to a slot
 * and confirms the "cawlook" state. Trial mode is switched off before Enter wherever a save is
 * expected, because in trial Enter leads to the purchase prompt and writes nothing. Saved reads
 * the save back through XML.LoadHighScores, while Shows and Overlay read scene visibility and
 * private overlay texts by name.
 */
using System.IO;
using System.Reflection;
using ArcadeWrestling;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using RenveBex.Torque.Core;
using RenveBex.Torque.GUI;
using RenveBex.Torque.T2D;
using RenveBex.Torque.TS;
using Xunit;
using Assert = Xunit.Assert;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // The wrestler editor (title menu: editors, A) and its move editor, driven by keys from the title menu.
    public class EditorTests
    {
        internal static readonly string SaveFile = Path.Combine(StorageContainer.TitleLocation, "savegame.sav");

        // A first run: no save yet, so the nine default wrestlers.
        internal static void FirstRunToTitleMenu()
        {
            // File.Delete does nothing when the file does not exist, so repeated first runs work.
            File.Delete(SaveFile);
            StartupTests.ToTitleMenu();
        }

        // A first run, then editors, A, and the wrestler in that slot.
        internal static void ToEditor(int slot)
        {
            FirstRunToTitleMenu();
            // Down then M enters the editors entry; the next M takes its first choice, A.
            GameRun.Press("Down", "M");
            GameRun.Press("M");
            // Waits up to 2 s of game time (120 frames) for the Caw control to be on the canvas.
            GameRun.RunUntil(() => GameRun.OnCanvas() == "Caw", 2);
            // Slot 8 is the last entry, a new wrestler; slot 7 is an existing one.
            for (int i = 0; i < slot; i++)
                GameRun.Press("Down");
            GameRun.Press("M");
            Assert.Equal("cawlook", Game.state);
        }

        static XML.HighScoreData Saved()
        {
            return XML.LoadHighScores("savegame.sav");
        }

        internal static bool Shows(string name)
        {
            // A name with no object gives null, and reading Visible then throws.
            return ((T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(name)).Visible;
        }

        // A text of the wrestler-select overlay on the canvas.
        static GUIText Overlay(string field)
        {
            object overlay = GUICanvas.Instance.ContentControl;
            // The field is private and is looked up on the runtime type of the current content
            // control, so this works only while that overlay is on the canvas.
            return (GUIText)overlay.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(overlay);
        }

        [Fact]
        public void ANewWrestlerIsShapedNamedAndSaved_ThenANewSlotFollowsAndTheMatchOffersIt()
        {
            ToEditor(8);
            Assert.Equal("New Wrestler 9", Game.currentCAW.myName);

            GameRun.Press("Right", "Right", "Right", "Right", "P", "Down", "Right");
            // Hair 5 dresses its own slot (1) in the wrestler's material, not slot 2 beside it.
            BlankArtList<Material> slots = ((T2DShape3D)TorqueObjectDatabase.Instance.FindObject(Game.currentCAW.myName)).Shape.MaterialList;
            Assert.Same(Game.wmaterials[0], slots[1]._renderMaterial);
            Assert.Null(slots[2]._renderMaterial);
            GameRun.Press("Right", "O");
            Assert.Equal(3, Game.currentCAWPositions[0]);
            Assert.Equal(Game.theColors[2], Game.wmaterials[0].ColorTint1);
            Assert.Equal(Game.theColors[3], Game.wmaterials[0].ColorTint3);
            GameRun.Press("One.Y");
            Assert.Equal("keyboard", Game.state);
            Assert.True(Microsoft.Xna.Framework.Input.InputFeed.Idle); // so input ending here ends the run
            GameRun.Press("Big Joe");
            Assert.Equal("cawlook", Game.state);

            // With trial off, Enter saves instead of raising the purchase prompt.
            Guide.IsTrialMode = false;
            GameRun.Press("Enter");

            Assert.Equal("cawsaved", Game.state);
            XML.HighScoreData save = Saved();
            // Saving the new slot appends another new slot after it, so the range from index 8 has
            // two names.
            Assert.Equal(new[] { "Big Joe", "New Wrestler 10" }, save.pmyName[8..]);
            // The leading 3 matches currentCAWPositions[0], and the colours' leading 2,3 match the
            // tints checked against theColors[2] and theColors[3].
            Assert.Equal("3,6,1,1,0,0,3,2,1,0,0,1,1", save.pmyAttribues[8]);
            Assert.Equal("2,3,0,0,0,0,5,0,6,0,0,5,6", save.pmyColors[8]);
            GameRun.Press("M");
            // Sixty frames is one second of game time.
            GameRun.Frames(60);
            Assert.EndsWith("Big Joe\nNew Wrestler 10\n", Game.caws);

            GameRun.Press("K");
            GameRun.RunUntil(() => Game.state == "menu", 2);
            GameRun.Press("M");
            GameRun.RunUntil(() => GameRun.OnCanvas() == "WrestlerSelectDisplay", 2);
            GameRun.Press("M");
            GameRun.Press("M");
            Assert.Equal("wselect", Game.state);
            for (int i = 0; i < 8; i++)
                GameRun.Press("Down");
            // Each Down scrolls the list up 29 units from 364: after 8 presses, 364 - 232 = 132.
            Assert.Equal(364 - 8 * 29, Overlay("_cawList").Position.Y);
            GameRun.Press("M");
            // Slot 0 of wrestlers holds the player's pick, and the prompt then moves on to the
            // opponent.
            Assert.Equal("Big Joe", Game.wrestlers[0].myName);
            Assert.Equal("Select your opponent.", Overlay("_prompt").Text);
        }

        [Fact]
        public void TheMoveEditorStepsThroughTheSlotsMovesShowsTheirNamesAndPlaysThePair_AndTheSaveKeepsThem()
        {
            ToEditor(0);

            // J opens the move editor from cawlook, and J again returns to it.
            GameRun.Press("J");
            Assert.Equal("cawmove", Game.state);
            Assert.StartsWith("Level 1\nBodyslam\n\nLevel 1 + left analog\nNeck Breaker", Game.caws);
            // Right steps slot 0 from Bodyslam to Chop; the editor stores the move as its pair of
            // attacker and receiver sequences.
            GameRun.Press("Right");

            Assert.Equal(new[] { "grapplechop", "grapplehit" }, Game.currentCAW.myMoves[0]);
            Assert.StartsWith("Level 1 \nChop\n\n", Game.caws);
            // Both preview models play their half of the chosen pair.
            Assert.Equal("grapplechop", Game.preva.pmodel.GetSequence("default"));
            Assert.Equal("grapplehit", Game.prevb.pmodel.GetSequence("default"));
            // From Chop, two Lefts pass Bodyslam and reach the neckbreaker pair, so slot 0 now
            // repeats slot 1.
            GameRun.Press("Left", "Left");
            Assert.Equal(new[] { "neckbreaker", "neckbreakerrec" }, Game.currentCAW.myMoves[0]);

            GameRun.Press("J");
            Assert.Equal("cawlook", Game.state);
            Guide.IsTrialMode = false;
            GameRun.Press("Enter");
            Assert.StartsWith("neckbreaker,neckbreakerrec,neckbreaker,neckbreakerrec,suplex,", Saved().pmyMoves[0]);
        }

        [Fact]
        public void InTrialSavingAWrestlerMeetsThePurchasePrompt_AReturnsAndNothingIsBought()
        {
            ToEditor(8);
            GameRun.Press("One.Y");
            GameRun.Press("Big Joe");
            // The file is captured after naming, so only the Enter step is checked for writes.
            string before = File.ReadAllText(SaveFile);

            GameRun.Press("Enter");

            Assert.Equal("CAWtrial", Game.state);
            Assert.True(Shows("purchaseIndirect"));
            Assert.False(Shows("purchaseDirect"));
            // Y does nothing on the purchase prompt; only M leaves it.
            GameRun.Press("One.Y");
            Assert.Equal("CAWtrial", Game.state);
            GameRun.Press("M");
            Assert.Equal("cawlook", Game.state);
            Assert.False(Shows("purchaseIndirect"));
            Assert.Equal(before, File.ReadAllText(SaveFile));
        }

        [Fact]
        public void EachMoveSlotStepsOnlyThroughMovesOfItsType()
        {
            // One movetype per slot, 18 in all, in slot order.
            string[] types = { "l1", "l1", "l2", "l2", "l3", "l3", "downhitSmall", "downhitBig", "down", "l4", "run", "run", "downrun", "downrun", "iwhip", "iwhip", "toprope", "toprope" };
            ToEditor(0);
            GameRun.Press("J");

            for (int slot = 0; slot < 18; slot++)
            {
                Assert.Equal(types[slot], Moves.positionToMovetype(slot));
                string first = Game.currentCAW.myMoves[slot][0];
                // Counts the moves whose column 3 is this slot's type; stepping Right that many
                // times goes all the way round.
                int count = System.Array.FindAll(Moves.theMoves, m => m[3] == types[slot]).Length;
                for (int i = 0; i < count; i++)
                {
                    GameRun.Press("Right");
                    string move = Game.currentCAW.myMoves[slot][0];
                    Assert.Contains(Moves.theMoves, m => m[0] == move && m[3] == types[slot]);
                }
                // A full round comes back to the starting move, so no move of the type is skipped
                // or repeated.
                Assert.Equal(first, Game.currentCAW.myMoves[slot][0]);
                GameRun.Press("Down");
            }
            // Eighteen Downs from slot 0 stop at 17 rather than wrapping back to 0.
            Assert.Equal(17, Game.cawmoveYsPos);
        }

        [Fact]
        public void SavingAWrestlerOfTheListKeepsItsLength_OnlyTheLastNewSlotAddsOne()
        {
            ToEditor(7);
            Assert.False(Game.isCawNew);
            Guide.IsTrialMode = false;

            GameRun.Press("Enter");

            // An existing wrestler is saved in place: the count stays 9.
            Assert.Equal(9, Game.numberOfCaws);
            Assert.Equal(9, Saved().pmyName.Length);
            GameRun.Press("M");
            GameRun.RunUntil(() => GameRun.OnCanvas() == "Caw", 2);
            for (int i = 0; i < 8; i++)
                GameRun.Press("Down");
            GameRun.Press("M");
            // The last slot is new, and saving it adds the next "New Wrestler 10" slot.
            Assert.True(Game.isCawNew);
            GameRun.Press("Enter");
            Assert.Equal(10, Saved().pmyName.Length);
            Assert.Equal("New Wrestler 10", Saved().pmyName[9]);
        }

        [Fact]
        public void AnEmptyNameKeepsTheOldOne_ABlankOneIsRefused_AndADiscardedEditLeavesTheSave()
        {
            ToEditor(0);

            GameRun.Press("One.Y");
            // An empty line keeps the old name and returns to cawlook.
            GameRun.Press("");
            Assert.Equal("cawlook", Game.state);
            Assert.Equal("Ben Eiteef", Game.currentCAW.myName);

            GameRun.Press("One.Y");
            // A name of only a space is refused with the nameOops notice.
            GameRun.Press(" ");
            Assert.Equal("nameOops", Game.state);
            Assert.True(Shows("nameOops"));
            GameRun.Press("M");
            Assert.Equal("cawlook", Game.state);
            Assert.Equal("Ben Eiteef", Game.currentCAW.myName);

            GameRun.Press("One.Y");
            GameRun.Press("Ace");
            Assert.Equal("Ace", Game.currentCAW.myName);
            // K after an unsaved rename asks areyousure; a second K goes back to editing.
            GameRun.Press("K");
            Assert.Equal("areyousure", Game.state);
            GameRun.Press("K");
            Assert.Equal("cawlook", Game.state);
            GameRun.Press("K", "M");
            Assert.Equal("cawload", Game.state);
            // The discarded rename never reached the save.
            Assert.Equal("Ben Eiteef", Saved().pmyName[0]);
        }
    }
}
