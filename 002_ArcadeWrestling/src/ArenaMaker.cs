using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework.Graphics;

namespace ArcadeWrestling
{
    // An arena is a row of Game.Arenas: one index per attribute (ArenaAttributes) into that attribute's
    // texture table, taken round the table's length, so any number picks a texture. The first six are
    // saved, as "a,b,c,d,e,f" (the form of XML.AttributesToArenaString2).
    public static class ArenaMaker
    {
        public static string[] ArenaAttributes = { "Top Ropes", "Middle Ropes", "Apron", "Mat", "Turnbuckles", "Barricade" };

        public static string[] ropeArrayVert = { "roperedvert.png", "ropebluevert.png", "ropewhitevert.png", "ropeblackvert.png", "ropegoldvert.png" };
        public static string[] ropeArrayVertBend = { "roperedvertbend.png", "ropebluevertbend.png", "ropewhitevertbend.png", "ropeblackvertbend.png", "ropegoldvertbend.png" };
        public static string[] apronArray = { "apronblack.png", "apronred.png", "apronblue.png", "apronwhite.png" };
        public static string[] matArray = { "matwhite.png", "matgray.png", "matblue.png", "matred.png" };
        public static string[] turnbuckleArray = { "turnbucklered.png", "turnbuckleblue.png", "turnbuckleblack.png", "turnbucklegold.png" };
        public static string[] barricadeArray = { "barricadeblack.png", "barricadesteel.png", "barricadeblue.png" };

        // The ring sprites each attribute dresses, and the table it draws from.
        static string[][] _attributeSprites = { new string[] { "et", "wt" }, new string[] { "em", "wm" }, new string[] { "apron" }, new string[] { "mat" }, new string[] { "turnbuckles" }, new string[] { "barricade" } };
        /// <summary>
        /// Entry a serves ArenaAttributes[a] and _attributeSprites[a], so keep the three arrays in
        /// the same order. Top and middle ropes share ropeArrayVert and its five choices.
        /// </summary>
        static string[][] _attributeTables = { ropeArrayVert, ropeArrayVert, apronArray, matArray, turnbuckleArray, barricadeArray };

        public static string AttributesToArenaString(int[] arena)
        {
            return XML.AttributesToArenaString2(arena);
        }

        /// <summary>
        /// The count of fields is not checked. A field that is not an integer, including the single
        /// empty field from an empty string, makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static int[] SaveToArena(string arena)
        {
            string[] values = arena.Split(',');
            int[] attributes = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                attributes[i] = Convert.ToInt32(values[i]);
            }
            return attributes;
        }

        // Brings each attribute of the arena into its table's range and textures the ring sprites of the scene with it.
        public static void setTheRing(int arenaIndex)
        {
            // The row must hold at least six entries, one per attribute.
            int[] arena = Game.Arenas[arenaIndex];
            for (int a = 0; a < ArenaAttributes.Length; a++)
            {
                // The wrapped value is written back into Game.Arenas, so the stored row never
                // keeps an out-of-range index.
                arena[a] = wrap(arena[a], _attributeTables[a].Length);
                Texture texture = ResourceManager.Instance.LoadTexture("data/images/" + _attributeTables[a][arena[a]]).Instance;
                for (int s = 0; s < _attributeSprites[a].Length; s++)
                {
                    T2DStaticSprite sprite = TorqueObjectDatabase.Instance.FindObject(_attributeSprites[a][s]) as T2DStaticSprite;
                    (sprite.Material as SimpleMaterial).SetTexture(texture);
                }
            }
        }

        // The arena editor's left/right: the value shown goes into the attribute being edited, and the ring shows it.
        public static void changeAttribute()
        {
            // The value is wrapped before it is stored, so stepping left from 0 lands on the
            // table's last texture. With three barricades, -1 becomes 2 and 3 becomes 0.
            Game.currArenaAttributeValue = wrap(Game.currArenaAttributeValue, _attributeTables[Game.currArenaAttribute].Length);
            Game.Arenas[Game.ArenaToBeEditted][Game.currArenaAttribute] = Game.currArenaAttributeValue;
            setTheRing(Game.ArenaToBeEditted);
        }

        /// <summary>
        /// C# % keeps the sign of the dividend, so -1 % 4 is -1. Adding length and taking % again
        /// gives 3, and 5 wraps to 1. A zero length throws DivideByZeroException.
        /// </summary>
        static int wrap(int value, int length)
        {
            return ((value % length) + length) % length;
        }
    }
}
