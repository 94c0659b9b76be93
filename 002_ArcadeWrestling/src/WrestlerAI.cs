/*
 * Runs one decision step for a computer-controlled wrestler. It reads and rewrites string state
 * fields on the wrestler, on its opponent (pfocus) and, in tag matches, on its partner. AI works
 * through a fixed series of checks in order, so a state set by an earlier check is already visible
 * to later checks in the same call. Timed plans are ended by scheduling resetAI on the engine's
 * real-time schedule with the wrestler as payload, which puts pAICondition back to "fine".
 * Movement goes through moveTowards and moveTowardsHead, which set the walk animation and physics
 * velocities.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using RenveBex.Torque.MathUtil;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Sim;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.GUI;

namespace ArcadeWrestling
{
    /// <summary>
    /// Keeps no state of its own; all memory between calls lives in the Wrestler fields it edits
    /// and in the pending scheduled resets.
    /// </summary>
    public static class WrestlerAI
    {
        #region AI
        /// <summary>
        /// Has no loop, so each call makes only a few state changes and depends on being called
        /// again to continue a plan such as walking, climbing or dragging. w.pfocus is read without
        /// any null check, and the tag logic also reads w.ppartner. pcondition holds the wrestler's
        /// current action, pstate its stance and pAICondition the AI's current plan; "fine" in
        /// pAICondition means no plan is active.
        /// </summary>
        public static void AI(Wrestler w)
        {
            // With the AI switched off the call changes nothing, so any velocities already set
            // stay in place.
            if (Game.AIon)
            {
                // A wrestler whose condition is strike while its stance is still walk is halted
                // and sent back to the standing loop. So is a fine wrestler whose opponent is
                // getting up, unless it is heading off to tag.
                if ((w.pcondition == "strike" && w.pstate == "walk") || (w.pfocus.pcondition == "getup" && w.pcondition == "fine" && w.pAICondition != "tag"))
                {
                    w.pAICondition = "fine";
                    w.stop();
                    w.pstate = "stand";
                    w.pcondition = "fine";
                    w.pmodel.TransitionToSequence("default", "stand", 0.0f, 0.1f, true);
                }

                // A wrestler in this condition punches only when the distanceTo check with 17 and
                // 3 passes; otherwise it drops back to fine and standing. Both branches change
                // pcondition, so this condition never lasts past one call.
                if (w.pcondition == "duckingButAbleToStrike")
                {
                    if (w.distanceTo(w.pfocus.pname, 17, 3))
                    {
                        w.stop();
                        w.animate("punch", false);
                        w.pcondition = "strike";
                        w.phittableStanding = true;
                    }

                    else
                    {
                        w.pAICondition = "fine";
                        w.stop();
                        w.pstate = "stand";
                        w.pcondition = "fine";
                    }
                }


                // Drag phase: Random.Next excludes its upper bound, so ran is 1 to 4. A 1 or 2
                // starts a grapple move, and a 3 drags toward the ropes or, with a referee, whips
                // the opponent. A 4 matches no branch, so the drag simply continues on the next
                // call.
                if (w.pcondition == "drag")
                {
                    Random r = new Random();
                    int ran = r.Next(1, 5);
                    // With no referee, an opponent below 10 energy is always dragged (ran 3),
                    // which is the path that leads to throwing it out.
                    if (!Game.Match.referee)
                    {
                        if (w.pfocus.penergy < 10)
                        {
                            ran = 3;
                        }
                    }
                    if (ran == 1 || ran == 2)
                    {
                        // ran2 is 1 or 2 and picks between the two moves stored for the opponent's
                        // level.
                        int ran2 = r.Next(1, 3);
                        // Both wrestlers are locked into the move before any animation plays:
                        // neither can be hit standing, the opponent's down count goes up and it
                        // loses 4 energy.
                        w.stop();
                        w.pfocus.stop();
                        w.pcondition = "move";
                        w.pfocus.pcondition = "grappleReceive";
                        w.pfocus.pnumberOfDowns++;
                        w.phittableStanding = false;
                        w.pfocus.phittableStanding = false;
                        w.pfocus.energyDown(4);

                        // Grapples run in the ring or outside beyond Y 45, with moves taken in
                        // pairs from myMoves: index 0 plays on the attacker and index 1 on the
                        // receiver. Level 1 uses rows 0 and 1, level 2 rows 2 and 3, level 3 rows
                        // 4 and 5, and level 4 always row 9; any other level picks no move.
                        // Example: level 2 with ran2 = 2 plays myMoves[3][0] on w and
                        // myMoves[3][1] on the opponent.
                        if (w.pwhere == "ring" || (w.pwhere == "outside" && w.pmodel.Position.Y > 45))
                        {
                            if (w.pfocus.plevel == 1)
                            {
                                if (ran2 == 1)
                                {
                                    w.animate(w.myMoves[0][0], true);
                                    w.pfocus.animate(w.myMoves[0][1], true);

                                }
                                else
                                {
                                    w.animate(w.myMoves[1][0], true);
                                    w.pfocus.animate(w.myMoves[1][1], true);
                                }


                            }
                            if (w.pfocus.plevel == 2)
                            {
                                if (ran2 == 1)
                                {
                                    w.animate(w.myMoves[2][0], true);
                                    w.pfocus.animate(w.myMoves[2][1], true);

                                }
                                else
                                {
                                    w.animate(w.myMoves[3][0], true);
                                    w.pfocus.animate(w.myMoves[3][1], true);
                                }

                            }
                            if (w.pfocus.plevel == 3)
                            {
                                if (ran2 == 1)
                                {
                                    w.animate(w.myMoves[4][0], true);
                                    w.pfocus.animate(w.myMoves[4][1], true);

                                }
                                else
                                {
                                    w.animate(w.myMoves[5][0], true);
                                    w.pfocus.animate(w.myMoves[5][1], true);
                                }
                            }
                            if (w.pfocus.plevel == 4)
                            {
                                w.animate(w.myMoves[9][0], true);
                                w.pfocus.animate(w.myMoves[9][1], true);
                            }
                        }


                        // Outside with Y below 44, the head smash pair replaces the grapple. An
                        // outside Y from 44 to 45 matches neither branch, so only the state
                        // changes above take effect.
                        if (w.pwhere == "outside" && w.pmodel.Position.Y < 44)
                        {
                            w.animate("headsmash", true);
                            w.pfocus.animate("headsmashrec", true);
                        }
                    }
                    // ran 3 is a drag in matches without a referee and an Irish whip in matches
                    // with one.
                    if (ran == 3)
                    {
                        if (!Game.Match.referee)
                        {
                            // Drag direction is rechecked on every call. If w is right of the
                            // opponent, both move at +20; otherwise both move at -20. This repeats
                            // until w passes the ring bound on that side.
                            w.animate("drag", false);
                            w.pfocus.animate("dragrec", false);

                            if (w.pmodel.Position.X > w.pfocus.pmodel.Position.X)
                            {
                                w.pmodel.Physics.VelocityX = 20;
                                w.pfocus.pmodel.Physics.VelocityX = 20;

                                // Once w passes pboundsXRight the drag ends: both wrestlers stop,
                                // the opponent is shifted and w plays the throw-out.
                                if (w.pmodel.Position.X > w.pboundsXRight)
                                {
                                    w.pmodel.Physics.VelocityX = 0;
                                    w.pfocus.pmodel.Physics.VelocityX = 0;

                                    // The opponent is moved 5 units against its own facing: facing
                                    // 1 at X 42 puts it at X 37.
                                    Vector2 temp = new Vector2(w.pfocus.pmodel.Position.X - 5 * w.pfocus.pDirection, w.pfocus.pmodel.Position.Y);
                                    w.pfocus.pmodel.Position = temp;

                                    w.pcondition = "move";
                                    w.animate("throwout", true);
                                    w.pfocus.stop();
                                    w.stop();
                                    w.phittableStanding = false;
                                    w.pfocus.phittableStanding = false;
                                    // The throw succeeds with a referee when the opponent's level
                                    // is above 2, or without a referee only at level 4. On success
                                    // the opponent exits, gains a down, loses 3 energy and becomes
                                    // insideoutside; without a referee its condition ends as
                                    // eliminated rather than exit. On failure the opponent plays
                                    // the refusal animation and stays in move.
                                    if ((Game.Match.referee && w.pfocus.plevel > 2) || (!Game.Match.referee && w.pfocus.plevel == 4))
                                    {
                                        w.pfocus.animate("throwoutyes", true);
                                        w.pfocus.pcondition = "exit";
                                        w.pfocus.pnumberOfDowns += 1;
                                        w.pfocus.energyDown(3);
                                        w.pfocus.pwhere = "insideoutside";
                                        if (!Game.Match.referee)
                                        {
                                            w.pfocus.pcondition = "eliminated";
                                        }


                                    }
                                    else
                                    {
                                        w.pfocus.animate("throwoutno", true);
                                        w.pfocus.pcondition = "move";

                                    }

                                }
                            }
                            else
                            {
                                // Mirror of the rightward drag: both move at -20 until w passes
                                // pboundsXLeft, and the same throw-out rules apply.
                                w.pmodel.Physics.VelocityX = -20;
                                w.pfocus.pmodel.Physics.VelocityX = -20;
                                if (w.pmodel.Position.X < w.pboundsXLeft)
                                {
                                    w.pmodel.Physics.VelocityX = 0;
                                    w.pfocus.pmodel.Physics.VelocityX = 0;
                                    Vector2 temp = new Vector2(w.pfocus.pmodel.Position.X - 5 * w.pfocus.pDirection, w.pfocus.pmodel.Position.Y);
                                    w.pfocus.pmodel.Position = temp;
                                    w.pcondition = "move";
                                    w.animate("throwout", true);
                                    w.pfocus.stop();
                                    w.stop();
                                    w.phittableStanding = false;
                                    w.pfocus.phittableStanding = false;
                                    if ((Game.Match.referee && w.pfocus.plevel > 2) || (!Game.Match.referee && w.pfocus.plevel == 4))
                                    {
                                        w.pfocus.animate("throwoutyes", false);
                                        w.pfocus.pcondition = "exit";
                                        w.pfocus.pnumberOfDowns += 1;
                                        w.pfocus.energyDown(3);
                                        w.pfocus.pwhere = "insideoutside";
                                        if (!Game.Match.referee)
                                        {
                                            w.pfocus.pcondition = "eliminated";
                                        }


                                    }
                                    else
                                    {
                                        w.pfocus.animate("throwoutno", true);
                                        w.pfocus.pcondition = "move";

                                    }

                                }
                            }
                        }
                        else
                        {
                            // With a referee, ran 3 sends the opponent into an Irish whip; both
                            // stop, and w stays in move while the animations run.
                            w.stop();
                            w.pfocus.stop();
                            w.pcondition = "move";
                            w.pfocus.pcondition = "iwhipped";
                            w.animate("iwhip", true);
                            w.pfocus.animate("iwhiprec", true);
                        }
                    }
                }

                // Tag-out walk: while the plan is tag and no tag has started, w walks backward
                // facing direction -1. In the ring it raises X toward 31 and Y toward 22 at 20 and
                // 15, zeroing each velocity once its target is reached.
                if (Game.Match.name == "tag" && w.pAICondition == "tag" && w.pcondition != "tagging")
                {
                    w.animate("walkb", false);

                    // Throughout this file, direction 1 is paired with a first rotation angle of
                    // Pi and direction -1 with 0.
                    if (w.pDirection == 1)
                    {
                        w.pDirection = -1;
                        w.pmodel.Rotation2 = new Vector3(0, MathHelper.PiOver2, MathHelper.PiOver2);
                    }
                    if (w.pwhere == "ring")
                    {
                        if (w.pmodel.Position.X < 31)
                        {
                            w.pmodel.Physics.VelocityX = 20;
                        }
                        else
                        {
                            w.pmodel.Physics.VelocityX = 0;
                        }

                        if (w.pmodel.Position.Y < 22)
                        {
                            w.pmodel.Physics.VelocityY = 15;
                        }
                        else
                        {
                            w.pmodel.Physics.VelocityY = 0;
                        }
                    }
                    // Once both velocities are zero the tag happens. w snaps to (45, 22) on layer
                    // 27, the partner plays tag-in, both become tagging and hittable, and the
                    // opponent and the partner now target each other. Outside the ring this block
                    // sets no velocity, so the tag waits until w is otherwise still.
                    if (w.pmodel.Physics.VelocityX == 0 && w.pmodel.Physics.VelocityY == 0)
                    {
                        w.stop();
                        w.pmodel.Position = new Vector2(45, 22);
                        w.animate("tagout", false);
                        w.ppartner.animate("tagin", true);
                        w.pmodel.Layer = 27;
                        w.phittableStanding = true;
                        w.ppartner.phittableStanding = true;
                        w.pcondition = "tagging";
                        w.ppartner.pcondition = "tagging";
                        w.ppartner.pfocus = w.pfocus;
                        w.pfocus.pfocus = w.ppartner;
                    }
                }
                // Reactions available only while w is free to act.
                if (w.pcondition == "fine")
                {
                    // In a ring that is not a cage, an opponent running out of control lets w get
                    // ready for an Irish whip, turned toward the opponent's side.
                    if (w.pfocus.pcondition == "runOutOfControl" && w.pwhere == "ring" && Game.Match.name != "cage")
                    {
                        w.pcondition = "iwhipready";
                        w.animate("iwhipready", false);
                        w.stop();
                        if ((w.pfocus.pmodel.Position.X > w.pmodel.Position.X))
                        {
                            w.pDirection = 1;
                            w.pmodel.Rotation2 = new Vector3(MathHelper.Pi, MathHelper.PiOver2, MathHelper.PiOver2);

                        }
                        else
                        {
                            w.pDirection = -1;
                            w.pmodel.Rotation2 = new Vector3(MathHelper.Zero, MathHelper.PiOver2, MathHelper.PiOver2);

                        }


                    }
                    // In a cage match, a down opponent under 10 energy starts the climb plan.
                    if (Game.Match.name == "cage" && w.pfocus.pcondition == "down" && w.pfocus.penergy < 10 && w.pAICondition != "climbCage")
                    {
                        w.pAICondition = "climbCage";
                    }

                    // Climb: w moves toward smaller Y at 15 until Y passes -8.9, then is clamped
                    // to -8.9, faces direction 1 and takes the cage condition. This block sits
                    // inside the fine check, so it stops running once pcondition becomes cage.
                    if (w.pAICondition == "climbCage")
                    {
                        if (w.pcondition == "fine" && w.pmodel.Position.Y > -8.9f)
                        {
                            w.animate("walk", true);
                            w.pmodel.Physics.VelocityY = -15;
                            w.pmodel.Physics.VelocityX = 0;
                        }
                        if (w.pmodel.Position.Y < -8.9f)
                        {
                            Vector2 cageTop = new Vector2(w.pmodel.Position.X, -8.9f);
                            w.stop();
                            w.pmodel.SetPosition(cageTop, true);
                            w.pDirection = 1;
                            w.pmodel.Rotation2 = new Vector3(MathHelper.Pi, MathHelper.PiOver2, MathHelper.PiOver2);
                            w.pcondition = "cage";
                            w.animate("cageout", true);
                        }
                    }

                    // An opponent on the cage makes w follow it up.
                    if (w.pAICondition != "getHimOffTheCage" && w.pfocus.pcondition == "cage")
                    {
                        w.pAICondition = "getHimOffTheCage";
                    }


                    // w climbs the same way toward Y -8.9 and, once past it, grapples. The
                    // opponent plays the cage fall and its second mini game is stopped. If the
                    // opponent is no longer on the cage, the plan ends and w stands.
                    if (w.pAICondition == "getHimOffTheCage")
                    {
                        if (w.pfocus.pcondition == "cage")
                        {
                            if (w.pcondition == "fine" && w.pmodel.Position.Y > -8.9f)
                            {
                                w.animate("walk", true);
                                w.pmodel.Physics.VelocityY = -15;

                            }
                            if (w.pmodel.Position.Y < -8.9f)
                            {
                                w.stop();
                                w.pcondition = "move";
                                w.pfocus.pcondition = "grappleReceive";
                                w.animate("grapple", false);
                                w.pfocus.animate("cagefall", true);
                                w.pmodel.Rotation2 = new Vector3(-MathHelper.PiOver2, MathHelper.PiOver2, MathHelper.PiOver2);
                                w.pfocus.stopTheSecondMiniGame();

                            }
                        }
                        else
                        {
                            w.pcondition = "fine";
                            w.pAICondition = "fine";
                            w.stop();
                            w.pstate = "stand";
                        }


                    }

                    // An opponent in cagewin switches a still-fine w to cagelost, so none of the
                    // later fine checks in this call apply to w.
                    if (w.pcondition == "fine" && w.pfocus.pcondition == "cagewin")
                    {
                        w.pcondition = "cagelost";
                        w.animate("energystart", false);
                    }





                    // While the opponent is tagging, w stands idle under waitforopponenttotag. The
                    // next check ends that plan as soon as the opponent's condition changes.
                    if (w.pAICondition != "waitforopponenttotag" && w.pfocus.pcondition == "tagging")
                    {
                        w.pAICondition = "waitforopponenttotag";
                        w.pcondition = "fine";
                        w.stop();
                        w.pstate = "stand";
                        w.pmodel.SetSequence("default", "stand", 0.1f);

                    }
                    if (w.pAICondition == "waitforopponenttotag" && w.pfocus.pcondition != "tagging")
                    {
                        w.pcondition = "fine";
                        w.pAICondition = "fine";
                        w.stop();
                        w.pstate = "stand";

                    }



                    // When the opponent starts a controlled run or a running strike, w starts
                    // dodging unless it is already dodging or tagging out. With a vertical gap
                    // under 5 and Y between -9 and 23, w moves vertically at 20: toward smaller Y
                    // from above Y 10, toward larger Y otherwise. Example: w at Y 5 and the
                    // opponent at Y 7 give a gap of 2, so VelocityY becomes 20. Outside those
                    // limits w just stands.
                    if (w.pAICondition != "dodgingRun" && w.pAICondition != "tag")
                    {
                        if (w.pfocus.pcondition == "runInControl" || w.pfocus.pcondition == "runningstrike")
                        {
                            w.pAICondition = "dodgingRun";
                            w.pcondition = "dodgingRun";

                            if ((System.Math.Abs(w.pmodel.Position.Y - w.pfocus.pmodel.Position.Y) < 5) && w.pmodel.Position.Y > -9 && w.pmodel.Position.Y < 23)
                            {
                                if (w.pmodel.Position.Y > 10)
                                {
                                    w.animate("walk", false);
                                    w.pmodel.Physics.VelocityY = -20;
                                    w.pmodel.Physics.VelocityX = 0;

                                }
                                else
                                {
                                    w.animate("walk", false);
                                    w.pmodel.Physics.VelocityY = 20;
                                    w.pmodel.Physics.VelocityX = 0;
                                }
                            }
                            else
                            {
                                w.stop();
                                w.pstate = "stand";
                                w.animate("stand", false);

                            }
                        }
                    }
                }
                // The dodge checks sit outside the fine check because pcondition is dodgingRun by
                // now. Once the vertical gap exceeds 5 during the run, w stops in place but keeps
                // the dodge plan.
                if (w.pAICondition == "dodgingRun" || w.pcondition == "dodgingRun")
                {
                    if (w.pfocus.pcondition == "runInControl" || w.pfocus.pcondition == "runningstrike")
                    {
                        if ((System.Math.Abs(w.pmodel.Position.Y - w.pfocus.pmodel.Position.Y) > 5) && w.pcondition != "tagging")
                        {
                            w.stop();
                            w.pstate = "stand";

                            w.pmodel.SetSequence("default", "stand", 0.1f);

                        }
                    }
                }

                // An opponent back in fine ends the dodge and restores standing.
                if (w.pAICondition == "dodgingRun" || w.pcondition == "dodgingRun")
                {
                    if (w.pcondition == "dodgingRun" && w.pfocus.pcondition == "fine")
                    {

                        w.pcondition = "fine";
                        w.pAICondition = "fine";
                        w.stop();
                        w.pstate = "stand";
                        w.pcondition = "fine";
                        w.pmodel.SetSequence("default", "stand", 0.1f);

                    }
                }


                // Likewise once the opponent is no longer running, unless w is mid-tag.
                if (w.pAICondition == "dodgingRun" || w.pcondition == "dodgingRun")
                {
                    if (w.pfocus.pcondition != "runInControl" && w.pfocus.pcondition != "runningstrike" && w.pcondition != "tagging")
                    {
                        w.pcondition = "fine";
                        w.stop();
                        w.pstate = "stand";
                        w.pcondition = "fine";
                        w.pmodel.SetSequence("default", "stand", 0.1f);

                        w.pAICondition = "fine";
                    }
                }
                // While the opponent gets up, a fine w that is not heading to tag just stands.
                if (w.pcondition == "fine" && w.pfocus.pcondition == "getup" && w.pAICondition != "tag")
                {
                    w.pcondition = "fine";
                    w.stop();
                    w.pstate = "stand";
                    w.pcondition = "fine";
                    w.pmodel.SetSequence("default", "stand", 0.1f);
                }
                // Likewise while the opponent is giving or receiving a grapple.
                if (w.pcondition == "fine")
                {
                    if (w.pfocus.pstate == "grapple" || w.pfocus.pstate == "grapplerec")
                    {
                        w.pcondition = "fine";
                        w.stop();
                        w.pstate = "stand";
                        w.pcondition = "fine";
                        w.pmodel.SetSequence("default", "stand", 0.1f);
                    }

                }

                // Main approach and attack decision. It is skipped during the tag and cage plans
                // and while the opponent is getting up, done or grappling.
                if (w.pcondition == "fine" && w.pAICondition != "tag" && w.pAICondition != "getHimOffTheCage" && w.pAICondition != "climbCage" && w.pfocus.pcondition != "getup" && w.pfocus.pcondition != "done" && w.pfocus.pstate != "grapple" && w.pfocus.pstate != "grapplerec")
                {
                    // Out of range by the distanceTo check with 15 and 1.5, w chases an opponent
                    // that is fine, ducking, on the ropes, dizzy, regaining, insideoutside or
                    // down, then returns. A striking opponent is chased only when it is also
                    // outside the wider 20 and 3 check; inside that range nothing happens this
                    // call. If w's plan is gonnabehit or gonnaduck, a striking opponent falls to
                    // the last branch, where w stops and stands, as it does for any other
                    // condition.
                    if (!w.distanceTo(w.pfocus.pname, 15, 1.5f))


                    {
                        if (w.pfocus.pcondition == "fine" || w.pfocus.pcondition == "ducking" || w.pfocus.pcondition == "onrope" || w.pfocus.pcondition == "dizzy" || w.pfocus.pcondition == "regain" || w.pfocus.pwhere == "insideoutside")
                        {
                            moveTowards(w);
                            return;
                        }

                        else if (w.pfocus.pcondition == "down")
                        {
                            moveTowards(w);
                            return;
                        }

                        else if (w.pfocus.pcondition == "strike" && w.pAICondition != "gonnabehit" && w.pAICondition != "gonnaduck")
                        {
                            if (!w.distanceTo(w.pfocus.pname, 20, 3))
                            {
                                moveTowards(w);
                                return;
                            }
                        }

                        else
                        {
                            w.stop();
                            w.animate("stand", true);
                            return;
                        }

                    }

                    else
                    {
                        // In range, pairan is rolled from 1 to 7 for this call. A 7 matches no
                        // branch below, so it produces no action unless a later rule changes the
                        // value.
                        w.pairan = w.prandom.Next(1, 8);

                        if (w.pfocus.pcondition == "ducking" || w.pfocus.pcondition == "strike" || w.pfocus.pcondition == "fine" || w.pfocus.pcondition == "dizzy" || w.pfocus.pcondition == "regain" || w.pfocus.pwhere == "insideoutside" || w.pfocus.pcondition == "onrope")
                        {
                            // Attacks are chosen only when no plan is active.
                            if (w.pAICondition == "fine")
                            {
                                // Rope attacks keep both wrestlers at the opponent's Y. In a
                                // referee cage match, w goes 8 units ahead of the opponent along
                                // its facing and the opponent 7 units behind its old spot; from X
                                // 40 facing 1, w moves to 48 and the opponent to 33. Outside a
                                // cage the referee case is a plain punch. Without a referee, w
                                // performs the rope elimination with offsets 6 and 5, so from X 40
                                // w goes to 46 and the opponent to 35. Neither the cagerake nor
                                // the eliminate plan schedules a reset here.
                                if (w.pfocus.pcondition == "onrope")
                                {

                                    if (Game.Match.referee)
                                    {
                                        if (Game.Match.name == "cage")
                                        {
                                            Vector2 tempp;
                                            tempp = new Vector2();
                                            tempp.Y = w.pfocus.pmodel.Position.Y;
                                            tempp.X = w.pfocus.pmodel.Position.X + 8 * w.pfocus.pDirection;
                                            w.pmodel.SetPosition(tempp, true);
                                            tempp.X = w.pfocus.pmodel.Position.X - 7 * w.pfocus.pDirection;
                                            w.pfocus.pmodel.SetPosition(tempp, true);
                                            w.animate("ropecage", true);
                                            w.pfocus.animate("ropecagerec", true);
                                            w.pcondition = "move";
                                            w.pfocus.pcondition = "grappleReceive";
                                            w.stop();
                                            w.pAICondition = "cagerake";
                                        }

                                        else
                                        {
                                            w.stop();
                                            w.animate("punch", false);
                                            w.pcondition = "strike";
                                            w.pAICondition = "punching";
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                        }
                                    }
                                    else
                                    {
                                        Vector2 temp;
                                        temp = new Vector2();
                                        temp.Y = w.pfocus.pmodel.Position.Y;
                                        temp.X = w.pfocus.pmodel.Position.X + 6 * w.pfocus.pDirection;
                                        w.pmodel.SetPosition(temp, true);
                                        temp.X = w.pfocus.pmodel.Position.X - 5 * w.pfocus.pDirection;
                                        w.pfocus.pmodel.SetPosition(temp, true);
                                        w.animate("elim", true);
                                        w.pfocus.animate("elimrec", true);
                                        w.pcondition = "eliminate";
                                        w.pfocus.pcondition = "eliminaterec";
                                        w.pAICondition = "eliminate";
                                        w.stop();
                                    }
                                }

                                // A ducking opponent gets punched, and resetAI clears the punching
                                // plan after 1000 ms.
                                if (w.pfocus.pcondition == "ducking")
                                {
                                    w.stop();
                                    w.animate("punch", false);
                                    w.pcondition = "strike";
                                    w.pAICondition = "punching";
                                    Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                }
                                // A striking opponent makes w brace for 500 ms under gonnabehit.
                                // Since this sets a plan, the random attack below is skipped this
                                // call.
                                if (w.pfocus.pcondition == "strike")
                                {
                                    w.pAICondition = "gonnabehit";
                                    Game.Instance.Engine.RealTimeSchedule.Schedule(500, new ScheduledEventDelegate(resetAI), w);
                                }
                                // Rechecked because the branches above may already have set a plan
                                // during this same call.
                                if (w.pAICondition == "fine")
                                {
                                    // A dizzy opponent forces pairan 6. On hard difficulty, a 3
                                    // also becomes 6 when w has landed fewer hits than the
                                    // opponent.
                                    if (w.pfocus.pcondition == "dizzy")
                                    {
                                        w.pairan = 6;
                                    }
                                    if (Game.difficulty == "hard" && w.phitCount < w.pfocus.phitCount && w.pairan == 3)
                                    {
                                        w.pairan = 6;
                                    }
                                    // A 1 or 2 means standing still for 1000 * pairan / 3 ms in
                                    // integer math: 333 ms for 1 and 666 ms for 2.
                                    if (w.pairan == 1 || w.pairan == 2)
                                    {
                                        w.stop();
                                        w.pAICondition = "standing";
                                        Game.Instance.Engine.RealTimeSchedule.Schedule((1000 * w.pairan) / 3, new ScheduledEventDelegate(resetAI), w);
                                        w.animate("stand", false);
                                    }

                                    // 3 to 5 punch under the punching plan for 1000 ms. In the
                                    // american grapple style a 5 opens a grapple instead, with the
                                    // same strike condition and reset.
                                    if (w.pairan == 3 || w.pairan == 4 || w.pairan == 5)
                                    {
                                        if (Game.grapplestyle == "american" && w.pairan == 5)
                                        {
                                            w.stop();
                                            w.animate("grapplenew", false);
                                            w.pcondition = "strike";
                                            w.pAICondition = "punching";
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                        }
                                        else
                                        {
                                            w.stop();
                                            w.animate("punch", false);
                                            w.pcondition = "strike";
                                            w.pAICondition = "punching";
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                        }
                                    }
                                    // A 6 opens a grapple in the american style. Otherwise w walks
                                    // toward the opponent under the walking plan, and the plan
                                    // resets after 800 ms so a new roll can follow.
                                    if (w.pairan == 6)
                                    {
                                        if (Game.grapplestyle == "american")
                                        {
                                            w.stop();
                                            w.animate("grapplenew", false);
                                            w.pcondition = "strike";
                                            w.pAICondition = "punching";
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                        }
                                        else
                                        {
                                            w.pAICondition = "walking";
                                            moveTowards(w);
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(800, new ScheduledEventDelegate(resetAI), w);
                                        }
                                    }

                                }
                            }


                        }



                        // Attacks on a down opponent.
                        if (w.pfocus.pcondition == "down")
                        {
                            if (w.pAICondition == "fine")
                            {
                                // In a tag match, a team 2 wrestler in the ring starts the tag
                                // plan when its energy plus 20 is still below its partner's.
                                // Example: 30 against a partner at 55 gives 50 < 55. Later calls
                                // then carry out the tag-out walk above.
                                if (Game.Match.name == "tag" && w.penergy + 20 < w.ppartner.penergy && w.pwhere == "ring" && w.pteam == 2)
                                {
                                    w.pAICondition = "tag";
                                }
                            }
                            if (w.pAICondition == "fine")
                            {
                                Random r = new Random();
                                int ran = r.Next(1, 5);



                                // A pin is planned when the opponent is down with under 10 energy,
                                // the match allows pins and the opponent's decision is still
                                // notyet. Otherwise the 1-to-4 roll picks the attack, and a 4 does
                                // nothing.
                                if (w.pfocus.penergy < 10 && Game.Match.pin && w.pfocus.pdecision == "notyet" && w.pfocus.pcondition == "down")
                                {
                                    w.pAICondition = "pin";

                                }
                                else
                                {

                                    if (ran == 1 || ran == 2)
                                    {
                                        // On hard difficulty, an opponent that has been down
                                        // before turns a 2 into a 1, so only the myMoves[6] ground
                                        // strike is used.
                                        if (ran == 2 && w.pfocus.pnumberOfDowns != 0 && Game.difficulty == "hard")
                                        {
                                            ran = 1;
                                        }
                                        if (ran == 1)
                                        {
                                            w.pcondition = "strike";
                                            w.stop();
                                            w.animate(w.myMoves[6][0], true);
                                        }
                                        if (ran == 2)
                                        {
                                            // In a cage match with opponent energy under 100, a 2
                                            // starts the climb plan instead of the myMoves[7]
                                            // ground strike.
                                            if (Game.Match.name == "cage" && w.pfocus.penergy < 100)
                                            {
                                                Random rmm = new Random();
                                                int chance = rmm.Next(1, 50);
                                                chance = 3;
                                                if (chance == 3)
                                                {
                                                    w.pAICondition = "climbCage";
                                                }

                                            }
                                            else
                                            {
                                                w.pcondition = "strike";
                                                w.stop();
                                                w.animate(w.myMoves[7][0], true);
                                            }
                                        }

                                    }

                                    // ran 3 depends on where w stands. Near the head (distanceToXY
                                    // with 10 and 3), an opponent downed before makes w duck with
                                    // a sound and lets the opponent get up. An opponent never
                                    // downed is picked up instead, with w at the head X minus 3
                                    // times its own direction: head X 20 with w facing 1 puts w at
                                    // 17.
                                    if (ran == 3)
                                    {

                                        if (w.distanceToXY(w.pfocus.pmodel.MyHeadX, w.pfocus.pmodel.MyHeadY, 10, 3))
                                        {
                                            w.stop();

                                            if (w.pfocus.pnumberOfDowns != 0)
                                            {
                                                w.stop();
                                                w.animate("duck", false);
                                                Audio.Play("ducksfx");
                                                w.pcondition = "ducking";
                                                w.phittableStanding = false;
                                                w.pfocus.ptimeToGetUp = true;
                                            }
                                            else
                                            {
                                                w.pmodel.Position = new Vector2(w.pfocus.pmodel.MyHeadX - w.pDirection * 3, w.pmodel.Position.Y);
                                                w.pcondition = "move";
                                                w.animate("pickup", false);
                                                w.pfocus.pcondition = "pickedup";
                                                w.pfocus.animate("pickuprec", false);
                                                w.pfocus.phittableStanding = true;
                                                w.phittableStanding = false;
                                            }

                                        }

                                        // Near the feet, with the opponent downed before, w starts
                                        // a ground grapple from myMoves[8] at the feet X minus 5
                                        // times its direction. The opponent loses 4 energy, w
                                        // matches its layer and holds downgrapple for 1000 ms.
                                        // Both the head and feet checks run, so if both pass in
                                        // one call this branch's states replace the duck.
                                        if (w.distanceToXY(w.pfocus.pmodel.MyFeetX, w.pfocus.pmodel.MyFeetY, 10, 3) && w.pfocus.pnumberOfDowns != 0)
                                        {
                                            w.pmodel.Position = new Vector2(w.pfocus.pmodel.MyFeetX - w.pDirection * 5, w.pmodel.Position.Y);
                                            w.pfocus.energyDown(4);
                                            w.animate(w.myMoves[8][0], true);
                                            w.pfocus.animate(w.myMoves[8][1], false);
                                            w.pcondition = "downgrapple";
                                            w.pfocus.pcondition = "downgrapplerec";
                                            w.stop();
                                            w.pmodel.Layer = w.pfocus.pmodel.Layer;
                                            w.pAICondition = "downgrapple";
                                            w.phittableStanding = false;
                                            w.pfocus.phittableStanding = false;
                                            Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(resetAI), w);
                                        }

                                    }
                                }



                            }
                            // Pin plan: w walks toward the head with moveTowardsHead until the
                            // distanceToXY check with 8 and 3 passes at the head X and body Y.
                            if (w.pAICondition == "pin")
                            {


                                if (w.pfocus.pcondition == "down")
                                {
                                    if (!w.distanceToXY(w.pfocus.pmodel.MyHeadX, w.pfocus.pmodel.Position.Y, 8, 3))
                                    {
                                        moveTowardsHead(w);
                                        return;
                                    }
                                    w.pAICondition = "fine";
                                    w.stop();

                                    // w is placed 5 units from the head against the opponent's
                                    // facing and turned to match the opponent's direction. The
                                    // plan was just reset to fine, but pcondition pin keeps the
                                    // attack logic above from running.
                                    w.pmodel.Position = new Vector2(w.pfocus.pmodel.MyHeadX - w.pfocus.pDirection * 5, w.pfocus.pmodel.Position.Y);

                                    if (w.pfocus.pDirection == 1)
                                    {
                                        w.pDirection = 1;
                                        w.pmodel.Rotation2 = new Vector3(MathHelper.Pi, MathHelper.PiOver2, MathHelper.PiOver2);

                                    }
                                    if (w.pfocus.pDirection == -1)
                                    {
                                        w.pDirection = -1;
                                        w.pmodel.Rotation2 = new Vector3(MathHelper.Zero, MathHelper.PiOver2, MathHelper.PiOver2);

                                    }
                                    w.pcondition = "pin";
                                    w.animate("pin", true);
                                    w.pfocus.pcondition = "pinned";
                                    w.pmodel.Layer = w.pfocus.pmodel.Layer;
                                    w.pmyPinCount = 0;
                                    w.phittableStanding = false;
                                    w.pfocus.phittableStanding = false;
                                    // Outcome roll: above 10 energy Next(1, 30) yields 1 to 29, so
                                    // pinrec3 has a 1 in 29 chance. At 10 or below, Next(0, 3)
                                    // yields 0 to 2, a 1 in 3 chance. Below 0 the value is always
                                    // 1. Any other value plays pinrec2 and lets the opponent get
                                    // up.
                                    Random getRandom = new Random();
                                    int randomnumber;
                                    if (w.pfocus.penergy > 10)
                                    {
                                        randomnumber = getRandom.Next(1, 30);
                                    }
                                    else
                                    {
                                        randomnumber = getRandom.Next(0, 3);
                                    }
                                    if (w.pfocus.penergy < 0)
                                    {
                                        randomnumber = 1;
                                    }
                                    if (randomnumber == 1)
                                    {
                                        w.pfocus.animate("pinrec3", true);
                                    }
                                    else
                                    {
                                        w.pfocus.animate("pinrec2", true);
                                        w.pfocus.ptimeToGetUp = true;

                                    }
                                    w.pfocus.stopTheSecondMiniGame();
                                    return;
                                }
                                else
                                {
                                    // An opponent that is no longer down cancels the pin plan, and
                                    // w stands.
                                    w.pAICondition = "fine";
                                    w.stop();
                                    w.pstate = "stand";
                                    w.pcondition = "fine";
                                    w.animate("stand", false);

                                }
                            }
                        }
                    }

                }
            }
        }
        #endregion

        #region misc

        /// <summary>
        /// Callback for every timed plan in AI. The payload is the wrestler passed to Schedule, so
        /// anything else makes the cast throw. Outside the match state it changes nothing. It sets
        /// fine without checking which plan is active, so a reset scheduled for an earlier plan
        /// also ends any plan started since.
        /// </summary>
        public static void resetAI(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state == "match")
            {
                Wrestler wr = (Wrestler)scheduleEventArguments.DataToSend;
                wr.pAICondition = "fine";
            }
        }

        #region movement towards
        /// <summary>
        /// Sets the walk animation and velocities so w heads toward its opponent across the ring,
        /// the near outside band (Y below 45) and the far outside area (Y above 45). It moves w
        /// directly only when stepping through the ropes. The regions run in order, and later
        /// regions overwrite velocities set by earlier ones.
        /// </summary>
        public static void moveTowards(Wrestler w)
        {
            w.animate("walk", false);
            #region x,y distant and single move sequences
            {
                // Direct chase when both are in the same space: both in the ring, both in the near
                // outside band on the same side of X 0, or both beyond Y 45. && binds tighter than
                // ||, so the first pair needs no brackets. Dead zones are 6 on X and 0.3 on Y: w
                // at X 10 chasing X 20 is below 14 and gets VelocityX 20, while at X 15 it holds
                // horizontally.
                if (w.pwhere == "ring" && w.pfocus.pwhere == "ring" || (w.pwhere == "outside" && w.pmodel.Position.Y < 45 && w.pfocus.pmodel.Position.Y < 45 && ((w.pmodel.Position.X < 0 && w.pfocus.pmodel.Position.X < 0) || (w.pmodel.Position.X > 0 && w.pfocus.pmodel.Position.X > 0))) || (w.pmodel.Position.Y > 45 && w.pfocus.pmodel.Position.Y > 45))
                {
                    if (w.pmodel.Position.X > w.pfocus.pmodel.Position.X + 6)
                    {
                        w.pmodel.Physics.VelocityX = -20;
                    }
                    else if (w.pmodel.Position.X < w.pfocus.pmodel.Position.X - 6)
                    {
                        w.pmodel.Physics.VelocityX = 20;
                    }
                    else
                    {
                        w.pmodel.Physics.VelocityX = 0;
                    }

                    if (w.pmodel.Position.Y > w.pfocus.pmodel.Position.Y + 0.3f)
                    {
                        w.pmodel.Physics.VelocityY = -15;
                    }
                    else if (w.pmodel.Position.Y < w.pfocus.pmodel.Position.Y - 0.3f)
                    {
                        w.pmodel.Physics.VelocityY = 15;
                    }
                    else
                    {
                        w.pmodel.Physics.VelocityY = 0;
                    }
                }

            }
            #endregion

            #region moved to single area
            // With a referee, an opponent outside or halfway out makes w in the ring head for the
            // ropes on the opponent's side of X 0, with vertical motion stopped. Within 4 units of
            // that bound, w starts the rope exit and is placed 3 units past it as insideoutside.
            // Example: pboundsXRight 40 with w at 37 gives 3 < 4, so w moves to X 43. An opponent
            // exactly at X 0 gets no horizontal speed here.
            if (w.pfocus.pwhere == "outside" || w.pfocus.pwhere == "insideoutside")
            {
                if (w.pwhere == "ring" && Game.Match.referee)
                {
                    w.pmodel.Physics.VelocityY = 0;
                    if (w.pfocus.pmodel.Position.X > 0)
                    {
                        w.pmodel.Physics.VelocityX = 20;
                        if (w.pboundsXRight - w.pmodel.Position.X < 4)
                        {
                            w.pmodel.Physics.VelocityX = 0;
                            w.pcondition = "exit";
                            w.phittableStanding = false;
                            w.animate("ropeexit", true);
                            w.pwhere = "insideoutside";
                            Vector2 temp = new Vector2((float)w.pboundsXRight + 3, w.pmodel.Position.Y);

                            w.pmodel.Position = temp;
                        }
                    }

                    if (w.pfocus.pmodel.Position.X < 0)
                    {
                        w.pmodel.Physics.VelocityX = -20;
                        if (w.pmodel.Position.X - w.pboundsXLeft < 4)
                        {
                            w.pmodel.Physics.VelocityX = 0;
                            w.pcondition = "exit";
                            w.phittableStanding = false;
                            w.animate("ropeexit", true);
                            w.pwhere = "insideoutside";
                            Vector2 temp = new Vector2((float)w.pboundsXLeft - 3, w.pmodel.Position.Y);
                            w.pmodel.Position = temp;
                        }
                    }

                }
            }
            #endregion

            #region moving ring to outside location
            // Applies when w is beyond Y 45 and the opponent is below Y 44. If the opponent is in
            // the ring and w is between X -51 and 51, w heads sideways away from X 0. Otherwise w
            // chases the opponent's X with the 6-unit dead zone and moves toward smaller Y only
            // beyond X ±51, so it never crosses the span between -51 and 51 vertically.
            if (w.pfocus.pmodel.Position.Y < 44 && w.pmodel.Position.Y > 45)
            {
                if ((w.pfocus.pwhere == "ring" && w.pwhere == "outside" && w.pmodel.Position.X < 51 && w.pmodel.Position.X > -51))
                {
                    if (w.pmodel.Position.X > 0)
                    {
                        w.pmodel.Physics.VelocityX = 20;
                    }
                    else
                    {
                        w.pmodel.Physics.VelocityX = -20;
                    }
                }
                else
                {
                    if (w.pmodel.Position.X > w.pfocus.pmodel.Position.X + 6)
                    {
                        w.pmodel.Physics.VelocityX = -20;
                    }
                    else if (w.pmodel.Position.X < w.pfocus.pmodel.Position.X - 6)
                    {
                        w.pmodel.Physics.VelocityX = 20;
                    }
                    else
                    {
                        w.pmodel.Physics.VelocityX = 0;
                    }
                    if (w.pmodel.Position.X > -51 && w.pmodel.Position.X < 51)
                    {
                        w.pmodel.Physics.VelocityY = 0;
                    }
                    else
                    {
                        w.pmodel.Physics.VelocityY = -15;
                    }
                }
            }
            #endregion

            #region ring attachment
            // From the near side, below Y 45, w moves toward larger Y at 15 when the opponent is
            // beyond Y 44.
            if (w.pmodel.Position.Y < 45 && w.pfocus.pmodel.Position.Y > 44)
            {
                w.pmodel.Physics.VelocityY = 15;
            }
            #endregion

            #region going outside ring area
            // An outside wrestler in the near band whose opponent is in the ring enters through
            // the ropes. Left of 0 it snaps to X -51 facing 1; otherwise to X 51 facing -1.
            // Becoming insideoutside keeps this check from firing again.
            if (w.pmodel.Position.Y < 45 && w.pwhere == "outside" & w.pfocus.pwhere == "ring")
            {
                if (w.pmodel.Position.X < 0)
                {
                    w.stop();
                    w.pcondition = "enter";
                    w.phittableStanding = false;
                    w.animate("ropeenter", true);
                    w.pwhere = "insideoutside";
                    w.pDirection = 1;
                    w.pmodel.Rotation2 = new Vector3(MathHelper.Pi, MathHelper.PiOver2, MathHelper.PiOver2);
                    Vector2 temp = new Vector2(-51, w.pmodel.Position.Y);
                    w.pmodel.Position = temp;
                }
                else
                {
                    w.stop();
                    w.pcondition = "enter";
                    w.phittableStanding = false;
                    w.animate("ropeenter", true);
                    w.pwhere = "insideoutside";
                    w.pDirection = -1;
                    w.pmodel.Rotation2 = new Vector3(MathHelper.Zero, MathHelper.PiOver2, MathHelper.PiOver2);
                    Vector2 temp = new Vector2(51, w.pmodel.Position.Y);
                    w.pmodel.Position = temp;
                }
                return;

            }
            #endregion


        }

        /// <summary>
        /// Like the direct chase in moveTowards, but aimed at the opponent's head X with a 6-unit
        /// dead zone and at its body Y with a 1-unit dead zone, with no area checks. Example: head
        /// at X 30 and w at 22 gives 22 &lt; 24, so VelocityX is 20; at Y 5 against 5.5 the gap is
        /// within 1, so VelocityY is 0.
        /// </summary>
        public static void moveTowardsHead(Wrestler w)
        {
            w.animate("walk", false);
            if (w.pmodel.Position.X > w.pfocus.pmodel.MyHeadX + 6)
            {
                w.pmodel.Physics.VelocityX = -20;
            }
            else if (w.pmodel.Position.X < w.pfocus.pmodel.MyHeadX - 6)
            {
                w.pmodel.Physics.VelocityX = 20;
            }
            else
            {
                w.pmodel.Physics.VelocityX = 0;
            }

            if (w.pmodel.Position.Y > w.pfocus.pmodel.Position.Y + 1)
            {
                w.pmodel.Physics.VelocityY = -15;
            }
            else if (w.pmodel.Position.Y < w.pfocus.pmodel.Position.Y - 1)
            {
                w.pmodel.Physics.VelocityY = 15;
            }
            else
            {
                w.pmodel.Physics.VelocityY = 0;
            }

        }
        #endregion

        #endregion


    }
}
