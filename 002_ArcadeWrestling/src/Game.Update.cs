/*
 * Runs the game's per-frame logic as a state machine driven by the string field state. Each frame
 * it refreshes InputHelper, then runs every block whose state string matches, in source order. A
 * block that changes state can let a later block act on the new value in the same frame. Matches
 * go from match to matchover or matchover2, then to nextchal, where scheduled callbacks start
 * championship rounds. Menus run through beforebegin, begin, menu, type, controllerselect, wselect
 * and the wrestler and arena editor states. Shared latch flags make buttons fire once per press,
 * scene objects are fetched by name from TorqueObjectDatabase, and base.Update runs only when not
 * paused or in beforebegin.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.GameUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.T2D;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using System.Xml.Serialization;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Platform;

#endregion

namespace ArcadeWrestling
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game : TorqueGame
    {
        #region Update loop
        // Allows the game to run logic such as updating the world,
        // checking for collisions, gathering input, and playing audio.
        protected override void Update(GameTime gameTime)
        {
            // Runs before any state block so that every InputHelper.IsNewPress call later in this
            // frame sees this frame's input.
            InputHelper.Update();

            // Between championship matches, the belt follows a wrestler whose pcondition is champ.
            // It is re-placed every frame, so it tracks the hand while the champion animation
            // plays.
            if (state == "nextchal")
            {
                // Only slot 0 is tested. Both the single and tag title branches in matchover put
                // the winning player in slot 0 and mark it champ.
                if (wrestlers[0].pcondition == "champ")
                {
                    T2DSceneObject belt = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelt");
                    // The belt sits one unit left of the hand point. Example: with MyHandX 5 and
                    // MyHandY 2, the belt is placed at (4, 2).
                    Vector2 apos = new Vector2(wrestlers[0].pmodel.MyHandX - 1, wrestlers[0].pmodel.MyHandY);
                    belt.SetRotation(180.0f, true);
                    belt.SetPosition(apos, true);

                    // In tag championship mode, the partner in slot 1 carries the tag belt at its
                    // own hand, with the same offset and 180 degree rotation. It needs no champ
                    // check of its own, because it is posed together with slot 0.
                    if (tagchampMode == true)
                    {
                        T2DSceneObject beltTag = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelttag");
                        Vector2 apos2 = new Vector2(wrestlers[1].pmodel.MyHandX - 1, wrestlers[1].pmodel.MyHandY);
                        beltTag.SetRotation(180.0f, true);
                        beltTag.SetPosition(apos2, true);
                    }
                }
            }

            if (state == "matchover2")
            {
                // Puts the camera target back at the origin before the match scene is left.
                T2DSceneObject target1 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("camTarget");
                target1.Position = new Vector2(0.0f, 0.0f);
                T2DSceneObject belt = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelt");
                // Both belts are hidden even when none was shown, so a title celebration cannot
                // carry its props into the next screen.
                belt.Visible = false;

                T2DSceneObject beltTag = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelttag");
                beltTag.Visible = false;

                // Only slots 0 and 1 have their second mini-game stopped, including in three- and
                // four-wrestler matches.
                wrestlers[0].stopTheSecondMiniGame();
                wrestlers[1].stopTheSecondMiniGame();
                victorymessage = "";
                // Match.message holds an image path for the banner. The nothing image replaces any
                // winner, loser or champion banner.
                Match.message = "data/images/nothing.png";
                // Stopping audioCue immediately ends the match or victory music that was stored
                // there when it started.
                audioCue.Stop(AudioStopOptions.Immediate);
                // StartTheGame is called last, after every match-specific object has been hidden
                // and reset.
                StartTheGame();
            }

            // matchover is set once a match has a result. It decides between three outcomes:
            // leaving the match, setting up the next tag championship round, or setting up the
            // next single championship round.
            if (state == "matchover")
            {
                // The camera target is recentred first, so that both the exit path and the
                // celebration path start from the same view.
                T2DSceneObject target1 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("camTarget");
                target1.Position = new Vector2(0.0f, 0.0f);

                // Leaves like matchover2 when any of these holds: the match was a rumble; it was a
                // cage match outside single championship mode; neither championship mode is on; or
                // a human-controlled wrestler in slot 0 or 1 lost. && binds tighter than ||, so
                // each && pair is one case. Example: single championship, single match, slot 0
                // human with pdecision loser gives true and ends the run.
                if (Match.name == "rumble" || Match.name == "cage" && singlechampMode == false || singlechampMode == false && tagchampMode == false || wrestlers[0].pdecision == "loser" && wrestlers[0].pcontrol != "cpu" || wrestlers[1].pdecision == "loser" && wrestlers[1].pcontrol != "cpu")
                {
                    // The exit path repeats matchover2's cleanup, because matchover never passes
                    // through that state.
                    T2DSceneObject belt = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelt");
                    belt.Visible = false;

                    T2DSceneObject beltTag = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("thebelttag");
                    beltTag.Visible = false;

                    wrestlers[0].stopTheSecondMiniGame();
                    wrestlers[1].stopTheSecondMiniGame();
                    victorymessage = "";
                    Match.message = "data/images/nothing.png";
                    audioCue.Stop(AudioStopOptions.Immediate);
                    StartTheGame();
                }
                else if (tagchampMode == true)
                {
                    // tagChampNum counts tag matches. The type state sets it to 1 and wselect sets
                    // it to 2 when the run starts, so the first win raises it to 3.
                    tagChampNum++;
                    // Integer division turns roster entries into teams. Example: 8 entries and
                    // tagChampNum 3 give 8/2 - 3 = 1. The next win gives 0, meaning the title
                    // match is next, and the one after gives -1, meaning the title is won.
                    int victoriesLeft = (tagChampWrestlers.Length / 2) - tagChampNum;
                    // -1 means the title match itself was just won. The team is posed with the
                    // champion animations, and no further round is scheduled.
                    if (victoriesLeft == -1)
                    {
                        // The champion banner replaces the victories image that earlier rounds
                        // showed.
                        Match.message = "data/images/champ.png";
                        T2DParticleEffect objparticles1 = TorqueObjectDatabase.Instance.FindObject("confetti") as T2DParticleEffect;
                        // state becomes nextchal before the effect starts, so the nextchal
                        // wrestler-update block further down already runs in this frame.
                        state = "nextchal";

                        // The confetti effect is fetched by name as a particle effect and started.
                        objparticles1.PlayEffect(true);

                        // Both winners are taken out of play while they pose.
                        wrestlers[0].pactive = false;
                        wrestlers[1].pactive = false;

                        // The two partners stand symmetrically either side of centre, at X -8 and
                        // 8, both at Y 4.
                        Vector2 pos1 = new Vector2(-8.0f, 4.0f);
                        Vector2 pos2 = new Vector2(8.0f, 4.0f);

                        wrestlers[0].pmodel.SetPosition(pos1, false);
                        // All celebration models in this method use PiOver2 on all three axes of
                        // Rotation2.
                        wrestlers[0].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                        // Slot 0 plays champion and becomes champ, and slot 1 plays championtag
                        // and becomes champtoo. These pcondition values are what the nextchal belt
                        // code tests.
                        wrestlers[0].animate("champion", false);
                        wrestlers[0].pcondition = "champ";


                        wrestlers[1].pmodel.SetPosition(pos2, false);
                        wrestlers[1].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                        wrestlers[1].animate("championtag", false);
                        wrestlers[1].pcondition = "champtoo";

                        // The victory cue is kept in audioCue so that matchover2 can stop it when
                        // the player leaves.
                        audioCue = Audio.Play("victory");

                        // Both champions get buttonA set alike, so they enter the celebration in
                        // the same input state.
                        wrestlers[0].buttonA = true;
                        wrestlers[1].buttonA = true;

                        // Layer 17 is set by hand because the layer sorting runs only in the match
                        // state, and state is now nextchal.
                        wrestlers[0].pmodel.Layer = 17;
                        wrestlers[1].pmodel.Layer = 17;
                    }
                    else
                    {
                        // More tag rounds remain. The block shows the remaining count, clears the
                        // old models, and builds and poses the next opposing team. It then
                        // schedules StartTheNextChampTag.
                        Match.message = "data/images/victories.png";
                        // Wording follows the count. 1 gives '1 victory left', 0 announces the
                        // title match, and any other count, such as 3, gives '3 victories left'.
                        if (victoriesLeft == 1)
                        {
                            victorymessage = "1 victory left until \nyour championship match!";
                        }
                        else if (victoriesLeft == 0)
                        {
                            // The title match in a tag run is played on hard.
                            difficulty = "hard";
                            victorymessage = "Get ready for \nyour championship match!";
                        }
                        else
                        {
                            victorymessage = victoriesLeft.ToString() + " victories left until \nyour championship match!";
                        }

                        // The next sound plays once. Unlike victory, it is not stored in audioCue.
                        Audio.Play("next");

                        // Schedule is given 5000 ms, so the victories screen shows for five
                        // seconds before StartTheNextChampTag runs. state stays nextchal until
                        // then.
                        this.Engine.RealTimeSchedule.Schedule(5000, new ScheduledEventDelegate(StartTheNextChampTag));

                        // nextchal keeps the matchover block from running again on the next frame.
                        // That would count the same win twice.
                        state = "nextchal";

                        // The models and shadows in all four slots are marked for deletion and
                        // deactivated, because the next pairing gets newly created models below.
                        wrestlers[0].pmodel.MarkForDelete = true;
                        wrestlers[1].pmodel.MarkForDelete = true;

                        wrestlers[0].pshadow.MarkForDelete = true;
                        wrestlers[1].pshadow.MarkForDelete = true;

                        wrestlers[0].pactive = false;
                        wrestlers[1].pactive = false;

                        // Slots 2 and 3 exist in every tag championship match, since the type
                        // state sizes wrestlers to four for that mode.
                        wrestlers[2].pmodel.MarkForDelete = true;
                        wrestlers[3].pmodel.MarkForDelete = true;

                        wrestlers[2].pshadow.MarkForDelete = true;
                        wrestlers[3].pshadow.MarkForDelete = true;

                        wrestlers[2].pactive = false;
                        wrestlers[3].pactive = false;

                        // The last two roster entries are the upcoming opponents. pnum is set to 0
                        // and 1 before CreateNewWrestler, so their models are created under those
                        // numbers.
                        tagChampWrestlers[tagChampWrestlers.Length - 1].pnum = 0;
                        tagChampWrestlers[tagChampWrestlers.Length - 2].pnum = 1;

                        // Both models are created first. Each is then looked up by its pname
                        // below.
                        CreateNewWrestler(tagChampWrestlers[tagChampWrestlers.Length - 1]);
                        CreateNewWrestler(tagChampWrestlers[tagChampWrestlers.Length - 2]);

                        // The upcoming team is posed at X 7 and X -7, mirroring the title pose
                        // positions.
                        Vector2 pos1 = new Vector2(7.0f, 4.0f);
                        Vector2 pos2 = new Vector2(-7.0f, 4.0f);

                        // The model found by pname is stored in pmodel, so later code can move and
                        // animate this roster entry.
                        tagChampWrestlers[tagChampWrestlers.Length - 1].pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(tagChampWrestlers[tagChampWrestlers.Length - 1].pname);
                        tagChampWrestlers[tagChampWrestlers.Length - 1].pmodel.SetPosition(pos1, false);
                        // The last entry plays victorytag and the second-to-last plays victory,
                        // both on the default thread.
                        tagChampWrestlers[tagChampWrestlers.Length - 1].pmodel.SetSequence("default", "victorytag", 0.1f);
                        tagChampWrestlers[tagChampWrestlers.Length - 1].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);

                        tagChampWrestlers[tagChampWrestlers.Length - 2].pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(tagChampWrestlers[tagChampWrestlers.Length - 2].pname);
                        tagChampWrestlers[tagChampWrestlers.Length - 2].pmodel.SetPosition(pos2, false);
                        tagChampWrestlers[tagChampWrestlers.Length - 2].pmodel.SetSequence("default", "victory", 0.1f);
                        tagChampWrestlers[tagChampWrestlers.Length - 2].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                    }
                }
                else
                {
                    // In single championship, singleChampNum counts wins. The type state starts it
                    // at 1 for a single-match run and at 3 for a rumble run.
                    singleChampNum++;
                    // Opponents are the roster entries after the player's. Example: 5 entries,
                    // first win: 4 - 2 = 2 left. The next win gives 1 and a cage match, the next
                    // gives 0 and the title match on hard, and the next gives -1, champion.
                    int victoriesLeft = (singleChampWrestlers.Length - 1) - singleChampNum;

                    // Reaching a count of exactly 3 raises the difficulty to medium for the rest
                    // of the run, unless a later step sets hard.
                    if (singleChampNum == 3)
                    {
                        difficulty = "medium";
                    }
                    // -1 means the title was won. The lone champion is posed at centre and marked
                    // champ, and no further round is scheduled.
                    if (victoriesLeft == -1)
                    {
                        Match.message = "data/images/champ.png";
                        // The confetti and champion banner match the tag title path, with one
                        // model instead of two.
                        T2DParticleEffect objparticles1 = TorqueObjectDatabase.Instance.FindObject("confetti") as T2DParticleEffect;
                        state = "nextchal";

                        objparticles1.PlayEffect(true);

                        wrestlers[0].pactive = false;
                        wrestlers[1].pactive = false;

                        // The single champion stands at X 0, Y 4, centred where the tag partners
                        // stood either side.
                        Vector2 pos1 = new Vector2(0.0f, 4.0f);

                        audioCue = Audio.Play("victory");

                        wrestlers[0].pmodel.SetPosition(pos1, false);
                        wrestlers[0].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                        // pcondition champ is what the nextchal block checks before it attaches
                        // the belt each frame.
                        wrestlers[0].animate("champion", false);
                        wrestlers[0].pcondition = "champ";
                    }
                    else
                    {
                        // Another single round remains. The count message, match type and upcoming
                        // opponent are prepared, and StartTheNextChampSingle is scheduled.
                        Match.message = "data/images/victories.png";
                        // Same wording rule as the tag path. Example: 2 gives '2 victories left
                        // until your championship match!'.
                        if (victoriesLeft == 1)
                        {
                            victorymessage = "1 victory left until \nyour championship match!";
                        }
                        else if (victoriesLeft == 0)
                        {
                            victorymessage = "Get ready for \nyour championship match!";
                            // The title match in a single run is played on hard.
                            difficulty = "hard";

                            // Before the title match, the reveal, cageback, cage and YandUp
                            // objects are hidden. Match.name is set back to single below whenever
                            // the count is not 1.
                            T2DSceneObject reveal = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("reveal");
                            reveal.Visible = false;

                            T2DSceneObject cageback = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cageback");
                            cageback.Visible = false;

                            T2DSceneObject cage = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cage");
                            cage.Visible = false;

                            T2DSceneObject YandUp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("YandUp");
                            YandUp.Visible = false;

                        }
                        else
                        {
                            victorymessage = victoriesLeft.ToString() + " victories left until \nyour championship match!";
                        }


                        // The next sound plays once, as in the tag path.
                        Audio.Play("next");

                        // The next match type follows the count. Exactly 1 left gives a cage match
                        // with pin false. Any other count gives a single match with pin true.
                        // Example: 1 left shows '1 victory left' and sets up a cage.
                        if (victoriesLeft == 1)
                        {
                            Match.name = "cage";
                            Match.pin = false;
                        }
                        else
                        {
                            Match.name = "single";
                            Match.pin = true;
                        }
                        // Match.name and Match.pin are set before StartTheNextChampSingle is
                        // scheduled 5000 ms ahead, so they are in place when it fires.
                        this.Engine.RealTimeSchedule.Schedule(5000, new ScheduledEventDelegate(StartTheNextChampSingle));

                        state = "nextchal";

                        // Only slots 0 and 1 are cleared here, since single championship rounds
                        // after the first are one-on-one.
                        wrestlers[0].pmodel.MarkForDelete = true;
                        wrestlers[1].pmodel.MarkForDelete = true;

                        wrestlers[0].pshadow.MarkForDelete = true;
                        wrestlers[1].pshadow.MarkForDelete = true;

                        wrestlers[0].pactive = false;
                        wrestlers[1].pactive = false;

                        // Only the last roster entry is built for the victories screen, as the
                        // next opponent.
                        CreateNewWrestler(singleChampWrestlers[singleChampWrestlers.Length - 1]);

                        Vector2 pos1 = new Vector2(0.0f, 4.0f);

                        // The model is found by pname, stored in pmodel, centred at (0, 4) and
                        // started on the victory sequence.
                        singleChampWrestlers[singleChampWrestlers.Length - 1].pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(singleChampWrestlers[singleChampWrestlers.Length - 1].pname);
                        singleChampWrestlers[singleChampWrestlers.Length - 1].pmodel.SetPosition(pos1, false);
                        singleChampWrestlers[singleChampWrestlers.Length - 1].pmodel.SetSequence("default", "victory", 0.1f);
                        singleChampWrestlers[singleChampWrestlers.Length - 1].pmodel.Rotation2 = new Vector3(MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                    }
                }
            }

            // This block comes after the matchover handling, so a match that just ended keeps its
            // wrestlers animating in the same frame. Every slot in wrestlers is updated, whether
            // active or not.
            if (state == "nextchal")
            {
                for (int i = 0; i < wrestlers.Length; i++)
                {
                    wrestlers[i].WrestlerUpdate();
                }
            }

            // Main match frame. It counts frames, checks the forced exit and the pause, aims the
            // camera, then updates each wrestler and recomputes its draw layer.
            if (state == "match")
            {
                // fps is raised by one for each Update call spent in the match state.
                fps++;

                // The keyboard check is nested inside the gamepad A check, so pad A and the M key
                // must be held together.
                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                if (currentGamePadButtons.A == ButtonState.Pressed)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        // The forced exit is accepted only while a final banner is showing: the
                        // loser, winner or rumble-king image. matchover2 then runs at the top of
                        // the next frame.
                        if (Match.message == "data/images/loser.png" || Match.message == "data/images/winner.png" || Match.message == "data/images/kingRumble.png")
                        {
                            state = "matchover2";
                        }
                    }
                }

                // Start or Enter pauses only when not already paused.
                if (!paused)
                {
                    if (InputHelper.IsNewPress(Buttons.Start) || InputHelper.IsNewPress(Keys.Enter))
                    {
                        // Starthit latches this press. The paused branch at the bottom resumes
                        // only when Starthit is false, so this same press cannot resume in the
                        // same frame.
                        Starthit = true; Audio.Play("selectsfx");
                        paused = true;
                        // Vibration on all four pads is zeroed so no motor keeps running during
                        // the pause.
                        GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Two, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Three, 0.0f, 0.0f);
                        GamePad.SetVibration(PlayerIndex.Four, 0.0f, 0.0f);
                    }
                }

                // The camera target is set once per frame, before the wrestler loop updates
                // positions.
                setCamTarget();
                // For each wrestler i, the loop updates i and then recomputes its draw layer from
                // how many active wrestlers have a smaller Y.
                for (int i = 0; i < wrestlers.Length; i++) //update wrestling rings layers
                {
                    // Wrestler i is updated before its layer is computed. So slots below i are
                    // compared at this frame's positions, and slots above i at last frame's.
                    wrestlers[i].WrestlerUpdate();

                    // Start values: 25 in the ring, 17 outside beyond Y 44, 28 outside above Y 45.
                    // All three fall by the same step, so they stay offset. Example: one active
                    // wrestler with a smaller Y on another layer gives 23/15/26. If it shares i's
                    // layer, 21/13/24.
                    int curLayerWR = 25;
                    int curLayer = 17;
                    int curLayerFront = 28;

                    // Becomes true if any wrestler, i included, is outside. It decides whether the
                    // get-in prompts show.
                    bool someoneMakesYouShort = false;
                    for (int j = 0; j < wrestlers.Length; j++)
                    {
                        // The outside test sits inside the j loop, so every slot is checked for
                        // each i.
                        if (wrestlers[j].pwhere == "outside")
                        {
                            someoneMakesYouShort = true;
                        }

                        // Reset for every j. It becomes true only when j is the wrestler i is
                        // locked with: a down grapple with a downgrapplerec partner, or a move
                        // with a grappleReceive partner.
                        bool someoneMakesYouRegularHeight2 = false;
                        if (wrestlers[i].pcondition == "downgrapple" && wrestlers[i].pfocus.pcondition == "downgrapplerec" || wrestlers[i].pcondition == "move" && wrestlers[i].pfocus.pcondition == "grappleReceive")
                        {
                            // The locked partner is exempt from the depth comparison, so two
                            // wrestlers in a hold do not push each other's layers.
                            if (wrestlers[i].pfocus == wrestlers[j])
                            {
                                someoneMakesYouRegularHeight2 = true;
                            }
                        }

                        // Counts only distinct, active pairs where j has the smaller Y. If i is
                        // pinning or pinned, no pair counts, so i keeps the start values.
                        if (wrestlers[i].pmodel.Position.Y > wrestlers[j].pmodel.Position.Y && i != j && wrestlers[i].pcondition != "pin" && wrestlers[i].pcondition != "pinned" && wrestlers[i].pactive && wrestlers[j].pactive && !someoneMakesYouRegularHeight2)
                        {
                            curLayerWR -= 2;
                            curLayer -= 2;
                            curLayerFront -= 2;
                            // Sharing a layer right now costs a second step of 2. This separates
                            // wrestlers that would otherwise be drawn at the same depth.
                            if (wrestlers[i].pmodel.Layer == wrestlers[j].pmodel.Layer)
                            {
                                curLayerWR -= 2;
                                curLayer -= 2;
                                curLayerFront -= 2;
                            }
                        }
                    }

                    // The prompts are set on each pass of the outer loop. Every pass computes the
                    // same outside flag, so the last write matches the rest.
                    T2DSceneObject getinLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("getinl");
                    T2DSceneObject getinRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("getinr");
                    // The get-in prompts show only when someone is outside and the match has a
                    // referee.
                    if (someoneMakesYouShort == true && Match.referee == true)
                    {
                        getinLeft.Visible = true;
                        getinRight.Visible = true;

                    }
                    else
                    {
                        getinLeft.Visible = false;
                        getinRight.Visible = false;

                    }

                    // Layers are assigned only to active wrestlers that are not tagging. The later
                    // checks in this block override the earlier ones.
                    if (wrestlers[i].pactive && wrestlers[i].pcondition != "tagging")
                    {
                        // Outside with Y below 45 gives the front value. Outside with Y above 44
                        // gives curLayer, set next. For Y between 44 and 45 both apply and
                        // curLayer wins, because it is assigned second.
                        if (wrestlers[i].pwhere == "outside" && wrestlers[i].pmodel.Position.Y < 45.0f)
                        {
                            wrestlers[i].pmodel.Layer = curLayerFront;
                        }
                        // Ring and top-rope positions use curLayerWR, except while entering.
                        // Entering gets its fixed layer further down.
                        if (wrestlers[i].pwhere == "ring" || wrestlers[i].pwhere == "toprope")
                        {
                            if (wrestlers[i].pcondition != "entering")
                            {
                                wrestlers[i].pmodel.Layer = curLayerWR;
                            }
                        }

                        // The chair is ordered against this wrestler. If several wrestlers are
                        // beyond Y 44, the last one processed in the loop decides the chair's
                        // layer.
                        if (wrestlers[i].pwhere == "outside" && wrestlers[i].pmodel.Position.Y > 44.0f)
                        {
                            wrestlers[i].pmodel.Layer = curLayer;

                            // If the wrestler's Y plus 6 is still less than the chair's Y, the
                            // chair goes one layer below the wrestler, otherwise one above.
                            // Example: wrestler Y 46 and chair Y 55 give 52 < 55, so chair layer =
                            // wrestler layer - 1.
                            T2DSceneObject chair = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chair");
                            if (wrestlers[i].pmodel.Position.Y + 6.0f < chair.Position.Y)
                            {
                                chair.Layer = wrestlers[i].pmodel.Layer - 1;
                            }
                            else
                            {
                                chair.Layer = wrestlers[i].pmodel.Layer + 1;
                            }
                        }

                        // exit and enter force layer 26, and entering forces 30. Both override the
                        // depth result above.
                        if (wrestlers[i].pcondition == "exit" || wrestlers[i].pcondition == "enter")
                        {
                            wrestlers[i].pmodel.Layer = 26;
                        }
                        // Entering is excluded from the ring assignment above, so 30 is the only
                        // layer an entering wrestler gets here.
                        if (wrestlers[i].pcondition == "entering")
                        {
                            wrestlers[i].pmodel.Layer = 30;
                        }
                    }
                }
            }

            // StickY clears only when nothing pushes vertically: Up and Down keys are up, every
            // pad's stick Y lies strictly between -0.8 and 0.8, and no pad holds D-pad Up or Down.
            // A held direction therefore moves a menu cursor once per push.
            KeyboardState currentK = Keyboard.GetState(controllingPlayer);
            if (!currentK.IsKeyDown(Keys.Down))
            {
                currentK = Keyboard.GetState(controllingPlayer);
                if (!currentK.IsKeyDown(Keys.Up))
                {
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y < 0.8)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y < 0.8)
                        {
                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y < 0.8)
                            {
                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y < 0.8)
                                {
                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadDown))
                                    {
                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadDown))
                                        {
                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadDown))
                                            {
                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadDown))
                                                {
                                                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y > -0.8)
                                                    {
                                                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y > -0.8)
                                                        {
                                                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y > -0.8)
                                                            {
                                                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y > -0.8)
                                                                {

                                                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadUp))
                                                                    {
                                                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadUp))
                                                                        {
                                                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadUp))
                                                                            {
                                                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadUp))
                                                                                {
                                                                                    // The controlling player's stick is tested last,
                                                                                    // after all four pads.
                                                                                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > -0.8)
                                                                                    {
                                                                                        StickY = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Same release test for horizontal input. StickX clears only when Left and Right keys
            // are up, every pad's stick X lies within (-0.8, 0.8), and no pad holds D-pad Left or
            // Right.
            currentK = Keyboard.GetState(controllingPlayer);
            if (!currentK.IsKeyDown(Keys.Left))
            {
                currentK = Keyboard.GetState(controllingPlayer);
                if (!currentK.IsKeyDown(Keys.Right))
                {
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X < 0.8)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X < 0.8)
                        {
                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X < 0.8)
                            {
                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X < 0.8)
                                {
                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadRight))
                                    {
                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadRight))
                                        {
                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadRight))
                                            {
                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadRight))
                                                {
                                                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > -0.8)
                                                    {
                                                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X > -0.8)
                                                        {
                                                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X > -0.8)
                                                            {
                                                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X > -0.8)
                                                                {

                                                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadLeft))
                                                                    {
                                                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadLeft))
                                                                        {
                                                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadLeft))
                                                                            {
                                                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadLeft))
                                                                                {
                                                                                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > -0.8)
                                                                                    {
                                                                                        StickX = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /**********A button*************/
            GamePadState GPState = GamePad.GetState(PlayerIndex.One);
            // Ahit clears only when A is released on all four pads and the M key is up, so any pad
            // still holding A keeps it set. These release checks run in every state, before the
            // state handlers below read the latches.
            GamePadButtons GamePadButts = GPState.Buttons;
            if (GamePadButts.A == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.A == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.A == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.A == ButtonState.Released)
                        {
                            // The M key is tested against controllingPlayer's keyboard state, the
                            // same one the A handlers below read.
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.M))
                            {
                                Ahit = false;
                            }
                        }
                    }
                }
            }

            /*********B button**************/
            GPState = GamePad.GetState(PlayerIndex.One);
            // B latch, paired with the K key. Bhit clears only when no pad holds B and K is up.
            GamePadButts = GPState.Buttons;
            if (GamePadButts.B == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.B == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.B == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.B == ButtonState.Released)
                        {
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.K))
                            {
                                Bhit = false;
                            }
                        }
                    }
                }
            }

            /*********X button**************/
            GPState = GamePad.GetState(PlayerIndex.One);
            // X latch, paired with the J key. Xhit clears only when no pad holds X and J is up.
            GamePadButts = GPState.Buttons;
            if (GamePadButts.X == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.X == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.X == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.X == ButtonState.Released)
                        {
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.J))
                            {
                                Xhit = false;
                            }
                        }
                    }
                }
            }

            /*********lshoulder button**************/
            GPState = GamePad.GetState(PlayerIndex.One);
            // Left-shoulder latch, paired with the O key. LB clears only when no pad holds it and
            // O is up.
            GamePadButts = GPState.Buttons;
            if (GamePadButts.LeftShoulder == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.LeftShoulder == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.LeftShoulder == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.LeftShoulder == ButtonState.Released)
                        {
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.O))
                            {
                                LB = false;
                            }
                        }
                    }
                }
            }

            /*********rshoulder button**************/
            GPState = GamePad.GetState(PlayerIndex.One);
            // Right-shoulder latch, paired with the P key. RB clears only when no pad holds it and
            // P is up.
            GamePadButts = GPState.Buttons;
            if (GamePadButts.RightShoulder == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.RightShoulder == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.RightShoulder == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.RightShoulder == ButtonState.Released)
                        {
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.P))
                            {
                                RB = false;
                            }
                        }
                    }
                }
            }

            /*********start button**************/
            GPState = GamePad.GetState(PlayerIndex.One);
            // Start latch, paired with Enter. Starthit clears only when no pad holds Start and
            // Enter is up, which lets the pause and resume checks tell one press from the next.
            GamePadButts = GPState.Buttons;
            if (GamePadButts.Start == ButtonState.Released)
            {
                GPState = GamePad.GetState(PlayerIndex.Two);
                GamePadButts = GPState.Buttons;
                if (GamePadButts.Start == ButtonState.Released)
                {
                    GPState = GamePad.GetState(PlayerIndex.Three);
                    GamePadButts = GPState.Buttons;
                    if (GamePadButts.Start == ButtonState.Released)
                    {
                        GPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButts = GPState.Buttons;
                        if (GamePadButts.Start == ButtonState.Released)
                        {
                            KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                            if (currentKeyboardState.IsKeyUp(Keys.Enter))
                            {
                                Starthit = false;
                            }
                        }
                    }
                }
            }

            if (state == "rumbleoptions")
            {
                // The shuffle option is checked first. If it fires, state changes, so the A option
                // below still runs this frame only if its own test passes as well.
                if (singlechampMode == true && Yhit == false)
                {
                    GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentGamePadButtons.Y == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.I))
                    {
                        rumbleRandom = true;
                        Yhit = false;
                        // A new Random is created per press. It supplies the indexes for the
                        // shuffle below.
                        System.Random _random = new System.Random();

                        // Fisher–Yates shuffle: walking i down from the last index and swapping
                        // with a random index in 0..i gives every ordering an equal chance.
                        // Example with 5 entries: i = 4 picks from 0..4, then 0..3, 0..2 and
                        // finally 0..1.
                        for (int i = singleChampWrestlers.Length - 1; i > 0; i--)
                        {
                            int randomIndex = _random.Next(i + 1);
                            //Swap elements at randomIndex and i.
                            Wrestler temp = singleChampWrestlers[i];
                            singleChampWrestlers[i] = singleChampWrestlers[randomIndex];
                            singleChampWrestlers[randomIndex] = temp;
                        }

                        // The first four shuffled entries fill the match, so the player's own
                        // wrestler may land in any slot. Each entry keeps the pcontrol it got when
                        // it was picked.
                        wrestlers[0] = singleChampWrestlers[0];
                        wrestlers[1] = singleChampWrestlers[1];
                        wrestlers[2] = singleChampWrestlers[2];
                        wrestlers[3] = singleChampWrestlers[3];

                        wrestlers[0].pcontrol = singleChampWrestlers[0].pcontrol;
                        wrestlers[1].pcontrol = singleChampWrestlers[1].pcontrol;
                        wrestlers[2].pcontrol = singleChampWrestlers[2].pcontrol;
                        wrestlers[3].pcontrol = singleChampWrestlers[3].pcontrol;

                        // No block in this method handles settingupmatch, so nothing here reacts
                        // until scene loading moves the state on.
                        state = "settingupmatch";
                        T2DSceneObject rumbleOptions = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("rumbleOptions");
                        rumbleOptions.Visible = false;

                        // The match scene loads with its second argument true, the same call used
                        // in every path that starts a match.
                        this.loadNextScene("data\\levels\\match.txscene", true);
                    }

                }
                // Keeps the roster in pick order. rumbleRandom records which of the two options
                // was chosen.
                if (singlechampMode == true && Ahit == false)
                {
                    GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentGamePadButtons.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        // Ahit is cleared, not latched. The release check near the top of the next
                        // frame sets it again.
                        rumbleRandom = false;
                        Ahit = false;

                        // The first four picks fill the match in the order chosen.
                        wrestlers[0] = singleChampWrestlers[0];
                        wrestlers[1] = singleChampWrestlers[1];
                        wrestlers[2] = singleChampWrestlers[2];
                        wrestlers[3] = singleChampWrestlers[3];

                        // Slot 0 keeps its own controller, and slots 1 to 3 are forced to cpu.
                        wrestlers[1].pcontrol = "cpu";
                        wrestlers[2].pcontrol = "cpu";
                        wrestlers[3].pcontrol = "cpu";

                        T2DSceneObject rumbleOptions = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("rumbleOptions");
                        rumbleOptions.Visible = false;

                        state = "settingupmatch";
                        this.loadNextScene("data\\levels\\match.txscene", true);
                    }
                }
            }


            // Pop-up where the player picks who controls the wrestler about to be chosen. Left or
            // right cycles playerControl, A moves on to wselect, and B abandons selection through
            // StartTheGame.
            if (state == "controllerselect")
            {

                // The pop-up is re-shown every frame while this state lasts. Each exit path hides
                // it.
                T2DSceneObject popUp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("controllerPopUp");
                popUp.Visible = true;
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                // Confirm and back presses are accepted only while the subload object sits left of
                // X 0.
                if (Ahit == false && subload.Position.X < 0)
                {
                    // The confirm press is read from the pad named by playerControl. Controller N
                    // reads pad N. Computer AI, an empty value and the begin prompt read
                    // controllingPlayer's pad. The M key confirms in every case.
                    bool selectPressed = false;
                    // Example: with Controller 3 showing, only pad 3's A or the M key confirms. A
                    // on pad 1 is ignored.
                    if (playerControl == "Computer AI")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Press X to begin")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    // PlayerIndex.One to Four are the fixed pads behind the Controller 1 to 4
                    // labels.
                    if (playerControl == "Controller 1")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.One);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 2")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Two);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 3")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Three);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 4")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    // The M key is tested last and overrides the pad choice above.
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        selectPressed = true;
                    }
                    // Ahit is latched before state becomes wselect. wselect runs later this frame
                    // and checks Ahit, so the same press cannot also confirm a wrestler there.
                    if (selectPressed)
                    {
                        Audio.Play("titleselectsfx");
                        // This is the only place in controllerselect that sets Ahit. Back and
                        // cycling leave it alone.
                        Ahit = true;
                        state = "wselect";
                        popUp.Visible = false;
                    }
                }
                // Back is accepted from B on any pad or the K key.
                if (Bhit == false && subload.Position.X < 0)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    // Pad B for controllingPlayer is checked, then each numbered pad. Any one of
                    // them is enough.
                    bool backPressed = EnterGamePadButts.B == ButtonState.Pressed;
                    if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        backPressed = true;
                    }
                    // Backing out hides the pop-up and calls StartTheGame, dropping the picks made
                    // so far.
                    if (backPressed)
                    {
                        popUp.Visible = false;
                        this.StartTheGame();
                    }
                }

                // Right cycles playerControl forward once per push: stick X above 0.8 on any pad,
                // the Right key, or, while StickY is also clear, D-pad Right on any pad. StickX
                // then holds until the release test clears it.
                if (StickX == false)
                {
                    bool moveRight = false;
                    // Each source sets the same flag, so several pads pushing at once still
                    // advance by one step.
                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.8)
                    {
                        moveRight = true;
                    }
                    if (Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))
                    {
                        moveRight = true;
                    }
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > 0.8)
                    {
                        moveRight = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X > 0.8)
                    {
                        moveRight = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X > 0.8)
                    {
                        moveRight = true;
                    }
                    // D-pad Right counts only while StickY is clear, so a held vertical input
                    // blocks it.
                    if (StickY == false)
                    {
                        if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadRight) || GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadRight) || GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadRight) || GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadRight))
                        {
                            moveRight = true;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X > 0.8)
                    {
                        moveRight = true;
                    }

                    // The chain of else-if tests moves exactly one label forward. A playerControl
                    // that matches none of the five labels, such as an empty string, is left as it
                    // is.
                    if (moveRight)
                    {
                        StickX = true;
                        // Royal, rumble and steel-men use this cycle: Controller 1, 2, 3, 4,
                        // Computer AI and back to Controller 1.
                        if (Match.name == "royal" || Match.name == "rumble" || Match.name == "steel-men")
                        {
                            // First pick: plain cycle with no skipping.
                            if (currentWrestlerSelect == 1)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                }
                            }

                            // Second pick: skips one step when the next label is the controller
                            // saved in controls[0]. Example: controls[0] two, showing Controller
                            // 1, one push lands on Controller 3.
                            if (currentWrestlerSelect == 2)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                    if (controls[0] == "two")
                                    {
                                        playerControl = "Controller 3";
                                    }
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                    if (controls[0] == "three")
                                    {
                                        playerControl = "Controller 4";
                                    }
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                    if (controls[0] == "four")
                                    {
                                        playerControl = "Computer AI";
                                    }
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                    if (controls[0] == "one")
                                    {
                                        playerControl = "Controller 2";
                                    }
                                }
                            }
                        }

                        // Single, cage, steel-man and survival follow the same cycle and the same
                        // single skip on the second pick.
                        if (Match.name == "single" || Match.name == "cage" || Match.name == "steel-man" || Match.name == "survival")
                        {
                            if (currentWrestlerSelect == 1)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                }
                            }
                            if (currentWrestlerSelect == 2)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                    if (controls[0] == "two")
                                    {
                                        playerControl = "Controller 3";
                                    }
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                    if (controls[0] == "three")
                                    {
                                        playerControl = "Controller 4";
                                    }
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                    if (controls[0] == "four")
                                    {
                                        playerControl = "Computer AI";
                                    }
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                    if (controls[0] == "one")
                                    {
                                        playerControl = "Controller 2";
                                    }
                                }
                            }
                        }

                        // Tag picks 1 and 2 are the player's team and cycle without skipping.
                        // Picks 3 and 4 skip the controllers saved for either partner, and are not
                        // cycled in tag championship mode.
                        if (Match.name == "tag")
                        {
                            // Player team picks may share a controller, because no controls entry
                            // is consulted here.
                            if (currentWrestlerSelect == 1)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                }
                            }
                            if (currentWrestlerSelect == 2)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    playerControl = "Controller 2";
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    playerControl = "Controller 3";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    playerControl = "Controller 4";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    playerControl = "Controller 1";
                                }
                            }
                            // Opponent picks can skip up to two taken controllers in one push.
                            // Example: controls hold two and three, showing Controller 1: the push
                            // lands on Controller 4.
                            if (currentWrestlerSelect == 3 && tagchampMode == false)
                            {
                                // Each branch tries the next label, then the one after it if that
                                // is also taken.
                                if (playerControl == "Controller 1")
                                {
                                    if ((controls[0] == "two" || controls[1] == "two"))
                                    {
                                        playerControl = "Controller 3";

                                        if ((controls[0] == "three" || controls[1] == "three"))
                                        {
                                            playerControl = "Controller 4";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 2";
                                    }
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    if ((controls[0] == "three" || controls[1] == "three"))
                                    {
                                        playerControl = "Controller 4";

                                        if ((controls[0] == "four" || controls[1] == "four"))
                                        {
                                            playerControl = "Computer AI";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 3";
                                    }
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    if ((controls[0] == "four" || controls[1] == "four"))
                                    {
                                        playerControl = "Computer AI";
                                    }
                                    else
                                    {
                                        playerControl = "Controller 4";
                                    }
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    // From Computer AI the cycle wraps to Controller 1, or to 2,
                                    // or to 3, skipping the taken ones in order.
                                    if ((controls[0] == "one" || controls[1] == "one"))
                                    {
                                        playerControl = "Controller 2";

                                        if ((controls[0] == "two" || controls[1] == "two"))
                                        {
                                            playerControl = "Controller 3";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 1";
                                    }
                                }
                            }
                            // Pick 4 follows the same skip rule as pick 3, so both opponents avoid
                            // the partners' controllers.
                            if (currentWrestlerSelect == 4 && tagchampMode == false)
                            {
                                if (playerControl == "Controller 1")
                                {
                                    if ((controls[0] == "two" || controls[1] == "two"))
                                    {
                                        playerControl = "Controller 3";

                                        if ((controls[0] == "three" || controls[1] == "three"))
                                        {
                                            playerControl = "Controller 4";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 2";
                                    }
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    if ((controls[0] == "three" || controls[1] == "three"))
                                    {
                                        playerControl = "Controller 4";

                                        if ((controls[0] == "four" || controls[1] == "four"))
                                        {
                                            playerControl = "Computer AI";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 3";
                                    }
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    if ((controls[0] == "four" || controls[1] == "four"))
                                    {
                                        playerControl = "Computer AI";
                                    }
                                    else
                                    {
                                        playerControl = "Controller 4";
                                    }
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    playerControl = "Computer AI";
                                }
                                else if (playerControl == "Computer AI")
                                {
                                    if ((controls[0] == "one" || controls[1] == "one"))
                                    {
                                        playerControl = "Controller 2";

                                        if ((controls[0] == "two" || controls[1] == "two"))
                                        {
                                            playerControl = "Controller 3";
                                        }
                                    }
                                    else
                                    {
                                        playerControl = "Controller 1";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Roster screen where the highlighted row, cawYsPos, is confirmed into the current
            // slot. It also starts championship runs, handles back, pages by ten and steps by one.
            if (state == "wselect")
            {
                // subload is fetched once here and reused by the back and confirm checks below.
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                // X starts a single championship run. It is read from any of the four pads or the
                // J key.
                if (singlechampMode == true && Xhit == false)
                {
                    GamePadState currentGPState = GamePad.GetState(PlayerIndex.One);
                    GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                    // Unlike the confirm check, X is not tied to the pad named by playerControl.
                    if (currentGamePadButtons.X == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.X == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Three).Buttons.X == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.X == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.J))
                    {
                        // A rumble with more than three entries opens the rumble options rather
                        // than starting at once.
                        if (Match.name == "rumble" && singleChampWrestlers.Length > 3)
                        {
                            Audio.Play("titleselectsfx");
                            T2DSceneObject rumbleOptions = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("rumbleOptions");
                            rumbleOptions.Visible = true;
                            state = "rumbleoptions";
                        }
                        else
                        {
                            // Any other match type also needs at least four entries. With fewer, X
                            // does nothing.
                            if (singleChampWrestlers.Length > 3)
                            {
                                Audio.Play("titleselectsfx");
                                Xhit = false;
                                // Slots 0 and 1 take the first two picks. The remaining entries
                                // stay in singleChampWrestlers for the matchover code to draw
                                // from.
                                wrestlers[0] = singleChampWrestlers[0];
                                wrestlers[1] = singleChampWrestlers[1];
                                wrestlers[0].pcontrol = singleChampWrestlers[0].pcontrol;
                                wrestlers[1].pcontrol = singleChampWrestlers[1].pcontrol;

                                // Rumble fills slots 2 and 3 as well.
                                if (Match.name == "rumble")
                                {
                                    wrestlers[2].pcontrol = singleChampWrestlers[2].pcontrol;
                                    wrestlers[3].pcontrol = singleChampWrestlers[3].pcontrol;
                                    wrestlers[2] = singleChampWrestlers[2];
                                    wrestlers[3] = singleChampWrestlers[3];
                                }
                                // The menu music is stopped before the match scene loads.
                                state = "settingupmatch";
                                audioCue.Stop(AudioStopOptions.Immediate);
                                this.loadNextScene("data\\levels\\match.txscene", true);
                            }
                        }
                    }

                }

                // Tag championship start: X works only when playerControl shows the begin prompt,
                // which the selection code sets from the eighth pick on.
                if (tagchampMode == true && Xhit == false)
                {
                    GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentGamePadButtons.X == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.J))
                    {
                        // The begin prompt doubles as the signal that enough teams exist.
                        if (playerControl == "Press X to begin")
                        {
                            Xhit = false;
                            // The first four picks fill the match: the player and partner, then
                            // the first opposing pair.
                            wrestlers[0] = tagChampWrestlers[0];
                            wrestlers[1] = tagChampWrestlers[1];

                            wrestlers[2] = tagChampWrestlers[2];
                            wrestlers[3] = tagChampWrestlers[3];

                            // The first opposing pair is forced to cpu, whatever controllers they
                            // were picked with.
                            wrestlers[2].pcontrol = "cpu";
                            wrestlers[3].pcontrol = "cpu";
                            state = "settingupmatch";
                            audioCue.Stop(AudioStopOptions.Immediate);
                            this.loadNextScene("data\\levels\\match.txscene", true);

                            // tagChampNum is set after the scene load request. matchover raises it
                            // from 2 after each win.
                            tagChampNum = 2;
                        }
                    }
                }

                // Back from any pad's B or the K key. It hides the controller pop-up and restarts
                // through StartTheGame.
                if (Bhit == false && subload.Position.X < 0)
                {
                    GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                    bool backPressed = currentGamePadButtons.B == ButtonState.Pressed;
                    if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed)
                    {
                        backPressed = true;
                    }
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        backPressed = true;
                    }
                    if (backPressed)
                    {
                        T2DSceneObject popUp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("controllerPopUp");
                        popUp.Visible = false;
                        this.StartTheGame();
                    }
                }

                // Confirm uses the same pad-by-playerControl rule as controllerselect. Ahit is
                // latched at once, so holding A confirms one row, not one per frame.
                if (Ahit == false && subload.Position.X < 0)
                {
                    // Confirming stores currentCAW, the row highlighted now, in the slot being
                    // picked.
                    bool selectPressed = false;
                    if (playerControl == "Computer AI")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Press X to begin")
                    {
                        GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 1")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.One);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 2")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Two);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 3")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Three);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    if (playerControl == "Controller 4")
                    {
                        GamePadState EnterGPState = GamePad.GetState(PlayerIndex.Four);
                        GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                        if (EnterGamePadButts.A == ButtonState.Pressed)
                        {
                            selectPressed = true;
                        }
                    }
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        selectPressed = true;
                    }

                    // What happens after a confirm depends on the mode: single championship, tag
                    // championship or exhibition.
                    if (selectPressed)
                    {
                        Audio.Play("titleselectsfx");
                        Ahit = true;
                        // Single championship: the roster grows by one for every pick after the
                        // first, and the pick fills index currentWrestlerSelect - 1.
                        if (singlechampMode == true)
                        {
                            // Example: the third pick resizes from 2 to 3 entries and writes index
                            // 2. The first pick fills the one slot the type state created.
                            if (currentWrestlerSelect > 1)
                            {
                                Array.Resize(ref singleChampWrestlers, singleChampWrestlers.Length + 1);
                            }
                            // The roster entry refers to the same object as currentCAW, until
                            // currentCAW is rebuilt further down.
                            singleChampWrestlers[currentWrestlerSelect - 1] = currentCAW;
                            // In a single-match run, the first pick belongs to the controlling
                            // player and every later pick is cpu.
                            if (Match.name == "single")
                            {
                                if (currentWrestlerSelect == 1)
                                {
                                    playerControl = "";
                                    String ctrl = "";
                                    // PlayerIndex.ToString gives One to Four, which become the
                                    // lower-case pcontrol words. Example: controllingPlayer Two
                                    // gives pcontrol two.
                                    if (controllingPlayer.ToString() == "One")
                                    {
                                        ctrl = "one";
                                    }
                                    if (controllingPlayer.ToString() == "Two")
                                    {
                                        ctrl = "two";
                                    }
                                    if (controllingPlayer.ToString() == "Three")
                                    {
                                        ctrl = "three";
                                    }
                                    if (controllingPlayer.ToString() == "Four")
                                    {
                                        ctrl = "four";
                                    }

                                    // playerControl was cleared above, so the next confirm reads
                                    // controllingPlayer's pad.
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = ctrl;
                                    wSelectText = "Select your opponent.";
                                }
                                else
                                {
                                    // Every pick after the first in a single run is computer
                                    // controlled.
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "cpu";
                                }
                            }
                            // Rumble and royal picks take pcontrol from playerControl: Controller
                            // 1 to 4 give one to four, anything else gives cpu.
                            if (Match.name == "rumble" || Match.name == "royal")
                            {
                                // Only the first pick also writes controls[0], which the
                                // second-pick skip rule in controllerselect reads.
                                if (playerControl == "Controller 1")
                                {
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "one";
                                    // currentWrestlerSelect below 2 means this is the first pick.
                                    if (currentWrestlerSelect < 2)
                                    {
                                        controls[currentWrestlerSelect - 1] = "one";
                                    }
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "two";
                                    if (currentWrestlerSelect < 2)
                                    {
                                        controls[currentWrestlerSelect - 1] = "two";
                                    }
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "three";
                                    if (currentWrestlerSelect < 2)
                                    {
                                        controls[currentWrestlerSelect - 1] = "three";
                                    }
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "four";
                                    if (currentWrestlerSelect < 2)
                                    {
                                        controls[currentWrestlerSelect - 1] = "four";
                                    }
                                }
                                else
                                {
                                    singleChampWrestlers[currentWrestlerSelect - 1].pcontrol = "cpu";
                                    if (currentWrestlerSelect < 2)
                                    {
                                        controls[currentWrestlerSelect - 1] = "cpu";
                                    }
                                }
                                // A roster of length 1 means the first pick just landed. The flow
                                // returns to controllerselect with Computer AI preselected, and
                                // later picks clear playerControl.
                                if (singleChampWrestlers.Length == 1)
                                {
                                    playerControl = "Computer AI";
                                    state = "controllerselect";
                                }
                                else
                                {
                                    playerControl = "";
                                }
                            }
                            // From the fourth entry on, the prompt becomes the begin text,
                            // replacing whatever was set above.
                            if (singleChampWrestlers.Length > 3)
                            {
                                playerControl = "Press X to begin";
                            }
                            // Moves on to the next pick, then rebuilds currentCAW from myWrestlers
                            // at the still-highlighted row.
                            currentWrestlerSelect++;
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;
                            // Visual feedback: the flash shows, stopflashing is scheduled 200 ms
                            // later, and a clone of impact is registered at (-15, -22) on layer 0.
                            T2DSceneObject flash = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("flash");
                            flash.Visible = true;
                            this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(stopflashing));
                            T2DSceneObject impact = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("impact");
                            // Each confirm registers a new clone. The original impact object stays
                            // in place for later clones.
                            T2DSceneObject impactA = impact.Clone() as T2DSceneObject;
                            Vector2 sizepos = new Vector2(-15, -22);
                            impactA.Position = sizepos;
                            TorqueObjectDatabase.Instance.Register(impactA);
                            impactA.Layer = 0;

                            T2DSceneObject flash2 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("flash");
                            flash2.Visible = true;
                        }

                        // Tag championship picks alternate between team members through tagAB,
                        // which cycles 1, 2, 1, 2.
                        if (singlechampMode == false)
                        {
                            if (tagchampMode == true)
                            {
                                // Example from tagAB 1: pick 1 makes it 2, pick 2 makes it 3,
                                // which resets to 1. So tagAB is 1 after every even pick.
                                tagAB++;
                                if (tagAB == 3)
                                {
                                    tagAB = 1;
                                }

                                // The roster grows as in single championship: the first pick fills
                                // the slot the type state created.
                                if (currentWrestlerSelect > 1)
                                {
                                    Array.Resize(ref tagChampWrestlers, tagChampWrestlers.Length + 1);
                                }
                                tagChampWrestlers[currentWrestlerSelect - 1] = currentCAW;

                                // pcontrol comes from playerControl. Picks made with playerControl
                                // cleared get cpu.
                                if (playerControl == "Controller 1")
                                {
                                    tagChampWrestlers[currentWrestlerSelect - 1].pcontrol = "one";
                                }
                                else if (playerControl == "Controller 2")
                                {
                                    tagChampWrestlers[currentWrestlerSelect - 1].pcontrol = "two";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    tagChampWrestlers[currentWrestlerSelect - 1].pcontrol = "three";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    tagChampWrestlers[currentWrestlerSelect - 1].pcontrol = "four";
                                }
                                else
                                {
                                    tagChampWrestlers[currentWrestlerSelect - 1].pcontrol = "cpu";
                                }

                                // After pick 1 the partner is chosen through controllerselect, so
                                // the player can give them a controller.
                                if (tagChampWrestlers.Length == 1)
                                {
                                    wSelectText = "Select your partner";
                                    state = "controllerselect";
                                }

                                // Even picks complete a team. The text names the next team, whose
                                // number is the roster length divided by 2. Example: pick 4 with 4
                                // entries asks for Team 2 member 1.
                                if (tagAB == 1)
                                {
                                    wSelectText = "Select \nTeam " + (tagChampWrestlers.Length / 2).ToString() + " member 1";
                                    // From the eighth entry on, the begin prompt replaces the text
                                    // request, and X in this state then starts the run.
                                    if (tagChampWrestlers.Length > 6)
                                    {
                                        playerControl = "Press X to begin";
                                    }
                                    else
                                    {
                                        playerControl = "";
                                    }
                                }
                                else
                                {
                                    // Odd picks from the third on ask for the second member of the
                                    // same team. Example: pick 3 with 3 entries gives Team 1
                                    // member 2. Pick 1 is skipped by the length test, so the
                                    // partner text stays.
                                    if (tagChampWrestlers.Length > 2)
                                    {
                                        wSelectText = "Select \nTeam " + (tagChampWrestlers.Length / 2).ToString() + " member 2";
                                        playerControl = "";
                                    }
                                }
                                // currentCAW is rebuilt from the highlighted row for the next
                                // pick, with the same flash and impact feedback as single
                                // championship.
                                currentWrestlerSelect++;
                                currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                                currentCAWPositions = currentCAW.myAppearanceAttributes;
                                isCawNew = false;

                                T2DSceneObject flash = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("flash");
                                flash.Visible = true;
                                this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(stopflashing));
                                T2DSceneObject impact = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("impact");
                                T2DSceneObject impactA = impact.Clone() as T2DSceneObject;
                                Vector2 sizepos = new Vector2(-15, -22);
                                impactA.Position = sizepos;
                                TorqueObjectDatabase.Instance.Register(impactA);
                                impactA.Layer = 0;
                            }
                            else
                            {
                                // Exhibition matches write the pick straight into wrestlers and
                                // record its controller in controls, which the skip rules in
                                // controllerselect read.
                                wrestlers[currentWrestlerSelect - 1] = currentCAW;

                                // A playerControl that matches none of the labels, such as an
                                // empty string, leaves both pcontrol and controls unchanged for
                                // this slot.
                                if (playerControl == "Controller 1")
                                {
                                    wrestlers[currentWrestlerSelect - 1].pcontrol = "one";
                                    controls[currentWrestlerSelect - 1] = "one";
                                }
                                if (playerControl == "Controller 2")
                                {
                                    wrestlers[currentWrestlerSelect - 1].pcontrol = "two";
                                    controls[currentWrestlerSelect - 1] = "two";
                                }
                                else if (playerControl == "Controller 3")
                                {
                                    wrestlers[currentWrestlerSelect - 1].pcontrol = "three";
                                    controls[currentWrestlerSelect - 1] = "three";
                                }
                                else if (playerControl == "Controller 4")
                                {
                                    wrestlers[currentWrestlerSelect - 1].pcontrol = "four";
                                    controls[currentWrestlerSelect - 1] = "four";
                                }
                                // Computer AI records cpu in both places.
                                if (playerControl == "Computer AI")
                                {
                                    wrestlers[currentWrestlerSelect - 1].pcontrol = "cpu";
                                    controls[currentWrestlerSelect - 1] = "cpu";
                                }

                                // When this pick fills the last slot counted by
                                // Match.numberOfWrestlers, the music stops and the match scene
                                // loads.
                                if (currentWrestlerSelect == Match.numberOfWrestlers)
                                {
                                    audioCue.Stop(AudioStopOptions.Immediate);
                                    Ahit = true;
                                    state = "settingupmatch";
                                    this.loadNextScene("data\\levels\\match.txscene", true);
                                }
                                else
                                {
                                    // The counter advances before the prompt is chosen, so the
                                    // tests below compare the number of the pick about to be made.
                                    currentWrestlerSelect++;

                                    // Same impact clone and flash feedback as the championship
                                    // paths.
                                    T2DSceneObject impact = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("impact");
                                    T2DSceneObject impactA = impact.Clone() as T2DSceneObject;
                                    Vector2 sizepos = new Vector2(-15, -22);
                                    impactA.Position = sizepos;
                                    TorqueObjectDatabase.Instance.Register(impactA);
                                    impactA.Layer = 0;

                                    T2DSceneObject flash = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("flash");
                                    flash.Visible = true;
                                    this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(stopflashing));
                                    currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                                    currentCAWPositions = currentCAW.myAppearanceAttributes;
                                    isCawNew = false;

                                    // Single, cage, steel-man and steel-men ask for a controller
                                    // only before pick 2. Later picks keep the label confirmed
                                    // last.
                                    if (Match.name == "single" || Match.name == "cage" || Match.name == "steel-man" || Match.name == "steel-men")
                                    {
                                        if (currentWrestlerSelect == 2)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                            state = "controllerselect";
                                        }
                                    }
                                    // Tag: pick 2 is the partner, starting at Controller 1. Picks
                                    // 3 and 4 are opponents, starting at Computer AI.
                                    if (Match.name == "tag")
                                    {
                                        if (currentWrestlerSelect == 2)
                                        {
                                            wSelectText = "Select your partner.";
                                            playerControl = "Controller 1";
                                            state = "controllerselect";
                                        }

                                        if (currentWrestlerSelect == 3)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                            // The opponent controller pop-up appears only if the
                                            // partners share a controller or either is cpu.
                                            // Example: partners on pads one and two skip it, and
                                            // both opponents are confirmed as Computer AI.
                                            if (wrestlers[0].pcontrol == wrestlers[1].pcontrol || wrestlers[0].pcontrol == "cpu" || wrestlers[1].pcontrol == "cpu")
                                                state = "controllerselect";
                                        }

                                        // Pick 4 uses the same test as pick 3 on the player team's
                                        // controllers.
                                        if (currentWrestlerSelect == 4)
                                        {
                                            wSelectText = "Select your opponent's partner.";
                                            playerControl = "Computer AI";
                                            if (wrestlers[0].pcontrol == wrestlers[1].pcontrol || wrestlers[0].pcontrol == "cpu" || wrestlers[1].pcontrol == "cpu")
                                                state = "controllerselect";
                                        }
                                    }
                                    // Royal and survival ask for a controller only before pick 2.
                                    // Picks 3 and 4 start at Computer AI and are confirmed
                                    // straight from this screen.
                                    if (Match.name == "royal")
                                    {
                                        if (currentWrestlerSelect == 2)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                            state = "controllerselect";
                                        }
                                        if (currentWrestlerSelect == 3)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                        }
                                        if (currentWrestlerSelect == 4)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                        }
                                    }
                                    // Survival has the same prompts as royal. The type state sizes
                                    // it to three or four slots.
                                    if (Match.name == "survival")
                                    {
                                        if (currentWrestlerSelect == 2)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                            state = "controllerselect";
                                        }
                                        if (currentWrestlerSelect == 3)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                        }
                                        if (currentWrestlerSelect == 4)
                                        {
                                            wSelectText = "Select your opponent.";
                                            playerControl = "Computer AI";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All four pads are read once here. The shoulder paging below compares them with
                // the list bounds.
                GamePadState currentG = GamePad.GetState(PlayerIndex.One);
                GamePadButtons currentGB = currentG.Buttons;
                GamePadState currentG2 = GamePad.GetState(PlayerIndex.Two);
                GamePadButtons currentGB2 = currentG2.Buttons;
                GamePadState currentG3 = GamePad.GetState(PlayerIndex.Three);
                GamePadButtons currentGB3 = currentG3.Buttons;
                GamePadState currentG4 = GamePad.GetState(PlayerIndex.Four);
                GamePadButtons currentGB4 = currentG4.Buttons;
                // RB on any pad, or the P key, pages the highlight ten rows down.
                if (RB == false)
                {
                    if (currentGB.RightShoulder == ButtonState.Pressed || currentGB2.RightShoulder == ButtonState.Pressed || currentGB3.RightShoulder == ButtonState.Pressed || currentGB4.RightShoulder == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.P))
                    {
                        RB = true;

                        // A page is allowed only if it lands before the last row. Example: 25
                        // rows, row 12 gives 22 < 24, so the highlight moves to row 22. From row
                        // 14, 24 < 24 fails and nothing moves.
                        if (cawYsPos + 10 < numberOfCaws - 1)
                        {
                            cawYsPos += 10;
                            // The list graphic moves 290 units per page, ten rows of 29.
                            // wSelectYsPos starts at 364 in the type state.
                            wSelectYsPos -= 290;
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;
                            applyAttsPrev2();
                        }
                    }
                }

                // LB on any pad, or the O key, pages ten rows up while the result stays at 0 or
                // above. The pads are read again before the test.
                if (LB == false)
                {
                    currentG = GamePad.GetState(PlayerIndex.One);
                    currentGB = currentG.Buttons;
                    currentG2 = GamePad.GetState(PlayerIndex.Two);
                    currentGB2 = currentG2.Buttons;
                    currentG3 = GamePad.GetState(PlayerIndex.Three);
                    currentGB3 = currentG3.Buttons;
                    currentG4 = GamePad.GetState(PlayerIndex.Four);
                    currentGB4 = currentG4.Buttons;
                    if (currentGB.LeftShoulder == ButtonState.Pressed || currentGB2.LeftShoulder == ButtonState.Pressed || currentGB3.LeftShoulder == ButtonState.Pressed || currentGB4.LeftShoulder == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.O))
                    {
                        LB = true;
                        // Example: row 13 goes to row 3. From row 7, 7 - 10 is negative, so
                        // nothing moves.
                        if (cawYsPos - 10 >= 0)
                        {
                            cawYsPos -= 10;
                            wSelectYsPos += 290;
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;
                            applyAttsPrev2();
                        }
                    }
                }
                // Down moves one row on the stick below -0.8 on any pad, D-pad Down, or the Down
                // key, clamped at the last row. StickY then holds until the release test.
                if (StickY == false) //thumbsticks
                {
                    bool moveDown = false;
                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8)
                    {
                        moveDown = true;
                    }
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y < -0.8)
                    {
                        moveDown = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y < -0.8)
                    {
                        moveDown = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y < -0.8)
                    {
                        moveDown = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y < -0.8)
                    {
                        moveDown = true;
                    }
                    if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadDown) || GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadDown) || GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadDown) || GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadDown))
                    {
                        moveDown = true;
                    }
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.Down))
                    {
                        moveDown = true;
                    }

                    if (moveDown)
                    {
                        StickY = true;

                        // Each step moves wSelectYsPos by 29, rebuilds currentCAW from the new row
                        // and calls applyAttsPrev2.
                        if (cawYsPos < numberOfCaws - 1)
                        {
                            cawYsPos++;
                            wSelectYsPos -= 29;
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;
                            applyAttsPrev2();
                        }
                    }
                }

                // The down block above sets StickY, so one frame never moves both down and up.
                if (StickY == false)
                {
                    bool moveUp = false;
                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8)
                    {
                        moveUp = true;
                    }
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y > 0.8)
                    {
                        moveUp = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y > 0.8)
                    {
                        moveUp = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y > 0.8)
                    {
                        moveUp = true;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y > 0.8)
                    {
                        moveUp = true;
                    }
                    if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadUp) || GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadUp) || GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadUp) || GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadUp))
                    {
                        moveUp = true;
                    }
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyDown(Keys.Up))
                    {
                        moveUp = true;
                    }

                    if (moveUp)
                    {
                        StickY = true;
                        // Up stops at row 0, mirroring down.
                        if (cawYsPos > 0)
                        {
                            cawYsPos--;
                            wSelectYsPos += 29;
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;
                            applyAttsPrev2();
                        }
                    }
                }
            }

            // Startup storage: the storage device selector is requested once and then polled on
            // later frames.
            if (state == "begin")
            {
                if (!Guide.IsVisible)
                {
                    // GameSaveRequested keeps the request from being repeated on the following
                    // frames, and the Guide test waits until no system overlay is showing.
                    if (!GameSaveRequested)
                    {
                        GameSaveRequested = true;
                        // The returned IAsyncResult is kept in result and polled below.
                        result = Guide.BeginShowStorageDeviceSelector(controllingPlayer, null, null);
                    }
                }
                // The IsCompleted polling runs on every frame after the request, including the
                // frame that made it.
                if (GameSaveRequested)
                {
                    if (result.IsCompleted)
                    {
                        // On completion the state moves to begun and timedStart is scheduled 2000
                        // ms ahead, before the device result is read.
                        state = "begun";
                        this.Engine.RealTimeSchedule.Schedule(2000, new ScheduledEventDelegate(timedStart));

                        // A null device means no storage was chosen.
                        device = Guide.EndShowStorageDeviceSelector(result);

                        if (device == null)
                            storageDefined = false;
                        else
                            storageDefined = true;

                        // When Xbox360 is false, storageDefined is forced true, so other platforms
                        // always take the storage path.
                        if (Xbox360 != true)
                        {
                            storageDefined = true;
                        }

                        // With storage, an existing save is loaded. Otherwise a nine-row default
                        // roster is written and read back.
                        if (storageDefined)
                        {
                            bool originalSave = XML.DoesSaveExist();
                            if (originalSave == true)
                            {
                                // The wrestler count comes from the number of stored names, and
                                // the options and ten arenas are restored from the same data.
                                myWrestlers = XML.LoadHighScores("savegame.sav");

                                // numberOfCaws bounds every list loop and page check that follows.
                                numberOfCaws = myWrestlers.pmyName.Length;
                                difficultyOriginal = myWrestlers.pmyDifficulty;
                                damage = myWrestlers.pmyDamage;
                                // Each arena string is rebuilt into an arena by
                                // ArenaMaker.SaveToArena, in order 1 to 10.
                                Arenas[0] = ArenaMaker.SaveToArena(myWrestlers.pmyArena1);
                                Arenas[1] = ArenaMaker.SaveToArena(myWrestlers.pmyArena2);
                                Arenas[2] = ArenaMaker.SaveToArena(myWrestlers.pmyArena3);
                                Arenas[3] = ArenaMaker.SaveToArena(myWrestlers.pmyArena4);
                                Arenas[4] = ArenaMaker.SaveToArena(myWrestlers.pmyArena5);
                                Arenas[5] = ArenaMaker.SaveToArena(myWrestlers.pmyArena6);
                                Arenas[6] = ArenaMaker.SaveToArena(myWrestlers.pmyArena7);
                                Arenas[7] = ArenaMaker.SaveToArena(myWrestlers.pmyArena8);
                                Arenas[8] = ArenaMaker.SaveToArena(myWrestlers.pmyArena9);
                                Arenas[9] = ArenaMaker.SaveToArena(myWrestlers.pmyArena10);
                            }
                            else
                            {
                                // The default roster has nine rows. Each row sets an attributes
                                // string, a colours string, a moves string and a name.
                                numberOfCaws = 9;
                                // The rows are filled by index 0 to 8 on the HighScoreData just
                                // created.
                                XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                                scoreData2.pmyAttribues[0] = "0,0,9,7,0,0,0,2,-12,2,9,0,1";
                                scoreData2.pmyColors[0] = "1,4,0,0,0,0,5,0,5,5,6,5,6";
                                scoreData2.pmyMoves[0] = "bodyslam,bodyslamrec,neckbreaker,neckbreakerrec,suplex,suplexrec,kneelift,kneeliftrec,fu,furec,chokeslam,chokeslamrec,stomp,,elbow,,halfcrab,halfcrabrec,track,trackrec,ropeelbow,clotheslinerec,flyingclothesline,hitdown,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,moonsault,trsplash,";
                                scoreData2.pmyName[0] = "Ben Eiteef";

                                scoreData2.pmyAttribues[1] = "0,2,2,3,16,0,3,2,-1,2,9,1,1";
                                scoreData2.pmyColors[1] = "2,4,0,0,27,0,18,0,5,5,18,18,5";
                                scoreData2.pmyMoves[1] = "grapplekick,grapplehit,grapplechop,grapplehit,backsuplex,backsuplexrec,gutwrench,gutwrenchrec,powerbombsit,powerbombrec,piledriver,piledriverrec,pound,,elbow,,halfcrab,halfcrabrec,pressslam,pressslamrec,ropeshoulder,flyingclotheslinerec,runknee,flyingclotheslinerec,runningsplash,,runninglegdrop,,powerslam,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[1] = "The Manhandler";

                                scoreData2.pmyAttribues[2] = "1,2,4,2,3,4,0,2,-1,0,0,1,1";
                                scoreData2.pmyColors[2] = "1,4,0,0,4,17,7,0,17,0,0,5,11";
                                scoreData2.pmyMoves[2] = "grappleheadbutt,grapplehit,grapplekick,grapplehit,suplex,suplexrec,belly,bellyrec,bearhug,bearhugrec,razor,razorrec,stomp,,elbow,,leglock,leglockrec,pedigree,pedigreerec,ropeshoulder,clotheslinerec,clothesline,flyingclotheslinerec,runningelbow,runningelbowrec,runningsplash,runninglegdroprec,bossman,bossmanrec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[2] = "Fedyenka";

                                scoreData2.pmyAttribues[3] = "0,0,1,3,18,15,0,0,0,0,0,1,1";
                                scoreData2.pmyColors[3] = "19,8,0,0,14,4,5,0,4,0,0,4,19";
                                scoreData2.pmyMoves[3] = "bodyslam,bodyslamrec,grappleheadbutt,grapplehit,ironclaw,ironclawrec,bite,biterec,gutwrench,gutwrenchrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,ddt,ddtrec,clothesline,clotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[3] = "The Cannibal Animal";

                                scoreData2.pmyAttribues[4] = "0,2,7,0,0,0,2,4,2,1,5,0,1";
                                scoreData2.pmyColors[4] = "0,24,0,0,0,0,23,5,5,5,24,5,24";
                                scoreData2.pmyMoves[4] = "bodyslam,bodyslamrec,russian,russianrec,swingneck,swingneckrec,ironclaw,ironclawrec,sleeper,sleeperrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,cobra,cobrarec,runknee,flyingclotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,powerslam,backdroprec,trelbow,,trflip,trflip,";
                                scoreData2.pmyName[4] = "The Haunted";

                                scoreData2.pmyAttribues[5] = "0,4,5,5,0,3,0,2,-6,3,9,0,1";
                                scoreData2.pmyColors[5] = "1,4,0,0,0,0,5,5,24,0,4,5,4";
                                scoreData2.pmyMoves[5] = "bodyslam,bodyslamrec,kneelift,kneeliftrec,swingneck,swingneckrec,bite,biterec,ding,dingrec,sharpshooter,sharpshooterrec,stomp,,legdrop,,leglock,leglockrec,stunner,stunnerrec,clothesline,clotheslinerec,flyingforearm,flyingclotheslinerec,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trflip,trflip,";
                                scoreData2.pmyName[5] = "Action";

                                scoreData2.pmyAttribues[6] = "0,4,9,5,26,5,3,2,-11,0,24,1,1";
                                scoreData2.pmyColors[6] = "1,13,0,0,13,13,6,0,5,5,6,13,0";
                                scoreData2.pmyMoves[6] = "snap,snaprec,russian,russianrec,swingneck,swingneckrec,grapplejumpkick,grapplehit,frank,backdroprec,driver,driverrec,stomp,,legdrop,,halfcrab,halfcrabrec,destroyer,destroyerrec,dropkick,flyingclotheslinerec,flyingforearm,flyingclotheslinerec,runningsplash,,runningelbow,runningelbowrec,frank,backdroprec,powerslam,backdroprec,moonsault,trsplash,trflip,trflip,";
                                scoreData2.pmyName[6] = "Los Mellizos";

                                scoreData2.pmyAttribues[7] = "0,3,6,6,5,1,0,2,-1,1,8,0,1";
                                scoreData2.pmyColors[7] = "4,15,9,0,15,0,5,0,26,26,9,10,8";
                                scoreData2.pmyMoves[7] = "grappleheadbutt,grapplehit,snap,snaprec,ironclaw,ironclawrec,suplex,suplexrec,rko,rkorec,sleeper,sleeperrec,pound,,elbow,,halfcrab,halfcrabrec,angle,anglerec,ropeshoulder,flyingclotheslinerec,ropeelbow,clotheslinerec,runninglegdrop,runninglegdroprec,runningsplash,runninglegdroprec,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[7] = "Jayvon";

                                scoreData2.pmyAttribues[8] = "0,4,1,1,0,0,3,2,1,0,0,1,1";
                                scoreData2.pmyColors[8] = "1,4,0,0,0,0,5,0,6,0,0,5,6";
                                scoreData2.pmyMoves[8] = "bodyslam,bodyslamrec,grapplechop,grapplehit,suplex,suplexrec,backbreaker,backbreakerrec,piledriver,piledriverrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,tombstone,tombstonerec,dropkick,hitdown,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[8] = "New Wrestler 9";

                                // The arena strings are written from the current Arenas array,
                                // whatever it holds at this point.
                                scoreData2.pmyArena1 = ArenaMaker.AttributesToArenaString(Arenas[0]);
                                scoreData2.pmyArena2 = ArenaMaker.AttributesToArenaString(Arenas[1]);
                                scoreData2.pmyArena3 = ArenaMaker.AttributesToArenaString(Arenas[2]);
                                scoreData2.pmyArena4 = ArenaMaker.AttributesToArenaString(Arenas[3]);
                                scoreData2.pmyArena5 = ArenaMaker.AttributesToArenaString(Arenas[4]);
                                scoreData2.pmyArena6 = ArenaMaker.AttributesToArenaString(Arenas[5]);
                                scoreData2.pmyArena7 = ArenaMaker.AttributesToArenaString(Arenas[6]);
                                scoreData2.pmyArena8 = ArenaMaker.AttributesToArenaString(Arenas[7]);
                                scoreData2.pmyArena9 = ArenaMaker.AttributesToArenaString(Arenas[8]);
                                scoreData2.pmyArena10 = ArenaMaker.AttributesToArenaString(Arenas[9]);

                                // Writing and then reading back means myWrestlers reflects what is
                                // actually stored.
                                XML.SaveHighScores(scoreData2);
                                myWrestlers = XML.LoadHighScores("savegame.sav");
                            }
                        }
                        else
                        {
                            // Without storage the same default roster is built but kept in memory
                            // only, with no write or read.
                            numberOfCaws = 9;
                            XML.HighScoreData scoreData2 = new XML.HighScoreData(1);

                            scoreData2.pmyAttribues[0] = "0,0,9,7,0,0,0,2,-12,2,9,0,1";
                            scoreData2.pmyColors[0] = "1,4,0,0,0,0,5,0,5,5,6,5,6";
                            scoreData2.pmyMoves[0] = "bodyslam,bodyslamrec,neckbreaker,neckbreakerrec,suplex,suplexrec,kneelift,kneeliftrec,fu,furec,chokeslam,chokeslamrec,stomp,,elbow,,halfcrab,halfcrabrec,track,trackrec,ropeelbow,clotheslinerec,flyingclothesline,hitdown,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,moonsault,trsplash,";
                            scoreData2.pmyName[0] = "Ben Eiteef";

                            scoreData2.pmyAttribues[1] = "0,2,2,3,16,0,3,2,-1,2,9,1,1";
                            scoreData2.pmyColors[1] = "2,4,0,0,27,0,18,0,5,5,18,18,5";
                            scoreData2.pmyMoves[1] = "grapplekick,grapplehit,grapplechop,grapplehit,backsuplex,backsuplexrec,gutwrench,gutwrenchrec,powerbombsit,powerbombrec,piledriver,piledriverrec,pound,,elbow,,halfcrab,halfcrabrec,pressslam,pressslamrec,ropeshoulder,flyingclotheslinerec,runknee,flyingclotheslinerec,runningsplash,,runninglegdrop,,powerslam,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                            scoreData2.pmyName[1] = "The Manhandler";

                            scoreData2.pmyAttribues[2] = "1,2,4,2,3,4,0,2,-1,0,0,1,1";
                            scoreData2.pmyColors[2] = "1,4,0,0,4,17,7,0,17,0,0,5,11";
                            scoreData2.pmyMoves[2] = "grappleheadbutt,grapplehit,grapplekick,grapplehit,suplex,suplexrec,belly,bellyrec,bearhug,bearhugrec,razor,razorrec,stomp,,elbow,,leglock,leglockrec,pedigree,pedigreerec,ropeshoulder,clotheslinerec,clothesline,flyingclotheslinerec,runningelbow,runningelbowrec,runningsplash,runninglegdroprec,bossman,bossmanrec,bigboot,bigbootrec,trelbow,,trsplash,,";
                            scoreData2.pmyName[2] = "Fedyenka";

                            scoreData2.pmyAttribues[3] = "0,0,1,3,18,15,0,0,0,0,0,1,1";
                            scoreData2.pmyColors[3] = "19,8,0,0,14,4,5,0,4,0,0,4,19";
                            scoreData2.pmyMoves[3] = "bodyslam,bodyslamrec,grappleheadbutt,grapplehit,ironclaw,ironclawrec,bite,biterec,gutwrench,gutwrenchrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,ddt,ddtrec,clothesline,clotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                            scoreData2.pmyName[3] = "The Cannibal Animal";

                            scoreData2.pmyAttribues[4] = "0,2,7,0,0,0,2,4,2,1,5,0,1";
                            scoreData2.pmyColors[4] = "0,24,0,0,0,0,23,5,5,5,24,5,24";
                            scoreData2.pmyMoves[4] = "bodyslam,bodyslamrec,russian,russianrec,swingneck,swingneckrec,ironclaw,ironclawrec,sleeper,sleeperrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,cobra,cobrarec,runknee,flyingclotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,powerslam,backdroprec,trelbow,,trflip,trflip,";
                            scoreData2.pmyName[4] = "The Haunted";

                            scoreData2.pmyAttribues[5] = "0,4,5,5,0,3,0,2,-6,3,9,0,1";
                            scoreData2.pmyColors[5] = "1,4,0,0,0,0,5,5,24,0,4,5,4";
                            scoreData2.pmyMoves[5] = "bodyslam,bodyslamrec,kneelift,kneeliftrec,swingneck,swingneckrec,bite,biterec,ding,dingrec,sharpshooter,sharpshooterrec,stomp,,legdrop,,leglock,leglockrec,stunner,stunnerrec,clothesline,clotheslinerec,flyingforearm,flyingclotheslinerec,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trflip,trflip,";
                            scoreData2.pmyName[5] = "Action";

                            scoreData2.pmyAttribues[6] = "0,4,9,5,26,5,3,2,-11,0,24,1,1";
                            scoreData2.pmyColors[6] = "1,13,0,0,13,13,6,0,5,5,6,13,0";
                            scoreData2.pmyMoves[6] = "snap,snaprec,russian,russianrec,swingneck,swingneckrec,grapplejumpkick,grapplehit,frank,backdroprec,driver,driverrec,stomp,,legdrop,,halfcrab,halfcrabrec,destroyer,destroyerrec,dropkick,flyingclotheslinerec,flyingforearm,flyingclotheslinerec,runningsplash,,runningelbow,runningelbowrec,frank,backdroprec,powerslam,backdroprec,moonsault,trsplash,trflip,trflip,";
                            scoreData2.pmyName[6] = "Los Mellizos";

                            scoreData2.pmyAttribues[7] = "0,3,6,6,5,1,0,2,-1,1,8,0,1";
                            scoreData2.pmyColors[7] = "4,15,9,0,15,0,5,0,26,26,9,10,8";
                            scoreData2.pmyMoves[7] = "grappleheadbutt,grapplehit,snap,snaprec,ironclaw,ironclawrec,suplex,suplexrec,rko,rkorec,sleeper,sleeperrec,pound,,elbow,,halfcrab,halfcrabrec,angle,anglerec,ropeshoulder,flyingclotheslinerec,ropeelbow,clotheslinerec,runninglegdrop,runninglegdroprec,runningsplash,runninglegdroprec,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trsplash,,";
                            scoreData2.pmyName[7] = "Jayvon";

                            scoreData2.pmyAttribues[8] = "0,4,1,1,0,0,3,2,1,0,0,1,1";
                            scoreData2.pmyColors[8] = "1,4,0,0,0,0,5,0,6,0,0,5,6";
                            scoreData2.pmyMoves[8] = "bodyslam,bodyslamrec,grapplechop,grapplehit,suplex,suplexrec,backbreaker,backbreakerrec,piledriver,piledriverrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,tombstone,tombstonerec,dropkick,hitdown,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                            scoreData2.pmyName[8] = "New Wrestler 9";

                            scoreData2.pmyArena1 = ArenaMaker.AttributesToArenaString(Arenas[0]);
                            scoreData2.pmyArena2 = ArenaMaker.AttributesToArenaString(Arenas[1]);
                            scoreData2.pmyArena3 = ArenaMaker.AttributesToArenaString(Arenas[2]);
                            scoreData2.pmyArena4 = ArenaMaker.AttributesToArenaString(Arenas[3]);
                            scoreData2.pmyArena5 = ArenaMaker.AttributesToArenaString(Arenas[4]);
                            scoreData2.pmyArena6 = ArenaMaker.AttributesToArenaString(Arenas[5]);
                            scoreData2.pmyArena7 = ArenaMaker.AttributesToArenaString(Arenas[6]);
                            scoreData2.pmyArena8 = ArenaMaker.AttributesToArenaString(Arenas[7]);
                            scoreData2.pmyArena9 = ArenaMaker.AttributesToArenaString(Arenas[8]);
                            scoreData2.pmyArena10 = ArenaMaker.AttributesToArenaString(Arenas[9]);

                            // myWrestlers takes the in-memory defaults directly.
                            myWrestlers = scoreData2;
                        }
                    }
                }
            }
            // The vertical release test runs again here, after the selection states and before the
            // editor states below. StickY clears only when no vertical input is held.
            KeyboardState currentK2 = Keyboard.GetState(controllingPlayer);
            if (!currentK2.IsKeyDown(Keys.Down))
            {
                currentK2 = Keyboard.GetState(controllingPlayer);
                if (!currentK2.IsKeyDown(Keys.Up))
                {
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y < 0.8)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y < 0.8)
                        {
                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y < 0.8)
                            {
                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y < 0.8)
                                {
                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadDown))
                                    {
                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadDown))
                                        {
                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadDown))
                                            {
                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadDown))
                                                {
                                                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y > -0.8)
                                                    {
                                                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.Y > -0.8)
                                                        {
                                                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.Y > -0.8)
                                                            {
                                                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.Y > -0.8)
                                                                {

                                                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadUp))
                                                                    {
                                                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadUp))
                                                                        {
                                                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadUp))
                                                                            {
                                                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadUp))
                                                                                {
                                                                                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > -0.8)
                                                                                    {
                                                                                        StickY = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The horizontal release test also runs again, with the same thresholds as before.
            KeyboardState currentK3 = Keyboard.GetState(controllingPlayer);
            if (!currentK3.IsKeyDown(Keys.Left))
            {
                currentK3 = Keyboard.GetState(controllingPlayer);
                if (!currentK3.IsKeyDown(Keys.Right))
                {
                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X < 0.8)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X < 0.8)
                        {
                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X < 0.8)
                            {
                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X < 0.8)
                                {
                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadRight))
                                    {
                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadRight))
                                        {
                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadRight))
                                            {
                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadRight))
                                                {
                                                    if (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X > -0.8)
                                                    {
                                                        if (GamePad.GetState(PlayerIndex.Two).ThumbSticks.Left.X > -0.8)
                                                        {
                                                            if (GamePad.GetState(PlayerIndex.Three).ThumbSticks.Left.X > -0.8)
                                                            {
                                                                if (GamePad.GetState(PlayerIndex.Four).ThumbSticks.Left.X > -0.8)
                                                                {

                                                                    if (!GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.DPadLeft))
                                                                    {
                                                                        if (!GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.DPadLeft))
                                                                        {
                                                                            if (!GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.DPadLeft))
                                                                            {
                                                                                if (!GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.DPadLeft))
                                                                                {
                                                                                    if (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > -0.8)
                                                                                    {
                                                                                        StickX = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Shown after a wrestler is saved. A new press of A or M closes the saved box and
            // reloads the editor's wrestler list.
            if (state == "cawsaved")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                T2DSceneObject savedTB = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("saved");
                // The saved box is shown again every frame this state lasts.
                savedTB.Visible = true;

                GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                // The release check here reads only controllingPlayer's pad, so A must be let go
                // on that pad before the box can close.
                if (EnterGamePadButts.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }

                // The close press is accepted only while subload sits left of X 0.
                if (Ahit == false && subload.Position.X < 0)
                {
                    KeyboardState currentKeyboardState2 = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState2.IsKeyDown(Keys.M))
                    {
                        // The preview model is found by currentCAW's name and removed before the
                        // list scene loads.
                        T2DSceneObject previewCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(currentCAW.myName);
                        previewCAW.MarkForDelete = true;
                        savedTB.Visible = false;
                        T2DSceneObject carrotCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                        carrotCAW.Visible = false;
                        state = "cawload";
                        // caws is emptied, and the list restarts at row 0 with CawListPos.Y at its
                        // top value, 368.
                        caws = "";
                        Ahit = true;
                        cawYsPos = 0;
                        // 368 is the list top. Each row in cawload moves it by 29, and each page
                        // by 290.
                        CawListPos.Y = 368f;
                        this.loadNextScene("data\\levels\\caw.txscene", true);
                        // populateCawList runs 200 ms after the scene load request.
                        this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(populateCawList));
                    }
                }
            }
            // Same handling as cawsaved, with the notsaved box.
            if (state == "cawnotsaved")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                T2DSceneObject notsavedTB = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("notsaved");
                notsavedTB.Visible = true;

                GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                if (EnterGamePadButts.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }

                if (Ahit == false && subload.Position.X < 0)
                {
                    KeyboardState currentKeyboardState2 = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState2.IsKeyDown(Keys.M))
                    {
                        T2DSceneObject previewCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(currentCAW.myName);
                        previewCAW.MarkForDelete = true;
                        notsavedTB.Visible = false;
                        T2DSceneObject carrotCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                        carrotCAW.Visible = false;
                        state = "cawload";
                        caws = "";
                        Ahit = true;
                        cawYsPos = 0;
                        CawListPos.Y = 368f;
                        this.loadNextScene("data\\levels\\caw.txscene", true);
                        this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(populateCawList));
                    }
                }
            }
            // Same as cawsaved, but it deletes the two move-preview models preva and prevb, which
            // the cawlook X handler creates, instead of the appearance preview.
            if (state == "cawsavedfrommove")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                T2DSceneObject savedTB = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("saved");
                savedTB.Visible = true;

                GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                if (EnterGamePadButts.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }

                if (Ahit == false && subload.Position.X < 0)
                {
                    KeyboardState currentKeyboardState2 = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState2.IsKeyDown(Keys.M))
                    {
                        // preva and prevb are deleted through their pmodel references, not looked
                        // up by name.
                        preva.pmodel.MarkForDelete = true;
                        prevb.pmodel.MarkForDelete = true;
                        savedTB.Visible = false;
                        state = "cawload";
                        caws = "";
                        Ahit = true;
                        cawYsPos = 0;
                        CawListPos.Y = 368f;
                        this.loadNextScene("data\\levels\\caw.txscene", true);
                        this.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(populateCawList));
                    }
                }
            }
            // Match type menu. A builds the match for the highlighted entry, B restarts, and up or
            // down move the highlight over entries 0 to 10.
            if (state == "type")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                // Confirm is accepted only while subload sits left of X 0 and Ahit is clear.
                if (Ahit == false && subload.Position.X < 0)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Ahit = true;
                        Audio.Play("titleselectsfx");

                        // Entry 0 sets up its match here, then falls into the else branch below
                        // for the shared setup, because the trial test needs subYsPos above 0.
                        if (subYsPos == 0)
                        {
                            Match = new Match("single", 1.0, 2, 1, true, true);
                            currentWrestlerSelect = 1;
                            wrestlers = new Wrestler[2];
                            singlechampMode = false;
                            tagchampMode = false;
                        }
                        // In trial mode, entries above 0 open a purchase prompt instead of a
                        // match.
                        if (subYsPos > 0 && Guide.IsTrialMode)
                        {
                            // A direct purchase prompt needs a signed-in Live gamer with
                            // AllowPurchaseContent. Everyone else gets the indirect prompt.
                            SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];
                            if ((gamer != null) && (gamer.IsSignedInToLive))
                            {
                                if (gamer.Privileges.AllowPurchaseContent)
                                {
                                    T2DSceneObject direct = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseDirect");
                                    direct.Visible = true;
                                }
                                else
                                {
                                    T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");
                                    inDirect.Visible = true;
                                }
                            }
                            else
                            {
                                T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");
                                inDirect.Visible = true;
                            }
                            // Selecttrial then waits for A to return here, or Y to open the
                            // Marketplace.
                            state = "Selecttrial";
                        }
                        else
                        {
                            // Entries 1 to 10 each create a Match and size wrestlers to 2, 3 or 4
                            // slots. Both championship flags are set off except for entries 3 to
                            // 5.
                            if (subYsPos == 1)
                            {
                                Match = new Match("tag", 1.0, 4, 1, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                singlechampMode = false;
                                tagchampMode = false;
                            }
                            if (subYsPos == 2)
                            {
                                Match = new Match("royal", 1.0, 4, 3, false, false);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                singlechampMode = false;
                                tagchampMode = false;
                            }
                            if (subYsPos == 3)
                            {
                                // Entry 3 is a rumble championship run with a one-slot roster that
                                // grows with each pick. Its count starts at 3.
                                Match = new Match("rumble", 1.0, 4, 4, false, false);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                singleChampWrestlers = new Wrestler[1];
                                singlechampMode = true;
                                tagchampMode = false;
                                singleChampNum = 3;
                            }
                            if (subYsPos == 4)
                            {
                                // Entry 4 is a single-match championship run starting at count 1
                                // on easy.
                                Match = new Match("single", 1.0, 2, 3, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[2];
                                singleChampWrestlers = new Wrestler[1];
                                singlechampMode = true;
                                tagchampMode = false;
                                singleChampNum = 1;
                                difficulty = "easy";
                            }
                            if (subYsPos == 5)
                            {
                                // Entry 5 is the tag championship run: a one-slot roster,
                                // tagChampNum 1, tagAB 1 and easy. wrestlers still has four slots.
                                Match = new Match("tag", 1.0, 2, 3, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                tagChampWrestlers = new Wrestler[1];
                                singlechampMode = false;
                                tagchampMode = true;
                                tagChampNum = 1;
                                tagAB = 1;
                                difficulty = "easy";
                            }
                            if (subYsPos == 6)
                            {
                                Match = new Match("cage", 1.0, 2, 1, true, false);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[2];
                                singlechampMode = false;
                                tagchampMode = false;
                            }
                            if (subYsPos == 7)
                            {
                                Match = new Match("survival", 1.0, 3, 1, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[3];
                                singlechampMode = false;
                                tagchampMode = false;
                            }
                            if (subYsPos == 8)
                            {
                                Match = new Match("survival", 1.0, 4, 1, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                singlechampMode = false;
                                tagchampMode = false;
                            }

                            if (subYsPos == 9)
                            {
                                Match = new Match("steel-man", 1.0, 2, 3, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[2];
                                singlechampMode = false;
                                tagchampMode = false;
                            }

                            if (subYsPos == 10)
                            {
                                Match = new Match("steel-men", 1.0, 4, 4, true, true);
                                currentWrestlerSelect = 1;
                                wrestlers = new Wrestler[4];
                                singlechampMode = false;
                                tagchampMode = false;
                            }

                            // Shared setup for every accepted entry: hide both type lists and move
                            // to controllerselect.
                            T2DSceneObject types = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("types");
                            types.Visible = false;

                            T2DSceneObject typesTrial = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("typesTrial");
                            typesTrial.Visible = false;

                            // controllerselect runs before this block in the source, so it first
                            // acts on the next frame.
                            state = "controllerselect";

                            // applyAttsPrev runs 300 ms later.
                            this.Engine.RealTimeSchedule.Schedule(300, new ScheduledEventDelegate(applyAttsPrev));
                            T2DSceneObject popUp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("controllerPopUp");

                            popUp.Visible = true;
                            playerControl = "Controller 1";
                            wSelectText = "Select your wrestler.";
                            // 364 is the roster list's start offset. wselect moves it 29 per row
                            // and 290 per page.
                            wSelectYsPos = 364;
                            cawYsPos = 0;
                            // Ahit is latched so that the A still held from this press does not
                            // confirm in controllerselect on the next frame.
                            Ahit = true;

                            T2DSceneObject wSelectBG = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("wSelectBG");
                            wSelectBG.Visible = true;
                            T2DSceneObject selectTitle = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("selectTitle");
                            selectTitle.Visible = false;

                            T2DSceneObject grd = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("grade");
                            grd.Visible = false;

                            // currentCAW is built from row 0 before CreatePreview, so the preview
                            // shows the highlighted wrestler.
                            currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                            currentCAWPositions = currentCAW.myAppearanceAttributes;
                            isCawNew = false;

                            CreatePreview();
                        }
                    }
                }

                // Back from controllingPlayer's B or the K key restarts through StartTheGame.
                if (Bhit == false && subload.Position.X < 0)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        this.StartTheGame();
                    }
                }

                // Down moves one entry on a new D-pad press, or on the stick or Down key while
                // StickY is clear.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    // StickY is latched only when the stick or key caused the move.
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }

                    T2DSceneObject types = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("types");
                    T2DSceneObject typesTrial = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("typesTrial");

                    // The move needs the types object in the loaded scene. Without it the index
                    // stays as it is.
                    if (types != null)
                    {
                        subYsPos++;
                        // Past entry 10 the increment is undone, so the highlight stops at 10.
                        if (subYsPos > 10)
                        {
                            subYsPos--;
                        }
                        else
                        {
                            // Both lists move up 4.13 units per entry. Example: from entry 2 at Y
                            // 10, down goes to entry 3 at Y 5.87.
                            float ypos = types.Position.Y - 4.13f;
                            Vector2 apos = new Vector2(15.5f, ypos);

                            types.SetPosition(apos, false);
                            typesTrial.SetPosition(apos, false);
                        }
                    }
                }
                // Up mirrors down: the same latch rule, a clamp at 0, and 4.13 units per entry.
                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }

                    T2DSceneObject types = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("types");
                    T2DSceneObject typesTrial = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("typesTrial");

                    if (types != null)
                    {
                        subYsPos--;
                        // Below 0 the index is reset to 0 and the lists do not move.
                        if (subYsPos < 0)
                        {
                            subYsPos = 0;
                        }
                        else
                        {
                            float ypos = types.Position.Y + 4.13f;
                            Vector2 apos = new Vector2(15.5f, ypos);
                            types.SetPosition(apos, false);
                            typesTrial.SetPosition(apos, false);
                        }
                    }
                }
            }

            // Waits for the storage selector reopened from oops, then loads the save or creates
            // the default roster, and returns to menu.
            if (state == "oops2")
            {
                if (GameSaveRequested)
                {
                    if (result.IsCompleted)
                    {
                        // state becomes menu as soon as the selector completes, whatever device is
                        // returned.
                        state = "menu";
                        device = Guide.EndShowStorageDeviceSelector(result);

                        if (device == null)
                            storageDefined = false;
                        else
                            storageDefined = true;
                        if (Xbox360 != true)
                        {
                            storageDefined = true;
                        }
                        // With no storage nothing is loaded or created, so the previous in-memory
                        // roster stays.
                        if (storageDefined)
                        {
                            bool originalSave = XML.DoesSaveExist();
                            if (originalSave == true)
                            {
                                myWrestlers = XML.LoadHighScores("savegame.sav");

                                numberOfCaws = myWrestlers.pmyName.Length;
                                difficultyOriginal = myWrestlers.pmyDifficulty;
                                damage = myWrestlers.pmyDamage;
                                Arenas[0] = ArenaMaker.SaveToArena(myWrestlers.pmyArena1);
                                Arenas[1] = ArenaMaker.SaveToArena(myWrestlers.pmyArena2);
                                Arenas[2] = ArenaMaker.SaveToArena(myWrestlers.pmyArena3);
                                Arenas[3] = ArenaMaker.SaveToArena(myWrestlers.pmyArena4);
                                Arenas[4] = ArenaMaker.SaveToArena(myWrestlers.pmyArena5);
                                Arenas[5] = ArenaMaker.SaveToArena(myWrestlers.pmyArena6);
                                Arenas[6] = ArenaMaker.SaveToArena(myWrestlers.pmyArena7);
                                Arenas[7] = ArenaMaker.SaveToArena(myWrestlers.pmyArena8);
                                Arenas[8] = ArenaMaker.SaveToArena(myWrestlers.pmyArena9);
                                Arenas[9] = ArenaMaker.SaveToArena(myWrestlers.pmyArena10);
                            }
                            else
                            {
                                // The default roster is written only when storage exists and no
                                // save is found.
                                numberOfCaws = 9;
                                XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                                scoreData2.pmyAttribues[0] = "0,0,9,7,0,0,0,2,-12,2,9,0,1";
                                scoreData2.pmyColors[0] = "1,4,0,0,0,0,5,0,5,5,6,5,6";
                                scoreData2.pmyMoves[0] = "bodyslam,bodyslamrec,neckbreaker,neckbreakerrec,suplex,suplexrec,kneelift,kneeliftrec,fu,furec,chokeslam,chokeslamrec,stomp,,elbow,,halfcrab,halfcrabrec,track,trackrec,ropeelbow,clotheslinerec,flyingclothesline,hitdown,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,moonsault,trsplash,";
                                scoreData2.pmyName[0] = "Ben Eiteef";

                                scoreData2.pmyAttribues[1] = "0,2,2,3,16,0,3,2,-1,2,9,1,1";
                                scoreData2.pmyColors[1] = "2,4,0,0,27,0,18,0,5,5,18,18,5";
                                scoreData2.pmyMoves[1] = "grapplekick,grapplehit,grapplechop,grapplehit,backsuplex,backsuplexrec,gutwrench,gutwrenchrec,powerbombsit,powerbombrec,piledriver,piledriverrec,pound,,elbow,,halfcrab,halfcrabrec,pressslam,pressslamrec,ropeshoulder,flyingclotheslinerec,runknee,flyingclotheslinerec,runningsplash,,runninglegdrop,,powerslam,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[1] = "The Manhandler";

                                scoreData2.pmyAttribues[2] = "1,2,4,2,3,4,0,2,-1,0,0,1,1";
                                scoreData2.pmyColors[2] = "1,4,0,0,4,17,7,0,17,0,0,5,11";
                                scoreData2.pmyMoves[2] = "grappleheadbutt,grapplehit,grapplekick,grapplehit,suplex,suplexrec,belly,bellyrec,bearhug,bearhugrec,razor,razorrec,stomp,,elbow,,leglock,leglockrec,pedigree,pedigreerec,ropeshoulder,clotheslinerec,clothesline,flyingclotheslinerec,runningelbow,runningelbowrec,runningsplash,runninglegdroprec,bossman,bossmanrec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[2] = "Fedyenka";

                                scoreData2.pmyAttribues[3] = "0,0,1,3,18,15,0,0,0,0,0,1,1";
                                scoreData2.pmyColors[3] = "19,8,0,0,14,4,5,0,4,0,0,4,19";
                                scoreData2.pmyMoves[3] = "bodyslam,bodyslamrec,grappleheadbutt,grapplehit,ironclaw,ironclawrec,bite,biterec,gutwrench,gutwrenchrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,ddt,ddtrec,clothesline,clotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[3] = "The Cannibal Animal";

                                scoreData2.pmyAttribues[4] = "0,2,7,0,0,0,2,4,2,1,5,0,1";
                                scoreData2.pmyColors[4] = "0,24,0,0,0,0,23,5,5,5,24,5,24";
                                scoreData2.pmyMoves[4] = "bodyslam,bodyslamrec,russian,russianrec,swingneck,swingneckrec,ironclaw,ironclawrec,sleeper,sleeperrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,cobra,cobrarec,runknee,flyingclotheslinerec,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,powerslam,backdroprec,trelbow,,trflip,trflip,";
                                scoreData2.pmyName[4] = "The Haunted";

                                scoreData2.pmyAttribues[5] = "0,4,5,5,0,3,0,2,-6,3,9,0,1";
                                scoreData2.pmyColors[5] = "1,4,0,0,0,0,5,5,24,0,4,5,4";
                                scoreData2.pmyMoves[5] = "bodyslam,bodyslamrec,kneelift,kneeliftrec,swingneck,swingneckrec,bite,biterec,ding,dingrec,sharpshooter,sharpshooterrec,stomp,,legdrop,,leglock,leglockrec,stunner,stunnerrec,clothesline,clotheslinerec,flyingforearm,flyingclotheslinerec,runningelbow,runningelbowrec,runninglegdrop,,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trflip,trflip,";
                                scoreData2.pmyName[5] = "Action";

                                scoreData2.pmyAttribues[6] = "0,4,9,5,26,5,3,2,-11,0,24,1,1";
                                scoreData2.pmyColors[6] = "1,13,0,0,13,13,6,0,5,5,6,13,0";
                                scoreData2.pmyMoves[6] = "snap,snaprec,russian,russianrec,swingneck,swingneckrec,grapplejumpkick,grapplehit,frank,backdroprec,driver,driverrec,stomp,,legdrop,,halfcrab,halfcrabrec,destroyer,destroyerrec,dropkick,flyingclotheslinerec,flyingforearm,flyingclotheslinerec,runningsplash,,runningelbow,runningelbowrec,frank,backdroprec,powerslam,backdroprec,moonsault,trsplash,trflip,trflip,";
                                scoreData2.pmyName[6] = "Los Mellizos";

                                scoreData2.pmyAttribues[7] = "0,3,6,6,5,1,0,2,-1,1,8,0,1";
                                scoreData2.pmyColors[7] = "4,15,9,0,15,0,5,0,26,26,9,10,8";
                                scoreData2.pmyMoves[7] = "grappleheadbutt,grapplehit,snap,snaprec,ironclaw,ironclawrec,suplex,suplexrec,rko,rkorec,sleeper,sleeperrec,pound,,elbow,,halfcrab,halfcrabrec,angle,anglerec,ropeshoulder,flyingclotheslinerec,ropeelbow,clotheslinerec,runninglegdrop,runninglegdroprec,runningsplash,runninglegdroprec,backdrop,backdroprec,bossman,bossmanrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[7] = "Jayvon";

                                scoreData2.pmyAttribues[8] = "0,4,1,1,0,0,3,2,1,0,0,1,1";
                                scoreData2.pmyColors[8] = "1,4,0,0,0,0,5,0,6,0,0,5,6";
                                scoreData2.pmyMoves[8] = "bodyslam,bodyslamrec,grapplechop,grapplehit,suplex,suplexrec,backbreaker,backbreakerrec,piledriver,piledriverrec,powerbomb,powerbombrec,stomp,,elbow,,halfcrab,halfcrabrec,tombstone,tombstonerec,dropkick,hitdown,flyingclothesline,hitdown,runningsplash,,runninglegdrop,,backdrop,backdroprec,bigboot,bigbootrec,trelbow,,trsplash,,";
                                scoreData2.pmyName[8] = "New Wrestler 9";

                                scoreData2.pmyArena1 = ArenaMaker.AttributesToArenaString(Arenas[0]);
                                scoreData2.pmyArena2 = ArenaMaker.AttributesToArenaString(Arenas[1]);
                                scoreData2.pmyArena3 = ArenaMaker.AttributesToArenaString(Arenas[2]);
                                scoreData2.pmyArena4 = ArenaMaker.AttributesToArenaString(Arenas[3]);
                                scoreData2.pmyArena5 = ArenaMaker.AttributesToArenaString(Arenas[4]);
                                scoreData2.pmyArena6 = ArenaMaker.AttributesToArenaString(Arenas[5]);
                                scoreData2.pmyArena7 = ArenaMaker.AttributesToArenaString(Arenas[6]);
                                scoreData2.pmyArena8 = ArenaMaker.AttributesToArenaString(Arenas[7]);
                                scoreData2.pmyArena9 = ArenaMaker.AttributesToArenaString(Arenas[8]);
                                scoreData2.pmyArena10 = ArenaMaker.AttributesToArenaString(Arenas[9]);

                                XML.SaveHighScores(scoreData2);
                                myWrestlers = XML.LoadHighScores("savegame.sav");
                            }
                        }
                    }
                }
            }

            // Storage notice. B or K dismisses it to the menu. A or M reopens the storage selector
            // through oops2.
            if (state == "oops")
            {
                // Bhit is latched so the same press is not read as back by the menu.
                if (Bhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        Bhit = true;
                        state = "menu";

                        T2DSceneObject storage = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("storage");
                        storage.Visible = false;
                    }
                }
                // Confirm hides the notice before requesting storage.
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Ahit = true;

                        T2DSceneObject storage = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("storage");
                        storage.Visible = false;
                        // GameSaveRequested is reset so a new request can be made. If the Guide is
                        // showing right now, no request is made and oops2 waits with nothing
                        // pending.
                        GameSaveRequested = false;
                        if (!Guide.IsVisible)
                        {
                            if (!GameSaveRequested)
                            {
                                GameSaveRequested = true;
                                result = Guide.BeginShowStorageDeviceSelector(controllingPlayer, null, null);
                            }
                        }
                        // oops2 polls result on the frames that follow.
                        state = "oops2";
                    }
                }
            }


            // Options screen. It shows markers for difficulty and damage, lets A and X change
            // them, and B saves.
            if (state == "options")
            {

                T2DSceneObject easy = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("easy");
                T2DSceneObject med = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("med");
                T2DSceneObject hard = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("hard");
                T2DSceneObject md1 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("md1");
                T2DSceneObject md2 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("md2");
                T2DSceneObject md3 = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("md3");
                // Exactly one difficulty marker shows for easy, medium or hard. Any other value
                // shows none.
                if (difficultyOriginal == "easy")
                {
                    easy.Visible = true;
                    med.Visible = false;
                    hard.Visible = false;
                }
                if (difficultyOriginal == "medium")
                {
                    easy.Visible = false;
                    med.Visible = true;
                    hard.Visible = false;
                }
                if (difficultyOriginal == "hard")
                {
                    easy.Visible = false;
                    med.Visible = false;
                    hard.Visible = true;
                }

                // Damage values 1, 2 and 4 each show one marker. Any other value shows none.
                if (damage == 1)
                {
                    md1.Visible = true;
                    md2.Visible = false;
                    md3.Visible = false;
                }
                if (damage == 2)
                {
                    md1.Visible = false;
                    md2.Visible = true;
                    md3.Visible = false;
                }
                if (damage == 4)
                {
                    md1.Visible = false;
                    md2.Visible = false;
                    md3.Visible = true;
                }

                // A cycles the difficulty once per press.
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Audio.Play("selectsfx");
                        Ahit = true;
                        // Cycle is easy, medium, hard, easy. Any value not matched also becomes
                        // easy.
                        if (difficultyOriginal == "easy")
                        {
                            difficultyOriginal = "medium";
                        }
                        else if (difficultyOriginal == "medium")
                        {
                            difficultyOriginal = "hard";
                        }
                        else
                        {
                            difficultyOriginal = "easy";
                        }
                    }
                }

                // X changes damage once per press.
                if (Xhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.X == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.J))
                    {
                        Xhit = true;
                        // Doubling steps through 1, 2 and 4. Example: 4 doubles to 8, which wraps
                        // to 1.
                        damage = damage * 2;
                        if (damage == 8)
                        {
                            damage = 1;
                        }
                        Audio.Play("selectsfx");
                    }
                }

                // B saves and leaves the options screen.
                if (Bhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        Audio.Play("titleselectsfx");
                        // The save copies rows 0 to numberOfCaws - 1 of the roster and all ten
                        // arenas into a new HighScoreData.
                        XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                        for (int i = 0; i < numberOfCaws; i++)
                        {
                            scoreData2.pmyName[i] = myWrestlers.pmyName[i];
                            scoreData2.pmyAttribues[i] = myWrestlers.pmyAttribues[i];
                            scoreData2.pmyMoves[i] = myWrestlers.pmyMoves[i];
                            scoreData2.pmyColors[i] = myWrestlers.pmyColors[i];
                        }

                        scoreData2.pmyArena1 = ArenaMaker.AttributesToArenaString(Arenas[0]);
                        scoreData2.pmyArena2 = ArenaMaker.AttributesToArenaString(Arenas[1]);
                        scoreData2.pmyArena3 = ArenaMaker.AttributesToArenaString(Arenas[2]);
                        scoreData2.pmyArena4 = ArenaMaker.AttributesToArenaString(Arenas[3]);
                        scoreData2.pmyArena5 = ArenaMaker.AttributesToArenaString(Arenas[4]);
                        scoreData2.pmyArena6 = ArenaMaker.AttributesToArenaString(Arenas[5]);
                        scoreData2.pmyArena7 = ArenaMaker.AttributesToArenaString(Arenas[6]);
                        scoreData2.pmyArena8 = ArenaMaker.AttributesToArenaString(Arenas[7]);
                        scoreData2.pmyArena9 = ArenaMaker.AttributesToArenaString(Arenas[8]);
                        scoreData2.pmyArena10 = ArenaMaker.AttributesToArenaString(Arenas[9]);


                        // The markers are hidden and the save notice shown after the write.
                        XML.SaveHighScores(scoreData2);
                        state = "menusave";

                        md1.Visible = false;
                        md2.Visible = false;
                        md3.Visible = false;

                        easy.Visible = false;
                        med.Visible = false;
                        hard.Visible = false;

                        T2DSceneObject subOption = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("MMsuboptions");
                        subOption.Visible = false;
                        T2DSceneObject save = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("optionsSave");
                        save.Visible = true;
                        // changeMenu runs 4200 ms later, while state sits in menusave.
                        this.Engine.RealTimeSchedule.Schedule(4200, new ScheduledEventDelegate(changeMenu));
                    }
                }
            }


            // Editor chooser. A opens the wrestler editor, X the arena editor, and B returns to
            // the menu.
            if (state == "editwhat")
            {
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Ahit = true;
                        // The wrestler editor starts in cawload at row 0, with the list at its top
                        // value of 368.
                        state = "cawload";
                        cawYsPos = 0;
                        CawListPos.Y = 368f;
                        T2DSceneObject ew = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("editwhat");
                        ew.Visible = false;
                        this.loadNextScene("data\\levels\\caw.txscene", true);
                        audioCue.Stop(AudioStopOptions.Immediate);
                        Audio.Play("titleselectsfx");
                    }
                }
                if (Xhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.X == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.J))
                    {
                        Xhit = true;
                        // The arena editor starts in arenaeditload. CawListPos.Y gets -28.7, the
                        // same value arenaedit uses for the row-0 caret.
                        state = "arenaeditload";
                        CawListPos.Y = -28.7f;
                        T2DSceneObject ew = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("editwhat");
                        ew.Visible = false;
                        this.loadNextScene("data\\levels\\arenaedit.txscene", true);
                        audioCue.Stop(AudioStopOptions.Immediate);
                        Audio.Play("titleselectsfx");
                    }
                }
                // Back hides the chooser without stopping the music.
                if (Bhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        T2DSceneObject ew = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("editwhat");
                        state = "menu";
                        ew.Visible = false;
                        Audio.Play("titleselectsfx");
                    }
                }
            }

            // Arena editor. Up or down choose one of ten arenas, A chooses which of six attributes
            // to edit, left or right change its value, and B saves.
            if (state == "arenaedit")
            {
                // B saves the roster and all arenas, hides the caret and restarts through
                // StartTheGame.
                if (Bhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        Audio.Play("titleselectsfx");
                        state = "arenasave";
                        Bhit = true;
                        // The roster is copied row by row, so the saved wrestlers are kept
                        // alongside the edited arenas.
                        XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                        for (int i = 0; i < numberOfCaws; i++)
                        {
                            scoreData2.pmyName[i] = myWrestlers.pmyName[i];
                            scoreData2.pmyAttribues[i] = myWrestlers.pmyAttribues[i];
                            scoreData2.pmyMoves[i] = myWrestlers.pmyMoves[i];
                            scoreData2.pmyColors[i] = myWrestlers.pmyColors[i];
                        }

                        scoreData2.pmyArena1 = ArenaMaker.AttributesToArenaString(Arenas[0]);
                        scoreData2.pmyArena2 = ArenaMaker.AttributesToArenaString(Arenas[1]);
                        scoreData2.pmyArena3 = ArenaMaker.AttributesToArenaString(Arenas[2]);
                        scoreData2.pmyArena4 = ArenaMaker.AttributesToArenaString(Arenas[3]);
                        scoreData2.pmyArena5 = ArenaMaker.AttributesToArenaString(Arenas[4]);
                        scoreData2.pmyArena6 = ArenaMaker.AttributesToArenaString(Arenas[5]);
                        scoreData2.pmyArena7 = ArenaMaker.AttributesToArenaString(Arenas[6]);
                        scoreData2.pmyArena8 = ArenaMaker.AttributesToArenaString(Arenas[7]);
                        scoreData2.pmyArena9 = ArenaMaker.AttributesToArenaString(Arenas[8]);
                        scoreData2.pmyArena10 = ArenaMaker.AttributesToArenaString(Arenas[9]);
                        XML.SaveHighScores(scoreData2);
                        T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("arenacarrot");
                        caret.Visible = false;
                        // state is set to arenasave before StartTheGame is called.
                        this.StartTheGame();
                    }
                }
                // A cycles the attribute index 0 to 5 and wraps from 5 back to 0.
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Audio.Play("selectsfx");
                        Ahit = true;
                        // Example: index 5 goes to 0, and index 2 goes to 3.
                        if (currArenaAttribute == 5)
                        {
                            currArenaAttribute = 0;
                        }
                        else
                        {
                            currArenaAttribute++;
                        }
                        // The value is reloaded from the selected arena, so left or right start
                        // from what that arena stores.
                        currArenaAttributeValue = Arenas[ArenaToBeEditted][currArenaAttribute];
                    }
                }

                // Down selects the next arena. The caret moves 6 units per row.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    Audio.Play("selectsfx");
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }

                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("arenacarrot");

                    // Example: at arena 9 the caret is at 25.3. Down tries 10, which exceeds 9, so
                    // both the index and the position step back.
                    ArenaToBeEditted++;
                    ArenaPosition += 6.0f;
                    if (ArenaToBeEditted > 9)
                    {
                        ArenaToBeEditted--;
                        ArenaPosition -= 6.0f;
                    }
                    Vector2 vector = new Vector2(13.582f, ArenaPosition);
                    caret.SetPosition(vector, false);
                    currArenaAttributeValue = Arenas[ArenaToBeEditted][currArenaAttribute];
                    // The ring display is switched to the newly selected arena, and the value is
                    // reloaded for the current attribute.
                    ArenaMaker.setTheRing(ArenaToBeEditted);
                }
                // Up selects the previous arena.
                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    Audio.Play("selectsfx");
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }
                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("arenacarrot");
                    ArenaToBeEditted--;
                    ArenaPosition -= 6.0f;
                    // Below 0 the index resets to 0 and the caret to -28.7, the row-0 position.
                    if (ArenaToBeEditted < 0)
                    {
                        ArenaToBeEditted = 0;
                        ArenaPosition = -28.7f;
                    }
                    Vector2 vector = new Vector2(13.582f, ArenaPosition);
                    caret.SetPosition(vector, false);
                    currArenaAttributeValue = Arenas[ArenaToBeEditted][currArenaAttribute];
                    ArenaMaker.setTheRing(ArenaToBeEditted);
                }
                // Right raises the value by one.
                if (InputHelper.IsNewPress(Buttons.DPadRight) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))
                    {
                        StickX = true;
                    }
                    // This code sets no bound on the value. ArenaMaker.changeAttribute is called
                    // right after each change.
                    currArenaAttributeValue++;
                    ArenaMaker.changeAttribute();
                }

                if (InputHelper.IsNewPress(Buttons.DPadLeft) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))
                    {
                        StickX = true;
                    }
                    // Left lowers the value by one, again with no bound in this code.
                    currArenaAttributeValue--;
                    ArenaMaker.changeAttribute();
                }
            }

            // Title menu. titleYsPos picks the entry: 0 matches, 1 editors, 2 options, 3 exit.
            if (state == "menu")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");

                // Confirm is accepted only while subload sits left of X 0 and Ahit is clear.
                if (Ahit == false && subload.Position.X < 0)
                {

                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    if (EnterGamePadButts.A == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.M))
                    {
                        Ahit = true;
                        // Each match flow starts from the saved difficulty. Championship runs may
                        // change it along the way.
                        difficulty = difficultyOriginal;

                        // Entry 0 opens the match type menu in state type, with the highlight at
                        // entry 0.
                        if (titleYsPos == 0) //manual select wrestlers
                        {
                            audioCue.Stop(AudioStopOptions.Immediate);
                            Audio.Play("titleselectsfx");
                            subYsPos = 0;
                            this.loadNextScene("data\\levels\\subselect.txscene", true);
                            state = "type";

                            // All four controls slots are reset to cpu, so the skip rules in
                            // controllerselect start with no controller taken.
                            controls[0] = "cpu";
                            controls[1] = "cpu";
                            controls[2] = "cpu";
                            controls[3] = "cpu";

                            // TimeSub is scheduled 1000 ms ahead, and the select music cue becomes
                            // audioCue.
                            Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(this.TimeSub));
                            audioCue = Audio.Play("select");
                        }
                        // Entry 1 shows the editor chooser.
                        if (titleYsPos == 1) //editors
                        {
                            Audio.Play("titleselectsfx");
                            T2DSceneObject ew = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("editwhat");
                            ew.Visible = true;
                            state = "editwhat";
                        }

                        // Entry 2 shows the options panel.
                        if (titleYsPos == 2) //options
                        {
                            Audio.Play("titleselectsfx");
                            T2DSceneObject subOption = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("MMsuboptions");
                            subOption.Visible = true;
                            state = "options";
                            Ahit = true;
                        }

                        // Entry 3 exits the game.
                        if (titleYsPos == 3) //exit
                        {
                            Audio.Play("titleselectsfx");
                            this.Exit();
                        }
                    }
                }

                // Down moves the caret to the next title entry.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }

                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("carrot");

                    // Past the last index of titleYs the increment is undone. Example: with four
                    // entries, down at 3 tries 4 and returns to 3.
                    titleYsPos++;
                    if (titleYsPos > titleYs.Length - 1)
                    {
                        titleYsPos--;
                    }

                    // The caret's Y is read from titleYs, and its X is fixed at -6.
                    float y = (float)titleYs[titleYsPos];
                    Vector2 vector = new Vector2(-6, y);
                    caret.SetPosition(vector, false);
                }
                // Up mirrors down and clamps at 0.
                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }
                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("carrot");

                    titleYsPos--;
                    if (titleYsPos < 0)
                    {
                        titleYsPos = 0;
                    }

                    float y = (float)titleYs[titleYsPos];
                    Vector2 vector = new Vector2(-6, y);
                    caret.SetPosition(vector, false);
                }
            }

            // Move editor. Up or down select one of 18 move slots, left or right change the move
            // in that slot, and X returns to cawlook.
            if (state == "cawmove")
            {
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                // subload is moved to X -10000 every frame. The X < 0 checks in other states read
                // this position.
                Vector2 objposition = new Vector2(-10000.0f, 00.0f);
                subload.SetPosition(objposition, true);
                // Leaving goes back to the appearance editor.
                if (Xhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.X == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.J))
                    {
                        Xhit = true;

                        state = "cawlook";
                        Audio.Play("titleselectsfx");

                        T2DSceneObject movesbgm = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("movesbg");
                        movesbgm.Visible = false;
                        // Both move-preview models are deleted, and the appearance display is
                        // rebuilt through CreateCawDisplayFromMove with the caret reset.
                        preva.pmodel.MarkForDelete = true;
                        prevb.pmodel.MarkForDelete = true;
                        // CreateCawDisplayFromMove runs after the previews are marked for
                        // deletion.
                        CreateCawDisplayFromMove();
                        T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                        Vector2 vector = new Vector2(-27f, -28f);
                        caret.SetPosition(vector, false);
                    }
                }
                // Down selects the next slot.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }
                    // The slot index stops at 17, and the list moves 87 units per slot.
                    if (cawmoveYsPos < 17)
                    {
                        cawmoveYsPos++;
                        CawListPos.Y -= 87f;
                    }
                    // showMovePreview is called even at an end slot, which replays the current
                    // one.
                    Moves.showMovePreview();
                }

                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }
                    if (cawmoveYsPos > 0)
                    {
                        cawmoveYsPos--;
                        CawListPos.Y += 87f;
                    }
                    Moves.showMovePreview();
                }

                // Left and right step the move in the current slot through Moves.nextMove and
                // Moves.prevMove.
                if (InputHelper.IsNewPress(Buttons.DPadRight) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))
                    {
                        StickX = true;
                    }
                    Moves.nextMove();
                }

                if (InputHelper.IsNewPress(Buttons.DPadLeft) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))
                    {
                        StickX = true;
                    }
                    Moves.prevMove();
                }
            }

            // Confirmation before leaving the appearance editor. A leaves without saving. A new B
            // press returns to cawlook.
            if (state == "areyousure")
            {
                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);

                // The B release is tracked here on controllingPlayer's pad only.
                if (currentGamePadButtons.B == ButtonState.Released)
                {
                    if (Keyboard.GetState(controllingPlayer).IsKeyUp(Keys.K))
                    {
                        Bhit = false;
                    }
                }

                // A deletes the preview and reloads the wrestler list in cawload at row 0.
                if (currentGamePadButtons.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                {
                    T2DSceneObject previewCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(currentCAW.myName);
                    previewCAW.MarkForDelete = true;

                    T2DSceneObject carrotCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                    carrotCAW.Visible = false;
                    state = "cawload";
                    caws = "";
                    Bhit = true;
                    cawYsPos = 0;
                    CawListPos.Y = 368f;
                    this.loadNextScene("data\\levels\\caw.txscene", true);
                    Audio.Play("selectsfx");
                }

                // B hides the question and returns to cawlook.
                if (Bhit == false)
                {
                    if (currentGamePadButtons.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        state = "cawlook";
                        T2DSceneObject sure = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("sure");
                        sure.Visible = false;
                        Bhit = true;
                        Audio.Play("selectsfx");
                    }
                }
            }

            // Name notice. A or M hides it and returns to cawlook.
            if (state == "nameOops")
            {
                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                if (currentGamePadButtons.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                {
                    T2DSceneObject sure = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("nameOops");
                    sure.Visible = false;
                    state = "cawlook";
                    // tempName is put back as the wrestler's name before CreateCawDisplay rebuilds
                    // the preview.
                    currentCAW.myName = tempName;
                    CreateCawDisplay();
                }
            }


            // Appearance editor for currentCAW. It has 13 rows: left or right change a position
            // value, shoulders change a colour, Y renames, X opens moves, B asks to leave, Start
            // saves.
            if (state == "cawlook")
            {
                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);

                // The B release is tracked on controllingPlayer's pad, so B from areyousure must
                // be let go first.
                if (currentGamePadButtons.B == ButtonState.Released)
                {
                    if (Keyboard.GetState(controllingPlayer).IsKeyUp(Keys.K))
                    {
                        Bhit = false;
                    }
                }

                if (Bhit == false)
                {
                    if (currentGamePadButtons.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        state = "areyousure";
                        T2DSceneObject sure = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("sure");
                        sure.Visible = true;
                        Audio.Play("selectsfx");
                        Bhit = true;
                    }

                }
                // X opens the move editor.
                if (Xhit == false)
                {
                    if (currentGamePadButtons.X == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.J))
                    {

                        // subload goes to the origin. On its first frame, cawmove moves it back to
                        // X -10000.
                        T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                        Vector2 vector = new Vector2(0f, 0f);
                        subload.SetPosition(vector, true);
                        T2DSceneObject previewCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(currentCAW.myName);
                        previewCAW.MarkForDelete = true;
                        // currentCawMoveEdits keeps the row being edited.
                        currentCawMoveEdits = cawYsPos;
                        Audio.Play("titleselectsfx");
                        state = "cawmove";
                        caws = "";
                        Xhit = true;
                        cawmoveYsPos = 0;
                        // The move list starts at X 200, Y 354.
                        CawListPos.X = 200f;
                        CawListPos.Y = 354f;
                        T2DSceneObject movesbgm = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("movesbg");
                        movesbgm.Visible = true;
                        T2DSceneObject carrotCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                        carrotCAW.Visible = false;
                        T2DSceneObject cawlookTitle = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWLook");
                        cawlookTitle.Visible = false;
                        caws = "";
                        // caws is rebuilt as the 18-slot move list: each heading is followed by
                        // the name of the first entry in that slot's myMoves pair.
                        caws = caws + "Level 1\n" + Moves.getName(currentCAW.myMoves[0][0]);
                        caws = caws + "\n\nLevel 1 + left analog\n" + Moves.getName(currentCAW.myMoves[1][0]);
                        caws = caws + "\n\nLevel 2\n" + Moves.getName(currentCAW.myMoves[2][0]);
                        caws = caws + "\n\nLevel 2 + left analog\n" + Moves.getName(currentCAW.myMoves[3][0]);
                        caws = caws + "\n\nLevel 3\n" + Moves.getName(currentCAW.myMoves[4][0]);
                        caws = caws + "\n\nLevel 3 + left analog\n" + Moves.getName(currentCAW.myMoves[5][0]);
                        caws = caws + "\n\nDown\n" + Moves.getName(currentCAW.myMoves[6][0]);
                        caws = caws + "\n\nDown + left analog\n" + Moves.getName(currentCAW.myMoves[7][0]);
                        caws = caws + "\n\nDown grapple\n" + Moves.getName(currentCAW.myMoves[8][0]);
                        caws = caws + "\n\nFinal grapple\n" + Moves.getName(currentCAW.myMoves[9][0]);
                        caws = caws + "\n\nRunning\n" + Moves.getName(currentCAW.myMoves[10][0]);
                        caws = caws + "\n\nLevel 4 Running\n" + Moves.getName(currentCAW.myMoves[11][0]);
                        caws = caws + "\n\nRunning Down\n" + Moves.getName(currentCAW.myMoves[12][0]);
                        caws = caws + "\n\nLevel 4 Run Down\n" + Moves.getName(currentCAW.myMoves[13][0]);
                        caws = caws + "\n\nIrish Whip\n" + Moves.getName(currentCAW.myMoves[14][0]);
                        caws = caws + "\n\nLevel 4 Irish Whip\n" + Moves.getName(currentCAW.myMoves[15][0]);
                        caws = caws + "\n\nTop Rope\n" + Moves.getName(currentCAW.myMoves[16][0]);
                        caws = caws + "\n\nLevel 4 Top Rope\n" + Moves.getName(currentCAW.myMoves[17][0]);
                        // Two preview wrestlers are built from fixed appearance and colour arrays
                        // for the move editor.
                        Wrestler previewA = new Wrestler();
                        Wrestler previewB = new Wrestler();
                        // The arrays are used as given. Each has 13 entries, like the appearance
                        // rows.
                        int[] currentAttributes = new int[]
                        {
                                18,
                                1,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                18,
                                0,
                                0,
                                1,
                                0
                        };
                        int[] currentAttributesB = new int[]
                        {
                                23,
                                1,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                23,
                                0,
                                0,
                                1,
                                0
                        };
                        // The names preva and prevb are set before creation, and the objects are
                        // also stored in the preva and prevb fields, so cawmove and
                        // cawsavedfrommove can delete them.
                        previewA.myName = "preva";
                        previewB.myName = "prevb";
                        preva = previewA;
                        prevb = previewB;
                        previewA.myAppearanceAttributes = currentAttributes;
                        previewB.myAppearanceAttributes = currentAttributesB;
                        int[] currentColors = new int[]
                        {
                                18,
                                18,
                                0,
                                0,
                                0,
                                0,
                                18,
                                7,
                                18,
                                0,
                                0,
                                18,
                                18
                        };
                        int[] currentColorsB = new int[]
                        {
                                23,
                                5,
                                0,
                                1,
                                0,
                                0,
                                5,
                                0,
                                23,
                                0,
                                0,
                                23,
                                23
                        };
                        previewA.myColors = currentColors;
                        previewB.myColors = currentColorsB;
                        // Each model is created and then found by pname, the same pattern used for
                        // championship opponents.
                        CreateNewWrestler(previewA);
                        CreateNewWrestler(previewB);
                        previewA.pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(previewA.pname);
                        previewB.pmodel = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(previewB.pname);
                        // The previews stand at X 13 and 23, Y 10. They differ only in the first
                        // Rotation2 angle, Pi versus 0.
                        previewA.pmodel.Position = new Vector2(13f, 10f);
                        previewB.pmodel.Position = new Vector2(23f, 10f);
                        previewA.pmodel.Rotation2 = new Vector3(MathHelper.Pi, MathHelper.PiOver2, MathHelper.PiOver2);
                        previewB.pmodel.Rotation2 = new Vector3(0.0f, MathHelper.PiOver2, MathHelper.PiOver2);
                        // Each model's animation triggers are sent to its own wrestler's
                        // OnAnimationTrigger.
                        previewA.pmodel.OnAnimationTrigger = new T2DShape3D.OnAnimationTriggerDelegate(previewA.OnAnimationTrigger);
                        previewB.pmodel.OnAnimationTrigger = new T2DShape3D.OnAnimationTriggerDelegate(previewB.OnAnimationTrigger);
                        // A new Caw control becomes the GUI canvas content.
                        Caw spin = new Caw();
                        GUICanvas.Instance.SetContentControl(spin);
                    }
                }

                // Y opens the system keyboard to rename the wrestler, and state becomes keyboard.
                if (currentGamePadButtons.Y == ButtonState.Pressed)
                {
                    state = "keyboard";
                    if (currentGamePadButtons.Y == ButtonState.Pressed)
                    {
                        state = "keyboard";
                        string title = "Name.";
                        string description = "Please enter your wrestler's name.";
                        // The current name is the default text. The preview is found by that name,
                        // so it is removed before the name can change.
                        string defaultText = currentCAW.myName;
                        string input_Name = "GetText for Input PlayerOne";
                        T2DSceneObject previewCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(currentCAW.myName);
                        previewCAW.MarkForDelete = true;
                        // GetText receives the typed name asynchronously, with input_Name as the
                        // state object.
                        Guide.BeginShowKeyboardInput(controllingPlayer, title, description, defaultText, new AsyncCallback(this.GetText), input_Name);
                    }
                }

                // RB raises the current row's colour index.
                if (RB == false)
                {
                    if (currentGamePadButtons.RightShoulder == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.P))
                    {
                        RB = true;

                        // The increment happens only at theColors.Length - 2 or below, so the top
                        // index is theColors.Length - 1. Example: with 30 colours, 28 goes to 29,
                        // and 29 stays.
                        if (currentCAWColors[CawLookYsPos] <= theColors.Length - 2)
                        {
                            currentCAWColors[CawLookYsPos]++;
                        }

                        CAWmaker.CAWSetting(CawLookYsPos, currentCAWPositions[CawLookYsPos], currentCAW.myName, 0);
                    }
                }


                // LB lowers the colour index, stopping at 0.
                if (LB == false)
                {
                    if (currentGamePadButtons.LeftShoulder == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.O))
                    {
                        LB = true;

                        // After each colour change, CAWSetting is called with the row, its
                        // position value, the preview name and 0.
                        if (currentCAWColors[CawLookYsPos] != 0)
                        {
                            currentCAWColors[CawLookYsPos]--;
                        }

                        CAWmaker.CAWSetting(CawLookYsPos, currentCAWPositions[CawLookYsPos], currentCAW.myName, 0);
                    }
                }
                // Right raises the current row's position value. This code sets no upper bound.
                if (InputHelper.IsNewPress(Buttons.DPadRight) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))
                    {
                        StickX = true;
                    }
                    // The new value is passed to CAWmaker.CAWSetting straight away.
                    currentCAWPositions[CawLookYsPos]++;

                    CAWmaker.CAWSetting(CawLookYsPos, currentCAWPositions[CawLookYsPos], currentCAW.myName, 0);
                }

                // Left lowers the position value, stopping at 0.
                if (InputHelper.IsNewPress(Buttons.DPadLeft) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))
                    {
                        StickX = true;
                    }
                    // Example: 1 goes to 0, and 0 stays.
                    if (currentCAWPositions[CawLookYsPos] > 0)
                    {
                        currentCAWPositions[CawLookYsPos]--;
                    }

                    CAWmaker.CAWSetting(CawLookYsPos, currentCAWPositions[CawLookYsPos], currentCAW.myName, 0);
                }
                // Down moves the caret to the next of the 13 rows.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }
                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");

                    // The caret moves 3.755 units per row and stops at row 12.
                    if (CawLookYsPos < 12)
                    {
                        CawLookYsPos++;
                        float y = caret.Position.Y + 3.755f;
                        Vector2 vector = new Vector2(-27f, y);
                        caret.SetPosition(vector, false);
                    }
                }

                // Start, as a new press, or Enter while Starthit is clear, saves the wrestler. In
                // trial mode it opens a purchase prompt instead.
                if (Starthit == false)
                {
                    if (InputHelper.IsNewPress(Buttons.Start) || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Enter))
                    {
                        // In trial mode the caret is hidden and the same direct or indirect prompt
                        // logic as the type menu decides what shows.
                        if (Guide.IsTrialMode)
                        {
                            T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                            caret.Visible = false;
                            SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];
                            if ((gamer != null) && (gamer.IsSignedInToLive))
                            {
                                if (gamer.Privileges.AllowPurchaseContent)
                                {
                                    T2DSceneObject direct = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseDirect");
                                    direct.Visible = true;
                                }
                                else
                                {
                                    T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");
                                    inDirect.Visible = true;
                                }
                            }
                            else
                            {
                                T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");
                                inDirect.Visible = true;
                            }
                            state = "CAWtrial";
                        }
                        else
                        {
                            // Starthit is latched so a held Start saves once.
                            Audio.Play("save");
                            Starthit = true;
                            // A fixed template appearance. It is used only in the isCawNew branch
                            // below, to append a new blank row.
                            int[] currentAttributes = new int[]
                            {
                                    0,
                                    4,
                                    1,
                                    1,
                                    0,
                                    0,
                                    3,
                                    2,
                                    1,
                                    0,
                                    0,
                                    1,
                                    1
                            };
                            int[] currentColors = new int[]
                            {
                                    1,
                                    4,
                                    0,
                                    0,
                                    0,
                                    0,
                                    5,
                                    0,
                                    6,
                                    0,
                                    0,
                                    5,
                                    6
                            };
                            // Template moves: 18 pairs, one for each move slot in the move editor.
                            // Some pairs have an empty second string.
                            string[][] currentMoves = new string[][]
                            {
                                    new string[]
                                    {
                                        "bodyslam",
                                        "bodyslamrec"
                                    },
                                    new string[]
                                    {
                                        "grapplechop",
                                        "grapplehit"
                                    },
                                    new string[]
                                    {
                                        "suplex",
                                        "suplexrec"
                                    },
                                    new string[]
                                    {
                                        "backbreaker",
                                        "backbreakerrec"
                                    },
                                    new string[]
                                    {
                                        "piledriver",
                                        "piledriverrec"
                                    },
                                    new string[]
                                    {
                                        "powerbomb",
                                        "powerbombrec"
                                    },
                                    new string[]
                                    {
                                        "stomp",
                                        ""
                                    },
                                    new string[]
                                    {
                                        "elbow",
                                        ""
                                    },
                                    new string[]
                                    {
                                        "halfcrab",
                                        "halfcrabrec"
                                    },
                                    new string[]
                                    {
                                        "tombstone",
                                        "tombstonerec"
                                    },
                                    new string[]
                                    {
                                        "dropkick",
                                        "hitdown"
                                    },
                                    new string[]
                                    {
                                        "flyingclothesline",
                                        "hitdown"
                                    },
                                    new string[]
                                    {
                                        "runningsplash",
                                        ""
                                    },
                                    new string[]
                                    {
                                        "runninglegdrop",
                                        ""
                                    },
                                    new string[]
                                    {
                                        "backdrop",
                                        "backdroprec"
                                    },
                                    new string[]
                                    {
                                        "bigboot",
                                        "bigbootrec"
                                    },
                                    new string[]
                                    {
                                        "trelbow",
                                        ""
                                    },
                                    new string[]
                                    {
                                        "trsplash",
                                        ""
                                    }
                            };

                            // The edited wrestler is written into myWrestlers at
                            // currentWrestlerSelect, which cawload set to the row being edited.
                            myWrestlers.pmyAttribues[currentWrestlerSelect] = WrestlerConvert.AttributesToString(currentCAWPositions);
                            myWrestlers.pmyColors[currentWrestlerSelect] = WrestlerConvert.ColorsToString(currentCAWColors);
                            myWrestlers.pmyName[currentWrestlerSelect] = currentCAW.myName;
                            myWrestlers.pmyMoves[currentWrestlerSelect] = WrestlerConvert.MovesToString(currentCAW.myMoves);

                            // state becomes cawsaved before the file is written.
                            state = "cawsaved";

                            // Saving the template row appends a new template row after it.
                            if (isCawNew == true)
                            {
                                // Example: 9 rows with row 8 named New Wrestler 9. After saving,
                                // numberOfCaws is 10 and row 9 is New Wrestler 10.
                                numberOfCaws++;

                                XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                                // The loop copies the old rows 0 to numberOfCaws - 2. The template
                                // then fills the last index.
                                for (int i = 0; i < numberOfCaws - 1; i++)
                                {
                                    scoreData2.pmyName[i] = myWrestlers.pmyName[i];
                                    scoreData2.pmyAttribues[i] = myWrestlers.pmyAttribues[i];
                                    scoreData2.pmyMoves[i] = myWrestlers.pmyMoves[i];
                                    scoreData2.pmyColors[i] = myWrestlers.pmyColors[i];
                                }
                                scoreData2.pmyAttribues[numberOfCaws - 1] = WrestlerConvert.AttributesToString(currentAttributes);
                                scoreData2.pmyColors[numberOfCaws - 1] = WrestlerConvert.ColorsToString(currentColors);
                                scoreData2.pmyMoves[numberOfCaws - 1] = WrestlerConvert.MovesToString(currentMoves);
                                // The new row's name uses the new count, which is the name cawload
                                // matches to set isCawNew.
                                scoreData2.pmyName[numberOfCaws - 1] = "New Wrestler " + numberOfCaws.ToString();

                                // Writing and reading back resets the count, options and arenas
                                // from the stored data.
                                XML.SaveHighScores(scoreData2);
                                myWrestlers = XML.LoadHighScores("savegame.sav");

                                // numberOfCaws is then taken from the stored names.
                                numberOfCaws = myWrestlers.pmyName.Length;
                                difficultyOriginal = myWrestlers.pmyDifficulty;
                                damage = myWrestlers.pmyDamage;
                                Arenas[0] = ArenaMaker.SaveToArena(myWrestlers.pmyArena1);
                                Arenas[1] = ArenaMaker.SaveToArena(myWrestlers.pmyArena2);
                                Arenas[2] = ArenaMaker.SaveToArena(myWrestlers.pmyArena3);
                                Arenas[3] = ArenaMaker.SaveToArena(myWrestlers.pmyArena4);
                                Arenas[4] = ArenaMaker.SaveToArena(myWrestlers.pmyArena5);
                                Arenas[5] = ArenaMaker.SaveToArena(myWrestlers.pmyArena6);
                                Arenas[6] = ArenaMaker.SaveToArena(myWrestlers.pmyArena7);
                                Arenas[7] = ArenaMaker.SaveToArena(myWrestlers.pmyArena8);
                                Arenas[8] = ArenaMaker.SaveToArena(myWrestlers.pmyArena9);
                                Arenas[9] = ArenaMaker.SaveToArena(myWrestlers.pmyArena10);
                            }
                            else
                            {
                                // Editing an existing row rewrites all current rows, and the row
                                // count stays the same.
                                XML.HighScoreData scoreData2 = new XML.HighScoreData(1);
                                for (int i = 0; i < numberOfCaws; i++)
                                {
                                    scoreData2.pmyName[i] = myWrestlers.pmyName[i];
                                    scoreData2.pmyAttribues[i] = myWrestlers.pmyAttribues[i];
                                    scoreData2.pmyMoves[i] = myWrestlers.pmyMoves[i];
                                    scoreData2.pmyColors[i] = myWrestlers.pmyColors[i];
                                }

                                XML.SaveHighScores(scoreData2);
                            }
                        }
                    }
                }
                // Up moves the caret one row up, stopping at row 0.
                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }
                    T2DSceneObject caret = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                    // The caret moves 3.755 units per row, mirroring down.
                    if (CawLookYsPos > 0)
                    {
                        CawLookYsPos--;
                        float y = caret.Position.Y - 3.755f;
                        Vector2 vector = new Vector2(-27f, y);
                        caret.SetPosition(vector, false);
                    }
                }
            }
            // Purchase prompt from the editor. A returns to cawlook. Y opens the Marketplace when
            // the direct prompt is showing.
            if (state == "CAWtrial")
            {
                T2DSceneObject direct = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseDirect");
                T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");

                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                // Releases of A and Y are tracked here on controllingPlayer's pad.
                if (currentGamePadButtons.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }
                if (currentGamePadButtons.Y == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.I))
                    {
                        Yhit = false;
                    }
                }

                // A hides both prompts and shows the caret again.
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Ahit = true;
                        state = "cawlook";
                        Audio.Play("selectsfx");
                        T2DSceneObject carrotCAW = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("CAWcarrot");
                        carrotCAW.Visible = true;
                        direct.Visible = false;
                        inDirect.Visible = false;
                    }
                }
                // Y is latched so one press opens the Marketplace once.
                if (Yhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.Y == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.I))
                    {
                        Yhit = true;
                        // If only the indirect prompt is showing, Y does nothing.
                        if (direct.Visible)
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                            this.StartTheGame();
                        }
                    }
                }
            }

            // Purchase prompt from the match type menu. A returns to type. Y opens the Marketplace
            // when the direct prompt is showing, then restarts.
            if (state == "Selecttrial")
            {
                T2DSceneObject direct = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseDirect");
                T2DSceneObject inDirect = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("purchaseIndirect");

                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                if (currentGamePadButtons.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }
                if (currentGamePadButtons.Y == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.I))
                    {
                        Yhit = false;
                    }
                }

                // Returning to type keeps the highlighted entry, since subYsPos is not reset.
                if (Ahit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        Ahit = true;
                        state = "type";
                        Audio.Play("selectsfx");

                        direct.Visible = false;
                        inDirect.Visible = false;
                    }
                }
                // Y is latched, and the Marketplace opens only from the direct prompt.
                if (Yhit == false)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.Y == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.I))
                    {
                        Yhit = true;
                        if (direct.Visible)
                        {
                            Guide.ShowMarketplace(controllingPlayer);
                            this.StartTheGame();
                        }
                    }
                }
            }


            // Wrestler list for the editor. A opens the highlighted row, B restarts, the shoulders
            // page by ten rows and up or down step one.
            if (state == "cawload")
            {
                // The music cue is stopped on every frame this state lasts.
                audioCue.Stop(AudioStopOptions.Immediate);
                T2DSceneObject subload = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("subload");
                GamePadState currentGPState = GamePad.GetState(controllingPlayer);
                GamePadButtons currentGamePadButtons = currentGPState.Buttons;
                // Releases of A and both shoulders are tracked here on controllingPlayer's pad.
                if (currentGamePadButtons.A == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.M))
                    {
                        Ahit = false;
                    }
                }
                if (currentGamePadButtons.LeftShoulder == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.O))
                    {
                        LB = false;
                    }
                }
                if (currentGamePadButtons.RightShoulder == ButtonState.Released)
                {
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (currentKeyboardState.IsKeyUp(Keys.P))
                    {
                        RB = false;
                    }
                }

                // B restarts through StartTheGame while subload sits left of X 0.
                if (Bhit == false && subload.Position.X < 0)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.B == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.K))
                    {
                        this.StartTheGame();
                    }
                }
                // A opens the highlighted row in cawlook.
                if (Ahit == false && subload.Position.X < 0)
                {
                    GamePadState EnterGPState = GamePad.GetState(controllingPlayer);
                    GamePadButtons EnterGamePadButts = EnterGPState.Buttons;
                    KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                    if (EnterGamePadButts.A == ButtonState.Pressed || currentKeyboardState.IsKeyDown(Keys.M))
                    {
                        state = "cawlook";
                        Audio.Play("titleselectsfx");
                        // currentCAW and its position and colour arrays come from myWrestlers at
                        // cawYsPos.
                        currentCAW = WrestlerConvert.SaveToWrestler(myWrestlers, cawYsPos);
                        currentCAWPositions = currentCAW.myAppearanceAttributes;
                        currentCAWColors = currentCAW.myColors;
                        // currentWrestlerSelect is reused to hold the row index that the Start
                        // save writes back to.
                        currentWrestlerSelect = cawYsPos;

                        isCawNew = false;
                        // isCawNew is true when the row's name equals New Wrestler plus the
                        // current count, which is the template row. Example: 9 rows and row 8
                        // named New Wrestler 9.
                        if (currentCAW.myName == "New Wrestler " + numberOfCaws.ToString())
                        {
                            isCawNew = true;
                        }

                        // CreateCawDisplay builds the appearance preview for the row just opened.
                        CreateCawDisplay();
                    }
                }

                // RB pages ten rows down, under the same bound as the roster screen.
                if (RB == false)
                {
                    GamePadState shoulderState = GamePad.GetState(controllingPlayer);
                    if (shoulderState.Buttons.RightShoulder == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.P))
                    {
                        RB = true;

                        // Example: 25 rows, row 12 goes to row 22, and CawListPos.Y drops by 290.
                        if (cawYsPos + 10 < numberOfCaws - 1)
                        {
                            cawYsPos += 10;
                            CawListPos.Y -= 290;
                        }
                    }
                }

                // LB pages ten rows up while the result stays at 0 or above.
                if (LB == false)
                {
                    GamePadState shoulderState = GamePad.GetState(controllingPlayer);
                    if (shoulderState.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.O))
                    {
                        LB = true;

                        if (cawYsPos - 10 >= 0)
                        {
                            cawYsPos -= 10;
                            CawListPos.Y += 290;
                        }
                    }
                }

                // Down steps one row, up to the last, moving the list 29 units.
                if (InputHelper.IsNewPress(Buttons.DPadDown) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Down))
                    {
                        StickY = true;
                    }
                    // The highlight stops at the last row.
                    if (cawYsPos < numberOfCaws - 1)
                    {
                        cawYsPos++;
                        CawListPos.Y -= 29;
                    }
                }
                // Up steps one row, stopping at row 0.
                if (InputHelper.IsNewPress(Buttons.DPadUp) || (StickY == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))))
                {
                    GamePadState currentG = GamePad.GetState(controllingPlayer);
                    if (currentG.ThumbSticks.Left.Y > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Up))
                    {
                        StickY = true;
                    }
                    if (cawYsPos > 0)
                    {
                        cawYsPos--;
                        CawListPos.Y += 29;
                    }
                }
            }


            // When not paused, the engine update runs. Start then pauses only in playing, since
            // match handles its own pause above.
            if (!paused)
            {
                // base.Update advances the engine, so while paused the scene stays still except in
                // beforebegin.
                base.Update(gameTime);
                // The pause on Start needs a new press, so the same press that resumed cannot
                // pause again.
                if (InputHelper.IsNewPress(Buttons.Start))
                {
                    if (state == "playing")
                    {
                        Audio.Play("selectsfx");
                        paused = true;
                    }
                }
            }
            else
            {
                GamePadState currentG;
                // Start or Enter resumes playing or match, but only once Starthit has cleared. The
                // press that paused therefore cannot also resume.
                if (InputHelper.IsNewPress(Buttons.Start) || InputHelper.IsNewPress(Keys.Enter))
                {
                    if (state == "playing" || state == "match")
                    {
                        if (Starthit == false)
                        {
                            instructions = false;
                            paused = false;
                            Audio.Play("selectsfx");
                        }
                    }
                }
                // beforebegin runs inside the paused branch, with base.Update still called. It
                // waits for any player to press A or M.
                if (state == "beforebegin")
                {
                    base.Update(gameTime);
                    // PlayerIndex values run One to Four in order, so the loop checks from
                    // controllingPlayer up to Four and stops at the first press.
                    for (PlayerIndex i = controllingPlayer; i <= PlayerIndex.Four; i++)
                    {
                        currentG = GamePad.GetState(i);
                        if (currentG.Buttons.A == ButtonState.Pressed || Keyboard.GetState(i).IsKeyDown(Keys.M))
                        {
                            GuiLoading loading = new GuiLoading();
                            GUICanvas.Instance.SetContentControl(loading);
                            // The pad that pressed becomes controllingPlayer, a loading control is
                            // shown, and pausing is lifted as state moves to begin.
                            controllingPlayer = i;
                            state = "begin";
                            paused = false;
                            break;
                        }
                    }
                }
                if (state == "playing" || state == "match")
                {
                    GamePadState current = GamePad.GetState(controllingPlayer);
                    // Releases of A and X are tracked here on controllingPlayer's pad.
                    if (current.Buttons.A == ButtonState.Released)
                    {
                        KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                        if (currentKeyboardState.IsKeyUp(Keys.M))
                        {
                            Ahit = false;
                        }
                    }
                    if (current.Buttons.X == ButtonState.Released)
                    {
                        KeyboardState currentKeyboardState = Keyboard.GetState(controllingPlayer);
                        if (currentKeyboardState.IsKeyUp(Keys.J))
                        {
                            Xhit = false;
                        }
                    }
                    // A second resume path: a new Start press with Starthit clear unpauses and
                    // sets Starthit.
                    if (Starthit == false)
                    {
                        if (InputHelper.IsNewPress(Buttons.Start))
                        {
                            paused = false;
                            Starthit = true;
                            instructions = false;
                            Audio.Play("selectsfx");
                        }
                    }
                    // X cycles the grapple style once per press.
                    if (Xhit == false)
                    {
                        if (current.Buttons.X == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.J))
                        {
                            Audio.Play("selectsfx");
                            Xhit = true;
                            // Cycle is original, japan, american, original. A value outside the
                            // three stays unchanged.
                            if (grapplestyle == "original")
                            {
                                grapplestyle = "japan";
                            }
                            else if (grapplestyle == "japan")
                            {
                                grapplestyle = "american";
                            }
                            else if (grapplestyle == "american")
                            {
                                grapplestyle = "original";
                            }
                        }
                    }
                    // A toggles the instructions display.
                    if (Ahit == false)
                    {
                        if (current.Buttons.A == ButtonState.Pressed || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.M))
                        {
                            Audio.Play("selectsfx");
                            Ahit = true;
                            if (instructions == true)
                            {
                                instructions = false;
                            }
                            else
                            {
                                instructions = true;
                            }
                        }
                    }
                    // Right uses the D-pad only while instructions are hidden. The stick or Right
                    // key works whenever StickX is clear, instructions shown or not.
                    if ((instructions == false && InputHelper.IsNewPress(Buttons.DPadRight)) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))))
                    {
                        Audio.Play("selectsfx");
                        currentG = GamePad.GetState(controllingPlayer);
                        if (currentG.ThumbSticks.Left.X > 0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Right))
                        {
                            StickX = true;
                        }
                        // The arena index wraps from 9 to 0. Example: 9 becomes 0 and setTheRing
                        // shows arena 0.
                        if (theArenaToDisplay == 9)
                        {
                            theArenaToDisplay = 0;
                        }
                        else
                        {
                            theArenaToDisplay++;
                        }
                        ArenaMaker.setTheRing(theArenaToDisplay);
                    }
                    // Left uses the same input rules as right.
                    if ((instructions == false && InputHelper.IsNewPress(Buttons.DPadLeft)) || (StickX == false && (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))))
                    {
                        Audio.Play("selectsfx");
                        currentG = GamePad.GetState(controllingPlayer);
                        if (currentG.ThumbSticks.Left.X < -0.8 || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.Left))
                        {
                            StickX = true;
                        }
                        // The index wraps from 0 to 9.
                        if (theArenaToDisplay == 0)
                        {
                            theArenaToDisplay = 9;
                        }
                        else
                        {
                            theArenaToDisplay--;
                        }
                        ArenaMaker.setTheRing(theArenaToDisplay);
                    }
                    // The controlling pad is read again for the exit check.
                    currentG = GamePad.GetState(controllingPlayer);
                    if ((instructions == false && currentG.Buttons.Y == ButtonState.Pressed) || Keyboard.GetState(controllingPlayer).IsKeyDown(Keys.I))
                    {
                        Audio.Play("selectsfx");
                        state = "matchover2";
                    }
                }
            }
        }
        #endregion
    }
}
