/*
 * Checks two arena helpers: a string made by AttributesToArenaString reads back through
 * SaveToArena as the arena's first six values, and changeAttribute, once GameRun.Start has set up
 * the game, wraps a value one past either end of the rope table round to the other end.
 */
using ArcadeWrestling;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    public class ArenaMakerTests
    {
        [Fact]
        public void AnArenaStringIsReadBackBySaveToArena_AsTheSaveWritesIt()
        {
            int[] arena = { 400, 100, 100000, 400, 400, 0, 400, 400, 400, 400 };

            string saved = ArenaMaker.AttributesToArenaString(arena);

            // Ten values go in, but only the first six come back, so the last four are not read by
            // SaveToArena.
            Assert.Equal(new[] { 400, 100, 100000, 400, 400, 0 }, ArenaMaker.SaveToArena(saved));
        }

        [Fact]
        public void ChangeAttributeKeepsTheValueWithinItsTableGoingEitherWay()
        {
            GameRun.Start();
            Game.ArenaToBeEditted = 2;
            Game.currArenaAttribute = 0;

            Game.currArenaAttributeValue = -1;
            ArenaMaker.changeAttribute();
            Assert.Equal(ArenaMaker.ropeArrayVert.Length - 1, Game.Arenas[2][0]);

            Game.currArenaAttributeValue = ArenaMaker.ropeArrayVert.Length;
            ArenaMaker.changeAttribute();
            Assert.Equal(0, Game.Arenas[2][0]);
        }
    }
}
