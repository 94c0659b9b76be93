/*
 * Holds a table of moves and the editing logic that lets the selected slot of
 * Game.currentCAW.myMoves step through the table rows that share that slot's move type.
 * positionToMovetype turns the slot index Game.cawmoveYsPos into a type string, and getNumber
 * finds the row the slot currently holds. nextMove or prevMove then walk the table with wraparound
 * to the next row of that type and copy it into the slot. After a change they call
 * showMovePreview, which poses preva and prevb and starts their sequences, and then rebuild the
 * Game.caws text from getName for slots 0 to 17. The static constructor fills the table once,
 * before any member can read it.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using RenveBex.Torque.XNA;
using RenveBex.Torque.MathUtil;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.GFX;
using RenveBex.Torque.Serialization;

namespace ArcadeWrestling
{
    public static class Moves
    {
        /// <summary>
        /// Each row has four strings: [0] the id stored in myMoves and played on preva, [1] the
        /// sequence stored beside it and played on prevb in some previews, [2] the name shown in
        /// Game.caws, and [3] the move type compared with positionToMovetype. One id can appear in
        /// several rows with different types, so a row is identified by id and type together, or by
        /// its index.
        /// </summary>
        public static string[][] theMoves;
        /// <summary>
        /// Scans the whole table with no early exit, so the last row whose id matches supplies the
        /// name. The type is ignored, which works because rows sharing an id carry the same name in
        /// this table; for example, every "destroyer" row gives "Destroyer". Returns an empty
        /// string when the id is absent.
        /// </summary>
        public static string getName(string theMove)
        {
            string tempMoveName = "";
            for (int i = 0; i < theMoves.Length; i++)
            {
                if (theMoves[i][0] == theMove)
                {
                    tempMoveName = theMoves[i][2];
                }
            }
            return tempMoveName;
        }
        /// <summary>
        /// Returns the index of the last row whose id and type both match. With "backbreaker" and
        /// "l4" it gives the l4 row rather than the l2 one. When nothing matches it returns 0, the
        /// same value as the first row's index, so callers then start their walk from row 0.
        /// </summary>
        public static int getNumber(string theMove, string theType)
        {
            int tempNumber = 0;
            for (int i = 0; i < theMoves.Length; i++)
            {
                // Both fields must match because ids such as "russian" occur under l1, l2 and l3,
                // and each of those rows sits at a different place in its type's cycle.
                if (theMoves[i][0] == theMove && theMoves[i][3] == theType)
                {
                    tempNumber = i;
                }
            }
            return tempNumber;
        }
        /// <summary>
        /// Maps a myMoves slot index to its move type. Most slots come in pairs that share a type:
        /// 0 and 1 are "l1", and 10 and 11 are "run". Any index outside 0 to 17 gives an empty
        /// string, which matches no table row and no preview branch.
        /// </summary>
        public static string positionToMovetype(int num)
        {
            string temp = "";
            if (num == 0) temp = "l1";
            if (num == 1) temp = "l1";
            if (num == 2) temp = "l2";
            if (num == 3) temp = "l2";
            if (num == 4) temp = "l3";
            if (num == 5) temp = "l3";
            // Slots 6 to 9 each get a type of their own. "downhitSmall" and "downhitBig" are
            // distinct strings, so their rows never cycle into each other.
            if (num == 6) temp = "downhitSmall";
            if (num == 7) temp = "downhitBig";
            if (num == 8) temp = "down";
            if (num == 9) temp = "l4";
            if (num == 10) temp = "run";
            if (num == 11) temp = "run";
            if (num == 12) temp = "downrun";
            if (num == 13) temp = "downrun";
            if (num == 14) temp = "iwhip";
            if (num == 15) temp = "iwhip";
            if (num == 16) temp = "toprope";
            if (num == 17) temp = "toprope";
            return temp;
        }
        /// <summary>
        /// Poses the two preview models for the current slot by setting positions, rotations and
        /// sequences. Whichever branch runs, preva plays the slot's stored id. The type tests in
        /// the four branches do not overlap, so at most one runs; for an empty type none runs and
        /// the models keep their previous pose.
        /// </summary>
        public static void showMovePreview()
        {
            // Standing grapple types l1 to l4 place preva at x 13 and prevb at x 23, and prevb
            // plays the stored second sequence, e.g. "bodyslamrec" when the slot holds "bodyslam".
            if (positionToMovetype(Game.cawmoveYsPos) == "l1" || positionToMovetype(Game.cawmoveYsPos) == "l2" || positionToMovetype(Game.cawmoveYsPos) == "l3" || positionToMovetype(Game.cawmoveYsPos) == "l4")
            {
                Game.preva.pmodel.Position = new Microsoft.Xna.Framework.Vector2(13, 10);
                Game.prevb.pmodel.Position = new Microsoft.Xna.Framework.Vector2(23, 10);
                // In every branch preva and prevb differ only in the first rotation component, PI
                // against 0; the other two components are PI/2 for both.
                Game.preva.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3((float)Math.PI, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.prevb.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.preva.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][0], 0.1f);
                Game.prevb.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][1], 0.1f);
            }
            // Ground hits and top-rope moves put prevb at x 230 playing "down" instead of the
            // stored second sequence. Because of this, the empty second column of rows like
            // "stomp" never reaches SetSequence.
            if (positionToMovetype(Game.cawmoveYsPos) == "downhitSmall" || positionToMovetype(Game.cawmoveYsPos) == "downhitBig" || positionToMovetype(Game.cawmoveYsPos) == "toprope")
            {
                Game.preva.pmodel.Position = new Microsoft.Xna.Framework.Vector2(13, 10);
                Game.prevb.pmodel.Position = new Microsoft.Xna.Framework.Vector2(230, 10);
                Game.preva.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3((float)Math.PI, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.prevb.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.preva.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][0], 0.1f);
                Game.prevb.pmodel.SetSequence("default", "down", 0.1f);
               
            }
            // Running types move preva back to x 0 and, like the branch above, put prevb at x 230
            // playing "down", so the run rows' second column is not shown here.
            if (positionToMovetype(Game.cawmoveYsPos) == "run" || positionToMovetype(Game.cawmoveYsPos) == "downrun")
            {
                Game.preva.pmodel.Position = new Microsoft.Xna.Framework.Vector2(0, 10);
                Game.prevb.pmodel.Position = new Microsoft.Xna.Framework.Vector2(230, 10);
                Game.preva.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3((float)Math.PI, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.prevb.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.preva.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][0], 0.1f);
                Game.prevb.pmodel.SetSequence("default", "down", 0.1f);
            }
            // Down holds and Irish whips place prevb at x 29 and play the stored second sequence,
            // such as "leglockrec" for "leglock" or "bigbootrec" for "bigboot".
            if (positionToMovetype(Game.cawmoveYsPos) == "down" || positionToMovetype(Game.cawmoveYsPos) == "iwhip")
            {
                Game.preva.pmodel.Position = new Microsoft.Xna.Framework.Vector2(13, 10);
                Game.prevb.pmodel.Position = new Microsoft.Xna.Framework.Vector2(29, 10);
                Game.preva.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3((float)Math.PI, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.prevb.pmodel.Rotation2 = new Microsoft.Xna.Framework.Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                Game.preva.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][0], 0.1f);
                Game.prevb.pmodel.SetSequence("default", Game.currentCAW.myMoves[Game.cawmoveYsPos][1], 0.1f);
            }
        }
        /// <summary>
        /// Replaces the current slot's move with the next table row of the same type, wrapping from
        /// the last row to row 0.
        /// </summary>
        public static void nextMove()
        {
            string movetype = positionToMovetype(Game.cawmoveYsPos);
            // The walk starts from the row of the stored id and slot type. If that pair is not in
            // the table, getNumber gives 0 and the first row tested is row 1.
            int moveNum = getNumber(Game.currentCAW.myMoves[Game.cawmoveYsPos][0],movetype);
            bool found = false;
            // Exactly theMoves.Length steps visit every other row once and come back to the
            // starting row last, so a type with only one row reselects that row. For example, with
            // slot 6 holding "stomp", the first step hits "pound", also downhitSmall, which is
            // chosen. From "pound" the walk passes every later row, wraps to row 0 and reaches
            // "stomp" again.
            for (int i = 0; i < theMoves.Length; i++)
            {
                // The index moves before it is checked, so the starting row itself is only tested
                // on the final step, after the wrap.
                moveNum++;
                if (moveNum >= theMoves.Length)
                {
                    moveNum = 0;
                }
                // The found flag stops later matches from replacing the first one; the loop keeps
                // stepping but changes nothing once it is set.
                if (movetype == theMoves[moveNum][3] && found == false)
                {
                    found = true;
                    // The id and its second sequence are copied from the same row, so the
                    // preview's prevb sequence stays paired with the chosen move.
                    Game.currentCAW.myMoves[Game.cawmoveYsPos][0] = theMoves[moveNum][0];
                    Game.currentCAW.myMoves[Game.cawmoveYsPos][1] = theMoves[moveNum][1];
                }
            }
            // The preview is refreshed after the slot changes, so the models show the new move.
            showMovePreview();
            // Game.caws is rebuilt for all 18 slots, not only the changed one, labelling each with
            // getName of its stored id. Since it reads myMoves[0] through myMoves[17], currentCAW
            // must hold at least 18 slots or this throws.
            Game.caws = "Level 1 \n" + Moves.getName(Game.currentCAW.myMoves[0][0]) + "\n\nLevel 1 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[1][0]) + "\n\nLevel 2 \n" + Moves.getName(Game.currentCAW.myMoves[2][0]) + "\n\nLevel 2 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[3][0]) + "\n\nLevel 3 \n" + Moves.getName(Game.currentCAW.myMoves[4][0]) + "";
            Game.caws += "\n\nLevel 3 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[5][0]) + "\n\nDown\n" + Moves.getName(Game.currentCAW.myMoves[6][0]) + "\n\nDown + left analog\n" + Moves.getName(Game.currentCAW.myMoves[7][0]) + "\n\nDown grapple\n" + Moves.getName(Game.currentCAW.myMoves[8][0]) + "\n\nFinal grapple\n" + Moves.getName(Game.currentCAW.myMoves[9][0]) + "";
            Game.caws += "\n\nRunning\n" + Moves.getName(Game.currentCAW.myMoves[10][0]) + "\n\nLevel 4 Running\n" + Moves.getName(Game.currentCAW.myMoves[11][0]) + "\n\nRunning Down\n" + Moves.getName(Game.currentCAW.myMoves[12][0]) + "\n\nLevel 4 Run Down\n" + Moves.getName(Game.currentCAW.myMoves[13][0]) + "";
            Game.caws += "\n\nIrish Whip\n" + Moves.getName(Game.currentCAW.myMoves[14][0]) + "\n\nLevel 4 Irish Whip\n" + Moves.getName(Game.currentCAW.myMoves[15][0]) + "\n\nTop Rope\n" + Moves.getName(Game.currentCAW.myMoves[16][0]) + "\n\nLevel 4 Top Rope\n" + Moves.getName(Game.currentCAW.myMoves[17][0]) + "";
        }
        /// <summary>
        /// Mirror of nextMove: it walks backwards from the current row and wraps from row 0 to the
        /// last row.
        /// </summary>
        public static void prevMove()
        {
            string movetype = positionToMovetype(Game.cawmoveYsPos);
            // On a miss getNumber gives 0, so the first step back wraps straight to the last row,
            // "superkick" of type l4, and the search goes on backwards from there.
            int moveNum = getNumber(Game.currentCAW.myMoves[Game.cawmoveYsPos][0],movetype);
            bool found = false;
            // Example: with slot 6 holding "pound", the first step back hits "stomp", the other
            // downhitSmall row, and selects it.
            for (int i = 0; i < theMoves.Length; i++)
            {
                moveNum--;
                if (moveNum < 0)
                {
                    moveNum = theMoves.Length - 1;
                }
                if (movetype == theMoves[moveNum][3] && found == false)
                {
                    found = true;
                    Game.currentCAW.myMoves[Game.cawmoveYsPos][0] = theMoves[moveNum][0];
                    Game.currentCAW.myMoves[Game.cawmoveYsPos][1] = theMoves[moveNum][1];
                }
            }
            // Same preview refresh and full Game.caws rebuild as in nextMove, so either direction
            // leaves the preview and text in matching states.
            showMovePreview();
            Game.caws = "Level 1 \n" + Moves.getName(Game.currentCAW.myMoves[0][0]) + "\n\nLevel 1 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[1][0]) + "\n\nLevel 2 \n" + Moves.getName(Game.currentCAW.myMoves[2][0]) + "\n\nLevel 2 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[3][0]) + "\n\nLevel 3 \n" + Moves.getName(Game.currentCAW.myMoves[4][0]) + "";
            Game.caws += "\n\nLevel 3 + left analog\n" + Moves.getName(Game.currentCAW.myMoves[5][0]) + "\n\nDown\n" + Moves.getName(Game.currentCAW.myMoves[6][0]) + "\n\nDown + left analog\n" + Moves.getName(Game.currentCAW.myMoves[7][0]) + "\n\nDown grapple\n" + Moves.getName(Game.currentCAW.myMoves[8][0]) + "\n\nFinal grapple\n" + Moves.getName(Game.currentCAW.myMoves[9][0]) + "";
            Game.caws += "\n\nRunning\n" + Moves.getName(Game.currentCAW.myMoves[10][0]) + "\n\nLevel 4 Running\n" + Moves.getName(Game.currentCAW.myMoves[11][0]) + "\n\nRunning Down\n" + Moves.getName(Game.currentCAW.myMoves[12][0]) + "\n\nLevel 4 Run Down\n" + Moves.getName(Game.currentCAW.myMoves[13][0]) + "";
            Game.caws += "\n\nIrish Whip\n" + Moves.getName(Game.currentCAW.myMoves[14][0]) + "\n\nLevel 4 Irish Whip\n" + Moves.getName(Game.currentCAW.myMoves[15][0]) + "\n\nTop Rope\n" + Moves.getName(Game.currentCAW.myMoves[16][0]) + "\n\nLevel 4 Top Rope\n" + Moves.getName(Game.currentCAW.myMoves[17][0]) + "";
        }
       
        /// <summary>
        /// Runs once before the first access to any member of Moves, so getName, getNumber and the
        /// walks read a filled table.
        /// </summary>
        static Moves()
        {
            // Section headers are only for reading: a row's type comes from its fourth column, so
            // "kneelift" with "l1" sits under level 2 but cycles with the l1 rows. Within a type,
            // nextMove and prevMove follow the row order here, so inserting a row changes where it
            // appears in the cycle. A new type string also needs a slot mapped to it in
            // positionToMovetype and a branch in showMovePreview to be reachable and previewed.
            Moves.theMoves = new string[][]{

            /////////////////////////////////////////////////////////////////////////   REGULAR MOVES -level 1      
            new string[]{"bodyslam" , "bodyslamrec", "Bodyslam"   , "l1"},
            new string[]{"grapplechop" , "grapplehit", "Chop"   , "l1"},
            new string[]{"grappleheadbutt" , "grapplehit", "Headbutt"   , "l1"},
            new string[]{"grapplekick" , "grapplehit", "Kick"  , "l1"},
            new string[]{"snap" , "snaprec", "Snapmare"   , "l1"},
            ///////////////////////////////////////////////////////////////////////////   REGULAR MOVES -level 2   
            new string[]{"suplex" , "suplexrec", "Suplex"   , "l2"},
            new string[]{"backbreaker" , "backbreakerrec", "BackBreaker"   , "l2"},
            new string[]{"backbreaker" , "backbreakerrec", "BackBreaker"   , "l4"},
            new string[]{"swingneck" , "swingneckrec", "Swing Neckbreaker"   , "l2"},
            new string[]{"swingneck" , "swingneckrec", "Swing Neckbreaker"   , "l4"},
            new string[]{"grapplekick" , "grapplehit", "Kick"   , "l2"},
            new string[]{"grappleheadbutt" , "grapplehit", "Headbutt", "l2"},
            new string[]{"kneelift" , "kneeliftrec", "Knee Lift", "l1"},
            new string[]{"kneelift" , "kneeliftrec", "Knee Lift", "l2"},
            new string[]{"russian" , "russianrec", "Russian Leg Sweep", "l1"},
            new string[]{"russian" , "russianrec", "Russian Leg Sweep", "l2"},
            new string[]{"russian" , "russianrec", "Russian Leg Sweep", "l3"},
            new string[]{"neckbreaker" , "neckbreakerrec", "Neck Breaker", "l1"},
            new string[]{"neckbreaker" , "neckbreakerrec", "Neck Breaker", "l2"},
            new string[]{"neckbreaker" , "neckbreakerrec", "Neck Breaker", "l4"},
            new string[]{"destroyer" , "destroyerrec", "Destroyer", "l2"},
            new string[]{"destroyer" , "destroyerrec", "Destroyer", "l3"},
            new string[]{"destroyer" , "destroyerrec", "Destroyer", "l4"},
            new string[]{"gutwrench" , "gutwrenchrec", "Gutwrench", "l2"},
            new string[]{"belly" , "bellyrec", "Belly-to-belly", "l2"},
            new string[]{"belly" , "bellyrec", "Belly-to-belly", "l4"},
            new string[]{"bite" , "biterec", "Bite", "l2"},
            new string[]{"bite" , "biterec", "Bite", "l4"},
            ///////////////////////////////////////////////////////////////////////////   REGULAR MOVES -level 3   
            new string[]{"gutwrench" , "gutwrenchrec", "Gutwrench", "l3"},
            new string[]{"piledriver" , "piledriverrec", "Piledriver", "l3"},
            new string[]{"piledriver" , "piledriverrec", "Piledriver", "l4"},
            new string[]{"pplex" , "pplexrec", "Fisherman Suplex", "l4"},
            new string[]{"track" , "trackrec", "Torture Rack", "l3"},
            new string[]{"track" , "trackrec", "Torture Rack", "l4"},
            new string[]{"powerbomb" , "powerbombrec", "Powerbomb", "l3"},
            new string[]{"powerbomb" , "powerbombrec", "Powerbomb", "l4"},
            new string[]{"powerbombsit" , "powerbombrec", "Sitting Powerbomb", "l3"},
            new string[]{"powerbombsit" , "powerbombrec", "Sitting Powerbomb", "l4"},
            new string[]{"driver" , "driverrec", "Driver", "l3"},
            new string[]{"driver" , "driverrec", "Driver", "l4"},
            new string[]{"dvd" , "dvdrec", "Death Valley Driver", "l3"},
            new string[]{"dvd" , "dvdrec", "Death Valley Driver", "l4"},
            new string[]{"backbrain" , "backbrainrec", "Backbrain Kick", "l3"},
            new string[]{"backbrain" , "backbrainrec", "Backbrain Kick", "l4"},
            new string[]{"backsuplex" , "backsuplexrec", "Back Suplex", "l2"},
            new string[]{"backsuplex" , "backsuplexrec", "Back Suplex", "l4"},
            new string[]{"bearhug" , "bearhugrec", "Bearhug", "l2"},
            new string[]{"grapplejumpkick" , "grapplehit", "Jump Kick", "l2"},
            new string[]{"adrop" , "adroprec", "Atomic Drop", "l2"},
            new string[]{"adrop" , "adroprec", "Atomic Drop", "l3"},
            new string[]{"bearhug" , "bearhugrec", "Bearhug", "l3"},
            new string[]{"chokeslam" , "chokeslamrec", "Choke Slam", "l3"},
            new string[]{"chokeslam" , "chokeslamrec", "Choke Slam", "l4"},
            ///////////////////////////////////////////////////////////////////////////   DOWN HITS               
            new string[]{"stomp" , "", "Stomp", "downhitSmall"},
            new string[]{"pound" , "", "Pound", "downhitSmall"},
            new string[]{"elbow" , "", "Elbow", "downhitBig"},
            new string[]{"legdrop" , "", "Leg Drop", "downhitBig"},
            new string[]{"leglock" , "leglockrec", "Leg Lock", "down"},
            new string[]{"bostoncrab" , "bostoncrabrec", "Boston Crab", "down"},
            ////////////////////////////////////////////////////////////////////////////////   GRAPPLE CHAINS
            new string[]{"tombstone" , "tombstonerec", "Rev. Piledriver", "l4"},
            new string[]{"starkick" , "grapplehit", "Flipkick", "l3"},
            new string[]{"starkick" , "grapplehit", "Flipkick", "l4"},
            new string[]{"sw" , "swrec", "Kelly Wiz", "l3"},
            new string[]{"sw" , "swrec", "Kelly Wiz", "l4"},
            new string[]{"rko" , "rkorec", "Cutter", "l3"},
            new string[]{"rko" , "rkorec", "Cutter", "l4"},
            new string[]{"ffive" , "ffiverec", "Fireman's Twist", "l4"},
            new string[]{"ffive" , "ffiverec", "Fireman's Twist", "l3"},
            new string[]{"stunner" , "stunnerrec", "Stunner", "l4"},
            new string[]{"halfcrab" , "halfcrabrec", "Half Crab", "down"},
            ////////////////////////////////////////////////////////////////////////////////   IRISH WHIPS
            new string[]{"bigboot" , "bigbootrec", "Big Boot", "iwhip"},
            new string[]{"backdrop" , "backdroprec", "Back Drop", "iwhip"},
            new string[]{"bossman" , "bossmanrec", "Spinebuster", "iwhip"},
            new string[]{"powerslam" , "backdroprec", "Powerslam", "iwhip"},
            new string[]{"frank" , "backdroprec", "Back Flip", "iwhip"},
            ////////////////////////////////////////////////////////////////////////////////   POSTURE GRAPPLES
            new string[]{"pressslam" , "pressslamrec", "Press Slam", "l3"},
            new string[]{"goto" , "gotorec", "Fireman's Knee", "l3"},
            new string[]{"goto" , "gotorec", "Fireman's Knee", "l4"},
            new string[]{"ding" , "dingrec", "Ding Dong", "l3"},
            new string[]{"ding" , "dingrec", "Ding Dong", "l4"},
            new string[]{"pressslam" , "pressslamrec", "Press Slam", "l4"},
            new string[]{"sleeper" , "sleeperrec", "Sleeper", "l3"},
            new string[]{"sleeper" , "sleeperrec", "Sleeper", "l4"},
            new string[]{"pedigree" , "pedigreerec", "Face Plant", "l4"},
            new string[]{"angle" , "anglerec", "Steel City Drop", "l4"},
            new string[]{"fu" , "furec", "Fireman's Drop", "l4"},
            new string[]{"fu" , "furec", "Fireman's Drop", "l3"},
            new string[]{"frank" , "backdroprec", "Back Flip", "l3"},

            new string[]{"clothesline" , "clotheslinerec", "Clothesline", "run"},
            new string[]{"ropeelbow" , "clotheslinerec", "Elbow", "run"},
            new string[]{"flyingclothesline" , "flyingclotheslinerec", "Flying Clothesline", "run"},
            new string[]{"flyingforearm" , "flyingclotheslinerec", "Flying Forearm", "run"},
            new string[]{"dropkick" , "flyingclotheslinerec", "Dropkick", "run"},
            new string[]{"ropeshoulder" , "flyingclotheslinerec", "Shoulder Block", "run"},
            new string[]{"runknee" , "flyingclotheslinerec", "Knee", "run"},
           //////////////////////////////////  DOWN RUN
            new string[]{"runningelbow", "runningelbowrec", "Running Elbow Drop", "downrun"},
            new string[]{"runninglegdrop", "runninglegdroprec", "Running Leg Drop", "downrun"},
            new string[]{"runningsplash", "runninglegdroprec", "Running Splash", "downrun"},
            new string[]{"runningsit", "runninglegdroprec", "Running Sit", "downrun"},
           //////////////////////////////////  TOP ROPE
            new string[]{"trelbow", "trelbow" , "Flying Elbow Drop", "toprope"},
            new string[]{"trsplash", "trsplash", "Flying Splash", "toprope"},
            new string[]{"trflip", "trflip", "Flying Flip", "toprope"},
            new string[]{"moonsault", "trsplash", "Moonsault", "toprope"},
            new string[]{"trbutt", "trbutt", "Back Splash", "toprope"},

          ///////////////////////////////////////////////////////////////////////////////
          new string[]{"cobra" , "cobrarec", "Cobra Clutch", "l3"},
          new string[]{"cobra" , "cobrarec", "Cobra Clutch", "l4"},
          new string[]{"ddt" , "ddtrec", "DDT", "l3"},
          new string[]{"ddt" , "ddtrec", "DDT", "l4"},
          new string[]{"sharpshooter" , "sharpshooterrec", "Shooter", "l3"},
          new string[]{"sharpshooter" , "sharpshooterrec", "Shooter", "l4"},
          new string[]{"fig4" , "fig4rec", "Figure Four", "l3"},
          new string[]{"fig4" , "fig4rec", "Figure Four", "l4"},
          new string[]{"razor" , "razorrec", "Crucifix", "l3"},
          new string[]{"razor" , "razorrec", "Crucifix", "l4"},
          new string[]{"rockbottom" , "rockbottomrec", "Bottom", "l4"},
          new string[]{"ironclaw" , "ironclawrec", "Iron Claw", "l2"},
          new string[]{"ironclaw" , "ironclawrec", "Iron Claw", "l4"},
          new string[]{"superkick" , "superkickrec", "Crescent Kick", "l4"}
    };
        }
    }
}
