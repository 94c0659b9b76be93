/*
 * Runs the wrestling game's screen flow, match clock and character preview on top of the engine's
 * TorqueGame. The methods share static state held elsewhere in the partial class: the string
 * `state` selects what scheduled callbacks and scene loads do, and `audioCue` holds the music that
 * the next screen stops. Timed work goes through `Instance.Engine.RealTimeSchedule`, and some
 * callbacks reschedule themselves. These are the flash effects, the one-second match clock and the
 * delayed scene swap. Scene changes go through `loadNextScene`, which can defer to
 * `loadNextLevel`; `loadNextLevel` then branches on `state` to build the screen that follows.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Util;
using RenveBex.Torque.T2D;
using RenveBex.Torque.Lighting;
using RenveBex.Torque.GameUtil;
using RenveBex.Torque.GFX;
using RenveBex.Torque.XNA;
#endregion
using System.IO;
using System.Xml.Serialization;
using RenveBex.Torque.TS;
namespace ArcadeWrestling
{
    /// <summary>
    /// This class represents your game. It's based on the TorqueGame object in
    /// RenveBex.Torque.GameUtil, so it includes all of functionality of TorqueGame as well as
    /// any custom game code you write.
    /// </summary>
    public partial class Game : TorqueGame
    {
        /// <summary>
        /// Builds an invisible "Sun" scene object carrying one directional light and registers it.
        /// Scenes are reloaded on each transition, so `loadNextLevel` calls this again for every
        /// scene that shows 3D shapes.
        /// </summary>
        public static void CreateLight()
        {
            //create a new sun object that will provide some lights for our shape
            T2DSceneObject sun = new T2DSceneObject();
            sun.Name = "Sun";
            sun.Position = new Vector2(-200, 0);

            DirectionalLight SunLight = new DirectionalLight();
            SunLight.ConstantAttenuation = 1.0f;
            SunLight.LinearAttenuation = 0.0f;
            // Ambient at 0.8 grey dominates the 0.3 diffuse, so shapes stay mostly evenly lit
            // whatever their facing; the direction points along +Y.
            SunLight.AmbientColor = new Vector3(0.8f, 0.8f, 0.8f);
            SunLight.DiffuseColor = new Vector3(0.3f, 0.3f, 0.3f);
            SunLight.Direction = new Vector3(0.0f, 1, 0.0f);

            //create a light component, and add our new light
            T2DLightComponent lightComp = new T2DLightComponent();
            lightComp.IsEnabled = true;
            lightComp.LightList.Add(SunLight);

            //add our light component to the object
            sun.Components.AddComponent(lightComp);

            //register our new object and add it to the scene!
            TorqueObjectDatabase.Instance.Register(sun);
        }

        public static void CreateTitleRing()
        {
            // Setting "menu" before anything is scheduled keeps `randomTitleFlash` alive, since
            // that callback only reschedules itself while the state stays "menu".
            state = "menu";

            // Keeps the cue in `audioCue` so that `ShowMainMenu` or `loadNextLevel` can stop the
            // title music later.
            audioCue = Audio.Play("title");
        }

        /// <summary>
        /// Loads the myNode shape from disk, names it with the given string, places it at (1,25)
        /// and registers it. A missing file raises a fatal assert, and no shape is assigned.
        /// </summary>
        public static void CreateANode(string myname)
        {
            //setup our new shape
            T2DShape3D obj = new T2DShape3D();
            obj.Name = myname;
            string mesh = "data/shapes/myNode.dts";
            if (File.Exists(mesh))
            {
                FileStream fs = new FileStream(mesh, FileMode.Open, FileAccess.Read);
                ShapeReader reader = new ShapeReader();
                Shape shape = reader.ReadShape(fs);
                // The stream is closed as soon as the shape is parsed, because the reader has
                // already built the in-memory Shape.
                fs.Close();

                //fix the file paths for the loaded shape
                FileInfo fi = new FileInfo(mesh);
                shape.FilePath = fi.DirectoryName;
                // Turns the absolute directory into one relative to the executable, so the shape's
                // texture lookups resolve from the game folder; for example "<exe>\data\shapes"
                // becomes "data\shapes".
                shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);
                obj.Shape = shape;
            }
            else
            {
                Assert.Fatal(false, string.Format("Specified shape file not found: {0}", mesh));
            }
            obj.ShapeScale = new Vector3(1);
            obj.SetPosition(new Vector2(1,25),true);

            TorqueObjectDatabase.Instance.Register(obj);
        }

        /// <summary>
        /// Each call spawns one clone of the "flash" particle effect and schedules the next call,
        /// forming a chain that ends at the first tick after `state` leaves "menu".
        /// </summary>
        public static void randomTitleFlash(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "menu")
            {
                Random rnd = new Random();
                T2DParticleEffect flash = TorqueObjectDatabase.Instance.FindObject("flash") as T2DParticleEffect;
                T2DParticleEffect newFlash = flash.Clone() as T2DParticleEffect;

                // `Random.Next` excludes its upper bound, so X falls in -30..29 and Y in -20..-1,
                // which keeps every flash at or above the origin row.
                int flashX = rnd.Next(-30, 30);
                int flashY = rnd.Next(-20, 0);
                Vector2 flashPos = new Vector2(flashX, flashY);
                newFlash.Position = flashPos;
                TorqueObjectDatabase.Instance.Register(newFlash);

                // The next flash comes 300 to 999 ms later, so the flashes appear at irregular
                // intervals.
                int nextFlash = rnd.Next(300, 1000);
                Instance.Engine.RealTimeSchedule.Schedule(nextFlash, randomTitleFlash);
            }
        }

        public void goToSplashScreen()
        {
            audioCue = Audio.Play("splash");
            GuiSplashScreen ss = new GuiSplashScreen();
            GUICanvas.Instance.SetContentControl(ss);
        }

        /// <summary>
        /// Vibrates the pad for the named player ("one" to "four") and schedules `StopRumble` after
        /// the given milliseconds. "cpu" returns before any vibration, and any other string falls
        /// back to player one.
        /// </summary>
        public static void RumbleController(float leftMotor, float rightMotor, int milliseconds, string control)
        {
            PlayerIndex myController = PlayerIndex.One;
            switch (control)
            {
                case ("one"):
                    myController = PlayerIndex.One;
                    break;
                case ("two"):
                  myController = PlayerIndex.Two;
                    break;
                case ("three"):
                    myController = PlayerIndex.Three;
                    break;
                case ("four"):
                    myController = PlayerIndex.Four;
                    break;
                case ("cpu"):
                    return;

            }
             GamePad.SetVibration(myController, leftMotor, rightMotor);
             // The stop is a separate scheduled callback, so overlapping rumbles each schedule
             // their own stop, and the first one to fire silences everything.
             Instance.Engine.RealTimeSchedule.Schedule(milliseconds, StopRumble);
        }

        /// <summary>
        /// Clears all four pads rather than only the one that started, because the scheduler passes
        /// no pad index here.
        /// </summary>
        static void StopRumble(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            GamePad.SetVibration(PlayerIndex.One, 0, 0);
            GamePad.SetVibration(PlayerIndex.Two, 0, 0);
            GamePad.SetVibration(PlayerIndex.Three, 0, 0);
            GamePad.SetVibration(PlayerIndex.Four, 0, 0);
        }

        /// <summary>
        /// Plays the slam sound and gives both the attacker and the focus wrestler a 400 ms rumble
        /// at 0.9 strength. A "cpu" side is skipped inside `RumbleController`.
        /// </summary>
        public static void slam(string who, string focus)
        {
            Audio.Play("slamsfx");
            RumbleController(.9f, .9f, 400, who);
            RumbleController(.9f, .9f, 400, focus);
        }

       /// <summary>
       /// Stops the splash music, adds the gamer services component and pauses gameplay before
       /// showing the main menu. It assumes `audioCue` already holds a playing cue.
       /// </summary>
       public void ShowMainMenu()
        {
            audioCue.Stop(AudioStopOptions.AsAuthored);
            Instance.Components.Add(new GamerServicesComponent(Instance));
                        
            paused = true;
            GuiMainMenu mm = new GuiMainMenu();
            GUICanvas.Instance.SetContentControl(mm);
            
        }

        /// <summary>
        /// One tick of the match clock runs only while `state` is "match". Each tick rebuilds the
        /// `steelTime` text from every wrestler's `psteelCount` and either schedules the next tick
        /// or settles the result.
        /// </summary>
        public static void timer()
        {
            if (state == "match")
            {
                // The clock wraps at -1. Example: minutes 1, seconds 0 becomes seconds -1, then
                // seconds 59 and minutes 0, displayed as "0:59". At minutes 0 there is no wrap and
                // seconds keeps falling below zero.
                seconds--;

                if (seconds == -1 && minutes != 0)
                {
                    seconds = 59;
                    minutes--;
                }

                steelTime = "";
                for(int i = 0; i < wrestlers.Length; i++ )
                {
                    steelTime += wrestlers[i].myName + ": " + wrestlers[i].psteelCount + "\n";
                }

                string strSeconds = "";

                // Pads single-digit seconds, so 5 shows as "05" and gives "0:05".
                if (seconds < 10)
                {
                    strSeconds = "0" + seconds;
                }
                else
                {
                    strSeconds = seconds.ToString();
                }

                // Time has run out, so the highest `psteelCount` is found with a tie counter.
                if (seconds <= 0 && minutes <= 0)
                {

                    int winnerHigh = 0;
                    Wrestler winner = new Wrestler();
                    int numOfWinners = 1;

                    for (int i = 0; i < wrestlers.Length; i++)
                    {
                        // Equality is tested before "greater", so a new leader resets the count to
                        // 1 afterwards. Example: counts 3,5,5 give leader 5 with two holders,
                        // which means sudden death. If every count is 0, each wrestler adds one to
                        // the starting 1, so the result is always sudden death.
                        if (wrestlers[i].psteelCount == winnerHigh)
                        {
                            numOfWinners++;

                        }

                        if (wrestlers[i].psteelCount > winnerHigh)
                        {
                            winnerHigh = wrestlers[i].psteelCount;
                            winner = wrestlers[i];
                            numOfWinners = 1;

                        }
                    }

                    // A single top score ends the match: every wrestler is stopped and marked
                    // "over", and each one gets a decision and a closing animation.
                    if (numOfWinners == 1)
                    {
                        for (int i = 0; i < wrestlers.Length; i++)
                        {
                            wrestlers[i].stop();

                            // The condition is captured before being overwritten with "over", so a
                            // loser who was down keeps the "down" pose instead of switching to
                            // "energystart".
                            string previousCondition = wrestlers[i].pcondition;

                            wrestlers[i].pcondition = "over";

                            if (wrestlers[i] == winner)
                            {
                                wrestlers[i].pdecision = "winner";

                                wrestlers[i].animate("winner", false);

                            }
                            else
                            {
                                wrestlers[i].pdecision = "loser";

                                if (previousCondition == "down")
                                {
                                    wrestlers[i].animate("down", false);
                                }
                                else
                                {
                                    wrestlers[i].animate("energystart", false);
                                }

                            }
                        }

                        audioCue.Stop(AudioStopOptions.AsAuthored);
                        audioCue = Audio.Play("end");

                        // The result banner is chosen from the winner's control type, so a CPU
                        // winner shows the loser image to the human player.
                        if (winner.pcontrol == "cpu")
                        {
                            Match.message = "data/images/loser.png";
                        }
                        else
                        {
                            Match.message = "data/images/winner.png";
                        }
                        Audio.Play("bellsfx");
                        Audio.Play("cheersfx");
                    }
                    else //sudden death
                    {
                        // On a tie the clock keeps ticking every 500 ms. Seconds keep going
                        // negative, so each tick re-enters this check until a single leader
                        // emerges.
                        steelTime +="\nSudden Death!";

                        Instance.Engine.RealTimeSchedule.Schedule(500, setTimer);
                    }

                }
                else
                {
                    // Only a running match schedules the next tick one second ahead. Ticks stop
                    // once the match is decided, or when `state` changes, because the guard above
                    // then skips everything.
                    Instance.Engine.RealTimeSchedule.Schedule(1000, setTimer);

                    steelTime += "\n" + minutes + ":" + strSeconds;
                }
                    
                }
            
        }

        /// <summary>
        /// Adapts the scheduler's callback signature to `timer`, which has no parameters.
        /// </summary>
        public static void setTimer(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            timer();
        }

        /// <summary>
        /// Re-textures the four rope sprites ("et", "em", "wt", "wm") from the current arena's
        /// settings. Index 0 of the arena entry picks the top-rope image and index 1 picks the
        /// middle-rope image. Both east and west use the same pair.
        /// </summary>
        public static void resetRopes(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "match")
            {

                T2DStaticSprite etop = TorqueObjectDatabase.Instance.FindObject("et") as T2DStaticSprite;
                Resource<Texture> etexture = ResourceManager.Instance.LoadTexture(@"data/images/" + ArenaMaker.ropeArrayVert[Arenas[theArenaToDisplay][0]]);
                (etop.Material as SimpleMaterial).SetTexture(etexture.Instance);

                T2DStaticSprite embottom = TorqueObjectDatabase.Instance.FindObject("em") as T2DStaticSprite;
                Resource<Texture> emtexture = ResourceManager.Instance.LoadTexture(@"data/images/" + ArenaMaker.ropeArrayVert[Arenas[theArenaToDisplay][1]]);
                (embottom.Material as SimpleMaterial).SetTexture(emtexture.Instance);

                T2DStaticSprite wtop = TorqueObjectDatabase.Instance.FindObject("wt") as T2DStaticSprite;
                Resource<Texture> wttexture = ResourceManager.Instance.LoadTexture(@"data/images/" + ArenaMaker.ropeArrayVert[Arenas[theArenaToDisplay][0]]);
                (wtop.Material as SimpleMaterial).SetTexture(wttexture.Instance);

                T2DStaticSprite wbottom = TorqueObjectDatabase.Instance.FindObject("wm") as T2DStaticSprite;
                Resource<Texture> wmtexture = ResourceManager.Instance.LoadTexture(@"data/images/" + ArenaMaker.ropeArrayVert[Arenas[theArenaToDisplay][1]]);
                (wbottom.Material as SimpleMaterial).SetTexture(wmtexture.Instance);
            }
        }

        /// <summary>
        /// Runs once at startup, after the engine's own `BeginRun`.
        /// </summary>
        protected override void BeginRun()
        {

            base.BeginRun();

            // We need a TempRoot to be able to load assets that only we want to dispose.
            ContentManager newContentManager = new ContentManager(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.Game.Services);
            // The new manager shares the current root directory, so the same asset paths resolve.
            // Because it is pushed on top, later loads land in it and can be disposed separately.
            newContentManager.RootDirectory = ResourceManager.Instance.CurrentContentManager.RootDirectory;
            ResourceManager.Instance.PushContentManager(newContentManager);

            blanksplash bs = new blanksplash();
            GUICanvas.Instance.SetContentControl(bs);
            
            // Four wrestler materials of 256x256 are created up front, one per slot in
            // `wmaterials`.
            wmaterials[0] = new WrestlerMaterial(new Vector2(256,256));
            wmaterials[1] = new WrestlerMaterial(new Vector2(256,256));
            wmaterials[2] = new WrestlerMaterial(new Vector2(256,256));
            wmaterials[3] = new WrestlerMaterial(new Vector2(256,256));
        }

        /// <summary>
        /// Completion callback for the on-screen keyboard. The previous name is saved first, so a
        /// cancelled or empty entry restores it. The preview is then rebuilt and the state moves to
        /// "cawlook".
        /// </summary>
        private void GetText(IAsyncResult result)
        {
            tempName = currentCAW.myName;
            currentCAW.myName = Guide.EndShowKeyboardInput(result);

            if (currentCAW.myName == null || currentCAW.myName == "")
            {
                currentCAW.myName = tempName;
            }

            CreateCawDisplay();
            state = "cawlook";
        }

        public static void OnAnimationTrigger(int channel)
        { }
   

        /// <summary>
        /// Scheduled by `loadNextScene` after its 400 ms delay. It unloads the current scene, loads
        /// `sceneToLoad`, installs an 800x600 scene view, and then builds whatever the current
        /// `state` calls for.
        /// </summary>
        public static void loadNextLevel(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            //destroy this scene
            Instance.SceneLoader.UnloadLastScene();

            //now load the next scene
            Instance.SceneLoader.Load(sceneToLoad);

            GUIStyle gst = new GUIStyle();
            GUISceneview gsc = new GUISceneview();
            gsc.Style = gst;
            gsc.Size = new Vector2(800, 600);
   
            GUICanvas.Instance.SetContentControl(gsc);

            // The names of the first `numberOfCaws` saved entries are collected one per line into
            // `caws`, for use by the wrestler select display that replaces the scene view.
            if (state == "wselect" || state == "type") //in these states, load any CAW's
            {
                CreateLight();

                    caws = "";
                    int cawCount = Game.numberOfCaws;

                    for (int i = 0; i < cawCount; i++)
                    {

                        caws += Game.myWrestlers.pmyName[i] + "\n";
                    }

                    WrestlerSelectDisplay w = new WrestlerSelectDisplay();
                    GUICanvas.Instance.SetContentControl(w);
            }

            // The title music is stopped before the ring is built from `theArenaToDisplay` and the
            // match starts.
            if (state == "settingupmatch")
            {
                audioCue.Stop(AudioStopOptions.AsAuthored);
                ArenaMaker.setTheRing(theArenaToDisplay);
                Game.StartTheMatch();
                CreateLight();
            }

            if (state == "cawload")
            {
                CreateLight();
                // Filling the list is delayed by 200 ms rather than done straight away.
                Instance.Engine.RealTimeSchedule.Schedule(200, populateCawList);
            }

            if (state == "begun" || state == "begin") //go to menu
            {
                CreateTitleRing();
                titleYsPos = 0;
            }
            // Switches to "arenaedit" and opens the editor on arena 0, first attribute. The ring
            // is built from that arena's current values.
            if (state == "arenaeditload") //go to arenaedit
            {
                state = "arenaedit";
                Caw c = new Caw();

                GUICanvas.Instance.SetContentControl(c);

                currArenaAttribute = 0;
                ArenaPosition = -28.7f;
                ArenaToBeEditted = 0;
                currArenaAttributeValue = Arenas[ArenaToBeEditted][currArenaAttribute];

                ArenaMaker.setTheRing(ArenaToBeEditted);

                audioCue = Audio.Play("arena");
            }

        }

        /// <summary>
        /// With `unload` set, the "subload" object is moved to the origin and the swap is deferred
        /// 400 ms to `loadNextLevel`, which reads `sceneToLoad`. Without it, the scene loads on top
        /// of the current one at once and no state-based setup runs.
        /// </summary>
        public void loadNextScene(string nextScene, bool unload)
        {
            if (unload)
            {
                T2DSceneObject subload = TorqueObjectDatabase.Instance.FindObject("subload") as T2DSceneObject;

                Vector2 hideItAll = new Vector2(0, 0);
                subload.SetPosition(hideItAll, true);

                sceneToLoad = nextScene;
                Instance.Engine.RealTimeSchedule.Schedule(400, loadNextLevel);
            }

               else
                {
                    Instance.SceneLoader.Load(nextScene);

                GUIStyle gs = new GUIStyle();
                GUISceneview gsceneview = new GUISceneview();
                gsceneview.Style = gs;
                gsceneview.Size = new Vector2(800, 600);
                GUICanvas.Instance.SetContentControl(gsceneview);
            }
            
        }

        /// <summary>
        /// Rebuilds the shape named "prev" from the wrestler's 13 appearance attributes, takes its
        /// colors into `currentCAWColors`, and then moves the preview to (-17,21).
        /// </summary>
        public static void ApplyAttributesPrev(Wrestler w)
        {

            CAWmaker.CAWReset("prev");
            currentCAWColors = w.myColors;
            for (int i = 0; i < 13; i++)
            {
                // `CawLookYsPos` is set to each attribute index before its setting is applied, and
                // reset to 0 after the loop.
                CawLookYsPos = i;

                int attr = w.myAppearanceAttributes[i];
                CAWmaker.CAWSetting(i,attr,"prev",0);


            }

            CawLookYsPos = 0;

            T2DShape3D shape = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject("prev");

            shape.Position = new Vector2(-17, 21);
        }



        /// <summary>
        /// Same 13-attribute rebuild as the preview, but it targets the shape registered under the
        /// wrestler's `myName` and passes `pnum` as the slot.
        /// </summary>
        public void ApplyAttributes(Wrestler w)
        {           
            CAWmaker.CAWReset(w.myName);
            T2DShape3D shape = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(w.myName);
            for (int i = 0; i < 13; i++)
            {

                CawLookYsPos = i;
                int attr = w.myAppearanceAttributes[i];

                    CAWmaker.CAWSetting(i,attr,w.myName,w.pnum);

            }

            CawLookYsPos = 0;
        }

        public static void ApplyAttributesToWrestler(Wrestler w)
        {

             // Outside "cawmove" the wrestler's attributes and colors become the current editing
             // values. In "cawmove" the values already being edited are kept.
             if (state != "cawmove")
             {
                 currentCAWPositions = w.myAppearanceAttributes;
                 currentCAWColors = w.myColors;
             }
 
                // Targets the shape by `pname` rather than `myName`, and leaves `CawLookYsPos` at
                // 12 when the loop ends.
                CAWmaker.CAWReset(w.pname);
            for (int i = 0; i < 13; i++)
            {

                CawLookYsPos = i;
                int attr = w.myAppearanceAttributes[i];
                CAWmaker.CAWSetting(i, attr, w.pname,w.pnum);

            }
        }

        /// <summary>
        /// Scheduled callback carrying the wrestler in `DataToSend`. If the exchange is still
        /// "ready" when time expires, this wrestler loses it and its focus wins; any earlier change
        /// makes this a no-op.
        /// </summary>
        public static void FirePro(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            Wrestler wrestler = (Wrestler)scheduleEventArguments.DataToSend;

            if (wrestler.firepro == "ready")
            {
                wrestler.firepro = "loser";
                wrestler.pfocus.firepro = "winner";
            }
        }

        /// <summary>
        /// Only acts in the "type" state. It reveals "grade", then shows "typesTrial" in trial mode
        /// or "types" otherwise, so exactly one of the two is visible.
        /// </summary>
        public void TimeSub(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (state == "type")
            {
                T2DSceneObject grade = TorqueObjectDatabase.Instance.FindObject("grade") as T2DSceneObject;

                    grade.Visible = true;
                
                T2DSceneObject typingNag = TorqueObjectDatabase.Instance.FindObject("typesTrial") as T2DSceneObject;

                T2DSceneObject lock2 = TorqueObjectDatabase.Instance.FindObject("types") as T2DSceneObject;

                if (Guide.IsTrialMode)
                {
                    lock2.Visible = false;
                    typingNag.Visible = true;
                }

                else
                {
                    lock2.Visible = true;
                    typingNag.Visible = false;
                }
            }
        }

        

        /// <summary>
        /// Builds the rotating preview from the colors kept during the move screen. Unlike
        /// `CreateCawDisplay`, it keeps the carrot's current position, draws on layer 0, and plays
        /// "stand" on a thread named "stand".
        /// </summary>
        public void CreateCawDisplayFromMove()
        {
            currentCAWColors = currentCAWColorsFromMove;

            //create the cw3d
            CawLookYsPos = 0;
            T2DSceneObject carrotObj = TorqueObjectDatabase.Instance.FindObject("CAWcarrot") as T2DSceneObject;
            carrotObj.Visible = true;

            T2DSceneObject CAWobj = TorqueObjectDatabase.Instance.FindObject("CAWLook") as T2DSceneObject;
            CAWobj.Visible = true;

            T2DShape3D cawlook = new T2DShape3D();
            cawlook.Name = currentCAW.myName;
 
            string mesh = "data/shapes/testguy.dts";
            if (File.Exists(mesh))
            {
                FileStream fs = new FileStream(mesh, FileMode.Open, FileAccess.Read);
                ShapeReader reader = new ShapeReader();
                Shape shape = reader.ReadShape(fs);
                fs.Close();

                // The stand sequence is imported into the same reader after the shape is read, so
                // the thread added below can find it by name.
                fs = new FileStream("data/animations/stand.dsq", FileMode.Open, FileAccess.Read);
                reader.ImportSequence(fs);
                fs.Close();

                //fix the file paths for the loaded shape
                FileInfo fi = new FileInfo(mesh);
                shape.FilePath = fi.DirectoryName;
                shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);
                cawlook.Shape = shape;
            }
            else
            {
                Assert.Fatal(false, string.Format("Specified shape file not found: {0}", mesh));
            }
            cawlook.ShapeScale = new Vector3(6);

            // and move it to where it needs to be
            cawlook.SetPosition(Vector2.Zero, true);

            // The rotation is given in degrees (50, 90, 90) and converted to radians, because the
            // engine's rotation takes radians.
            cawlook.Rotation2 = new Vector3(50 * (float)Math.PI / 180, 90 * (float)Math.PI / 180, 90 * (float)Math.PI / 180);
            // This overrides the origin set just above, so the preview ends up at (21,20).
            cawlook.Position = new Vector2(21, 20);

            cawlook.Layer = 0;

            cawlook.AddThread("stand", "stand", true);
            
           // The shape is registered before its sequence is set, and `ApplyAttributes` runs after
           // registration, because it looks the shape up by name.
           TorqueObjectDatabase.Instance.Register(cawlook);

            cawlook.SetSequence("stand", "stand", 0.0f);

            ApplyAttributes(currentCAW);
        }

        /// <summary>
        /// Builds the preview after name entry or the look screen. It resets the carrot to
        /// (-27,-28), draws on layer 1, and plays "stand" on a "default" thread before applying the
        /// current attributes.
        /// </summary>
        public void CreateCawDisplay()
        {
            //create the cw3d
            CawLookYsPos = 0;
            T2DSceneObject carrotObj = TorqueObjectDatabase.Instance.FindObject("CAWcarrot") as T2DSceneObject;
            carrotObj.Visible = true;

            T2DSceneObject CAWobj = TorqueObjectDatabase.Instance.FindObject("CAWLook") as T2DSceneObject;
            CAWobj.Visible = true;

            T2DShape3D cawlook = new T2DShape3D();
            cawlook.Name = currentCAW.myName;

            carrotObj.SetPosition(new Vector2(-27, -28), false);

            string mesh = "data/shapes/testguy.dts";
            if (File.Exists(mesh))
            {
                FileStream fs = new FileStream(mesh, FileMode.Open, FileAccess.Read);
                ShapeReader reader = new ShapeReader();
                Shape shape = reader.ReadShape(fs);
                fs.Close();

                fs = new FileStream("data/animations/stand.dsq", FileMode.Open, FileAccess.Read);
                reader.ImportSequence(fs);
                fs.Close();

                //fix the file paths for the loaded shape
                FileInfo fi = new FileInfo(mesh);
                shape.FilePath = fi.DirectoryName;
                shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);
                cawlook.Shape = shape;
            }
            else
            {
                Assert.Fatal(false, string.Format("Specified shape file not found: {0}", mesh));
            }
            cawlook.ShapeScale = new Vector3(6);
            

            // and move it to where it needs to be
            cawlook.SetPosition(Vector2.Zero, true);

            cawlook.Rotation2 = new Vector3(50 * (float)Math.PI / 180, 90 * (float)Math.PI / 180, 90 * (float)Math.PI / 180);
            cawlook.Position = new Vector2(21, 20);
            cawlook.Layer = 1;
            // The thread starts with no sequence; `SetSequence` assigns "stand" only after the
            // object is registered.
            cawlook.AddThread("default", null, true);
            
            TorqueObjectDatabase.Instance.Register(cawlook);

            cawlook.SetSequence("default", "stand", 0.0f);

            ApplyAttributes(currentCAW);

        }

    }
}
