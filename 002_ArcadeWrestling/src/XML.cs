/*
 * Saves, checks for and loads the single save file "savegame.sav", which XmlSerializer writes as
 * one HighScoreData struct holding created wrestlers, settings and arenas. Each wrestler is stored
 * flat. Appearance and colours are each 13 comma-separated integers, and moves are 36
 * comma-separated names. WrestlerConvert builds these strings, and SaveToWrestler splits them back
 * into a Wrestler. On the Xbox 360 path the file lives in a storage container opened from
 * Game.device, and failures are caught there. On other platforms it lives in
 * StorageContainer.TitleLocation, and exceptions reach the caller. When an Xbox load fails,
 * LoadHighScores builds a fresh struct with nine built-in wrestlers.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace ArcadeWrestling
{
    //Class that handles conversion from the highscore data
    //  to a WrestlerClass
    class WrestlerConvert
    {
        //Takes an array of numbers and returns them in a string, seperated by ","
        public static string AttributesToString(Int32[] atts)
        {
            // Writes elements 0 to 11, each followed by a comma, then element 12 with no comma,
            // giving exactly 13 values. For example, {0,4,1,1,0,0,3,2,1,0,0,1,1} gives
            // "0,4,1,1,0,0,3,2,1,0,0,1,1". An array shorter than 13 throws, and any extra elements
            // are ignored.
            string x = "";
            for (Int32 i = 0; i < 12; i++)
            {
                x += atts[i] + ",";
            }
            x += atts[12];
            return (x);
        }

        //Takes an array of numbers and returns them in a string, seperated by ","
        public static string ColorsToString(Int32[] atts)
        {
            // Same 13-value format as AttributesToString, which is the format SaveToWrestler reads
            // back for colours.
            string x = "";
            for (Int32 i = 0; i < 12; i++)
            {
                x += atts[i] + ",";
            }
            x += atts[12];
            return (x);
        }

        //Takes an array of move names and returns them in a single string, seperated by ","
        public static string MovesToString(string[][] atts)
        {
            // Writes 18 pairs with a comma after every name, so the string always ends in a comma.
            // An empty move name shows up as two commas in a row, as in "stomp,,elbow,,".
            string x = "";
            for (Int32 i = 0; i < 18; i++)
            {
                x += atts[i][0] + ",";
                x += atts[i][1] + ",";
            }
            return (x);
        }

        //Gets a Wrestler out of an encoded set of data in the HighScoreData
        public static Wrestler SaveToWrestler(XML.HighScoreData data, Int32 slot)
        {
            Wrestler output = new Wrestler();

            //These are saved as inividal strings
            output.myName = data.pmyName[slot];

            //These are saved as a string seperate by "," - we call string.Split to get
            //an array of substrings , and then convert them seperately
            string at;
            at = data.pmyAttribues[slot];
            String[] Attributes;
            // The starting values are overwritten, because the loop assigns all 13 entries. Fewer
            // than 13 parts after Split throws IndexOutOfRangeException. A part that is not a
            // number throws FormatException from Convert.ToInt32. Negative values such as "-12"
            // convert normally.
            Int32[] myAtt = new Int32[13] {0,4,1,1,0,0,3,2,1,0,0,1,1};
            char[] delimiter = new char[1];
            delimiter[0] = ',';
            Attributes = at.Split(delimiter);
            for (int i = 0; i < 13; i++)
            {
                myAtt[i] = Convert.ToInt32(Attributes[i]);
            }
            output.myAppearanceAttributes = myAtt;

            string col;
            col = data.pmyColors[slot];
            String[] Colors;
            // As with the attributes, the loop overwrites all 13 starting values, and the same
            // errors apply to short or non-numeric strings.
            Int32[] myC = new Int32[13] {1,4,0,0,0,0,5,0,6,0,0,5,6};
            char[] _delimiter = new char[1];
            _delimiter[0] = ',';
            Colors = col.Split(_delimiter);
            for (int i = 0; i < 13; i++)
            {
                myC[i] = Convert.ToInt32(Colors[i]);
            }
            output.myColors = myC;

            string mo;
            mo = data.pmyMoves[slot];
            String[] Moves;
            char[] __delimiter = new char[1];
            __delimiter[0] = ',';
            // A moves string built by MovesToString ends in a comma, so Split returns 37 parts and
            // only the first 36 are read. count moves forward by two for each slot, so slot i
            // takes parts 2i and 2i+1. For example, "bodyslam,bodyslamrec,..." gives slot 0 the
            // names "bodyslam" and "bodyslamrec", and an empty part gives an empty string.
            Moves = mo.Split(__delimiter);
            Int32 count = 0;
            // The loop writes into output.myMoves without creating it, so the new Wrestler needs
            // 18 entries of two slots each already in place.
            for (int i = 0; i < 18; i++)
            {
                output.myMoves[i][0] = Moves[count];
                count++;
                output.myMoves[i][1] = Moves[count];
                count++;
            }


            return output;



        }

        //Builds a Wrestler from a Highscore, moving its member values into
        //the array used to store attributes
        public static Wrestler CreateWrestlerOutOfSave(Highscores.Highscore hs)
        {
            Wrestler theWrestler = new Wrestler();

            theWrestler.myName = hs.myName;
            // Copies only the name and appearance, not colours or moves. The array here has 15
            // entries, in order from hair to boot, while SaveToWrestler uses 13.
            int[] attributes = new int[15] ;
            attributes[0] = hs.hair;
            attributes[1] = hs.haircolor;
            attributes[2] = hs.skin;
            attributes[3] = hs.face;
            attributes[4] = hs.facialhair;
            attributes[5] = hs.chest;
            attributes[6] = hs.big;
            attributes[7] = hs.arm;
            attributes[8] = hs.armband;
            attributes[9] = hs.hand;
            attributes[10] = hs.wristband;
            attributes[11] = hs.waist;
            attributes[12] = hs.leg;
            attributes[13] = hs.knee;
            attributes[14] = hs.boot;

            theWrestler.myAppearanceAttributes = attributes;

            return theWrestler;




        }
    }

    //This is the XML class, used for saving/loading/creating saves
    public class XML
    {
        public static string AttributesToArenaString2(Int32[] atts)
        {
            // Gives six values, elements 0 to 5, in the form "a0,a1,a2,a3,a4,a5". The
            // HighScoreData constructor uses it to fill the ten arena fields.
            string x = "";
            for (Int32 i = 0; i < 5; i++)
            {
                x += atts[i] + ",";
            }
            x += atts[5];
            return (x);
        }
        
        //Saves the High Scores to a file - all the Wrestlers Created, etc, into XML
        public static void SaveHighScores(XML.HighScoreData data)
        {
            string path = "";
            if (Game.Xbox360)
            {
                try
                {
                    // The container is opened under the title name, and the save file is placed
                    // inside its Path.
                    StorageContainer container = Game.device.OpenContainer("ArcadeWrestling");

                    path = System.IO.Path.Combine(container.Path, "savegame.sav");


                    // FileMode.Create replaces any existing save with the newly serialized data.
                    FileStream stream = File.Open(path, FileMode.Create);
                    try
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(XML.HighScoreData));
                        serializer.Serialize(stream, data);
                    }
                    finally
                    {
                        // The stream is closed and the container disposed even if Serialize
                        // throws. The exception then goes on to the outer catch.
                        stream.Close();
                        container.Dispose();
                    }
                }
                catch
                {
                    // Any failure in opening or writing on this path is swallowed. The state
                    // becomes "cawnotsaved" unless it is currently "begun", in which case the
                    // state is left alone.
                    if (Game.state != "begun")
                    {
                        Game.state = "cawnotsaved";
                    }
                }
            }
            else
            {
                // This path has no catch, so a failure while opening or writing reaches the caller
                // once the stream has been closed.
                path = System.IO.Path.Combine(
                StorageContainer.TitleLocation, "savegame.sav");

                FileStream stream = File.Open(path, FileMode.Create);
                try
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                    serializer.Serialize(stream, data);

                }

                finally
                {
                    stream.Close();
                }
            }
        }

        //Determines if a save file exists already, so that we know if we
        //can load it or not
        public static bool DoesSaveExist()
        {
            string path = "";
            bool result;
            if (Game.Xbox360)
            {
                try
                {
                    // On this path, any exception, including a failure to open the container,
                    // makes the result false.
                    StorageContainer container = Game.device.OpenContainer("ArcadeWrestling");


                    path = System.IO.Path.Combine(container.Path, "savegame.sav");

                     result = File.Exists(path);

                    container.Dispose();
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                // Only tests whether the file exists. It does not check that the file's contents
                // can be deserialized.
                path = Path.Combine(StorageContainer.TitleLocation, "savegame.sav");
                result = File.Exists(path);
            }
            return result;
        }

        //Loads the save data, or creates it if it doesn't exist, returning a HighSoreData
        //that can then be used to get Wrestlers (ie, CAWs), scores, etc
        public static HighScoreData LoadHighScores(string filename)
        {
            string path = "";
            HighScoreData data;
            if (Game.Xbox360)
            {
                try
                {
                    StorageContainer container = Game.device.OpenContainer("ArcadeWrestling");

                    path = System.IO.Path.Combine(container.Path, "savegame.sav");

                    // OpenOrCreate creates an empty file if none exists. Deserializing an empty
                    // stream throws, which sends control to the catch below, where the default
                    // data is built.
                    FileStream stream = File.Open(path, FileMode.OpenOrCreate, FileAccess.Read);
                    try
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                        data = (HighScoreData)serializer.Deserialize(stream);
                    }
                    finally
                    {
                        stream.Close();
                        container.Dispose();
                    }
                }
                catch
                {
                   // This is set before the struct is built because the HighScoreData constructor
                   // sizes its four string arrays from Game.numberOfCaws. That makes slots 0 to 8
                   // valid. Count is stored as 1.
                   Game.numberOfCaws = 9;

                    data = new HighScoreData(1);

                    // Each built-in wrestler is four entries at the same slot: 13 appearance
                    // integers, 13 colour integers, 36 move fields ending in a comma, and a name.
                    // These are the formats that SaveToWrestler reads.
                    data.pmyAttribues[0] = "0,0,9,7,0,0,0,2,-12,2,9,0,1";
                    data.pmyColors[0] = "1,4,0,0,0,0,5,0,5,5,6,5,6";
                    data.pmyMoves[0] = "bodyslam,bodyslamrec,neckbreaker,neckbreakerrec,suplex,suplexrec,kneelift,kneeliftrec,fu,furec,chokeslam,chokeslamrec,stomp,,elbow,,halfcrab,halfcrabrec,track,trackrec,ropeelbow,clotheslinerec,flyingclothesline,hitdown,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,moonsault,trsplash,";                 
                    data.pmyName[0] = "Ben Eiteef";

                    data.pmyAttribues[1] = "0,2,2,3,16,0,3,2,-1,2,9,1,1";
                    data.pmyColors[1] = "2,4,0,0,27,0,18,0,5,5,18,18,5";
                    data.pmyMoves[1] = "grapplekick,grapplehit,grapplechop,grapplehit,backsuplex,backsuplexrec,gutwrench,gutwrenchrec,powerbombsit,powerbombrec,piledriver,piledriverrec,pound,,elbow,,halfcrab,halfcrabrec,pressslam,pressslamrec,ropeshoulder,flyingclotheslinerec,runknee,flyingclotheslinerec,runningsplash,,runninglegdrop,,powerslam,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                    data.pmyName[1] = "The Manhandler";

                    data.pmyAttribues[2] = "1,2,4,2,3,4,0,2,-1,0,0,1,1";
                    data.pmyColors[2] = "1,4,0,0,4,17,7,0,17,0,0,5,11";
                    data.pmyMoves[2] = "grappleheadbutt,grapplehit,grapplekick,grapplehit,suplex,suplexrec,belly,bellyrec,bearhug,bearhugrec,razor,razorrec,stomp,,elbow,,leglock,leglockrec,pedigree,pedigreerec,ropeshoulder,clotheslinerec,clothesline,flyingclotheslinerec,runningelbow,runningelbowrec,runningsplash,runninglegdroprec,bossman,bossmanrec,bigboot,bigbootrec,trelbow,,trsplash,,";
                    data.pmyName[2] = "Fedyenka";

                    data.pmyAttribues[3] = "0,0,1,3,18,15,0,0,0,0,0,1,1";
                    data.pmyColors[3] = "19,8,0,0,14,4,5,0,4,0,0,4,19";
                    data.pmyMoves[3] = "bodyslam,bodyslamrec,grappleheadbutt,grapplehit,ironclaw,ironclawrec,bite,biterec,gutwrench,gutwrenchrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,ddt,ddtrec,clothesline,clotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                    data.pmyName[3] = "The Cannibal Animal";

                    data.pmyAttribues[4] = "0,2,7,0,0,0,2,4,2,1,5,0,1";
                    data.pmyColors[4] = "0,24,0,0,0,0,23,5,5,5,24,5,24";
                    data.pmyMoves[4] = "bodyslam,bodyslamrec,russian,russianrec,swingneck,swingneckrec,ironclaw,ironclawrec,sleeper,sleeperrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,cobra,cobrarec,runknee,flyingclotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,powerslam,backdroprec,trelbow,,trflip,trflip,";
                    data.pmyName[4] = "The Haunted";

                    data.pmyAttribues[5] = "0,4,5,5,0,3,0,2,-6,3,9,0,1";
                    data.pmyColors[5] = "1,4,0,0,0,0,5,5,24,0,4,5,4";
                    data.pmyMoves[5] = "bodyslam,bodyslamrec,kneelift,kneeliftrec,swingneck,swingneckrec,bite,biterec,ding,dingrec,sharpshooter,sharpshooterrec,stomp,,legdrop,,leglock,leglockrec,stunner,stunnerrec,clothesline,clotheslinerec,flyingforearm,flyingclotheslinerec,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trflip,trflip,";
                    data.pmyName[5] = "Action";

                    data.pmyAttribues[6] = "0,4,9,5,26,5,3,2,-11,0,24,1,1";
                    data.pmyColors[6] = "1,13,0,0,13,13,6,0,5,5,6,13,0";
                    data.pmyMoves[6] = "snap,snaprec,russian,russianrec,swingneck,swingneckrec,grapplejumpkick,grapplehit,frank,backdroprec,driver,driverrec,stomp,,legdrop,,halfcrab,halfcrabrec,destroyer,destroyerrec,dropkick,flyingclotheslinerec,flyingforearm,flyingclotheslinerec,runningsplash,,runningelbow,runningelbowrec,frank,backdroprec,powerslam,backdroprec,moonsault,trsplash,trflip,trflip,";
                    data.pmyName[6] = "Los Mellizos";

                    data.pmyAttribues[7] = "0,3,6,6,5,1,0,2,-1,1,8,0,1";
                    data.pmyColors[7] = "4,15,9,0,15,0,5,0,26,26,9,10,8";
                    data.pmyMoves[7] = "grappleheadbutt,grapplehit,snap,snaprec,ironclaw,ironclawrec,suplex,suplexrec,rko,rkorec,sleeper,sleeperrec,pound,,elbow,,halfcrab,halfcrabrec,angle,anglerec,ropeshoulder,flyingclotheslinerec,ropeelbow,clotheslinerec,runninglegdrop,runninglegdroprec,runningsplash,runninglegdroprec,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trsplash,,";
                    data.pmyName[7] = "Jayvon";

                    data.pmyAttribues[8] = "0,4,1,1,0,0,3,2,1,0,0,1,1";
                    data.pmyColors[8] = "1,4,0,0,0,0,5,0,6,0,0,5,6";
                    data.pmyMoves[8] = "bodyslam,bodyslamrec,grapplechop,grapplehit,suplex,suplexrec,backbreaker,backbreakerrec,piledriver,piledriverrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,tombstone,tombstonerec,dropkick,hitdown,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                    data.pmyName[8] = "New Wrestler 9";
                    
                    // These assignments replace the arena strings that the constructor built with
                    // XML.AttributesToArenaString2, using ArenaMaker.AttributesToArenaString on
                    // Game.Arenas 0 to 9 instead.
                    data.pmyArena1 = ArenaMaker.AttributesToArenaString(Game.Arenas[0]);
                    data.pmyArena2 = ArenaMaker.AttributesToArenaString(Game.Arenas[1]);
                    data.pmyArena3 = ArenaMaker.AttributesToArenaString(Game.Arenas[2]);
                    data.pmyArena4 = ArenaMaker.AttributesToArenaString(Game.Arenas[3]);
                    data.pmyArena5 = ArenaMaker.AttributesToArenaString(Game.Arenas[4]);
                    data.pmyArena6 = ArenaMaker.AttributesToArenaString(Game.Arenas[5]);
                    data.pmyArena7 = ArenaMaker.AttributesToArenaString(Game.Arenas[6]);
                    data.pmyArena8 = ArenaMaker.AttributesToArenaString(Game.Arenas[7]);
                    data.pmyArena9 = ArenaMaker.AttributesToArenaString(Game.Arenas[8]);
                    data.pmyArena10 = ArenaMaker.AttributesToArenaString(Game.Arenas[9]);
                }
            }
            else
            {
                path = System.IO.Path.Combine(
                StorageContainer.TitleLocation, "savegame.sav");

                // FileMode.Open throws if the file is missing, and nothing here catches it.
                // DoesSaveExist reports whether the file is there before a load is tried.
                FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read);
                try
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                    data = (HighScoreData)serializer.Deserialize(stream);
                
                }

                finally
                {
                    stream.Close();
                }
            }

            return data;
        }
        
        //This is the struct that holds Highscore Data, and handles creating save data
        // when no save exists
        [Serializable]
        public struct HighScoreData
        {
            /// <summary>
            /// Reads Game when it is called. The four arrays take the length of Game.numberOfCaws,
            /// damage and difficulty are copied, and arenas 0 to 9 are formatted. That requires
            /// Game.Arenas to have at least ten entries, each with at least six values. The count
            /// argument is only stored in Count.
            /// </summary>
            public HighScoreData(Int32 count)
            {
                pmyAttribues = new String[Game.numberOfCaws];
                pmyMoves = new String[Game.numberOfCaws];
                pmyName = new String[Game.numberOfCaws];
                pmyColors = new String[Game.numberOfCaws];
                pmyDamage = Game.damage;
                pmyDifficulty = Game.difficultyOriginal;
                pmyArena1 = XML.AttributesToArenaString2(Game.Arenas[0]);
                pmyArena2 = XML.AttributesToArenaString2(Game.Arenas[1]);
                pmyArena3 = XML.AttributesToArenaString2(Game.Arenas[2]);
                pmyArena4 = XML.AttributesToArenaString2(Game.Arenas[3]);
                pmyArena5 = XML.AttributesToArenaString2(Game.Arenas[4]);
                pmyArena6 = XML.AttributesToArenaString2(Game.Arenas[5]);
                pmyArena7 = XML.AttributesToArenaString2(Game.Arenas[6]);
                pmyArena8 = XML.AttributesToArenaString2(Game.Arenas[7]);
                pmyArena9 = XML.AttributesToArenaString2(Game.Arenas[8]);
                pmyArena10 = XML.AttributesToArenaString2(Game.Arenas[9]);
                Count = count;
            }

            // Declare the array that will represent the data.
            public string[] pmyName, pmyAttribues, pmyMoves,pmyColors;
            public Int32 pmyDamage;
            public string pmyDifficulty;
            public Int32 Count ;
            /// <summary>
            /// Ten arena fields, each holding one arena's values as a comma-separated string.
            /// </summary>
            public string pmyArena1;
            public string pmyArena2;
            public string pmyArena3;
            public string pmyArena4;
            public string pmyArena5;
            public string pmyArena6;
            public string pmyArena7;
            public string pmyArena8;
            public string pmyArena9;
            public string pmyArena10;
        }
    }
}
