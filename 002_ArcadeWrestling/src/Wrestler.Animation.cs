/*
 * Runs one wrestler's animation state machine. animate switches the model's sequence and records
 * its name in pstate. aniDone runs when a sequence ends and reads pstate, pcondition and pwhere to
 * choose the next sequence, correct position, schedule timed callbacks and change the opponent
 * pfocus. Those callbacks (forceTopRope, stoprunning, the get-up flag setter, stophottag,
 * checkIfFrozen, chair1 to chair4) fire later from the engine's real-time schedule, and all except
 * the chair ones act only while Game.state is "match". The other helpers give box-shaped proximity
 * tests, and boarderControl keeps the wrestler within the ring or outside bounds by setting
 * velocity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Util;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Platform;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.T2D;

namespace ArcadeWrestling
{
    public partial class Wrestler
    {
        /// <summary>
        /// Plays sequence ani on the model. For every name except "down" it also stores abm in
        /// pabm, which aniDone later reads to snap the model to MyRealX and set "stand" directly
        /// instead of blending back.
        /// </summary>
        public void animate(string ani, bool abm)
        {
            // "down" keeps the previous pabm, so aniDone's knockdown branch still sees the flag
            // from the move that just ended: it calls animate("down", false) and then tests pabm.
            if (ani != "down")
            {
                pabm = abm;
            }
            if (ani == "down")
            {

                // "down" is applied at once with SetSequence, and pstate is updated first. The
                // check below then finds pstate equal to ani and starts no second, blended
                // transition.
                pstate = ani;
                pmodel.SetSequence("default", ani, 0.1f);

            }


            // k is the blend time passed to TransitionToSequence. "oprope" gets 0.2 instead of
            // 0.1, so its blend is twice as long.
            float k = 0.1f;
            if (ani == "oprope")
            {
                k = 0.2f;
            }
            // A transition starts only when the name differs from pstate. Repeated calls with the
            // current name leave the running sequence untouched.
            if (pstate != ani)
            {
                pmodel.TransitionToSequence("default", ani, 0, k, true);

                pstate = ani;
            }

        }


        /// <summary>
        /// True when the model lies strictly within xx horizontally and yy vertically of the
        /// target, so the test is a box, not a circle. For example, with the model at (10,5),
        /// target (14,5), xx 5 and yy 1, the test gives 4&lt;5 and 0&lt;1, so true; with xx 4 it is
        /// false because the comparison is strict.
        /// </summary>
        public bool distanceToXY(float targetX, float targetY, float xx, float yy)
        {

            if ((Math.Abs(pmodel.Position.X - targetX) < xx && Math.Abs(pmodel.Position.Y - targetY) < yy))
            {
                return true;
            }
            return false;


        }

        /// <summary>
        /// The same strict box test, with both points supplied by the caller instead of taken from
        /// the model.
        /// </summary>
        public bool distanceToAllXYs(float myX, float myY, float targetX, float targetY, float xx, float yy)
        {

            if ((Math.Abs(myX - targetX) < xx && Math.Abs(myY - targetY) < yy))
            {
                return true;
            }
            return false;


        }

        /// <summary>
        /// True when gamepad pi's left stick is off centre on either axis, however slightly, or
        /// when any arrow key is down in the keyboard state read for pi.
        /// </summary>
        public bool areAnyArrowsPressed()
        {
            if (GamePad.GetState(pi).ThumbSticks.Left.X > 0.0f ||
                Keyboard.GetState(pi).IsKeyDown(Keys.Right) ||
                GamePad.GetState(pi).ThumbSticks.Left.X < 0.0f ||
                Keyboard.GetState(pi).IsKeyDown(Keys.Up) ||
                GamePad.GetState(pi).ThumbSticks.Left.Y > 0.0f ||
                Keyboard.GetState(pi).IsKeyDown(Keys.Down) ||
                GamePad.GetState(pi).ThumbSticks.Left.Y < 0.0f ||
                Keyboard.GetState(pi).IsKeyDown(Keys.Left)
              )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Weighted Manhattan distance in which the vertical gap counts double, because the *2
        /// binds only to the Y term. For example, dx 10 and dy 3 give 10 + 6 = 16.
        /// </summary>
        public float distanceCheck(Wrestler obj)
        {
            return Math.Abs(pmodel.Position.X - obj.pmodel.Position.X) + Math.Abs(pmodel.Position.Y - obj.pmodel.Position.Y) * 2;

        }

        /// <summary>
        /// Finds a scene object by name and applies the strict box test to its position. The named
        /// object must exist, since the lookup result is cast and read directly.
        /// </summary>
        public bool distanceTo(string obj, float xx, float yy)
        {

            T2DSceneObject other = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(obj);
            float xDistance = Math.Abs(pmodel.Position.X - other.Position.X);
            float yDistance = Math.Abs(pmodel.Position.Y - other.Position.Y);
            if ((xDistance < xx && yDistance < yy))
            {
                return true;
            }
            return false;


        }

        /// <summary>
        /// Shows exactly one of the four colour elements, chosen at random, and hides the other
        /// three. miniwhite is left as it is.
        /// </summary>
        public void selectNextMiniGame2Element()
        {

            System.Random r = new System.Random();
            // The upper bound of Next is exclusive, so next is 1 to 4 and one of the four branches
            // below always runs.
            int next = r.Next(1, 5);

            if (next == 1)
            {
                miniblue.Visible = true;
                minired.Visible = false;
                minigreen.Visible = false;
                miniyellow.Visible = false;
            }
            if (next == 2)
            {
                miniblue.Visible = false;
                minired.Visible = true;
                minigreen.Visible = false;
                miniyellow.Visible = false;
            }
            if (next == 3)
            {
                miniblue.Visible = false;
                minired.Visible = false;
                minigreen.Visible = true;
                miniyellow.Visible = false;
            }
            if (next == 4)
            {
                miniblue.Visible = false;
                minired.Visible = false;
                minigreen.Visible = false;
                miniyellow.Visible = true;
            }


        }

        /// <summary>
        /// chair1 to chair4 are scheduled steps that give the two chair halves mirrored rotations:
        /// 0 here, then -20/20, then -50/50, and finally 50/-50 with the signs swapped.
        /// </summary>
        public void chair1(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
            T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
            chairRight.SetRotation(0, true);
            chairLeft.SetRotation(0, true);

        }
        /// <summary>
        /// Second step: the halves are turned 20 degrees in opposite directions.
        /// </summary>
        public void chair2(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
            T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
            chairRight.SetRotation(-20, true);
            chairLeft.SetRotation(20, true);

        }
        /// <summary>
        /// Third step: the same opposite turn, widened to 50.
        /// </summary>
        public void chair3(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
            T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
            chairRight.SetRotation(-50, true);
            chairLeft.SetRotation(50, true);

        }
        /// <summary>
        /// Fourth step: the signs are reversed from chair3, so each half swings to the other side.
        /// </summary>
        public void chair4(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
            T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
            chairRight.SetRotation(50, true);
            chairLeft.SetRotation(-50, true);

        }
        /// <summary>
        /// Scheduled check that frees a wrestler left in the "grapplerec" pose after the opponent
        /// has left the "grapple" state. It sets "stand" directly and resets pcondition to "fine".
        /// </summary>
        public void checkIfFrozen(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state == "match")
            {
                if (pstate == "grapplerec")
                {
                    if (pfocus.pstate != "grapple")
                    {
                        pmodel.SetSequence("default", "stand", 0.1f);
                        pstate = "stand";
                        pcondition = "fine";

                    }

                }
            }



        }

        /// <summary>
        /// Scheduled 3000 ms after aniDone puts the wrestler on the top rope. If the wrestler is
        /// still waiting there, it forces the strike stored at myMoves[16][0] and sets pwhere back
        /// to "ring".
        /// </summary>
        public void forceTopRope(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            if (Game.state == "match")
            {
                if (pcondition == "topropewait")
                {
                    // pcondition changes before the animation starts, so a later scheduled call
                    // from the same wait finds no "topropewait" and does nothing. Passing true
                    // sets pabm, so aniDone snaps the position when the strike ends.
                    pcondition = "topropestrike";
                    animate(myMoves[16][0], true);
                    pwhere = "ring";
                }
            }

        }
        /// <summary>
        /// Scheduled 1500 ms after an Irish whip outside the ring. If the wrestler is still running
        /// out of control, this ends the run with a dizzy stop and makes the wrestler hittable.
        /// </summary>
        public void stoprunning(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            if (Game.state == "match")
            {
                if (pcondition == "runOutOfControl")
                {
                    pcondition = "dizzy";
                    animate("rundiz", false);
                    stop();
                    phittableStanding = true;
                }
            }
        }
        //TimeToGetUpThatsWhatSheSaid
        public void TimeToGetUpThatsWhatSheSaid(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            // Lets a downed wrestler rise. aniDone's knockdown branch clears ptimeToGetUp, so the
            // wrestler stays down until this scheduled call sets it again. Outside a match the
            // flag stays as it was.
            if (Game.state == "match")
            {
                ptimeToGetUp = true;
            }
        }

        /// <summary>
        /// Ends the hot-tag effect. It clears pcurrentlyhot, moves the "fire" object to (-200, 0)
        /// if that object exists, and returns a wrestler who is not the active one to "stand".
        /// </summary>
        public void stophottag(object sender, ScheduledEventArguments scheduleEventArguments)
        {

            if (Game.state == "match")
            {
                pcurrentlyhot = false;
                T2DSceneObject fire = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("fire");
                if (fire != null)
                {

                    Vector2 p = new Vector2(-200, 0);
                    fire.SetPosition(p, true);
                }
                if (pactive == false)
                {
                    animate("stand", false);
                }
            }
        }


        /// <summary>
        /// Zeroes both velocity components and leaves position and sequence alone.
        /// </summary>
        public void stop()
        {
            pmodel.Physics.VelocityX = 0f;
            pmodel.Physics.VelocityY = 0f;

        }

        /// <summary>
        /// Keeps the wrestler within the area for pwhere by setting position or velocity. It does
        /// not clamp hit, grapple or winner motion once that motion is past a bound; it pushes it
        /// back over the following frames.
        /// </summary>
        public void boarderControl()
        {
            if (pwhere == "outside")
            {
                if (pcondition == "fine")
                {
                    // A standing wrestler outside the ring is kept out of the band within 51 of
                    // the centre while Y is below 44. For example, MyRealX -30 with Y 20 is moved
                    // to X -51.5. MyRealX of exactly 0 matches neither test.
                    if (pmodel.MyRealX < 0 && pmodel.MyRealX > -51 && pmodel.Position.Y < 44)
                    {
                        Vector2 q = new Vector2(-51.5F, pmodel.Position.Y);
                        pmodel.Position = q;

                    }
                    if (pmodel.MyRealX > 0 && pmodel.MyRealX < 51 && pmodel.Position.Y < 44)
                    {
                        Vector2 k = new Vector2(51.5F, pmodel.Position.Y);
                        pmodel.Position = k;

                    }
                }
                // During these hit and grapple conditions, going past the outside bounds sets a
                // velocity of 40 back toward them.
                if (pcondition == "grappleReceive" || pcondition == "strikeReceive" || pcondition == "runningstrike" || pcondition == "grapple")
                {
                    if (pmodel.MyRealX > poutboundsXRight)
                    {
                        // Velocity is set rather than position, so the correction happens over
                        // later frames. The opponent gets the same push only when its condition is
                        // move, strike or grappled, so the pair shifts together.
                        pmodel.Physics.VelocityX = -40;
                        if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pcondition == "grappled")
                        {
                            pfocus.pmodel.Physics.VelocityX = -40;
                        }
                    }
                    else if (pmodel.MyRealX < poutboundsXLeft)
                    {
                        pmodel.Physics.VelocityX = 40;
                        if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pcondition == "grappled")
                        {
                            pfocus.pmodel.Physics.VelocityX = 40;
                        }
                    }
                    else
                    {
                        // Once the wrestler is between the bounds, the push ends by stopping, and
                        // an opponent in one of the same conditions stops as well.
                        stop();

                        if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pcondition == "grappled")
                        {
                            pfocus.stop();
                        }
                    }
                }
            }
            // Inside the ring the same correction uses pboundsXLeft and pboundsXRight. It is
            // skipped during the cage-run and rope-cage receiving states and also applies to the
            // winner pose.
            if (pwhere == "ring" && pstate != "cagerunrec" && pstate != "ropecagerec")
            {
                if (pcondition == "grappleReceive" || pcondition == "strikeReceive" || pcondition == "runningstrike" || pstate == "winner")
                {
                    if (pwhere == "ring")
                    {
                        if (pmodel.MyRealX > pboundsXRight)
                        {
                            pmodel.Physics.VelocityX = -40;
                            // Here the opponent is dragged along when its condition is move or
                            // strike, or when its state is "pplex".
                            if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pstate == "pplex")
                            {
                                pfocus.pmodel.Physics.VelocityX = -40;
                            }
                            return;
                        }
                        else if (pmodel.MyRealX < pboundsXLeft)
                        {
                            pmodel.Physics.VelocityX = 40;
                            if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pstate == "pplex")
                            {
                                pfocus.pmodel.Physics.VelocityX = 40;
                            }
                            return;
                        }
                        else
                        {
                            stop();

                            if (pfocus.pcondition == "move" || pfocus.pcondition == "strike" || pfocus.pstate == "pplex")
                            {
                                pfocus.stop();
                            }
                        }
                    }
                }
            }
        }
        //animation done
        public void aniDone()
        {

            // After a pin or pplex, if the opponent's decision is already "loser" and the match
            // allows pins, both wrestlers become "over" and the winner pose plays. Because
            // pcondition is "over", the generic reset further down skips this winner state.
            if (pstate == "pin" || pstate == "pplex")
            {
                if (pfocus.pdecision == "loser")
                {
                    if (Game.Match.pin)
                    {
                        pcondition = "over";
                        pfocus.pcondition = "over";
                        animate("winner", false);
                    }
                }
            }





            // On a cage win, the loser image is shown when this CPU wrestler beat a non-CPU
            // opponent; otherwise the winner image is shown. Both decisions are set, the bell and
            // cheers play, and the current music stops.
            if (pcondition == "cagewin")
            {
                if (pfocus.pcontrol != "cpu" && pcontrol == "cpu")
                {
                    Game.Match.message = "data/images/loser.png";
                }
                else
                {
                    Game.Match.message = "data/images/winner.png";
                }
                pfocus.pdecision = "loser";
                pdecision = "winner";
                Audio.Play("bellsfx");
                Audio.Play("cheersfx");

                // The old cue is stopped before audioCue is replaced. In either champ mode no new
                // cue is assigned, so audioCue still refers to the stopped one.
                Game.audioCue.Stop(AudioStopOptions.Immediate);
                if (Game.singlechampMode == false && Game.tagchampMode == false)
                {
                    Game.audioCue = Audio.Play("end");
                }
            }
            //deal with going out of bounds in survival
            if (pcondition == "surv-getup")
            {
                // This only moves the survival exit to its next condition. Neither "surv-getup"
                // nor "surv-exit" is in the generic reset list below.
                pcondition = "surv-exit";
            }
            if (pcondition == "surv-out")
            {
                // The wrestler is parked far off to the side and both fields become "done", a
                // value that no later branch in this method matches.
                pmodel.SetPosition(new Vector2(-100000, 0), true);
                pstate = "done";
                pcondition = ("done");

            }
            //deal with getting eliminated in rumble
            if (pcondition == "eliminated")
            {
                // Elimination also ends any second minigame and deactivates the wrestler. In a
                // rumble, Game.newRumbleWrestler is given this wrestler.
                stopTheSecondMiniGame();
                pactive = false;
                pmodel.SetPosition(new Vector2(-100000, 0), true);
                pstate = "done";
                pcondition = ("done");
                if (Game.Match.name == "rumble")
                {
                    Game.newRumbleWrestler(this);
                }

            }
            // When a chair shot ends while pchair is false, the whole chair and both halves are
            // hidden, and the broken chair appears at this wrestler's X with Y minus 4. All four
            // named objects must exist.
            if (pstate == "chairshot" && pchair == false)
            {
                T2DSceneObject chair = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chair");
                T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
                T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
                T2DSceneObject chairBroken = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairBroken");
                Vector2 q = new Vector2(pmodel.Position.X, pmodel.Position.Y - 4f);
                chairBroken.SetPosition(q, true);
                chair.Visible = false;
                chairLeft.Visible = false;
                chairRight.Visible = false;
                chairBroken.Visible = true;
            }

            // This must run before the generic reset below, which sets pcondition to "fine" when
            // pstate is "ropeexit" or "ropeenter".
            if (pcondition == "exit")
            {
                pwhere = "outside";
            }
            if (pcondition == "enter")
            {
                pwhere = "ring";
            }

            // Generic end of a move: every listed condition or state returns the wrestler to a
            // hittable, stopped "stand" with both conditions "fine". The winner pose is included
            // only while the match is not "over".
            if (pcondition == "strike" || pcondition == "receive" || pcondition == "ducking" || pcondition == "dizzy" || pcondition == "duckingButAbleToStrike" || pcondition == "move" || pcondition == "getup" || pcondition == "eliminate" || pcondition == "downgrapple" || pcondition == "runningstrike" || pstate == "energyend" || pstate == "ropeexit" || pstate == "ropeenter" || pstate == "kickhit" || pcondition == "onrope" || pcondition == "entering2" || pstate == "topropedown" || pcondition == "topropestrike" || pstate == "pin" || pcondition == "iwhipready" || pcondition == "roperev" || (pstate == "winner" && pcondition != "over"))
            {
                if (pstate == "iwhip")
                {
                    // Turns to face the opponent. pDirection 1 pairs with a Rotation2 X of PI, and
                    // -1 pairs with 0; every facing flip in this method uses this pairing.
                    if (pfocus.pmodel.Position.X > pmodel.Position.X)
                    {
                        pDirection = 1;
                        pmodel.Rotation2 = new Vector3(((float)Math.PI), (float)Math.PI / 2, (float)Math.PI / 2);
                    }
                    else
                    {
                        pDirection = -1;
                        pmodel.Rotation2 = new Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                    }
                }
                pcondition = "fine";
                phittableStanding = true;
                stop();
                pAICondition = "fine";
                // When pabm is set, the model snaps to MyRealX and "stand" is set without a blend.
                // Rope exits move Y by +17 and rope entries by -17. Otherwise the return to stand
                // is blended through animate.
                if (pabm == true)
                {
                    pabm = false;
                    Vector2 p = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                    // These tests read pstate before it is overwritten with "stand" below.
                    if (pstate == "ropeexit")
                    {
                        p = new Vector2(pmodel.MyRealX, pmodel.Position.Y + 17f);

                    }
                    if (pstate == "ropeenter")
                    {
                        p = new Vector2(pmodel.MyRealX, pmodel.Position.Y - 17f);

                    }
                    pmodel.Position = p;
                    pmodel.SetSequence("default", "stand", 0.1f);
                    pstate = "stand";
                }
                else
                {
                    animate("stand", false);
                }
            }
            // Both top-rope arrivals enter a wait pose with pwhere "toprope". forceTopRope then
            // makes the strike happen if the wrestler is still waiting 3000 ms later.
            if (pstate == "toproperight")
            {
                animate("topropewaitright", false);
                pcondition = "topropewait";
                pwhere = "toprope";
                Game.Instance.Engine.RealTimeSchedule.Schedule(3000, forceTopRope);
            }
            if (pstate == "toprope")
            {
                animate("topropewait", false);
                pcondition = "topropewait";
                pwhere = "toprope";
                Game.Instance.Engine.RealTimeSchedule.Schedule(3000, forceTopRope);

            }

            // firepro decides who drags: "loser" makes the opponent drag this wrestler, and
            // "winner" makes this wrestler drag the opponent. Any other value just returns this
            // wrestler to a standing "fine".
            if (pcondition == "fireproGrapple")
            {
                if (firepro == "loser")
                {

                    pfocus.pcondition = "drag";
                    pcondition = "dragrec";
                    pfocus.animate("grapstand", false);
                    animate("grapstandrec", false);
                    // getoutofgrapple receives pfocus and waits 3000 ms only when both wrestlers
                    // are CPU and both have energy below 5. For example, CPU energies 4 and 3 give
                    // 3000; a human on either side, or energy of 5 or more, gives 1700.
                    if (pcontrol == "cpu" && pfocus.pcontrol == "cpu" && penergy < 5f && pfocus.penergy < 5f)
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(3000, getoutofgrapple, pfocus);
                    }
                    else
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(1700, getoutofgrapple, pfocus);
                    }
                }
                else if (firepro == "winner")
                {


                    pcondition = "drag";
                    pfocus.pcondition = "dragrec";
                    animate("grapstand", false);
                    pfocus.animate("grapstandrec", false);
                    if (pcontrol == "cpu" && pfocus.pcontrol == "cpu" && penergy < 5f && pfocus.penergy < 5f)
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(3000, getoutofgrapple, pfocus);
                    }
                    else
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(1700, getoutofgrapple, pfocus);
                    }
                }
                else
                {
                    pcondition = "fine";
                    phittableStanding = true;
                    stop();
                    pAICondition = "fine";
                    animate("stand", false);
                }

            }
            // The eliminator recovers to a stopped, hittable stand.
            if (pcondition == "eliminaterec")
            {
                pcondition = "fine";
                stop();
                pAICondition = "fine";
                phittableStanding = true;
                animate("stand", false);
            }
            //tag handle
            if (pstate == "tagout" || pstate == "tagoutmove")
            {
                // The tagged-out wrestler goes inactive and is not hittable while standing.
                pactive = false;
                pcondition = "fine";
                phittableStanding = false;
                stop();
                pAICondition = "fine";
                animate("stand", false);
            }

            if (pstate == "tagin" || pstate == "taginmove")
            {
                if (pstate == "taginmove")
                {
                    // Only the moving tag-in changes the partner's draw layer.
                    ppartner.pmodel.Layer = 27;
                }
                // The tagged-in wrestler becomes active, and its position and stand pose are set
                // directly instead of through animate.
                pactive = true;
                pcondition = "fine";
                phittableStanding = false;
                stop();
                pAICondition = "fine";
                pabm = false;
                Vector2 p20 = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                if (pstate == "ropeexit")
                {
                    p20 = new Vector2(pmodel.MyRealX, pmodel.Position.Y + 17f);

                }
                if (pstate == "ropeenter")
                {
                    p20 = new Vector2(pmodel.MyRealX, pmodel.Position.Y - 17f);

                }
                pmodel.Position = p20;
                pmodel.SetSequence("default", "stand", 0.1f);
                pstate = "stand";

            }
            if (pcondition == "iwhipped")
            {
                // An Irish whip starts an uncontrolled run at 40 units in pDirection with the
                // bounce count reset. Outside the ring stoprunning ends the run after 1500 ms; in
                // the ring the bounce branch below ends it.
                pabm = false;
                Vector2 p1 = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                pmodel.Position = p1;
                pmodel.SetSequence("default", "run", 0.1f);
                pstate = "run";
                pcondition = "runOutOfControl";
                pmodel.Physics.VelocityX = 40f * pDirection;
                pmodel.Physics.VelocityY = 0;
                pBounceCount = 0;
                if (pwhere == "outside")
                {
                    Game.Instance.Engine.RealTimeSchedule.Schedule(1500, stoprunning);
                }
            }
            // Each bounce reverses direction, counts one, and restarts the run at 40 the other
            // way. From iwhipped's reset of 0, the first bounce gives 1 and the run continues; the
            // second gives 2 and ends an uncontrolled run in a stand.
            if (pstate == "bounce")
            {
                if (pDirection == -1)
                {
                    pDirection = 1;
                    pmodel.Rotation2 = new Vector3(((float)Math.PI), (float)Math.PI / 2, (float)Math.PI / 2);
                }
                else
                {
                    pDirection = -1;
                    pmodel.Rotation2 = new Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                }
                pBounceCount++;
                pmodel.SetSequence("default", "run", 0.1f);
                pstate = "run";
                pmodel.Physics.VelocityX = 40f * pDirection;
                if (pcondition == "runOutOfControl" && pBounceCount == 2)
                {
                    pcondition = "fine";
                    phittableStanding = true;
                    stop();
                    pAICondition = "fine";
                    animate("stand", false);
                }
                // A controlled run becomes dizzy on the third or any later bounce, and only here
                // is the count reset to 0.
                if (pcondition == "runInControl" && pBounceCount >= 3)
                {
                    pcondition = "dizzy";
                    animate("rundiz", false);
                    stop();
                    phittableStanding = true;
                    pBounceCount = 0;

                }
            }
            // The energy start sequence is followed by the "energy" sequence.
            if (pstate == "energystart")
            {
                animate("energy", false);
            }
            //ying yang stuff
            if (pcondition == "pickedup")
            {
                // Being picked up flips facing with the usual pairing and leaves the wrestler
                // standing dizzy, stopped and hittable.
                if (pDirection == -1)
                {
                    pDirection = 1;
                    pmodel.Rotation2 = new Vector3(((float)Math.PI), (float)Math.PI / 2, (float)Math.PI / 2);
                }
                else
                {
                    pDirection = -1;
                    pmodel.Rotation2 = new Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                }
                pcondition = "dizzy";
                pmodel.SetSequence("default", "standingdizzy", 0.1f);
                pstate = "standingdizzy";
                stop();
                phittableStanding = true;


            }
            //setting down thing sstart
            if (pcondition == "grappleReceive" || pcondition == "strikeReceive" || pcondition == "downgrapplerec" || pcondition == "pinned" || (pstate == "ropehitover") || (pstate == "throwoutyes") || pstate == "backdropoutrec")
            {
                // oldstate is kept because animate("down") below overwrites pstate, while the
                // delay and facing checks still need the move that ended.
                string oldstate = pstate;
                Vector2 q = new Vector2(pmodel.MyRealX, pmodel.Position.Y);

                // Over-rope and out-of-ring throws land 17 units further in Y.
                if (pstate == "ropehitover" || pstate == "backdropoutrec" || pstate == "throwoutyes")
                {
                    q = new Vector2(pmodel.MyRealX, pmodel.Position.Y + 17f);

                }
                pmodel.Position = q;
                // After a ground grapple the current ptimeToGetUp is kept. Any other knockdown
                // clears it, so the scheduled callback has to set it again.
                if (pcondition != "downgrapplerec")
                {
                    ptimeToGetUp = false;
                }
                pcondition = "down";
                phittableStanding = false;
                // For a CPU wrestler the delay starts at 1000 ms. Two previous downs give 2000;
                // three give 5000 and reset the count. Energy below 10 overrides this with 9000
                // and resets the count, and "pinrec2" overrides everything with 1. For example, 3
                // downs and energy 8 give 9000. A loser never gets the callback.
                int downTime = 1000;
                if (pcontrol == "cpu")
                {
                    if (pnumberOfDowns == 2)
                    {
                        downTime = 2000;
                    }
                    if (pnumberOfDowns == 3)
                    {
                        downTime = 5000;
                        pnumberOfDowns = 0;
                    }
                    if (penergy < 10f)
                    {
                        downTime = 9000;
                        pnumberOfDowns = 0;
                    }
                    if (oldstate == "pinrec2")
                    {
                        downTime = 1;
                    }
                    if (pdecision != "loser")
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(downTime, TimeToGetUpThatsWhatSheSaid);
                    }
                }
                else
                {
                    // A human with more than 2 downs or energy below 10 starts the second minigame
                    // instead of a timed get-up. A downTime of 0 then stops the scheduling below;
                    // "pinrec2" and losers are excluded.
                    if (pnumberOfDowns > 2 || penergy < 10f)
                    {
                        if (oldstate != "pinrec2" && pdecision != "loser")
                        {
                            downTime = 0;
                            pnumberOfDowns = 0;
                            startTheSecondMiniGame();
                        }
                    }
                    if (oldstate == "pinrec2")
                    {
                        downTime = 1;
                    }
                    if (pdecision != "loser" && downTime != 0)
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(downTime, TimeToGetUpThatsWhatSheSaid);
                    }
                }
                // animate("down") sets the sequence directly and leaves pabm alone, so the check
                // below still sees the flag from the move that ended.
                animate("down", false);
                if (pabm == true)
                {
                    pabm = false;
                    Vector2 p = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                    pmodel.Position = p;
                }
                //pinning spinning stuff fix : specific case stuff
                if (oldstate == "bodyslamrec" || oldstate == "tombstonerec" || oldstate == "bellyrec" || oldstate == "neckbreakerrec" || oldstate == "trackrec" || oldstate == "backsuplexrec" || oldstate == "tagmoverec" || oldstate == "ddtrec" || oldstate == "swingneckrec" || oldstate == "pedigreerec" || oldstate == "rkorec" || oldstate == "ropecagerec")
                {
                    // For the listed receiving moves, facing is flipped with the usual pairing;
                    // all other knockdowns keep their facing.
                    if (pDirection == -1)
                    {
                        pDirection = 1;
                        pmodel.Rotation2 = new Vector3(((float)Math.PI), (float)Math.PI / 2, (float)Math.PI / 2);
                    }
                    else
                    {
                        pDirection = -1;
                        pmodel.Rotation2 = new Vector3(0, (float)Math.PI / 2, (float)Math.PI / 2);
                    }
                }




            }
            if (pcondition == "downhit")
            {
                // A hit on a downed wrestler keeps them down and restarts the down sequence.
                pcondition = "down";
                animate("down", false);
            }

            //starting grapple minigame - start
            if (pstate == "grapple")
            {

                // The grapple goes straight to dragging when this wrestler won the minigame, or
                // when neither won and both are human. Otherwise StartTheMiniGame is scheduled
                // after 500 ms.
                if (pminigamewinner || (!pminigamewinner && !pfocus.pminigamewinner && pcontrol == "human" && pfocus.pcontrol == "human"))
                {
                    if (!pDizzyBeforeIWasGrappled && !pfocus.pDizzyBeforeIWasGrappled)
                    {
                        // The quick-time marker is hidden only when neither wrestler was dizzy
                        // before the grapple.
                        pmyQT.Visible = false;
                    }
                    pcondition = "drag";
                    pfocus.pcondition = "dragrec";
                    animate("grapstand", false);
                    pfocus.animate("grapstandrec", false);
                    if (pcontrol == "cpu" && pfocus.pcontrol == "cpu" && penergy < 5f && pfocus.penergy < 5f)
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(3000, getoutofgrapple, this.pfocus);
                    }
                    else
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(1700, getoutofgrapple, this.pfocus);
                    }
                }
                else
                {
                    Game.Instance.Engine.RealTimeSchedule.Schedule(500, StartTheMiniGame, this);
                    pcondition = "grappled";
                    pfocus.pcondition = "grapple";
                    // This is the pose checkIfFrozen looks for. If the opponent later leaves
                    // "grapple" without this side being reset, that callback returns this wrestler
                    // to stand.
                    animate("grapplerec", false);
                    pfocus.animate("grapple", false);
                    if (!pDizzyBeforeIWasGrappled && !pfocus.pDizzyBeforeIWasGrappled)
                    {
                        pmyQT.Visible = false;
                    }
                }


            }

        }
        //chair
        public void dropchair()
        {

            // The whole chair is placed at Y minus 6 with both halves hidden. Clearing pchair lets
            // aniDone's chair-shot branch break the chair when the shot ends.
            T2DSceneObject chair = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chair");
            T2DSceneObject chairLeft = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
            T2DSceneObject chairRight = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
            Vector2 p = new Vector2(pmodel.Position.X, pmodel.Position.Y - 6);
            chair.SetPosition(p, true);
            chair.Visible = true;
            chairLeft.Visible = false;
            chairRight.Visible = false;
            pchair = false;

        }
        //reset second minigame vars
        public void stopTheSecondMiniGame()
        {
            // Hides all five elements, including miniwhite, which selectNextMiniGame2Element never
            // touches, and clears pMinigame2. aniDone calls this on elimination.
            minigreen.Visible = false;
            minired.Visible = false;
            miniblue.Visible = false;
            miniyellow.Visible = false;
            miniwhite.Visible = false;
            pMinigame2 = false;
        }
    }
}
