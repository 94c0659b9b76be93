/*
 * Loads the wrestler shape and its animation sequences in a chain of stages, showing a new loading
 * image between them. setupDTSOLD reads the shape through the static reader from the stream
 * already held in the static fs, stores it on gameShape, and then imports a first batch of .dsq
 * sequence files. Each later setupDTSOLD stage imports another batch through the same reader.
 * Every stage ends by putting a fresh GuiLoad1 on the GUICanvas with the next loading bitmap and
 * scheduling a callback on the engine's real-time schedule. That callback (load1a, load1b, load2
 * or load2a) only calls the next stage, so the stages run in a fixed order, one per scheduled
 * callback, and all of them share the static fs, reader and dtsshape fields of Game.
 */
using System;
using RenveBex.Torque.GameUtil;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Sim;
using RenveBex.Torque.GUI;
using RenveBex.Torque.TS;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RenveBex.Torque.XNA;
using RenveBex.Torque.T3D;
using System.IO;

namespace ArcadeWrestling
{
    public partial class Game : TorqueGame
    {
        /// <summary>
        /// First stage of the loading chain. Before it is called, fs must already be an open,
        /// readable stream on the shape data, reader must be ready to read it, and fi must describe
        /// the shape file, because only fi's DirectoryName is used here. After the shape it imports
        /// 29 sequences, then hands off to load1a.
        /// </summary>
        public static void setupDTSOLD()
        {
            // inc goes up by one on each call of this stage; none of the stages shown here read
            // it.
            inc++;

            // ReadShape runs before any ImportSequence, and every import below uses this same
            // reader object. fs is closed straight away so the field can be reassigned to the
            // first animation file.
            dtsshape = reader.ReadShape(fs);
            fs.Close();
            // FilePath starts as fi's directory, and the next steps turn it into a path relative
            // to the executable folder.
            dtsshape.FilePath = fi.DirectoryName;
            // The executable folder is the prefix that will be cut from the shape's folder.
            string s = TorqueEngineComponent.Instance.ExecutableDirectory;
            // Adding the separator makes the prefix end in a backslash, so the replacement below
            // also removes the separator and the relative path has no leading backslash.
            s = s  + @"\";
            // Example: with the executable in C:\Game and the shape in C:\Game\data\shapes, s is
            // C:\Game\ and FilePath becomes data\shapes. A folder outside the executable folder
            // does not contain s and keeps its full path. A shape lying directly in the executable
            // folder also keeps its full path, because C:\Game has no trailing backslash to match.
            // Replace removes every occurrence of s, not only a leading one.
            dtsshape.FilePath = dtsshape.FilePath.Replace(s, string.Empty);
            // The shape is handed to gameShape only after its FilePath has been made relative.
            gameShape.Shape = dtsshape;

            // Each .dsq file follows the same pattern on the shared fs: open, import, close. The
            // paths are relative, so FileStream resolves them against the process's current
            // working directory, not the executable folder used above. A missing file makes
            // FileMode.Open throw FileNotFoundException, which ends this stage before the next
            // callback is scheduled, so later batches never load. Files are read in the listed
            // order.
            fs = new FileStream(@"data/animations/stand.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/walk.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/walkb.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/punch.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/punchhit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/duck.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapple.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/kneelift.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/kneeliftrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/neckbreaker.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/neckbreakerrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/destroyer.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/destroyerrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/track.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/trackrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplerec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/dvd.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/dvdrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/drag.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/dragrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapstand.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapstandrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/runningsit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bodyslam.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bodyslamrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/hitdiz.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/down.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ffive.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ffiverec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            // This is the last import of the stage. It closes before the GUI change, so no
            // animation file is held open while the schedule waits.
            fs.Close();

            // LOAD GRAPHIC HERE
            GuiLoad1 guiload = new GuiLoad1();
            // A new GuiLoad1 replaces whatever control the canvas held, so the loading image
            // changes once at the end of each stage. The bitmap is assigned after the control is
            // already on the canvas.
            GUICanvas.Instance.SetContentControl(guiload);
            // Bitmap paths are given with backslashes and no extension, unlike the .dsq paths
            // above.
            guiload.Bitmap = @"data\images\loading1a";

            // The next stage is deferred by 500 on the engine's real-time schedule instead of
            // being called directly. Returning here gives control back to the engine between
            // batches, which gives the canvas a chance to draw the new image before the next batch
            // of blocking file reads begins.
            Instance.Engine.RealTimeSchedule.Schedule(500, load1a);
        }

        /// <summary>
        /// Has the callback signature the real-time schedule expects. Both arguments are ignored,
        /// and the method only runs the next stage.
        /// </summary>
        public static void load1a(object sender,
            ScheduledEventArguments scheduleEventArguments)
        {
            // This runs from the engine's schedule rather than from inside setupDTSOLD, so the
            // first stage has already returned by now.
            setupDTSOLD1a();
        }

        /// <summary>
        /// Second stage: imports 54 more sequences, then shows loading1b and schedules load1b.
        /// reader is not reassigned in any stage, so these imports go through the same reader that
        /// read the shape.
        /// </summary>
        public static void setupDTSOLD1a()
        {
            // fs is reassigned for each file. Its previous stream was closed by the last import of
            // the previous stage.
            fs = new FileStream(@"data/animations/getupup.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplejumpkick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/getupdown.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/hitdown.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bigpunch.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/stomp.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ding.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/dingrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/adrop.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/adroprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pose.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/downhitfeet.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/downhithead.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplechop.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplehit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/suplex.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/suplexrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backbreaker.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backbreakerrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/piledriver.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropecage.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropecagerec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/piledriverrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/powerbomb.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/powerbombrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/elbow.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pickup.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pickuprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/belly.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bellyrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/standingdizzy.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/leglock.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/leglockrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/cageout.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/cagerunrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/driver.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/driverrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/cagefall.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tombstone.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tombstonerec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/cageiwhiprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/run.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/energy.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/energystart.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/energyend.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pin.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pinrec2.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pinrec3.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplefirepro.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/winner.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/stunner.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/stunnerrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/halfcrab.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/halfcrabrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            // The final close of this stage happens before the loading image is swapped.
            fs.Close();

            // LOAD GRAPHIC HERE
            GuiLoad1 guiload = new GuiLoad1();
            // This is the same hand-off as at the end of setupDTSOLD: a new GuiLoad1 showing
            // loading1b, then a deferred call to load1b.
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = @"data\images\loading1b";

            // The 500 delay matches every other stage. Changing it here only changes the pause
            // before the third batch starts.
            Instance.Engine.RealTimeSchedule.Schedule(500, load1b);
        }

        /// <summary>
        /// Scheduled callback for the third stage. Its arguments are unused.
        /// </summary>
        public static void load1b(object sender,
            ScheduledEventArguments scheduleEventArguments)
        {
            setupDTSOLD1b();
        }

        /// <summary>
        /// Third stage: 47 more imports, then the loading2 image and a deferred call to load2.
        /// </summary>
        public static void setupDTSOLD1b()
        {
            // If an exception is thrown anywhere in this batch, loading1b stays on the canvas,
            // because the image swap comes only after the last import.
            fs = new FileStream(@"data/animations/sw.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/swrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bounce.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/clothesline.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/flyingclothesline.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/runningelbow.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/iwhip.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/iwhiprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/runninglegdrop.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/runknee.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bigboot.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/bigbootrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/iwhipready.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backdrop.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backdroprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pound.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/legdrop.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropeexit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropeenter.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/headsmash.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/headsmashrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/kick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/kickhit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/getup.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/toprope.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/topropewait.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/topropedown.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/toproperight.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/topropewaitright.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/trelbow.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/trsplash.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/oprope.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropehitover.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/punchhitoutside.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backdropout.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/backdropoutrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/throwout.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/throwoutno.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/throwoutyes.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/superkick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/superkickrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/russian.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/russianrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/chokeslam.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/pickupweapon.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/rundiz.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/ropeshoulder.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            // LOAD GRAPHIC HERE
            GuiLoad1 guiload = new GuiLoad1();
            // loading2 replaces loading1b only after every import of this stage has finished.
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = @"data\images\loading2";

            // Schedules load2, which starts the fourth batch.
            Instance.Engine.RealTimeSchedule.Schedule(500, load2);
        }

        /// <summary>
        /// Fourth-stage callback. Its arguments are unused.
        /// </summary>
        public static void load2(object sender,
            ScheduledEventArguments scheduleEventArguments)
        {
            setupDTSOLD2();
        }

        /// <summary>
        /// Fourth and shortest stage: 15 imports, then the loading2a image and a deferred call to
        /// load2a.
        /// </summary>
        public static void setupDTSOLD2()
        {
            // This stage uses the same reader and fs fields as the earlier stages. None of these
            // stages reset them between callbacks.
            fs = new FileStream(@"data/animations/chokeslamrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tagin.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tagout.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tagoutmove.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/taginmove.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/tagmoverec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/swingneck.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/swingneckrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grappleheadbutt.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplekick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/gutwrench.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/gutwrenchrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/dropkick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/starkick.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();
            fs = new FileStream(@"data/animations/grapplenew.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            // LOAD GRAPHIC HERE
            GuiLoad1 guiload = new GuiLoad1();
            // The canvas content is replaced again by a new GuiLoad1, this time showing loading2a.
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = @"data\images\loading2a";

            // Schedules load2a, the last callback set up in these stages.
            Instance.Engine.RealTimeSchedule.Schedule(500, load2a);
        }

        /// <summary>
        /// Like the other callbacks, it ignores its arguments and only calls setupDTSOLD2a.
        /// </summary>
        public static void load2a(object sender,
            ScheduledEventArguments scheduleEventArguments)
        {
            // This runs only after loading2a has had its scheduled pause on screen.
            setupDTSOLD2a();
        }


    }
}
