/*
 * Holds the shared static state for a wrestling game and the scheduled callbacks that move it
 * between screens and matches. This state includes the current screen string, input flags, palette
 * colors, wrestler arrays, arena table and match clock. Main creates the singleton, initializes
 * audio and runs it. timedStart shows a loading GUI, and 500 ms later StartTheGameFirstTime
 * registers materials and opens the shape file. StartTheMatch builds wrestler models, places them
 * by match name, swaps in the game GUI and starts the crowd audio; ringTheBell then sets state to
 * "match" one second later. Most handlers test the static state string first, so a timer that
 * fires after the screen has changed does nothing.
 */
using RenveBex.Torque.Core;

using Microsoft.Xna.Framework.GamerServices;
using RenveBex.Torque.Util;

using Microsoft.Xna.Framework;

using RenveBex.Torque.TS;

using RenveBex.Torque.Sim;

using RenveBex.Torque.GameUtil;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Materials;
using RenveBex.Torque.XNA;
using RenveBex.Torque.T2D;
using RenveBex.Torque.MathUtil;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using System;
using System.IO;
using System.Xml.Serialization;


namespace ArcadeWrestling
{
    /// <summary>
    /// The main step for our world.
    /// </summary>
    public partial class Game : TorqueGame
    {
        /// <summary>
        /// Backing field for Instance, assigned once in Main before the game runs.
        /// </summary>
        static Game _myGame;
        /// <summary>
        /// Relative path to the shape file opened read-only by StartTheGameFirstTime.
        /// </summary>
        public static string _shapeFile = "data/shapes/testguy.dts";
        public static string _shapeFileFat = "data/shapes/testguyfat.dts";
        /// <summary>
        /// Stream, file info and reader set together in StartTheGameFirstTime and kept in statics
        /// rather than locals.
        /// </summary>
        public static FileStream fs;
        public static FileInfo fi;
        public static ShapeReader reader;





        /// <summary>
        /// Current screen or phase, compared by exact string; values used here include "menu",
        /// "wselect", "controllerselect", "cawload", "match", "nextchal" and "begun".
        /// </summary>
        public static string state;
        public static int inc;
        public static PlayerIndex controllingPlayer;
        public static bool paused;
        public static float rot;

        public static bool StickY;
        public static bool StickX;
        public static bool storageDefined = false;
        /// <summary>
        /// Four vertical positions; the third differs from the other three.
        /// </summary>
        public static double[] titleYs = new double[4] { 425, 425, 466, 425 };
        public static int titleYsPos;
        public static int cawYsPos;
        public static int cawmoveYsPos;
        public static int subYsPos;
        public static int wSelectYsPos;
        /// <summary>
        /// Starting position of the created-wrestler list; populateCawList resets its X to 300 each
        /// time the list is rebuilt.
        /// </summary>
        public static Vector2 CawListPos = new Vector2(300, 0);
        public static int CawLookYsPos;
        public static string tempName;
        /// <summary>
        /// Filled by populateCawList with one name per line, each followed by a newline, so two
        /// names "A" and "B" give "A\nB\n".
        /// </summary>
        public static string caws;
        public static string cawMoves;
        public static int cawNum;
        public static bool Ahit;
        public static bool Bhit;
        public static bool Xhit;
        public static bool Yhit;
        public static bool Starthit;
        public static bool LB;
        public static bool RB;

        public static Wrestler currentCAW;

        /// <summary>
        /// These named colors must stay above theColors, because static field initializers run in
        /// textual order and theColors copies their values when it is built.
        /// </summary>
        public static Microsoft.Xna.Framework.Graphics.Color DarkBrown = new Microsoft.Xna.Framework.Graphics.Color(48, 13, 8);
        public static Microsoft.Xna.Framework.Graphics.Color MyBlack = new Microsoft.Xna.Framework.Graphics.Color(1, 1, 1);
        public static Microsoft.Xna.Framework.Graphics.Color MyGray = new Microsoft.Xna.Framework.Graphics.Color(75, 74, 75);
        public static Microsoft.Xna.Framework.Graphics.Color MySkin = new Microsoft.Xna.Framework.Graphics.Color(208, 120, 75);
        public static Microsoft.Xna.Framework.Graphics.Color MyGreen = new Microsoft.Xna.Framework.Graphics.Color(0, 104, 0);

        /// <summary>
        /// Palette of 28 colors, parallel to theColorNames: index i here is the color whose display
        /// name is theColorNames[i], so an entry added to one array needs a matching entry at the
        /// same index in the other.
        /// </summary>
        public static Microsoft.Xna.Framework.Graphics.Color[] theColors = { Microsoft.Xna.Framework.Graphics.Color.White, MySkin, DarkBrown, new Microsoft.Xna.Framework.Graphics.Color(160, 100, 60), MyBlack, new Microsoft.Xna.Framework.Graphics.Color(200, 20, 20), new Microsoft.Xna.Framework.Graphics.Color(20, 40, 200), new Microsoft.Xna.Framework.Graphics.Color(240, 220, 30), MyGreen, new Microsoft.Xna.Framework.Graphics.Color(240, 130, 20), new Microsoft.Xna.Framework.Graphics.Color(120, 30, 160), new Microsoft.Xna.Framework.Graphics.Color(240, 120, 180), new Microsoft.Xna.Framework.Graphics.Color(110, 70, 30), MyGray, new Microsoft.Xna.Framework.Graphics.Color(10, 20, 90), new Microsoft.Xna.Framework.Graphics.Color(240, 210, 120), new Microsoft.Xna.Framework.Graphics.Color(110, 10, 20), new Microsoft.Xna.Framework.Graphics.Color(210, 170, 40), new Microsoft.Xna.Framework.Graphics.Color(190, 190, 200), new Microsoft.Xna.Framework.Graphics.Color(230, 170, 130), new Microsoft.Xna.Framework.Graphics.Color(60, 200, 230), new Microsoft.Xna.Framework.Graphics.Color(140, 230, 60), new Microsoft.Xna.Framework.Graphics.Color(20, 100, 100), new Microsoft.Xna.Framework.Graphics.Color(128, 128, 128), new Microsoft.Xna.Framework.Graphics.Color(40, 40, 40), new Microsoft.Xna.Framework.Graphics.Color(170, 40, 100), new Microsoft.Xna.Framework.Graphics.Color(80, 110, 40), new Microsoft.Xna.Framework.Graphics.Color(250, 250, 230) };
        /// <summary>
        /// Same length and order as theColors; for example index 1 is "Skin" for MySkin and index 4
        /// is "Black" for MyBlack.
        /// </summary>
        public static string[] theColorNames = { "White", "Skin", "Dark Brown", "Tan", "Black", "Red", "Blue", "Yellow", "Green", "Orange", "Purple", "Pink", "Brown", "Gray", "Navy", "Blonde", "Maroon", "Gold", "Silver", "Peach", "Sky Blue", "Lime", "Teal", "Mid Gray", "Charcoal", "Magenta", "Olive", "Cream" };
        public static int[] currentCAWPositions = new int[33];

        public static Microsoft.Xna.Framework.Graphics.Color skinColor;
        public static Microsoft.Xna.Framework.Graphics.Color hairColor;
        public static Microsoft.Xna.Framework.Graphics.Color faceColor;
        public static Microsoft.Xna.Framework.Graphics.Color chestColor;
        public static Microsoft.Xna.Framework.Graphics.Color armsColor;
        public static Microsoft.Xna.Framework.Graphics.Color elbowPadsColor;
        public static Microsoft.Xna.Framework.Graphics.Color handsColor;
        public static Microsoft.Xna.Framework.Graphics.Color wristbandsColor;
        public static Microsoft.Xna.Framework.Graphics.Color waistColor;
        public static Microsoft.Xna.Framework.Graphics.Color legsColor;
        public static Microsoft.Xna.Framework.Graphics.Color kneesColor;
        public static Microsoft.Xna.Framework.Graphics.Color bootsColor;

        public static int[] currentCAWColors = new int[6];
        public static int[] currentCAWColorsFromMove = new int[15];

        /// <summary>
        /// Crowd loop cue started by StartTheMatch; StartTheGame calls Stop on it, so a match must
        /// have started before StartTheGame runs.
        /// </summary>
        public static Cue audioCue;



        /// <summary>
        /// Instance field, unlike most state here: three rows of fifteen move names each.
        /// </summary>
        public string[][] currentCAWMoves = new string[3][] { new string[15], new string[15], new string[15] };
        public static IAsyncResult result;

        private bool GameSaveRequested = false;
        public static StorageDevice device = null;
        public static ArcadeWrestling.XML.HighScoreData myWrestlers;





        public static string[] options;

        public static bool isCawNew;
        public static int numberOfCaws;
        public static int matchType;

        public static string wSelectText;
        public static string playerControl;
        public static string victorymessage;

        /// <summary>
        /// Static field with the same name as its type; Game.Match.name and Match.message in this
        /// class read and write this field's instance.
        /// </summary>
        public static Match Match;
        public static int currentWrestlerSelect;
        public static int currentCawMoveEdits;
        public static int fps;

        /// <summary>
        /// Wrestlers in the current match; a wrestler's index here becomes its pnum in
        /// StartTheMatch. Single, steel-man and cage need at least two entries, survival and
        /// steel-men at least three, and tag, royal and rumble at least four.
        /// </summary>
        public static Wrestler[] wrestlers;

        /// <summary>
        /// Challenger lists: index 0 of the single list fills the first match slot and
        /// singleChampNum picks the opponent, while the tag list is read in pairs selected by
        /// tagChampNum.
        /// </summary>
        public static Wrestler[] singleChampWrestlers;
        public static Wrestler[] tagChampWrestlers;

        public static Wrestler preva;
        public static Wrestler prevb;

        public static WrestlerMaterial wmaterial1;
        public static WrestlerMaterial wmaterial2;
        public static WrestlerMaterial wmaterial3;
        public static WrestlerMaterial wmaterial4;

        /// <summary>
        /// Four materials registered with the pre-draw manager in StartTheGameFirstTime; every
        /// entry must be set before that call.
        /// </summary>
        public static WrestlerMaterial[] wmaterials = new WrestlerMaterial[4];

        public static string DebugText;
        public static string sceneToLoad;
        public static int theArenaToDisplay;
        public static float ArenaPosition;
        public static int ArenaToBeEditted;
        public static int currArenaAttribute;
        public static int currArenaAttributeValue;

        public static string[] controls = new string[4];


        /// <summary>
        /// Ten rows of ten integers each, held in a mutable static so any in-place change lasts for
        /// the rest of the session.
        /// </summary>
        public static int[][] Arenas =  new int[10][] { new int[] {400, 100, 100000, 400, 400, 400, 400, 400, 400, 400},
                                            new int[] {400, 100, 100000, 400, 400, 400, 400, 400, 400, 400},
                                            new int[] {400, 100, 100000, 600, 600, 600, 600, 400, 400, 400},
                                            new int[] {400, 100, 100000, 400, 400, 0, 400, 400, 400, 400},
                                            new int[] {401, 101, 100001, 401, 401, 401, 400, 400, 400, 400},
                                            new int[] {402, 102, 100002, 402, 402, 402, 400, 400, 400, 400},
                                            new int[] {403, 103, 100003, 403, 403, 403, 400, 400, 400, 400},
                                            new int[] {404, 104, 100001, 401, 402, 400, 400, 400, 400, 400},
                                            new int[] {402, 100, 100002, 403, 400, 401, 400, 400, 400, 400},
                                            new int[] {401, 103, 100000, 402, 403, 402, 400, 400, 400, 400}};
                                        

      




        public static int damage = 1;
        public static int singleChampNum;
        public static int tagChampNum;
        public static int shakeCount;
        public static int shakeDirection;
        public static string difficulty;
        /// <summary>
        /// Default difficulty setting, "medium".
        /// </summary>
        public static string difficultyOriginal = "medium";
        public static string grapplestyle = "original";
        public static bool cameraIsShaking;
        public static bool singlechampMode;
        public static bool tagchampMode;
        public static bool rumbleRandom;
        public static bool instructions;

        public static int tagAB;

        /// <summary>
        /// Match clock; timed matches start it at 4 minutes 59 seconds.
        /// </summary>
        public static int minutes;
        public static int seconds;


        /// <summary>
        /// Call counter for applyAttsPrev2 that decides when the preview model is rebuilt instead
        /// of recolored.
        /// </summary>
        public static int renderPrevCount;


        public static string steelTime;


        public static SimpleMaterial apronm;
        public static Shape dtsshape, dtsshapeFat;
        
        public static T2DShape3D gameShape;

        public static FileStream gfs;

        public static bool AIon = true;

        public static bool Xbox360 = false;


        /// <summary>
        /// Returns the singleton created in Main; it is null before Main has run.
        /// </summary>
        public static Game Instance
        {
            get { return _myGame; }
        }

        /// <summary>
        /// The instance is stored before Run so that scheduled callbacks reached through Instance
        /// find it, and audio is initialized before the game loop starts.
        /// </summary>
        public static void Main()
        {
            _myGame = new Game();


            Audio.Initialize();

            _myGame.Run();


        }

        /// <summary>
        /// Scheduled callback that returns to the menu state and hides the "optionsSave" scene
        /// object, which must exist under that name.
        /// </summary>
        public static void changeMenu(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            state = "menu";
            T2DSceneObject optionsSave = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("optionsSave");
            optionsSave.Visible = false;

        }

        /// <summary>
        /// Adapter with the scheduler's callback signature so applyAttsPrev2 can be queued on a
        /// timer.
        /// </summary>
        public static void applyAttsPrev(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            applyAttsPrev2();
        }

        /// <summary>
        /// The counter rises on every call, even outside "wselect". On the wrestler-select screen,
        /// calls with the counter at 2 to 15 only reapply attributes to the preview. When it passes
        /// 15, the counter goes back to 1, the "prev" model is marked for deletion and a new
        /// preview is built. From 0, the first rebuild comes on the 16th call and later ones every
        /// 15th call. Any exception while applying attributes triggers the same rebuild.
        /// </summary>
        public static void applyAttsPrev2()
        {
            renderPrevCount++;
            if (state == "wselect")
            {
                if (renderPrevCount > 15)
                {
                    renderPrevCount = 1;
                    T2DShape3D prev = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject("prev");
                    prev.MarkForDelete = true;
                    Game.CreatePreview();
                }
                else
                {
                    try
                    {
                        ApplyAttributesPrev(currentCAW);
                    }
                    catch
                    {
                        renderPrevCount = 1;
                        T2DShape3D prev = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject("prev");
                        prev.MarkForDelete = true;
                        Game.CreatePreview();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the "flash" object only if the player is still on a select screen, so a timer that
        /// fires after leaving those screens touches nothing.
        /// </summary>
        public static void stopflashing(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "wselect" || state == "controllerselect")
            {
                T2DSceneObject flash = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("flash");
                flash.Visible = false;
            }
        }

        /// <summary>
        /// Runs only on the load screen: resets the list position, hides the carrot and look
        /// objects, and rebuilds the caws text from the first numberOfCaws saved names.
        /// numberOfCaws must not exceed the saved name array. The Caw control is created after the
        /// text is ready.
        /// </summary>
        public static void populateCawList(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "cawload")
            {
                CawListPos.X = 300;
                T2DSceneObject CAWcarrot = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                CAWcarrot.Visible = false;
                T2DSceneObject CAWLook = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWLook");
                CAWLook.Visible = false;
                caws = "";
                int length = numberOfCaws;
                for (int i = 0; i < length; i++)
                {
                    caws += myWrestlers.pmyName[i] + "\n";
                }
                Caw caw = new Caw();
                GUICanvas.Instance.SetContentControl(caw);


            }
        }

        /// <summary>
        /// Replaces a wrestler in the match with the next challenger from singleChampWrestlers. The
        /// outgoing wrestler is deactivated first, and singleChampNum is advanced before the bounds
        /// check, so once the list runs out each call leaves the slot's wrestler inactive and the
        /// counter keeps growing. The new wrestler takes the old one's pnum, so slot index and pnum
        /// stay equal.
        /// </summary>
        public static void newRumbleWrestler(Wrestler w)
        {
            if (state == "match")
            {
                w.pactive = false;
                bool foundone = false;
                int theoneWeFound = 0;
                singleChampNum++;
                if (singleChampNum >= singleChampWrestlers.Length)
                {
                    foundone = false;
                }
                else
                {
                    foundone = true;
                    theoneWeFound = singleChampNum;
                }
                if (foundone)
                {
                    T2DStaticSprite reveal = TorqueObjectDatabase.Instance.FindObject("reveal") as T2DStaticSprite;
                    reveal.Visible = true;
                    reveal.VisibilityLevel = 1.0F;
                    wrestlers[w.pnum] = singleChampWrestlers[theoneWeFound];
                    wrestlers[w.pnum].pcontrol = singleChampWrestlers[theoneWeFound].pcontrol;
                    wrestlers[w.pnum].pcondition = "waitingformatch";
                    wrestlers[w.pnum].pstate = "enter";
                    wrestlers[w.pnum].pnum = w.pnum;
                    // The model is created first and then fetched by pname, so pname is the key
                    // that ties a wrestler to its scene object.
                    Game.CreateNewWrestler(wrestlers[w.pnum]);
                    wrestlers[w.pnum].pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(wrestlers[w.pnum].pname);
                    wrestlers[w.pnum].pmodel.ShapeScale = new Vector3(1);
                
                    wrestlers[w.pnum].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                    wrestlers[w.pnum].pmodel.Layer = 30;
                    wrestlers[w.pnum].pwhere = "ring";
                    // The loop compares pnum rather than index and keeps overwriting, so focus
                    // ends on the last other wrestler in array order; for example, the wrestler in
                    // slot 2 of four focuses on slot 3, and the one in slot 3 focuses on slot 2.
                    for (int d = 0; d < wrestlers.Length; d++)
                    {
                        if (wrestlers[d].pnum != wrestlers[w.pnum].pnum)
                        {
                            wrestlers[w.pnum].pfocus = wrestlers[d];
                        }
                    }
                    wrestlers[w.pnum].pactive = true;
                    wrestlers[w.pnum].pDirection = 1;
                    // Positioning is deferred 500 ms; the old wrestler is passed along, but only
                    // its pnum is read later, and that pnum equals the replaced slot.
                    Instance.Engine.RealTimeSchedule.Schedule(500, placeNewRumbleWrestler, w);
                }
            }
        }



        /// <summary>
        /// Moves the model in the passed wrestler's slot to the entry point, unless the match ended
        /// during the delay.
        /// </summary>
        public static void placeNewRumbleWrestler(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if(state == "match")
            {
                Wrestler w = (Wrestler)scheduleEventArguments.DataToSend;
                wrestlers[w.pnum].pmodel.SetPosition(new Vector2(-0.428F, -34.5F), true);

            }
        }

        /// <summary>
        /// Shows the loading GUI and leaves the asset loading to a separate callback 500 ms later
        /// instead of doing it in this one.
        /// </summary>
        public static void timedStart(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            GuiLoad1 guiload1 = new GuiLoad1();
            GUICanvas.Instance.SetContentControl(guiload1);
            Instance.Engine.RealTimeSchedule.Schedule(500, timedStart2);

        }

        public static void timedStart2(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            Instance.StartTheGameFirstTime();
        }





        /// <summary>
        /// Registers the four wrestler materials, then opens the main shape file read-only and
        /// creates the reader and the 3D shape object. All of these are assigned before setupDTSOLD
        /// is called.
        /// </summary>
        public void StartTheGameFirstTime()
        {





            PreDrawManager.Instance.Register(wmaterials[0]);
            PreDrawManager.Instance.Register(wmaterials[1]);
            PreDrawManager.Instance.Register(wmaterials[2]);
            PreDrawManager.Instance.Register(wmaterials[3]);

            fs = new FileStream(_shapeFile, FileMode.Open, FileAccess.Read);
            fi = new FileInfo(_shapeFile);
            reader = new ShapeReader();
            gameShape = new T2DShape3D();



            setupDTSOLD();



        }

        /// <summary>
        /// Sets every wrestler's pnum to its array index and creates its model before any branch
        /// below reads pmodel. Left-side starters use an X rotation of PI and direction 1;
        /// right-side starters use 0 and direction -1. A match name that matches no branch gets
        /// models but no placement.
        /// </summary>
        public static void StartTheMatch()
        {
            instructions = false;
            for (int i = 0; i < wrestlers.Length; i++)
            {
                wrestlers[i].pnum = i;
                Game.CreateNewWrestler(wrestlers[i]);
                wrestlers[i].pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(wrestlers[i].pname);
            }

            // One-on-one layout: slot 0 on the left, slot 1 on the right, each focused on the
            // other, with the clock at 4:59 for both single and steel-man.
            if (Game.Match.name == "single" || Game.Match.name == "steel-man")
            {
                wrestlers[0].pmodel.Position = new Vector2(-16, 4);
                wrestlers[0].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[0].pmodel.Layer = 20;
                wrestlers[0].pwhere = "ring";
                wrestlers[0].pfocus = wrestlers[1];
                wrestlers[0].pactive = true;
                wrestlers[0].pDirection = 1;
                wrestlers[0].pactive = true;
                wrestlers[0].pchair = false;

                wrestlers[1].pmodel.Position = new Vector2(24, 17);
                wrestlers[1].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[1].pmodel.Layer = 25;
                wrestlers[1].pwhere = "ring";
                wrestlers[1].pfocus = wrestlers[0];
                wrestlers[1].pactive = true;
                wrestlers[1].pDirection = -1;
                wrestlers[1].pactive = true;
                wrestlers[1].pchair = false;
                wrestlers[0].psteelCount = 0;
                wrestlers[1].psteelCount = 0;
                minutes = 4;
                seconds = 59;
            }
            // Tag layout: slots 0 and 2 start as the legal wrestlers facing each other. Partners 1
            // and 3 wait outside the ring at (-37,-8) and (45,22). For each partner, pactive is
            // set true and then false, so the later false is what holds at the start.
            if (Game.Match.name == "tag")
            {
                wrestlers[0].pmodel.Position = new Vector2(-16, 4);
                wrestlers[0].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[0].pmodel.Layer = 20;
                wrestlers[0].pwhere = "ring";
                wrestlers[0].pfocus = wrestlers[2];
                wrestlers[0].pactive = true;
                wrestlers[0].pDirection = 1;
                wrestlers[0].pactive = true;
                wrestlers[0].ppartner = wrestlers[1];
                wrestlers[0].pteam = 1;
                wrestlers[0].phottag = true;
                wrestlers[0].pcurrentlyhot = false;
                wrestlers[0].pchair = false;

                wrestlers[1].pmodel.Position = new Vector2(-37, -8);
                wrestlers[1].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[1].pmodel.Layer = 27;
                wrestlers[1].pwhere = "ring";
                wrestlers[1].pfocus = wrestlers[2];
                wrestlers[1].pactive = true;
                wrestlers[1].pDirection = 1;
                wrestlers[1].pactive = false;
                wrestlers[1].ppartner = wrestlers[0];
                wrestlers[1].pteam = 1;
                wrestlers[1].phottag = true;
                wrestlers[1].pcurrentlyhot = false;
                wrestlers[1].pchair = false;

                wrestlers[2].pmodel.Position = new Vector2(24, 17);
                wrestlers[2].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[2].pmodel.Layer = 25;
                wrestlers[2].pwhere = "ring";
                wrestlers[2].pfocus = wrestlers[0];
                wrestlers[2].pactive = true;
                wrestlers[2].pDirection = -1;
                wrestlers[2].pactive = true;
                wrestlers[2].ppartner = wrestlers[3];
                wrestlers[2].pteam = 2;
                wrestlers[2].phottag = true;
                wrestlers[2].pcurrentlyhot = false;
                wrestlers[2].pchair = false;

                wrestlers[3].pmodel.Position = new Vector2(45, 22);
                wrestlers[3].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[3].pmodel.Layer = 27;
                wrestlers[3].pwhere = "ring";
                wrestlers[3].pfocus = wrestlers[0];
                wrestlers[3].pactive = true;
                wrestlers[3].pDirection = -1;
                wrestlers[3].pactive = false;
                wrestlers[3].ppartner = wrestlers[2];
                wrestlers[3].pteam = 2;
                wrestlers[3].phottag = true;
                wrestlers[3].pcurrentlyhot = false;
                wrestlers[3].pchair = false;
            }

            // Four-corner layout in which slot 0 focuses on slot 3 and slot 1 on slot 2, and the
            // reverse.
            if (Game.Match.name == "royal" || Game.Match.name == "rumble")
            {
                wrestlers[0].pmodel.Position = new Vector2(-16, 4);
                wrestlers[0].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[0].pmodel.Layer = 25;
                wrestlers[0].pwhere = "ring";
                wrestlers[0].pfocus = wrestlers[3];
                wrestlers[0].pactive = true;
                wrestlers[0].pDirection = 1;
                wrestlers[0].pactive = true;

                wrestlers[1].pmodel.Position = new Vector2(-16, 17);
                wrestlers[1].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[1].pmodel.Layer = 20;
                wrestlers[1].pwhere = "ring";
                wrestlers[1].pfocus = wrestlers[2];
                wrestlers[1].pactive = true;
                wrestlers[1].pDirection = 1;

                wrestlers[2].pmodel.Position = new Vector2(24, 17);
                wrestlers[2].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[2].pmodel.Layer = 20;
                wrestlers[2].pwhere = "ring";
                wrestlers[2].pfocus = wrestlers[1];
                wrestlers[2].pactive = true;
                wrestlers[2].pDirection = -1;

                wrestlers[3].pmodel.Position = new Vector2(24, 4);
                wrestlers[3].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[3].pmodel.Layer = 25;
                wrestlers[3].pwhere = "ring";
                wrestlers[3].pfocus = wrestlers[0];
                wrestlers[3].pactive = true;
                wrestlers[3].pDirection = -1;
            }
            // Every match except cage shows "reveal" and hides both cage objects; the cage branch
            // below does the opposite.
            if (Game.Match.name != "cage")
            {
                T2DSceneObject reveal = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("reveal");
                T2DSceneObject cageback = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cageback");
                T2DSceneObject cage = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cage");
                reveal.Visible = true;
                cageback.Visible = false;
                cage.Visible = false;
            }

            if (Game.Match.name == "cage")
            {
                wrestlers[0].pmodel.Position = new Vector2(-16, 4);
                wrestlers[0].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[0].pmodel.Layer = 20;
                wrestlers[0].pwhere = "ring";
                wrestlers[0].pfocus = wrestlers[1];
                wrestlers[0].pactive = true;
                wrestlers[0].pDirection = 1;

                wrestlers[0].pactive = true;
                wrestlers[0].pchair = false;

                wrestlers[1].pmodel.Position = new Vector2(24, 17);
                wrestlers[1].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[1].pmodel.Layer = 25;
                wrestlers[1].pwhere = "ring";
                wrestlers[1].pfocus = wrestlers[0];
                wrestlers[1].pactive = true;
                wrestlers[1].pDirection = -1;

                wrestlers[1].pactive = true;
                wrestlers[1].pchair = false;
                T2DSceneObject reveal = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("reveal");
                T2DSceneObject cageback = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cageback");
                T2DSceneObject cage = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cage");
                reveal.Visible = false;
                cageback.Visible = true;
                cage.Visible = true;
            }



            // Three- or four-wrestler layout. With four wrestlers, slot 0 focuses on slot 3 and
            // slot 3 is placed; with three, slot 0 focuses on slot 1 and slot 3 is never touched.
            if (Game.Match.name == "survival" || Game.Match.name == "steel-men")
            {
                minutes = 4;
                seconds = 59;
                wrestlers[0].pmodel.Position = new Vector2(-16, 4);
                wrestlers[0].pmodel.Rotation2 = new Vector3(Convert.ToSingle(Math.PI), Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[0].pmodel.Layer = 25;
                wrestlers[0].pwhere = "ring";
                if (wrestlers.Length == 4)
                {
                    wrestlers[0].pfocus = wrestlers[3];
                }
                else
                {
                    wrestlers[0].pfocus = wrestlers[1];
                }
                wrestlers[0].pactive = true;
                wrestlers[0].pDirection = 1;
                wrestlers[0].pactive = true;

                wrestlers[1].pmodel.Position = new Vector2(-16, 17);
                wrestlers[1].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[1].pmodel.Layer = 20;
                wrestlers[1].pwhere = "ring";
                wrestlers[1].pfocus = wrestlers[2];
                wrestlers[1].pactive = true;
                wrestlers[1].pDirection = 1;

                wrestlers[2].pmodel.Position = new Vector2(24, 17);
                wrestlers[2].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                wrestlers[2].pmodel.Layer = 20;
                wrestlers[2].pwhere = "ring";
                wrestlers[2].pfocus = wrestlers[1];
                wrestlers[2].pactive = true;
                wrestlers[2].pDirection = -1;
                if (wrestlers.Length == 4)
                {
                    wrestlers[3].pmodel.Position = new Vector2(24, 4);
                    wrestlers[3].pmodel.Rotation2 = new Vector3(0, Convert.ToSingle(Math.PI / 2), Convert.ToSingle(Math.PI / 2));
                    wrestlers[3].pmodel.Layer = 25;
                    wrestlers[3].pwhere = "ring";
                    wrestlers[3].pfocus = wrestlers[0];
                    wrestlers[3].pactive = true;
                    wrestlers[3].pDirection = -1;
                }
            }
            GameGUI gameGUI = new GameGUI();
            GUICanvas.Instance.SetContentControl(gameGUI);

            // Only the crowd cue is kept, so it can be stopped later; the bell and cheer sounds
            // play once.
            audioCue = Audio.Play("crowdsfx");
            Audio.Play("bellsfx");
            Audio.Play("cheersfx");

            // state stays at its previous value until ringTheBell runs one second later, so
            // handlers gated on "match" do nothing during that second.
            Instance.Engine.RealTimeSchedule.Schedule(1000, ringTheBell);
        }

        /// <summary>
        /// Next singles challenge: removes the last list entry's model, then fills slot 0 with list
        /// entry 0 and slot 1 with entry singleChampNum under CPU control. For example,
        /// singleChampNum 2 gives list entry 2 as the opponent. Slot 0's energy is reset to 230,
        /// and StartTheMatch recreates both models.
        /// </summary>
        public static void StartTheNextChampSingle(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            if (state == "nextchal")
            {
                singleChampWrestlers[singleChampWrestlers.Length - 1].pmodel.MarkForDelete = true;
                singleChampWrestlers[singleChampWrestlers.Length - 1].pactive = false;
                wrestlers[0] = singleChampWrestlers[0];
                wrestlers[1] = singleChampWrestlers[singleChampNum];
                wrestlers[1].pcontrol = "cpu";
                wrestlers[0].pcondition = "waitingformatch";
                wrestlers[1].pcondition = "waitingformatch";
                wrestlers[0].penergy = 230;
                victorymessage = "";
                Match.message = "data/images/nothing.png";
                Game.StartTheMatch();
            }
        }

        /// <summary>
        /// Next tag challenge: removes the models of the last two list entries and pairs list
        /// entries 0 and 1 against a pair chosen by tagChampNum. For example, tagChampNum 2 takes
        /// entries 3 and 2, and tagChampNum 3 takes entries 5 and 4. The opponents are set to CPU,
        /// and the player team's energy is reset to 230.
        /// </summary>
        public static void StartTheNextChampTag(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "nextchal")
            {
                tagChampWrestlers[tagChampWrestlers.Length - 1].pmodel.MarkForDelete = true;
                tagChampWrestlers[tagChampWrestlers.Length - 1].pactive = false;
                tagChampWrestlers[tagChampWrestlers.Length - 2].pmodel.MarkForDelete = true;
                tagChampWrestlers[tagChampWrestlers.Length - 2].pactive = false;
                wrestlers[0] = tagChampWrestlers[0];
                wrestlers[1] = tagChampWrestlers[1];
                wrestlers[2] = tagChampWrestlers[tagChampNum * 2 - 1];
                wrestlers[3] = tagChampWrestlers[tagChampNum * 2 - 2];
                wrestlers[0].pcontrol = tagChampWrestlers[0].pcontrol;
                wrestlers[1].pcontrol = tagChampWrestlers[1].pcontrol;
                wrestlers[2].pcontrol = "cpu";
                wrestlers[3].pcontrol = "cpu";
                wrestlers[0].pcondition = "waitingformatch";
                wrestlers[1].pcondition = "waitingformatch";
                wrestlers[2].pcondition = "waitingformatch";
                wrestlers[3].pcondition = "waitingformatch";
                victorymessage = "";
                Match.message = "data/images/nothing.png";
                wrestlers[0].penergy = 230;
                wrestlers[1].penergy = 230;
                Game.StartTheMatch();
            }
        }

        /// <summary>
        /// Stops the confetti effect and sets state to "match", which enables the match-gated
        /// handlers. It schedules the one-second clock only for steel matches, and the fps reset
        /// for every match. The camera is then mounted on "camTarget".
        /// </summary>
        public static void ringTheBell(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            T2DParticleEffect confetti = TorqueObjectDatabase.Instance.FindObject("confetti") as T2DParticleEffect;
            confetti.StopEffect(false);
            state = "match";
            confetti.Visible = true;
            if (Match.name == "steel-man" || Match.name == "steel-men")
            {
                Instance.Engine.RealTimeSchedule.Schedule(1000, setTimer);
            }
            Instance.Engine.RealTimeSchedule.Schedule(1000, setFPS);


            T2DSceneCamera t2dscenecamera = TorqueObjectDatabase.Instance.FindObject<T2DSceneCamera>("Camera");
            StarterGame2D.Managers.CameraManager.Instance.CameraCount();
            T2DSceneObject camTarget = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("camTarget");
            t2dscenecamera.Mount(camTarget, null, true);
            
        }




        /// <summary>
        /// Each call schedules its own stop, so the earliest pending stop clears the flag; shakes
        /// at 0 ms and 100 ms both end at 150 ms, not 250 ms.
        /// </summary>
        public static void ShakeTheCamera()
        {
            cameraIsShaking = true;
            Instance.Engine.RealTimeSchedule.Schedule(150, stopShaking);
        }

        public static void stopShaking(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            cameraIsShaking = false;
        }

        /// <summary>
        /// Zeroes fps once a second and requeues itself only while a match is running, so the chain
        /// stops when state changes and ringTheBell starts it again for the next match.
        /// </summary>
        public static void setFPS(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            fps = 0;
            if (state == "match")
            {
                Instance.Engine.RealTimeSchedule.Schedule(1000, setFPS);
            }

        }

        /// <summary>
        /// Stops the crowd cue at once, then loads the level scene with the state already set to
        /// "begun" and the game unpaused.
        /// </summary>
        public void StartTheGame()
        {
            state = "begun";
            paused = false;
            Game.audioCue.Stop(AudioStopOptions.Immediate);

            loadNextScene(@"data\levels\levelData.txscene", true);

        }




    }



    
}
