/*
 * Turns one frame of gamepad and keyboard input for the player in slot pi into state changes on
 * this wrestler, on the wrestler in pfocus and, in tag matches, on ppartner. The method is a chain
 * of independent if-blocks keyed on the string pcondition. A block that changes pcondition can
 * therefore stop later blocks from running in the same call, and the ordering of the blocks
 * decides which handler wins. The latch flags buttonA, buttonB, buttonX and buttonY are set when a
 * press is consumed. While set, they stop a held button from firing the same action again on the
 * following frames. Moves are chosen from the myMoves table, where column 0 is the animation this
 * wrestler plays and column 1 is the one its target plays.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T2D;

namespace ArcadeWrestling
{
    public partial class Wrestler
    {
        /// <summary>
        /// Takes no arguments and returns nothing; all results are side effects on fields,
        /// animations, physics velocities, the scene database and Game.state. This method only ever
        /// sets the button latches to true, so a consumed button stays inert here until the latch
        /// is cleared outside this method.
        /// </summary>
        public void WrestlerInput()
        {
            // Holds a fresh thumbstick snapshot; it is re-read before each stick test instead of
            // being cached once per call.
            GamePadThumbSticks v;

            // The end-of-match states: this wrestler has finished, holds the belt or won the cage,
            // or its target has won the cage. In any of these, an A press can leave the match.
            if (pcondition == "over" || pcondition == "champ" || pcondition == "cagewin" || pfocus.pcondition == "cagewin")
            {
                // The A latch stops one held press from triggering this more than once.
                if (!buttonA)
                {
                    if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                    {
                        // In tag champion mode only wrestlers with pnum 0 or 1 may end the match;
                        // otherwise any wrestler in one of these states can.
                        if (!Game.tagchampMode || (Game.tagchampMode && (pnum == 0 || pnum == 1)))
                        {
                            buttonA = true;
                            // Latching buttonA here also keeps every later A handler in this same
                            // call from reacting to the same press.
                            Game.state = "matchover";
                        }
                    }
                }
            }

            // START A FIREPRO WRESTLER GRAPPLE.

            if (pcondition == "fireproGrapple" && !buttonA)
            {
                // A is level-checked, but the surrounding test on buttonA makes this fire once per
                // latch.
                if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                {
                    buttonA = true;
                    // If this wrestler presses before it is "ready", it loses the exchange and the
                    // target is marked winner. The spinning star is then spawned at the target's
                    // feet rather than its own. Once firepro becomes "loser", the "ready" test
                    // below cannot also pass in this call.
                    if (firepro == "notyet")
                    {
                        firepro = "loser";
                        pfocus.firepro = "winner";
                        // Same spawn pattern used throughout: look up the named template object,
                        // clone it, register the clone so the scene owns it, then place it at the
                        // feet point 2 units lower on Y and one layer behind the model.
                        T2DSceneObject star = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("starspin").Clone() as T2DSceneObject;
                        TorqueObjectDatabase.Instance.Register(star);
                        star.Position = new Vector2(pfocus.pmodel.MyFeetX, pfocus.pmodel.MyFeetY + 2f);
                        star.Layer = pfocus.pmodel.Layer - 1;
                    }
                    // A press while "ready" wins the exchange; the star goes under this wrestler
                    // and the power-up sound plays, which the "notyet" branch above does not do.
                    if (firepro == "ready")
                    {
                        firepro = "winner";
                        pfocus.firepro = "loser";

                        T2DSceneObject star = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("starspin").Clone() as T2DSceneObject;
                        TorqueObjectDatabase.Instance.Register(star);
                        star.Position = new Vector2(pmodel.MyFeetX, pmodel.MyFeetY + 2f);
                        star.Layer = pmodel.Layer - 1;
                        Audio.Play("pupsound");
                    }
                }
            }

            // Button-choice minigame: the first button read this frame decides pmini, and the
            // choice is checked against pminigoal right away.
            if (pcondition == "playingthegame")
            {
                // The checks run in the order X, B, A, Y, Start. Each one is guarded by pmini
                // being empty, so if several buttons are held, the earliest one in that order is
                // recorded. Setting pcondition to "mademychoice" does not leave this block, which
                // has already been entered, so the win test below still runs in the same call.
                if (pmini == "")
                {
                    if (GamePad.GetState(pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.J))
                    {
                        pmini = "x";
                        pcondition = "mademychoice";
                    }
                }

                if (pmini == "")
                {
                    if (GamePad.GetState(pi).Buttons.B == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.K))
                    {
                        pmini = "b";
                        pcondition = "mademychoice";
                    }
                }
                if (pmini == "")
                {
                    if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                    {
                        pmini = "a";
                        pcondition = "mademychoice";
                    }
                }
                if (pmini == "")
                {
                    if (GamePad.GetState(pi).Buttons.Y == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.I))
                    {
                        pmini = "y";
                        pcondition = "mademychoice";
                    }
                }
                if (pmini == "")
                {
                    // Start and Enter use InputHelper.IsNewPress, an edge check, while the other
                    // four buttons are tested as simply held.
                    if (InputHelper.IsNewPress(Buttons.Start) || InputHelper.IsNewPress(Keys.Enter))
                    {
                        pmini = "s";
                        pcondition = "mademychoice";
                    }
                }

                // Success needs a recorded choice equal to the goal while the target has not also
                // recorded the goal. For example, with a goal of "b": this wrestler picks "b" and
                // the target has picked "x" or nothing, so this block runs. If the target had
                // already picked "b", it does not.
                if (pmini != "" && pmini == pminigoal && pfocus.pmini != pminigoal)
                {
                    // Hides the prompt object pmyQT before the hit effect is placed at its
                    // position.
                    pmyQT.Visible = false;
                    T2DSceneObject star = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("starspin").Clone() as T2DSceneObject;
                    TorqueObjectDatabase.Instance.Register(star);
                    star.Position = new Vector2(pmodel.MyFeetX, pmodel.MyFeetY + 2f);
                    star.Layer = pmodel.Layer - 1;

                    // Each of the four face buttons has its own particle template, cloned and
                    // registered like the star. A correct Start ("s") choice gets the star but no
                    // particle effect.
                    if (pmini == "a")
                    {
                        T2DParticleEffect effect = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("Ahit") as T2DParticleEffect;
                        T2DParticleEffect particleEffect = effect.Clone() as T2DParticleEffect;
                        TorqueObjectDatabase.Instance.Register(particleEffect);
                        particleEffect.Position = pmyQT.Position;
                    }
                    if (pmini == "b")
                    {
                        T2DParticleEffect effect = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("Bhit") as T2DParticleEffect;
                        T2DParticleEffect particleEffect = effect.Clone() as T2DParticleEffect;
                        TorqueObjectDatabase.Instance.Register(particleEffect);
                        particleEffect.Position = pmyQT.Position;
                    }
                    if (pmini == "x")
                    {
                        T2DParticleEffect effect = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("Xhit") as T2DParticleEffect;
                        T2DParticleEffect particleEffect = effect.Clone() as T2DParticleEffect;
                        TorqueObjectDatabase.Instance.Register(particleEffect);
                        particleEffect.Position = pmyQT.Position;
                    }
                    if (pmini == "y")
                    {
                        T2DParticleEffect effect = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("Yhit") as T2DParticleEffect;
                        T2DParticleEffect particleEffect = effect.Clone() as T2DParticleEffect;
                        TorqueObjectDatabase.Instance.Register(particleEffect);
                        particleEffect.Position = pmyQT.Position;
                    }
                    // The winner flag and sound are given only when the target has made no choice
                    // yet. If the target chose a wrong button first, this wrestler gets the star
                    // and effect but pminigamewinner stays as it was.
                    if (pfocus.pmini == "")
                    {
                        pminigamewinner = true;
                        Audio.Play("pupsound");
                    }
                }
            }

            // START END OF FIREPRO MINIGAME.

            if (pcondition == "duckingButAbleToStrike" && !buttonX)
            {
                // From the ducking state, X cancels into a standing punch. phittableStanding is
                // restored so the striker can be hit again during the strike.
                if (GamePad.GetState(pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.J))
                {
                    buttonX = true;
                    stop();
                    animate("punch", false);
                    pcondition = "strike";
                    phittableStanding = true;
                }
            }


            // While B is not latched during the energy-regain state, the closing animation is
            // requested on every call that sees these conditions.
            if (pcondition == "regain" && pstate == "energy" && !buttonB)
            {
                animate("energyend", false);
            }

            //START THE MAIN INPUT FOR OUTSIDE->INSIDE->ROPE, STRIKES AND GRAPPLES

            if (pcondition == "runInControl")
            {
                // While running under control, a fresh X or A press turns the run into a running
                // strike, unless the state is "bounce". No button latch is set in this branch.
                if ((pstate != "bounce" && !buttonX && (GamePad.GetState(pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.J))) || (pstate != "bounce" && !buttonA && (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))))
                {
                    // myMoves rows 10 to 13 are the running strikes. Row 13 targets a down
                    // opponent of plevel 4, row 12 any other down opponent, row 11 a standing
                    // opponent of plevel 4, and row 10 the rest.
                    if (pfocus.pcondition == "down")
                    {
                        if (pfocus.plevel == 4)
                        {
                            pcondition = "runningstrike";
                            animate(myMoves[13][0], true);
                        }
                        else
                        {
                            pcondition = "runningstrike";
                            animate(myMoves[12][0], true);
                        }
                    }
                    else
                    {
                        if (pfocus.plevel == 4)
                        {
                            pcondition = "runningstrike";
                            animate(myMoves[11][0], true);
                        }
                        else
                        {
                            pcondition = "runningstrike";
                            animate(myMoves[10][0], true);
                        }
                    }
                    // stop() is called after the animation is chosen, so the run's velocity is
                    // dropped once the strike starts.
                    stop();
                }
            }

            // Waiting on the top rope: A launches the rope strike and stick-down climbs back down.
            if (pcondition == "topropewait")
            {
                // Cleared on every call spent waiting, so any rope-move flag from earlier frames
                // is not carried past this point.
                ptopropemove = false;

                if (!buttonA)
                {
                    // A takes the dive: rows 17 (plevel 4 target) and 16 (any other) hold the
                    // top-rope strike. pwhere goes back to "ring" straight away, and a cheer sound
                    // plays.
                    if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                    {
                        buttonA = true;
                        pcondition = "topropestrike";
                        if (pfocus.plevel == 4)
                        {
                            animate(myMoves[17][0], true);
                        }
                        else
                        {
                            animate(myMoves[16][0], true);
                        }
                        pwhere = "ring";
                        Audio.Play("cheersfx");
                    }
                }

                // Snapshot taken after the A test, so the stick check below sees the current
                // frame.
                v = GamePad.GetState(pi).ThumbSticks;

                // pcondition is tested again because an A press just above may already have
                // switched it to "topropestrike"; without this a dive and a climb-down could both
                // start in one call.
                if (pcondition == "topropewait" && (v.Left.Y < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Down)))
                {
                    pcondition = "topropedown";
                    animate("topropedown", false);
                    // Moves the model 4 units down the Y axis when leaving the post, and pwhere is
                    // set back to "ring".
                    pmodel.Position = new Vector2(pmodel.Position.X, pmodel.Position.Y + 4f);
                    pwhere = "ring";
                }
            }

            //START COMPLEX GRAPPLE AND STRIKE INPUT FOR OUTSIDE AND INSIDE THE RING

            if (pcondition == "fine")
            {
                // B in the free-standing state: pin a down target, strike a standing one, or
                // otherwise start regaining energy.
                if (!buttonB)
                {
                    if (GamePad.GetState(pi).Buttons.B == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.K))
                    {
                        buttonB = true;
                        // stop() runs before the branch is known, so any walking velocity is
                        // dropped whether the result is a pin, a strike or the regain animation.
                        stop();
                        // A pin needs this wrestler to pass the distanceToXY test against the
                        // target's head point (arguments 10 and 3). It also needs pins to be
                        // enabled for the match, the target's pdecision to still be "notyet", and
                        // the target to be "down".
                        if (distanceToXY(pfocus.pmodel.MyHeadX, pfocus.pmodel.MyHeadY, 10f, 3f) && Game.Match.pin && pfocus.pdecision == "notyet" && pfocus.pcondition == "down")
                        {
                            // Snaps beside the target's head on the side opposite its facing, at
                            // the target's Y. Example: head X 10 with pDirection 1 gives X = 10 -
                            // 5 = 5. With pDirection -1 the same head gives X 15.
                            pmodel.Position = new Vector2(pfocus.pmodel.MyHeadX - (pfocus.pDirection * 5), pfocus.pmodel.Position.Y);
                            // Facing is copied from the target so both models line up for the pin
                            // animations.
                            if (pfocus.pDirection == 1)
                            {
                                pDirection = 1;
                                pmodel.Rotation2 = right;
                            }
                            else
                            {
                                pDirection = -1;
                                pmodel.Rotation2 = left;
                            }
                            pcondition = "pin";
                            animate("pin", true);
                            pfocus.pcondition = "pinned";
                            // Sharing the target's layer keeps the two pinned sprites drawn
                            // together.
                            pmodel.Layer = pfocus.pmodel.Layer;
                            // The pin count restarts at zero for each new pin; both wrestlers are
                            // made unhittable while it lasts.
                            pmyPinCount = 0;
                            phittableStanding = false;
                            pfocus.phittableStanding = false;
                            // A new Random is created per pin attempt; Next's upper bound is
                            // exclusive.
                            Random getRandom = new Random();
                            int randomnumber;
                            // The target's energy sets the odds of drawing 1. Above 10 energy,
                            // Next(1, 30) yields 1 to 29, so about 1 in 29. From 0 to 10 energy,
                            // Next(0, 3) yields 0, 1 or 2, so 1 in 3.
                            if (pfocus.penergy > 10f)
                            {
                                randomnumber = getRandom.Next(1, 30);
                            }
                            else
                            {
                                randomnumber = getRandom.Next(0, 3);
                            }
                            // Negative energy skips the odds entirely: randomnumber is forced to
                            // 1, so "pinrec3" always plays.
                            if (pfocus.penergy < 0f)
                            {
                                randomnumber = 1;
                            }
                            // Drawing 1 plays "pinrec3" and leaves the target's get-up and
                            // minigame flags untouched.
                            if (randomnumber == 1)
                            {
                                pfocus.animate("pinrec3", true);
                            }
                            else
                            {
                                // Any other number plays "pinrec2" and marks the target to get up.
                                // It also sets pMinigame2 off and pminigame2Winner on for the
                                // target.
                                pfocus.animate("pinrec2", true);
                                pfocus.ptimeToGetUp = true;
                                pfocus.pMinigame2 = false;
                                pfocus.pminigame2Winner = true;
                            }
                        }
                        else
                        {
                            // When the pin test fails, the target's condition picks the outcome: a
                            // non-down target is struck, and a down target that could not be
                            // pinned starts the regain animation.
                            if (pfocus.pcondition != "down")
                            {
                                // With the "american" grapple style, a target running out of
                                // control is kicked and any other standing target gets
                                // "grapplenew". Every other style always kicks.
                                if (Game.grapplestyle == "american")
                                {
                                    if (pfocus.pcondition == "runOutOfControl")
                                    {
                                        stop();
                                        animate("kick", false);
                                        pcondition = "strike";
                                        phittableStanding = true;
                                    }
                                    else
                                    {
                                        stop();
                                        animate("grapplenew", false);
                                        pcondition = "strike";
                                        phittableStanding = true;
                                    }
                                }
                                else
                                {
                                    stop();
                                    animate("kick", false);
                                    pcondition = "strike";
                                    phittableStanding = true;
                                }
                            }
                            else
                            {
                                // Entering "regain" is what lets the energy-end check near the top
                                // of this method run on later calls.
                                pcondition = "regain";
                                animate("energystart", false);
                            }
                        }
                    }
                }

                // Y handles climbing or fighting on the cage, running, and going through the
                // ropes.
                if (!buttonY)
                {
                    if (GamePad.GetState(pi).Buttons.Y == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.I))
                    {
                        buttonY = true;

                        v = GamePad.GetState(pi).ThumbSticks;
                        // The cage branch needs the model above Y -8.9 in a "cage" match, with up
                        // held on the stick or keyboard, at the moment Y is pressed.
                        if (pmodel.Position.Y < -8.9 && Game.Match.name == "cage" && (v.Left.Y > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Up)))
                        {
                            // If the target is already on the cage, this wrestler grapples it off.
                            // The target goes to "grappleReceive" with "cagefall", and its second
                            // minigame is stopped.
                            if (pfocus.pcondition == "cage")
                            {
                                stop();
                                pcondition = "move";
                                pfocus.pcondition = "grappleReceive";
                                animate("grapple", false);
                                pfocus.animate("cagefall", true);
                                // Each rotation component is pi/2 in magnitude, a fixed pose for
                                // the pull-down that differs from the left and right facings used
                                // elsewhere.
                                pmodel.Rotation2 = new Vector3(-1.5707964f, 1.5707964f, 1.5707964f);
                                // The second minigame was started on the target when it climbed,
                                // so it is ended on that same object here.
                                pfocus.stopTheSecondMiniGame();
                            }
                            else
                            {
                                // Otherwise this wrestler climbs. SetPosition puts it at Y -8.9 at
                                // its current X, faces it right, and starts its own second
                                // minigame.
                                Vector2 cageTop = new Vector2(pmodel.Position.X, -8.9f);
                                stop();
                                pmodel.SetPosition(cageTop, true);
                                pDirection = 1;
                                pmodel.Rotation2 = right;
                                pcondition = "cage";
                                animate("cageout", true);
                                startTheSecondMiniGame();
                            }
                        }
                        else
                        {
                            // Not climbing: the stick direction chooses a run to the right, to the
                            // left, or straight ahead.
                            v = GamePad.GetState(pi).ThumbSticks;
                            if (v.Left.X > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Right))
                            {
                                // In the ring, a right run sets X velocity 40 and clears Y
                                // velocity.
                                if (pwhere == "ring")
                                {
                                    pmodel.Physics.VelocityX = 40f;
                                    pmodel.Physics.VelocityY = 0f;
                                    pDirection = 1;
                                    pmodel.Rotation2 = right;
                                    animate("run", false);
                                    pcondition = "runInControl";

                                    // If the run starts within 4 units of the right bound while
                                    // the target is outside, it becomes a rope exit instead.
                                    // Example: pboundsXRight 30 and X 27 give 3 < 4, so the
                                    // velocity is zeroed and the model is placed at X 33, 3 past
                                    // the bound.
                                    if (pboundsXRight - pmodel.Position.X < 4 && pwhere == "ring" && pfocus.pwhere == "outside")
                                    {
                                        pmodel.Physics.VelocityX = 0f;
                                        pcondition = "exit";
                                        phittableStanding = false;
                                        animate("ropeexit", true);
                                        pwhere = "insideoutside";
                                        pmodel.Position = new Vector2((float)pboundsXRight + 3f, pmodel.Position.Y);
                                    }
                                }

                                // Outside, a right press only enters the ring from the left apron
                                // strip: X below -50 with Y strictly between 3 and 45. Because
                                // pwhere was just set to "insideoutside", the exit above and this
                                // entry cannot both run in one call.
                                if (pwhere == "outside" && pmodel.Position.X < -50f && pmodel.Position.Y < 45f && pmodel.Position.Y > 3f)
                                {
                                    if (pchair)
                                    {
                                        dropchair();
                                    }
                                    stop();
                                    pcondition = "enter";
                                    phittableStanding = false;
                                    animate("ropeenter", true);
                                    pwhere = "insideoutside";
                                    pDirection = 1;
                                    pmodel.Rotation2 = right;
                                    // A carried chair is dropped first, then the model is snapped
                                    // to X -51 facing right for the rope-entry animation.
                                    pmodel.Position = new Vector2(-51f, pmodel.Position.Y);
                                }
                            }
                            else
                            {
                                // Mirror of the right-hand case, with X velocity -40 and the left
                                // bound.
                                v = GamePad.GetState(pi).ThumbSticks;
                                if (v.Left.X < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Left))
                                {
                                    if (pwhere == "ring")
                                    {
                                        pmodel.Physics.VelocityX = -40f;
                                        pmodel.Physics.VelocityY = 0f;
                                        pDirection = -1;
                                        pmodel.Rotation2 = left;
                                        animate("run", false);
                                        pcondition = "runInControl";

                                        // Example: pboundsXLeft -30 and X -27 give 3 < 4, so the
                                        // rope exit places the model at X -33.
                                        if (pmodel.Position.X - pboundsXLeft < 4 && pwhere == "ring" && pfocus.pwhere == "outside")
                                        {
                                            pmodel.Physics.VelocityX = 0f;
                                            pcondition = "exit";
                                            phittableStanding = false;
                                            animate("ropeexit", true);
                                            pwhere = "insideoutside";
                                            pmodel.Position = new Vector2((float)pboundsXLeft - 3f, pmodel.Position.Y);
                                        }
                                    }
                                    // Entry from the right apron strip needs X above 50 with Y
                                    // between 3 and 45; the model is snapped to X 51 facing left.
                                    if (pwhere == "outside" && pmodel.Position.X > 50f && pmodel.Position.Y < 45f && pmodel.Position.Y > 3f)
                                    {
                                        if (pchair)
                                        {
                                            dropchair();
                                        }
                                        stop();
                                        pcondition = "enter";
                                        phittableStanding = false;
                                        animate("ropeenter", true);
                                        pwhere = "insideoutside";
                                        pDirection = -1;
                                        pmodel.Rotation2 = left;
                                        pmodel.Position = new Vector2(51f, pmodel.Position.Y);
                                    }
                                }
                                else
                                {
                                    // With no horizontal input, the run goes in the current
                                    // facing, 40 * pDirection, but only when not outside.
                                    if (pwhere != "outside")
                                    {
                                        animate("run", false);
                                        pcondition = "runInControl";
                                        pmodel.Physics.VelocityX = 40f * pDirection;
                                        pmodel.Physics.VelocityY = 0f;
                                    }
                                }
                            }
                        }
                    }
                }

                // X handles the chair, punches, ground strikes, and setting up the whip.
                if (!buttonX)
                {
                    if (GamePad.GetState(pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.J))
                    {
                        buttonX = true;
                        stop();
                        // The bounce counter is reset on every X press, whatever branch follows.
                        pBounceCount = 0;
                        // The chair is looked up by name each press, and its position and Visible
                        // flag decide whether it can be picked up.
                        T2DSceneObject chair = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("chair");
                        // Pickup needs empty hands, being outside, passing distanceToXY against a
                        // point 8 units below the chair's position, and the chair being visible.
                        if (!pchair && pwhere == "outside" && distanceToXY(chair.Position.X, chair.Position.Y + 8f, 6f, 6f) && chair.Visible)
                        {
                            animate("pickupweapon", false);
                            pcondition = "move";
                        }
                        else if (pchair)
                        {
                            // With a chair in hand, X swings it. Five callbacks are queued on the
                            // real-time schedule at 200, 250, 300, 400 and 450, with chair2 used
                            // at both 250 and 400.
                            pcondition = "strike";
                            animate("chairshot", false);
                            Game.Instance.Engine.RealTimeSchedule.Schedule(200, new ScheduledEventDelegate(chair1));
                            Game.Instance.Engine.RealTimeSchedule.Schedule(250, new ScheduledEventDelegate(chair2));
                            Game.Instance.Engine.RealTimeSchedule.Schedule(300, new ScheduledEventDelegate(chair3));
                            Game.Instance.Engine.RealTimeSchedule.Schedule(400, new ScheduledEventDelegate(chair2));
                            Game.Instance.Engine.RealTimeSchedule.Schedule(450, new ScheduledEventDelegate(chair4));
                        }
                        else
                        {
                            // A dizzy target takes the big punch, and pAICondition is set back to
                            // "fine".
                            if (pfocus.pcondition == "dizzy")
                            {
                                animate("bigpunch", false);
                                pcondition = "strike";
                                pAICondition = "fine";
                            }
                            else
                            {
                                // Ground strikes apply to a target that is down or being hit while
                                // down. They also apply when the target is focused on this
                                // wrestler, compared by pname, and is receiving a grapple or
                                // strike. Row 7 plays when any arrow is held and row 6 otherwise.
                                if (pfocus.pcondition == "down" || pfocus.pcondition == "downhit" || ((pfocus.pfocus.pname == pname) && (pfocus.pcondition == "grappleReceive" || pfocus.pcondition == "strikeReceive")))
                                {
                                    if (areAnyArrowsPressed())
                                    {
                                        animate(myMoves[7][0], true);
                                    }
                                    else
                                    {
                                        animate(myMoves[6][0], true);
                                    }
                                    pcondition = "strike";
                                    pAICondition = "fine";
                                }
                                else
                                {
                                    // A running target is met with the whip-ready pose, and stop()
                                    // halts this wrestler in place to wait.
                                    if (pfocus.pcondition == "runInControl" || pfocus.pcondition == "runOutOfControl")
                                    {
                                        pcondition = "iwhipready";
                                        animate("iwhipready", false);
                                        stop();
                                    }
                                    else
                                    {
                                        // Anything else gets the plain punch.
                                        animate("punch", false);
                                        pcondition = "strike";
                                        pAICondition = "fine";
                                    }
                                }
                            }
                        }
                    }
                }


                // A handles the chair, tagging out, picking up or grappling a downed target, the
                // whip, and ducking.
                if (!buttonA)
                {
                    if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                    {
                        buttonA = true;
                        // With a chair in hand, A plays the weapon animation and sets "move". The
                        // checks below still run in this call, and only the final "fine" test
                        // looks at pcondition.
                        if (pchair)
                        {
                            stop();
                            animate("pickupweapon", false);
                            pcondition = "move";
                        }
                        // Tag-out corner for team 1 is X below -24 and Y below -6. The outgoing
                        // wrestler is placed at (-37, -8) on layer 27 while the partner plays its
                        // tag-in.
                        if (Game.Match.name == "tag" && pmodel.Position.X < -24f && pmodel.Position.Y < -6f && pteam == 1)
                        {
                            stop();
                            pmodel.Position = new Vector2(-37f, -8f);
                            animate("tagout", false);
                            ppartner.animate("tagin", true);

                            pmodel.Layer = 27;
                            phittableStanding = true;
                            ppartner.phittableStanding = true;
                            pcondition = "tagging";
                            ppartner.pcondition = "tagging";
                            // Re-pointing both focus links makes the opponent and the incoming
                            // partner target each other from now on.
                            ppartner.pfocus = pfocus;
                            pfocus.pfocus = ppartner;
                        }
                        // Team 2's corner is X above 30 and Y above 20, with the outgoing wrestler
                        // placed at (45, 22).
                        if (Game.Match.name == "tag" && pmodel.Position.X > 30f && pmodel.Position.Y > 20f && pteam == 2)
                        {
                            stop();
                            pmodel.Position = new Vector2(45f, 22f);
                            animate("tagout", false);
                            ppartner.animate("tagin", true);
                            pmodel.Layer = 27;
                            phittableStanding = true;
                            ppartner.phittableStanding = true;
                            pcondition = "tagging";
                            ppartner.pcondition = "tagging";
                            ppartner.pfocus = pfocus;
                            pfocus.pfocus = ppartner;
                        }
                        // The down-target and whip handling below runs unless pstate reads
                        // "tagout".
                        if (pstate != "tagout")
                        {
                            // For a target that is down, distanceToXY against its head point is
                            // tried first and against its feet point second. Both use 10 and 3.
                            if (pfocus.pcondition == "down" || pfocus.pcondition == "downhit")
                            {
                                if (distanceToXY(pfocus.pmodel.MyHeadX, pfocus.pmodel.MyHeadY, 10f, 3f))
                                {
                                    stop();
                                    // Near the head, a target with a non-zero pnumberOfDowns makes
                                    // this wrestler duck, or go to the weapon animation if holding
                                    // a chair. Ducking also sets the target's ptimeToGetUp.
                                    if (pfocus.pnumberOfDowns != 0)
                                    {
                                        if (!pchair)
                                        {
                                            stop();
                                            animate("duck", false);
                                            Audio.Play("ducksfx");
                                            pcondition = "ducking";
                                            phittableStanding = false;
                                            pfocus.ptimeToGetUp = true;
                                        }
                                        else
                                        {
                                            stop();
                                            animate("pickupweapon", false);
                                            pcondition = "move";
                                        }
                                    }
                                    else
                                    {
                                        // With zero downs, the target is picked up. This wrestler
                                        // is placed 3 units behind the head point on its own
                                        // facing, and only the lifted target is left hittable.
                                        // Example: head X 12 with pDirection -1 gives X 15.
                                        pmodel.Position = new Vector2(pfocus.pmodel.MyHeadX - (pDirection * 3), pmodel.Position.Y);
                                        pcondition = "move";
                                        animate("pickup", false);
                                        pfocus.pcondition = "pickedup";
                                        pfocus.animate("pickuprec", false);
                                        pfocus.phittableStanding = true;
                                        phittableStanding = false;
                                    }
                                }
                                else
                                {
                                    // The feet-end check mirrors the head end when the target has
                                    // downs. With zero downs it starts the row-8 ground grapple
                                    // instead.
                                    if (distanceToXY(pfocus.pmodel.MyFeetX, pfocus.pmodel.MyFeetY, 10f, 3f))
                                    {
                                        if (pfocus.pnumberOfDowns != 0)
                                        {
                                            if (!pchair)
                                            {
                                                stop();
                                                animate("duck", false);
                                                Audio.Play("ducksfx");
                                                pcondition = "ducking";
                                                phittableStanding = false;
                                                pfocus.ptimeToGetUp = true;
                                            }
                                            else
                                            {
                                                stop();
                                                animate("pickupweapon", false);
                                                pcondition = "move";
                                            }
                                        }
                                        else
                                        {
                                            // Stands 5 units behind the feet on this wrestler's
                                            // facing. Example: feet X 8 with pDirection 1 gives X
                                            // 3. The pair then share a layer, both become
                                            // unhittable, and the target loses 4 through
                                            // energyDown.
                                            pmodel.Position = new Vector2(pfocus.pmodel.MyFeetX - (pDirection * 5), pmodel.Position.Y);
                                            animate(myMoves[8][0], true);
                                            pfocus.animate(myMoves[8][1], false);
                                            pcondition = "downgrapple";
                                            pfocus.pcondition = "downgrapplerec";
                                            stop();

                                            pmodel.Layer = pfocus.pmodel.Layer;

                                            phittableStanding = false;
                                            pfocus.phittableStanding = false;
                                            pfocus.energyDown(4);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For a target that is not down, running means whip-ready.
                                // Otherwise, ducking or the chair animation happens only if
                                // pcondition is still "fine", because the chair or tag branches
                                // earlier in this handler may have changed it.
                                if (pfocus.pcondition == "runInControl" || pfocus.pcondition == "runOutOfControl")
                                {
                                    pcondition = "iwhipready";
                                    animate("iwhipready", false);
                                    stop();
                                }
                                else if (pcondition == "fine")
                                {
                                    if (!pchair)
                                    {
                                        stop();
                                        animate("duck", false);
                                        Audio.Play("ducksfx");
                                        pcondition = "ducking";
                                        phittableStanding = false;
                                    }
                                    else
                                    {
                                        stop();
                                        animate("pickupweapon", false);
                                        pcondition = "move";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // START DRAG MOVE

            if (pcondition == "drag")
            {
                // Both correction flags are cleared on every drag call. correctingXBoarder is set
                // again below only while this frame is pushing back inside a bound.
                correctingXBoarder = false;
                correctingYBoarder = false;
                v = GamePad.GetState(pi).ThumbSticks;
                // Right while dragging in the ring: inside the bound both models move at 20, and
                // at the bound the drag becomes a tag, a head smash or a throw out.
                if (v.Left.X > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Right))
                {
                    if (pwhere == "ring")
                    {
                        // The pair only moves when this wrestler is not to the left of the target.
                        // When the condition fails nothing here changes velocity, and any existing
                        // X velocity stays until the release check at the end.
                        if (pmodel.Position.X < pboundsXRight)
                        {
                            if (!(pmodel.Position.X < pfocus.pmodel.Position.X))
                            {
                                animate("drag", false);
                                pfocus.animate("dragrec", false);
                                pmodel.Physics.VelocityX = 20f;
                                pfocus.pmodel.Physics.VelocityX = 20f;
                            }
                        }
                        else
                        {
                            // At the right bound, this tag test uses the same team-1 corner region
                            // as the tag-out above. A hit places the target at (-27, -8), costs it
                            // 3 through energyDown, and swaps focus links to the partner.
                            if (Game.Match.name == "tag" && pmodel.Position.X < -24f && pmodel.Position.Y < -6f && pteam == 1)
                            {
                                stop();
                                pmodel.Position = new Vector2(-37f, -8f);
                                pfocus.pmodel.Position = new Vector2(-27f, -8f);
                                animate("tagoutmove", false);
                                ppartner.animate("taginmove", true);
                                pfocus.animate("tagmoverec", true);
                                pfocus.energyDown(3);
                                pfocus.pcondition = "grappleReceive";
                                phittableStanding = true;
                                ppartner.phittableStanding = true;
                                pcondition = "tagging";
                                ppartner.pcondition = "tagging";
                                ppartner.pfocus = pfocus;
                                pfocus.pfocus = ppartner;
                                // Both wrestlers are made unhittable at the end; these later false
                                // assignments override the true values set a few lines above.
                                phittableStanding = false;
                                pfocus.phittableStanding = false;
                            }
                            else
                            {
                                // Outside tag matches, reaching the bound with X above 25 and Y
                                // below -8 smashes the target's head. That raises its down count
                                // and costs 2 through energyDown.
                                if (Game.Match.name != "tag" && pmodel.Position.X > 25f && pmodel.Position.Y < -8f)
                                {
                                    stop();
                                    pfocus.stop();
                                    pcondition = "move";
                                    pfocus.pcondition = "grappleReceive";
                                    pfocus.pnumberOfDowns++;
                                    phittableStanding = false;
                                    pfocus.phittableStanding = false;
                                    pfocus.energyDown(2);
                                    animate("headsmash", true);
                                    pfocus.animate("headsmashrec", true);
                                }
                                else
                                {
                                    // In a cage match any other point on the bound gives the same
                                    // head smash, but costs 4.
                                    if (Game.Match.name == "cage")
                                    {
                                        stop();
                                        pfocus.stop();
                                        pcondition = "move";
                                        pfocus.pcondition = "grappleReceive";
                                        pfocus.pnumberOfDowns++;
                                        phittableStanding = false;
                                        pfocus.phittableStanding = false;
                                        pfocus.energyDown(4);
                                        animate("headsmash", true);
                                        pfocus.animate("headsmashrec", true);
                                    }
                                    else
                                    {
                                        // Otherwise the target is thrown toward the floor: both
                                        // velocities are zeroed and both wrestlers are stopped and
                                        // made unhittable.
                                        pmodel.Physics.VelocityX = 0f;
                                        pfocus.pmodel.Physics.VelocityX = 0f;
                                        // The target is shifted 5 units against its own facing.
                                        // Example: X 28 with pDirection 1 gives X 23.
                                        pfocus.pmodel.Position = new Vector2(pfocus.pmodel.Position.X - 5 * pfocus.pDirection, pfocus.pmodel.Position.Y);
                                        pcondition = "move";
                                        animate("throwout", false);
                                        pfocus.stop();
                                        stop();
                                        phittableStanding = false;
                                        pfocus.phittableStanding = false;

                                        // The throw succeeds if the match has a referee and the
                                        // target's plevel is above 2, or has no referee and plevel
                                        // is exactly 4. It never succeeds in "survival". With a
                                        // referee, plevel 3 succeeds; without one, only 4 does.
                                        if ((Game.Match.referee && pfocus.plevel > 2 || !Game.Match.referee && pfocus.plevel == 4) && Game.Match.name != "survival")
                                        {
                                            pfocus.animate("throwoutyes", false);
                                            pfocus.pcondition = "exit";
                                            pfocus.pnumberOfDowns++;
                                            pfocus.energyDown(3);
                                            pfocus.pwhere = "insideoutside";
                                            // Without a referee, a target that goes over the ropes
                                            // is marked "eliminated", overwriting the "exit"
                                            // condition set just above.
                                            if (!Game.Match.referee)
                                            {
                                                pfocus.pcondition = "eliminated";
                                            }
                                        }
                                        else
                                        {
                                            // A failed throw leaves the target in the ring with
                                            // "throwoutno" and condition "move".
                                            pfocus.animate("throwoutno", true);
                                            pfocus.pcondition = "move";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Left drag mirrors right: the pair moves at -20 while this wrestler is not to
                    // the right of the target.
                    v = GamePad.GetState(pi).ThumbSticks;
                    if (v.Left.X < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Left))
                    {
                        if (pwhere == "ring")
                        {
                            if (pmodel.Position.X > pboundsXLeft)
                            {
                                // Same facing rule as the right-hand case: no velocity is set when
                                // this wrestler is right of its target.
                                if (!(pmodel.Position.X > pfocus.pmodel.Position.X))
                                {
                                    animate("drag", false);
                                    pfocus.animate("dragrec", false);
                                    pmodel.Physics.VelocityX = -20f;
                                    pfocus.pmodel.Physics.VelocityX = -20f;
                                }
                            }
                            else
                            {
                                if (Game.Match.name == "tag" && pmodel.Position.X < -24f && pmodel.Position.Y < -6f && pteam == 1)
                                {
                                    stop();
                                    pmodel.Position = new Vector2(-37f, -8f);
                                    // In this tag case the target is placed at (-5, -8). No
                                    // energyDown call is made here, unlike the right-hand tag
                                    // case.
                                    pfocus.pmodel.Position = new Vector2(-5f, -8f);
                                    animate("tagoutmove", false);
                                    ppartner.animate("taginmove", true);
                                    pfocus.animate("tagmoverec", true);
                                    pfocus.pcondition = "grappleReceive";
                                    phittableStanding = true;
                                    ppartner.phittableStanding = true;
                                    pcondition = "tagging";
                                    ppartner.pcondition = "tagging";
                                    ppartner.pfocus = pfocus;
                                    pfocus.pfocus = ppartner;
                                    phittableStanding = false;
                                    pfocus.phittableStanding = false;
                                }
                                else
                                {
                                    // Non-tag head smash at the left bound needs X below -24 and Y
                                    // below -6, and costs 4 through energyDown.
                                    if (Game.Match.name != "tag" && pmodel.Position.X < -24f && pmodel.Position.Y < -6f)
                                    {
                                        stop();
                                        pfocus.stop();
                                        pcondition = "move";
                                        pfocus.pcondition = "grappleReceive";
                                        pfocus.pnumberOfDowns += 1;
                                        phittableStanding = false;
                                        pfocus.phittableStanding = false;
                                        pfocus.energyDown(4);
                                        animate("headsmash", true);
                                        pfocus.animate("headsmashrec", true);
                                    }
                                    else
                                    {
                                        if (Game.Match.name == "cage")
                                        {
                                            stop();
                                            pfocus.stop();
                                            pcondition = "move";
                                            pfocus.pcondition = "grappleReceive";
                                            pfocus.pnumberOfDowns += 1;
                                            phittableStanding = false;
                                            pfocus.phittableStanding = false;
                                            pfocus.energyDown(4);
                                            animate("headsmash", true);
                                            pfocus.animate("headsmashrec", true);
                                        }
                                        else
                                        {
                                            pmodel.Physics.VelocityX = 0f;
                                            pfocus.pmodel.Physics.VelocityX = 0f;
                                            // The same 5-unit shift against the target's facing
                                            // and the same success rule as the right-hand throw
                                            // apply here.
                                            pfocus.pmodel.Position = new Vector2(pfocus.pmodel.Position.X - 5 * pfocus.pDirection, pfocus.pmodel.Position.Y);
                                            pcondition = "move";
                                            animate("throwout", false);
                                            pfocus.stop();
                                            stop();
                                            phittableStanding = false;
                                            pfocus.phittableStanding = false;

                                            if ((Game.Match.referee && pfocus.plevel > 2 || !Game.Match.referee && pfocus.plevel == 4) && Game.Match.name != "survival")
                                            {
                                                pfocus.animate("throwoutyes", false);
                                                pfocus.pcondition = "exit";
                                                pfocus.pnumberOfDowns++;
                                                pfocus.energyDown(3);
                                                pfocus.pwhere = "insideoutside";
                                                if (!Game.Match.referee)
                                                {
                                                    pfocus.pcondition = "eliminated";
                                                }
                                            }
                                            else
                                            {
                                                pfocus.animate("throwoutno", true);
                                                pfocus.pcondition = "move";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Tested again because the horizontal handling may just have ended the drag with a
                // tag, smash or throw; vertical drag and the X and A moves need it to still be
                // "drag".
                if (pcondition == "drag")
                {
                    v = GamePad.GetState(pi).ThumbSticks;
                    // Up in the ring moves both models at -15 until Y reaches -9. Any X overshoot
                    // past a bound is pushed back at 20 and flagged so the release check below
                    // does not zero it.
                    if (v.Left.Y > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Up))
                    {
                        if (pwhere == "ring")
                        {
                            //START CORRECTING BOARDERS
                            if (pmodel.Position.X > pboundsXRight)
                            {
                                // Sets the X correction flag so the horizontal release check
                                // further down does not cancel this velocity.
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = -20f;
                                pfocus.pmodel.Physics.VelocityX = -20f;
                            }

                            if (pmodel.Position.X < pboundsXLeft)
                            {
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = 20f;
                                pfocus.pmodel.Physics.VelocityX = 20f;
                            }
                            //END OF CORRECTING BOARDERS.

                            if (pmodel.Position.Y > -9f)
                            {
                                // Past Y -9 the vertical velocity is zeroed instead, which is the
                                // ring's upper limit while dragging.
                                pmodel.Physics.VelocityY = -15f;
                                pfocus.pmodel.Physics.VelocityY = -15f;
                            }
                            else
                            {
                                pmodel.Physics.VelocityY = 0f;
                                pfocus.pmodel.Physics.VelocityY = 0f;
                            }

                            // The drag pair animation only restarts from "grapstand", so an
                            // animation already playing is not restarted every frame.
                            if (pstate == "grapstand")
                            {
                                animate("drag", false);
                                pfocus.animate("dragrec", false);
                            }
                        }
                    }
                    else
                    {
                        v = GamePad.GetState(pi).ThumbSticks;
                        if (v.Left.Y < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Down))
                        {
                            if (pwhere == "ring")
                            {
                                if (pmodel.Position.X > pboundsXRight)
                                {
                                    correctingXBoarder = true;
                                    pmodel.Physics.VelocityX = -20f;
                                    pfocus.pmodel.Physics.VelocityX = -20f;
                                }

                                if (pmodel.Position.X < pboundsXLeft)
                                {
                                    correctingXBoarder = true;
                                    pmodel.Physics.VelocityX = 20f;
                                    pfocus.pmodel.Physics.VelocityX = 20f;
                                }

                                // Down in the ring uses the same X correction and moves at 15
                                // until Y reaches 23.
                                if (pmodel.Position.Y < 23f)
                                {
                                    pmodel.Physics.VelocityY = 15f;
                                    pfocus.pmodel.Physics.VelocityY = 15f;
                                }
                                else
                                {
                                    pmodel.Physics.VelocityY = 0f;
                                    pfocus.pmodel.Physics.VelocityY = 0f;
                                }
                                if (pstate == "grapstand")
                                {
                                    animate("drag", false);
                                    pfocus.animate("dragrec", false);
                                }
                            }
                        }
                    }

                    // With no motion at all, both wrestlers return to the standing grapple pose on
                    // a shared layer.
                    if (pmodel.Physics.VelocityY == 0f && pmodel.Physics.VelocityX == 0f)
                    {
                        animate("grapstand", false);
                        pfocus.animate("grapstandrec", false);
                        pmodel.Layer = pfocus.pmodel.Layer;
                    }
                    v = GamePad.GetState(pi).ThumbSticks;
                    // Releasing vertical input on both stick and keyboard drops vertical velocity
                    // for both.
                    if (v.Left.Y == 0f && !Keyboard.GetState(pi).IsKeyDown(Keys.Up) && !Keyboard.GetState(pi).IsKeyDown(Keys.Down))
                    {
                        pmodel.Physics.VelocityY = 0f;
                        pfocus.pmodel.Physics.VelocityY = 0f;
                    }

                    v = GamePad.GetState(pi).ThumbSticks;
                    // Horizontal velocity is dropped on release only when no border correction is
                    // in progress this frame.
                    if (v.Left.X == 0f && !Keyboard.GetState(pi).IsKeyDown(Keys.Left) && !Keyboard.GetState(pi).IsKeyDown(Keys.Right) && !correctingXBoarder)
                    {
                        pmodel.Physics.VelocityX = 0f;
                        pfocus.pmodel.Physics.VelocityX = 0f;
                    }


                    // X during a drag sends the target into "iwhipped" with the iwhip animations.
                    if (!buttonX)
                    {
                        if (GamePad.GetState(pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.J))
                        {
                            buttonX = true;
                            stop();
                            pfocus.stop();
                            pcondition = "move";
                            // The target is given its own condition so its code can carry the whip
                            // on from here.
                            pfocus.pcondition = "iwhipped";
                            animate("iwhip", true);
                            pfocus.animate("iwhiprec", true);
                        }
                    }

                    // A during a drag performs a grapple. The target loses 4 through energyDown
                    // and gains a down before the animation is chosen, even if no animation ends
                    // up selected below.
                    if (!buttonA)
                    {
                        if (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(pi).IsKeyDown(Keys.M))
                        {
                            buttonA = true;
                            stop();
                            pfocus.stop();
                            pcondition = "move";
                            pfocus.pcondition = "grappleReceive";
                            // The down count rises on every drag grapple, whichever animation
                            // follows.
                            pfocus.pnumberOfDowns++;
                            phittableStanding = false;
                            pfocus.phittableStanding = false;
                            pfocus.energyDown(4);
                            // Grapple animations are used in the ring, or outside with Y above 45.
                            // Outside with Y below 44 a head smash plays. Outside with Y from 44
                            // to 45 neither branch picks an animation.
                            if (pwhere == "ring" || (pwhere == "outside" && pmodel.Position.Y > 45f))
                            {
                                // Rows 0 to 5 pair up by target plevel 1, 2 and 3. The even row
                                // plays when any arrow is held and the odd row when none is. A
                                // target plevel outside 1 to 4 selects no animation.
                                if (pfocus.plevel == 1)
                                {
                                    if (areAnyArrowsPressed())
                                    {
                                        animate(myMoves[0][0], true);
                                        pfocus.animate(myMoves[0][1], true);
                                    }
                                    else
                                    {
                                        animate(myMoves[1][0], true);
                                        pfocus.animate(myMoves[1][1], true);
                                    }
                                }
                                if (pfocus.plevel == 2)
                                {
                                    if (areAnyArrowsPressed())
                                    {
                                        animate(myMoves[2][0], true);
                                        pfocus.animate(myMoves[2][1], true);
                                    }
                                    else
                                    {
                                        animate(myMoves[3][0], true);
                                        pfocus.animate(myMoves[3][1], true);
                                    }
                                }
                                if (pfocus.plevel == 3)
                                {
                                    if (areAnyArrowsPressed())
                                    {
                                        animate(myMoves[4][0], true);
                                        pfocus.animate(myMoves[4][1], true);
                                    }
                                    else
                                    {
                                        animate(myMoves[5][0], true);
                                        pfocus.animate(myMoves[5][1], true);
                                    }
                                }

                                // Level-4 targets always take row 9, with no arrow variant.
                                if (pfocus.plevel == 4)
                                {
                                    animate(myMoves[9][0], true);
                                    pfocus.animate(myMoves[9][1], true);
                                    // If pins are allowed and pstate is "pplex", the grapple goes
                                    // straight into a pin with the count reset. This depends on
                                    // pstate having that value at this point in the call.
                                    if (Game.Match.pin && pstate == "pplex")
                                    {
                                        pcondition = "pin";
                                        pmyPinCount = 0;
                                    }
                                }
                            }
                            // This is the floor case for a grapple outside near the ring side,
                            // which uses the head smash instead of a table move.
                            if (pwhere == "outside" && pmodel.Position.Y < 44f)
                            {
                                animate("headsmash", true);
                                pfocus.animate("headsmashrec", true);
                            }
                        }
                    }
                }
            }

            // END OF GRAPPLE OR HEAD SMASH MOVE

            //START COMPLEX INPUT FOR NORMAL TYPE GAMES

            if (pcondition == "fine")
            {
                // Correction flags reset here for the same reason as in the drag block.
                correctingXBoarder = false;
                correctingYBoarder = false;
                v = GamePad.GetState(pi).ThumbSticks;
                // Walking right in the ring at 20 is stopped at pboundsXRight.
                if (v.Left.X > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Right))
                {
                    if (pwhere == "ring")
                    {
                        if (pmodel.Position.X < pboundsXRight)
                        {
                            pmodel.Physics.VelocityX = 20f;
                            // "walk" plays when moving toward the target and "walkb" when moving
                            // away, judged by X order.
                            if (pmodel.Position.X < pfocus.pmodel.Position.X)
                            {
                                animate("walk", false);
                            }
                            else
                            {
                                animate("walkb", false);
                            }
                        }
                        else
                        {
                            pmodel.Physics.VelocityX = 0f;
                        }
                    }
                    // Outside, walking right is limited by poutboundsXRight.
                    if (pwhere == "outside")
                    {
                        if (pmodel.Position.X < poutboundsXRight)
                        {
                            // A box with X between -51 and 0 and Y below 45 blocks rightward
                            // walking, so the model cannot walk from the left side into that box.
                            if ((pmodel.Position.X > -51f && pmodel.Position.X < 0f) && pmodel.Position.Y < 45f)
                            {
                                pmodel.Physics.VelocityX = 0f;
                            }
                            else
                            {
                                if (pmodel.Position.X < pfocus.pmodel.Position.X)
                                {
                                    animate("walk", false);
                                }
                                else
                                {
                                    animate("walkb", false);
                                }
                                pmodel.Physics.VelocityX = 20f;
                            }
                        }
                        else
                        {
                            pmodel.Physics.VelocityX = 0f;
                        }
                    }
                }
                else
                {
                    v = GamePad.GetState(pi).ThumbSticks;
                    // Walking left mirrors this, with pboundsXLeft in the ring and poutboundsXLeft
                    // outside.
                    if (v.Left.X < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Left))
                    {
                        if (pwhere == "ring")
                        {
                            if (pmodel.Position.X > pboundsXLeft)
                            {
                                pmodel.Physics.VelocityX = -20f;
                                if (pmodel.Position.X > pfocus.pmodel.Position.X)
                                {
                                    animate("walk", false);
                                }
                                else
                                {
                                    animate("walkb", false);
                                }
                            }
                            else
                            {
                                pmodel.Physics.VelocityX = 0f;
                            }
                        }
                        if (pwhere == "outside")
                        {
                            if (pmodel.Position.X > poutboundsXLeft)
                            {
                                // The blocking box on this side is X between 0 and 51 with Y below
                                // 45.
                                if ((pmodel.Position.X < 51f && pmodel.Position.X > 0f) && pmodel.Position.Y < 45f)
                                {
                                    pmodel.Physics.VelocityX = 0f;
                                }
                                else
                                {
                                    // The walk choice is reversed from the ring case: "walkb"
                                    // plays when this wrestler is left of the target, because
                                    // moving left takes it away.
                                    if (pmodel.Position.X < pfocus.pmodel.Position.X)
                                    {
                                        animate("walkb", false);
                                    }
                                    else
                                    {
                                        animate("walk", false);
                                    }
                                    pmodel.Physics.VelocityX = -20f;
                                }
                            }
                            else
                            {
                                pmodel.Physics.VelocityX = 0f;
                            }
                        }
                    }
                }
                // Up in the ring moves at -15 until Y -9, with the same X overshoot correction
                // used in the drag.
                v = GamePad.GetState(pi).ThumbSticks;
                if (v.Left.Y > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Up))
                {
                    if (pwhere == "ring")
                    {
                        //START CORRECTING BOARDERS
                        if (pmodel.Position.X > pboundsXRight)
                        {
                            // The flag protects this push from the horizontal release check at the
                            // end of the block.
                            correctingXBoarder = true;
                            pmodel.Physics.VelocityX = -20f;
                        }

                        if (pmodel.Position.X < pboundsXLeft)
                        {
                            correctingXBoarder = true;
                            pmodel.Physics.VelocityX = 20f;
                        }

                        //END OF CORRECTING BOARDERS.

                        if (pmodel.Position.Y > -9f)
                        {
                            pmodel.Physics.VelocityY = -15f;
                            if (pstate == "stand")
                            {
                                animate("walk", false);
                            }
                        }
                        else
                        {
                            pmodel.Physics.VelocityY = 0f;
                        }
                    }
                    // Outside, up is allowed only while Y is above -4. X outside the outer bounds
                    // is corrected first.
                    if (pwhere == "outside")
                    {
                        // At Y -4 or less, upward velocity is zeroed.
                        if (pmodel.Position.Y > -4f)
                        {
                            if (pmodel.Position.X > poutboundsXRight)
                            {
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = -20f;
                            }

                            if (pmodel.Position.X < poutboundsXLeft)
                            {
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = 20f;
                            }
                            // Inside the box where X is between -50 and 50 and Y is below 46,
                            // upward motion is zeroed so the outside walker stops at that edge.
                            if ((pmodel.Position.X > -50f && pmodel.Position.X < 50f) && pmodel.Position.Y < 46f)
                            {
                                pmodel.Physics.VelocityY = 0f;
                            }
                            else
                            {
                                pmodel.Physics.VelocityY = -15f;
                                if (pstate == "stand")
                                {
                                    animate("walk", false);
                                }
                            }
                        }
                        else
                        {
                            pmodel.Physics.VelocityY = 0f;
                        }
                    }
                }
                else
                {
                    v = GamePad.GetState(pi).ThumbSticks;
                    if (v.Left.Y < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Down))
                    {
                        if (pwhere == "ring")
                        {
                            if (pmodel.Position.X > pboundsXRight)
                            {
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = -20f;
                            }

                            if (pmodel.Position.X < pboundsXLeft)
                            {
                                correctingXBoarder = true;
                                pmodel.Physics.VelocityX = 20f;
                            }

                            if (pmodel.Position.Y < 23f)
                            {
                                pmodel.Physics.VelocityY = 15f;
                                if (pstate == "stand")
                                {
                                    animate("walk", false);
                                }
                            }
                            else
                            {
                                pmodel.Physics.VelocityY = 0f;
                            }
                        }
                        if (pwhere == "outside")
                        {
                            // Down outside moves at 15 until Y 56; down in the ring stops at 23.
                            if (pmodel.Position.Y < 56f)
                            {
                                pmodel.Physics.VelocityY = 15f;
                                if (pstate == "stand")
                                {
                                    animate("walk", false);
                                }
                            }
                            else
                            {
                                pmodel.Physics.VelocityY = 0f;
                            }
                        }
                    }
                }
                // With no motion the stand animation plays, except while pstate is "pickup", so
                // that pose is not replaced.
                if (pmodel.Physics.VelocityY == 0f && pmodel.Physics.VelocityX == 0f && pstate != "pickup")
                {
                    animate("stand", false);
                }
                v = GamePad.GetState(pi).ThumbSticks;
                // Releasing vertical input zeroes Y velocity, and releasing horizontal input
                // zeroes X velocity unless a correction is in progress.
                if (v.Left.Y == 0f && !Keyboard.GetState(pi).IsKeyDown(Keys.Up) && !Keyboard.GetState(pi).IsKeyDown(Keys.Down))
                {
                    pmodel.Physics.VelocityY = 0f;
                }

                v = GamePad.GetState(pi).ThumbSticks;
                // Without the correction flag, this check would cancel the push-back set above on
                // any frame with no horizontal input.
                if (v.Left.X == 0f && !Keyboard.GetState(pi).IsKeyDown(Keys.Left) && !Keyboard.GetState(pi).IsKeyDown(Keys.Right) && !correctingXBoarder)
                {
                    pmodel.Physics.VelocityX = 0f;
                }

                //CHECK IF THIS IS A SPECIAL CASE WITH THE TAG MATCH WITH THE WRESTLER LEAVING OR ENTERING THE RING.
                if (Game.Match.name == "tag")
                {
                    // The two tag markers are looked up each call and shown only while the
                    // matching team stands in its corner.
                    T2DSceneObject atag = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("atag");
                    T2DSceneObject atag2 = TorqueObjectDatabase.Instance.FindObject<T2DSceneObject>("atag2");
                    // Team 1's marker area is X below -24 and Y below -6, the same region as its
                    // tag-out.
                    if (pmodel.Position.X < -24f && pmodel.Position.Y < -6f && pteam == 1)
                    {
                        atag.Visible = true;
                    }
                    // Leaving that area on either axis hides the marker, but only for team 1.
                    if (pmodel.Position.X > -24f || pmodel.Position.Y > -6f)
                    {
                        if (pteam == 1)
                        {
                            atag.Visible = false;
                        }
                    }
                    // Team 2's marker uses X above 31 and Y above 20. The tag-out test uses X
                    // above 30, so between 30 and 31 a tag can happen with the marker hidden.
                    if (pmodel.Position.X > 31f && pmodel.Position.Y > 20f && pteam == 2)
                    {
                        atag2.Visible = true;
                    }

                    if (pmodel.Position.X < 31f || pmodel.Position.Y < 20f)
                    {
                        if (pteam == 2)
                        {
                            atag2.Visible = false;
                        }
                    }
                }

                //END OF SPECIAL CASE CHECKING.

                //START TOPROPE ENTRY.
                if (Game.Match.referee)
                {
                    // Top-rope climbs exist only in matches with a referee. Up and right together
                    // at the right end of the top edge climb the right post.
                    v = GamePad.GetState(pi).ThumbSticks;
                    if ((v.Left.Y > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Up)) && (GamePad.GetState(pi).ThumbSticks.Left.X > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Right)))
                    {
                        // X above 24.4 with Y at or above the -9 limit. Example: X 25 and Y -9
                        // qualify, while X 24 does not.
                        if (pmodel.Position.X > 24.4 && pmodel.Position.Y <= -9)
                        {
                            pmodel.Rotation2 = left;
                            // The model snaps to (25.3, -14) facing left, goes into "topropetr",
                            // and pwhere becomes "topropeclimb".
                            pmodel.Position = new Vector2(25.3f, -14f);
                            stop();
                            pcondition = "topropetr";
                            animate("toproperight", true);
                            pwhere = "topropeclimb";
                            // Only the right-post climb sets layer 26; the left-post branch keeps
                            // the current layer.
                            pmodel.Layer = 26;
                        }
                    }
                }
                if (Game.Match.referee)
                {
                    v = GamePad.GetState(pi).ThumbSticks;
                    // Up and left together with X below -24.4 and Y at or above -9 climb the left
                    // post.
                    if ((v.Left.Y > 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Up)) && (GamePad.GetState(pi).ThumbSticks.Left.X < 0f || Keyboard.GetState(pi).IsKeyDown(Keys.Left)))
                    {
                        if (pmodel.Position.X < -24.4 && pmodel.Position.Y <= -9)
                        {
                            pmodel.Rotation2 = right;
                            // Snaps to (-25.3, -14) facing right, mirroring the right post, and
                            // uses the "toprope" animation.
                            pmodel.Position = new Vector2(-25.3f, -14f);
                            stop();
                            pcondition = "topropetl";
                            animate("toprope", true);
                            // "topropeclimb" moves pwhere off "ring" and "outside", so the ring
                            // and outside handlers in this method skip this wrestler while it
                            // climbs.
                            pwhere = "topropeclimb";
                        }
                    }
                }
                //END OF TOPROPE ENTRY.
            }
        }
    }
}
