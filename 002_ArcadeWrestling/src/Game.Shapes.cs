/*
 * Loads the wrestling-move animation sequences into one shared shape reader in four batches,
 * builds the in-game wrestler and preview models, and steers the camera. Between batches a loading
 * screen with a new bitmap is shown, and the next batch is scheduled 500 ms later, so the chain
 * runs setupDTSOLD2a, load2b, setupDTSOLD2b, load3, setupDTSOLD3, load3b, setupDTSOLD3b and then
 * Ready. The last batch gives the fat shape the accumulated animation data, registers gameShape
 * and hands off to Ready, which loads the level scene and the title ring. Wrestlers and the
 * create-a-wrestler preview each read their own copy of testguy.dts geometry. Wrestlers take their
 * sequences, triggers and node transforms from Game.dtsshape, while the preview imports only the
 * pose sequence.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using RenveBex.Torque.XNA;
using RenveBex.Torque.GameUtil;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.T2D;
using RenveBex.Torque.Platform;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Util;
using RenveBex.Torque.Materials;
using Microsoft.Xna.Framework;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.TS;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Math = System.Math;

namespace ArcadeWrestling
{
    public partial class Game : TorqueGame
    {
        /// <summary>
        /// First loading batch. Each .dsq file is opened, imported into the shared reader's shape
        /// and closed before the next, so sequences pile up on that single shape in the order
        /// listed. FileMode.Open throws if a file is absent, which stops the whole chain at that
        /// point.
        /// </summary>
        public static void setupDTSOLD2a()
        {
            //-------------------------wrestling moves
            fs = new FileStream("data/animations/frank.dsq", FileMode.Open, FileAccess.Read);
            // ImportSequence reads the sequence from the stream into the reader's shape. The
            // stream is closed straight after so that only one animation file handle is open at a
            // time.
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/runningsplash.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pressslam.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pressslamrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/sleeper.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/sleeperrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/cobra.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/cobrarec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/ddt.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/ddtrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/sharpshooter.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/sharpshooterrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/rockbottom.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/rockbottomrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/victory.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/champion.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/ironclaw.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/ironclawrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/razor.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/razorrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/snap.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/snaprec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/trbutt.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bossman.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bossmanrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/fig4.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/fig4rec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/victorytag.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            // A fresh GuiLoad1 replaces the canvas content so the player sees progress. Returning
            // from this method lets the engine draw it before the next batch starts.
            GuiLoad1 guiload = new GuiLoad1();
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = "data\\images\\loading2b";

            // The 500 ms real-time delay splits loading across frames. load2b is the only link
            // from this batch to the next.
            Game.Instance.Engine.RealTimeSchedule.Schedule(500, load2b);
        }

        /// <summary>
        /// Scheduler callback whose arguments are ignored. It exists only to match the schedule
        /// delegate shape and start the next batch.
        /// </summary>
        public static void load2b(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            setupDTSOLD2b();
        }

        /// <summary>
        /// Second batch, run from load2b. It follows the same open, import and close pattern into
        /// the same shared reader, then shows the loading3 bitmap and schedules load3.
        /// </summary>
        public static void setupDTSOLD2b()
        {
            fs = new FileStream("data/animations/championtag.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/powerslam.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/hotready.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/elim.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/elimrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/elimsuc.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/elimsucrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/flyingforearm.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            GuiLoad1 guiload = new GuiLoad1();
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = "data\\images\\loading3";

            // Chains to the third batch after another 500 ms.
            Game.Instance.Engine.RealTimeSchedule.Schedule(500, load3);
        }

        /// <summary>
        /// Scheduler callback that starts the third batch. The sender and arguments are unused.
        /// </summary>
        public static void load3(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            setupDTSOLD3();
        }

        /// <summary>
        /// Third batch. It imports more move and recovery sequences into the shared reader, then
        /// shows loading3b and schedules the final batch through load3b.
        /// </summary>
        public static void setupDTSOLD3()
        {
            fs = new FileStream("data/animations/ropeelbow.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bite.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/biterec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/moonsault.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pedigree.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pedigreerec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/angle.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/anglerec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/fu.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/furec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/goto.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/gotorec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/entrance.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/trflip.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/backsuplex.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/backsuplexrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bostoncrab.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bostoncrabrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/chairshot.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/powerbombsit.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            GuiLoad1 guiload = new GuiLoad1();
            GUICanvas.Instance.SetContentControl(guiload);
            guiload.Bitmap = "data\\images\\loading3b";

            // Last scheduled hop. setupDTSOLD3b runs after this delay and finishes the load.
            Game.Instance.Engine.RealTimeSchedule.Schedule(500, load3b);
        }

        /// <summary>
        /// Scheduler callback for the final batch. Its arguments are unused.
        /// </summary>
        public static void load3b(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            setupDTSOLD3b();
        }
        /// <summary>
        /// Final batch. It imports the last sequences and must finish those imports before the fat
        /// shape is given the reader's animation data below. It then registers gameShape and calls
        /// Ready.
        /// </summary>
        public static void setupDTSOLD3b()
        {
            fs = new FileStream("data/animations/rko.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/rkorec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/backbrain.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/backbrainrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bearhug.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/bearhugrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pplex.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();

            fs = new FileStream("data/animations/pplexrec.dsq", FileMode.Open, FileAccess.Read);
            reader.ImportSequence(fs);
            fs.Close();



            // The fat model's geometry is read with its own ShapeReader, so its meshes stay
            // separate from the shared reader's shape.
            fs = new FileStream(_shapeFileFat, FileMode.Open, FileAccess.Read);
            ShapeReader fatReader = new ShapeReader();
            dtsshapeFat = fatReader.ReadShape(fs);
            fs.Close();

            // Sequences, triggers, ground and node transforms and names are assigned from the
            // shared reader's shape to the fat shape. This lets the fat model play every sequence
            // imported across all four batches. The assignments must come after the last
            // ImportSequence.
            fatReader.getShape().Sequences = reader.getShape().Sequences;
            fatReader.getShape().Triggers = reader.getShape().Triggers;
            fatReader.getShape().GroundRotations = reader.getShape().GroundRotations;
            fatReader.getShape().GroundTranslations = reader.getShape().GroundTranslations;
            fatReader.getShape().Sequences = reader.getShape().Sequences;
            fatReader.getShape().NodeRotations = reader.getShape().NodeRotations;
            fatReader.getShape().NodeTranslations = reader.getShape().NodeTranslations;
            fatReader.getShape().Names = reader.getShape().Names;

            // FilePath becomes the shape's directory with the executable directory prefix removed,
            // so it is relative. For example, "<exe>\data\shapes" becomes "data\shapes".
            fi = new FileInfo(_shapeFileFat);
            dtsshapeFat.FilePath = fi.DirectoryName;
            // strip off the executable directory if it's in there
            dtsshapeFat.FilePath = dtsshapeFat.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);

            // gameShape gets a "default" thread before it is registered with the object database.
            gameShape.AddThread("default", null, true);

            TorqueObjectDatabase.Instance.Register(gameShape);

            // Ready is an instance method, so this static chain reaches it through the Instance
            // singleton. This is the end of the loading sequence.
            Instance.Ready();
        }
        public void Ready()
        {
            // The level scene is loaded first, with the flag false, and only then is the title
            // ring created.
            loadNextScene("data\\levels\\levelData.txscene", false);
            CreateTitleRing();
        }

        /// <summary>
        /// Builds a T2DShape3D for wrestler w, names it, gives it testguy.dts geometry with the
        /// shared animation data, places it and registers it. The final step applies w's
        /// attributes.
        /// </summary>
        public static void CreateNewWrestler(Wrestler w)
        {

            T2DShape3D tempSO1 = new T2DShape3D();
            // In the "cawmove" state the model keeps the wrestler's plain name. If that name is
            // "preva", the current colours are saved into currentCAWColorsFromMove before being
            // overwritten with w.myColors.
            if (state == "cawmove")
            {
                w.pname = w.myName;
                tempSO1.Name = w.pname;
                if (tempSO1.Name == "preva")
                {
                    currentCAWColorsFromMove = currentCAWColors;
                }
                currentCAWColors = w.myColors;
            }
            else
            {
                // Outside "cawmove" a running counter is appended so each model name is unique.
                // For example, myName "Bob" with inc 3 gives "Bob3", and inc becomes 4.
                w.pname = w.myName + inc.ToString();
                inc++;

                tempSO1.Name = w.pname;
            }

            // Each wrestler reads its own geometry from testguy.dts but takes the animation data
            // from Game.dtsshape below, so all wrestlers play the same imported sequences.
            string _shapeFile = "data/shapes/testguy.dts";
            FileStream fs = new FileStream(_shapeFile, FileMode.Open, FileAccess.Read);
            ShapeReader r = new ShapeReader();
            RenveBex.Torque.TS.Shape shape = r.ReadShape(fs);
            fs.Close();

            // get the file path
            FileInfo fi = new FileInfo(_shapeFile);
            shape.FilePath = fi.DirectoryName;
            // strip off the executable directory if it's in there
            shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);
            tempSO1.Shape = shape;

            // Triggers, ground and node transforms, sequences and names are assigned from
            // Game.dtsshape. This lets the "default" thread and later sequence changes resolve
            // against the shared animation set.
            tempSO1.Shape.Triggers = Game.dtsshape.Triggers;
            // copy rotations from parent
            tempSO1.Shape.GroundRotations = Game.dtsshape.GroundRotations;
            // copy translations from parent
            tempSO1.Shape.GroundTranslations = Game.dtsshape.GroundTranslations;
            // copy sequences from parent
            tempSO1.Shape.Sequences = Game.dtsshape.Sequences;
            // copy node rotations from parent
            tempSO1.Shape.NodeRotations = Game.dtsshape.NodeRotations;
            // copy node translations from parent
            tempSO1.Shape.NodeTranslations = Game.dtsshape.NodeTranslations;
            tempSO1.Shape.Names = Game.dtsshape.Names;


            // In-game wrestlers use a uniform scale of 3.5. The preview model uses 5.0.
            tempSO1.ShapeScale = new Vector3(3.5f);

            tempSO1.SetPosition(Vector2.Zero, true);



            // The X rotation is 0.87266463 rad, which is 50 degrees, and Y and Z are each a
            // quarter turn (π/2). CreatePreview uses the same orientation.
            tempSO1.Rotation2 = new Vector3(0.87266463f,(((float)System.Math.PI)/2.0f), (((float)System.Math.PI) / 2.0f));

            // This overrides the zero position set above, placing the new model at (21, 20).
            tempSO1.Position = new Vector2(21.0f, 20);

            // The physics component and the "default" thread are attached before registration.
            // ApplyAttributesToWrestler runs only after the object is registered.
            tempSO1.Components.AddComponent(new T2DPhysicsComponent());
            tempSO1.AddThread("default", null, true);
            TorqueObjectDatabase.Instance.Register(tempSO1);

            ApplyAttributesToWrestler(w);
        }
        /// <summary>
        /// Moves the camera object one easing step toward (nx, ny) per call instead of jumping.
        /// Each axis has a dead zone, a slow step of 0.1 and a fast step of 0.4.
        /// </summary>
        public void adjustCamera(T2DSceneObject cam, float nx, float ny)
        {
            float x = nx, y = ny;

            // The vertical dead zone is a gap under 2, where Y is held. Past the dead zone, a gap
            // below 4 moves 0.1 and a gap of 4 or more moves 0.4. For example, camera Y 10 with
            // target 15 gives 10.4. The outer branch already guarantees a gap of at least 2, so
            // the inner lower bound of 1 never excludes anything.
            if (System.Math.Abs(cam.Position.Y - ny) < 2.0f)
            {
                y = cam.Position.Y;
            }
            else
            {
                if ((System.Math.Abs(cam.Position.Y - ny) > 1.0f) && (System.Math.Abs(cam.Position.Y - ny) < 4.0f))
                {
                    if (cam.Position.Y < ny) { y = cam.Position.Y + 0.1f; }
                    if (cam.Position.Y > ny) { y = cam.Position.Y - 0.1f; }
                }
                else
                {
                    if (cam.Position.Y < ny) { y = cam.Position.Y + 0.4f; }
                    if (cam.Position.Y > ny) { y = cam.Position.Y - 0.4f; }
                }
            }

            // The horizontal dead zone is a gap under 3. A gap from 3 up to below 4 moves 0.1, and
            // a gap of 4 or more moves 0.4. For example, camera X 0 with target 3.5 gives 0.1, and
            // with target 4 gives 0.4.
            if (System.Math.Abs(cam.Position.X - nx) < 3.0f)
            {
                x = cam.Position.X;
            }
            else
            {
                if ((System.Math.Abs(cam.Position.X - nx) > 2.0f) && (System.Math.Abs(cam.Position.X - nx) < 4.0f))
                {
                    if (cam.Position.X < nx) { x = cam.Position.X + 0.1f; }
                    if (cam.Position.X > nx) { x = cam.Position.X - 0.1f; }
                }
                else
                {
                    if (cam.Position.X < nx) { x = cam.Position.X + 0.4f; }
                    if (cam.Position.X > nx) { x = cam.Position.X - 0.4f; }
                }
            }

            cam.Position = new Vector2(x, y);

        }
        /// <summary>
        /// Computes where the "camTarget" object should go each call. Normally this is the midpoint
        /// of the active wrestlers' horizontal and vertical extremes, eased through adjustCamera.
        /// While cameraIsShaking is set it only jiggles the target vertically.
        /// </summary>
        public void setCamTarget()
        {
            if (!cameraIsShaking)
            {
                T2DSceneObject camTarget = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("camTarget");
                float x, y;
                Wrestler left = new Wrestler();
                Wrestler right = new Wrestler();
                // These sentinels assume every active wrestler lies within ±10000. Only wrestlers
                // with pactive set are considered.
                float lowestX = 10000, highestX = -10000;
                for (int i = 0; i < wrestlers.Length; i++)
                {
                    if (wrestlers[i].pactive == true)
                    {
                        if (wrestlers[i].pmodel.Position.X < lowestX)
                        {
                            left = wrestlers[i];
                            lowestX = wrestlers[i].pmodel.Position.X;
                        }
                        if (wrestlers[i].pmodel.Position.X > highestX)
                        {
                            right = wrestlers[i];
                            highestX = wrestlers[i].pmodel.Position.X;
                        }
                    }
                }
                // When either extreme wrestler is in the "strike" condition, the midpoint uses
                // Position.X. Otherwise it uses the models' MyRealX values.
                if (left.pcondition == "strike" || right.pcondition == "strike")
                {
                    x = (left.pmodel.Position.X + right.pmodel.Position.X) / 2.0f;
                }
                else
                {
                    x = (left.pmodel.MyRealX + right.pmodel.MyRealX) / 2.0f;
                }
                // left and right are reused here to hold the lowest-Y and highest-Y wrestlers. The
                // X midpoint was already computed, so reusing them does not affect it.
                float lowestY = 10000, highestY = -10000;
                for (int i = 0; i < wrestlers.Length; i++)
                {
                    if (wrestlers[i].pactive == true)
                    {
                        if (wrestlers[i].pmodel.Position.Y < lowestY)
                        {
                            left = wrestlers[i];
                            lowestY = wrestlers[i].pmodel.Position.Y;
                        }
                        if (wrestlers[i].pmodel.Position.Y > highestY)
                        {
                            right = wrestlers[i];
                            highestY = wrestlers[i].pmodel.Position.Y;
                        }
                    }
                }

                // The vertical target is the midpoint offset down by 15. For example, Y values 10
                // and 20 give (10 + 20 − 30) / 2 = 0.
                y = (left.pmodel.Position.Y + right.pmodel.Position.Y - 30.0f) / 2.0f;
                // x is clamped to the range −28 to 26, while y is capped only above at 26. The
                // 5-unit lift for royal, rumble and steel-men matches is applied after the cap.
                if (x > 26.0f) { x = 26.0f; }
                if (x < -28.0f) { x = -28.0f; }
                if (y > 26.0f) { y = 26.0f; }
                if (Match.name == "royal" || Match.name == "rumble" || Match.name == "steel-men") { y -= 5.0f; }

                adjustCamera(camTarget, x, y);
            }
            else
            {
                T2DSceneObject camTarget = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("camTarget");
                float y = 0;
                // Flipping the sign each call makes the target alternate between two heights. For
                // example, shakeDirection 1 becomes −1 and Y goes from 5 to 4, then on the next
                // call back to 5. X is kept, and adjustCamera's easing is bypassed.
                shakeDirection *= -1;
                y = camTarget.Position.Y + shakeDirection;
                float x = camTarget.Position.X;

                camTarget.Position = new Vector2(x, y);
            }
        }

        /// <summary>
        /// Builds and registers the "prev" model shown while editing currentCAW. It seeds default
        /// appearance and colours for an unedited new wrestler, loads testguy.dts with only the
        /// pose sequence, and applies currentCAW's attributes.
        /// </summary>
        public static void CreatePreview()
        {
            // The name check detects a wrestler still carrying its default name built from
            // numberOfCaws, for example "New Wrestler 2" when numberOfCaws is 2. Only then are the
            // appearance and colour arrays replaced. Each array has 13 entries.
            if (currentCAW.myName == "New Wrestler " + numberOfCaws.ToString())
            {
                int[] tempAppearance = { 0, 4, 1, 1, 0, 0, 3, 2, 1, 0, 0, 1, 1 };
                int[] tempColors = { 1, 4, 0, 0, 0, 0, 5, 0, 6, 0, 0, 5, 6 };
                currentCAW.myAppearanceAttributes = tempAppearance;
                currentCAW.myColors = tempColors;

            }
            T2DShape3D prev = new T2DShape3D();
            prev.Name = "prev";

            string _shapeFile = "data/shapes/testguy.dts";

            // This path checks that the shape file exists. If it is missing, Assert.Fatal reports
            // the path, and prev never receives a shape.
            if (System.IO.File.Exists(_shapeFile))
            {
                FileStream fs = new FileStream(_shapeFile, FileMode.Open, FileAccess.Read);
                ShapeReader r = new ShapeReader();
                RenveBex.Torque.TS.Shape shape = r.ReadShape(fs);
                fs.Close();

                // pose.dsq is imported into this model's own reader rather than the shared one, so
                // the preview carries only the pose sequence.
                fs = new FileStream("data/animations/pose.dsq", FileMode.Open, FileAccess.Read);
                r.ImportSequence(fs);
                fs.Close();

                // get the file path
                FileInfo fi = new FileInfo(_shapeFile);
                shape.FilePath = fi.DirectoryName;
                // strip off the executable directory if it's in there
                shape.FilePath = shape.FilePath.Replace(TorqueEngineComponent.Instance.ExecutableDirectory + "\\", string.Empty);
                // assign the shape
                prev.Shape = shape;
            }
            else
            {
                Assert.Fatal(false, string.Format("Specified shape file not found: {0}", _shapeFile));
            }


            // The preview is drawn larger than wrestlers (5.0 against 3.5) and placed at (−17, 21)
            // on layer 0.
            prev.ShapeScale = new Vector3(5.0f);

            prev.SetPosition(Vector2.Zero, true);

            prev.Rotation2 = new Vector3(0.87266463f, (((float)System.Math.PI) / 2.0f), (((float)System.Math.PI) / 2.0f));

            prev.Position = new Vector2(-17, 21);


            prev.Layer = 0;
            // The "pose" thread is added before registration. After registration, SetSequence
            // restarts it at time 0 so the preview holds the pose from its start.
            prev.AddThread("pose", "pose", true);


            TorqueObjectDatabase.Instance.Register(prev);

            prev.Layer = 0;
            prev.SetSequence("pose", "pose", 0f);



            // Colours and appearance are applied last, once the shape and its sequence are in
            // place.
            ApplyAttributesPrev(Game.currentCAW);


        }
        /// <summary>
        /// PreDrawManager receives the frame time in seconds before the base draw. Milliseconds is
        /// only the TimeSpan's millisecond component (0–999), so 16 ms gives 0.016, while a 1.2 s
        /// frame gives 0.2.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            PreDrawManager.Instance.PreDraw(gameTime.ElapsedGameTime.Milliseconds / 1000.0f);
            base.Draw(gameTime);
        }


    }
}
