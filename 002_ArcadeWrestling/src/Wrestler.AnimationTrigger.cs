/*
 * Handles numbered triggers (channels 1 to 4) and turns them into game effects: damage,
 * knockdowns, camera shake, controller rumble, sounds, hit sprites, pin counts and match results.
 * OnAnimationTrigger picks a block by channel, then runs a series of independent checks on this
 * wrestler's pcondition and pstate strings and on its opponent pfocus. Several checks can fire in
 * one call, and a state written by an earlier check is seen by the checks after it. Most branches
 * change both this wrestler and pfocus directly, and hit tests go through distanceTo and
 * distanceToXY. Effect sprites are made by finding a named template object, cloning it,
 * positioning the clone and registering the clone, so the template itself is never moved.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.GameUtil;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Util;
using RenveBex.Torque.T2D;
using RenveBex.Torque.T3D;
using RenveBex.Torque.Platform;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ArcadeWrestling
{
    public partial class Wrestler
    {
        /// <summary>
        /// The channel picks the work. Channel 1 only calls aniDone. Channel 2 settles most strike,
        /// grapple, chair and rope effects. Channel 3 handles slams, pin counts, CPU ducking and
        /// the top-rope flag. Channel 4 plays crowd cheer during a match. Any other channel value
        /// does nothing. The blocks are separate ifs, but channel holds a single value, so at most
        /// one block runs per call.
        /// </summary>
        public void OnAnimationTrigger(int channel)
        {
            if (channel == 1)
            {
                aniDone();
            }
            if (channel == 2)
            {
                // Only an undecided fire-pro grapple is armed, meaning firepro is neither winner
                // nor loser. Arming sets firepro to ready and schedules Game.FirePro with this
                // wrestler as its argument. Harder difficulty passes a shorter delay: hard 17,
                // medium 24, easy 33. A difficulty string other than these three still sets ready
                // but schedules nothing.
                if (pcondition == "fireproGrapple" && firepro != "winner" && firepro != "loser")
                {
                    firepro = "ready";
                    if (Game.difficulty == "hard")
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(17, Game.FirePro, this);
                    }
                    if (Game.difficulty == "medium")
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(24, Game.FirePro, this);
                    }
                    if (Game.difficulty == "easy")
                    {
                        Game.Instance.Engine.RealTimeSchedule.Schedule(33, Game.FirePro, this);
                    }
                }
                
                if (pstate == "ropecagerec")
                {
                    Audio.Play("cagehit");
                }
                // A wrestler in the kickhit state is halted by stop at this trigger point.
                if (pstate == "kickhit")
                {
                    stop();
                }

                // Tagging, going over the top rope and receiving an elimination share the punch
                // sound at this trigger.
                if (pcondition == "tagging" ||
                pstate == "ropehitover" || pstate == "elimrec")
                {
                    Audio.Play("punchsfx");
                }

                // Chair handling only applies outside the ring during the pickupweapon state. The
                // same trigger picks a chair up when none is held and drops it when one is held,
                // so replaying the animation toggles between holding and not holding.
                if (pstate == "pickupweapon" && pwhere == "outside" && !pchair)
                {
                    T2DSceneObject chair = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chair");
                    // The chair is in reach when distanceToXY succeeds against the chair's
                    // position shifted by 8 in Y, with tolerances of 6 and 6, and the chair is
                    // still visible. A hidden chair cannot be picked up a second time.
                    if (distanceToXY(chair.Position.X, chair.Position.Y + 8, 6, 6) && chair.Visible)
                    {
                        // Holding is shown by hiding the shared chair sprite and setting pchair.
                        // dropchair is the path that ends holding.
                        chair.Visible = false;
                        pchair = true;
                    }

                }
                else if (pstate == "pickupweapon" && pwhere == "outside" && pchair)
                {
                    dropchair();

                }
               
                // Ends a cage climb. The second minigame is stopped first, and the outcome comes
                // from pminigame2Winner. A CPU-controlled climber always wins.
                if (pcondition == "cage")
                {
                    this.stopTheSecondMiniGame();

                    if (pminigame2Winner || pcontrol == "cpu")
                    {
                        pcondition = "cagewin";

                        // On a cage win the opponent's second minigame is stopped too, so both
                        // wrestlers leave it.
                        this.stopTheSecondMiniGame();
                        pfocus.stopTheSecondMiniGame();
                        

                    }
                    else
                    {
                        // Setting grappleReceive here also triggers the grappleReceive check
                        // further down in this same call. That check adds camera shake, the punch
                        // sound and rumble to the cagefall.
                        pcondition = "grappleReceive";
                        animate("cagefall", true);
                    }
                }
                // Resolves an elimination attempt. A CPU attacker succeeds only when the
                // opponent's energy is below 20. A human attacker succeeds only after winning the
                // second minigame. On success the opponent becomes eliminated and plays
                // elimsucrec, and this wrestler plays elimsuc.
                if (pcondition == "eliminate")
                {
                    if (pcontrol == "cpu")
                    {
                        if (pfocus.penergy < 20)
                        {
                            pfocus.pcondition = "eliminated";
                            pfocus.animate("elimsucrec", true);
                            animate("elimsuc", false);
                        }
                    }
                    else
                    {
                        this.stopTheSecondMiniGame();

                        if (pminigame2Winner)
                        {
                            pfocus.pcondition = "eliminated";
                            pfocus.animate("elimsucrec", true);
                            animate("elimsuc", false);
                        }

                    }
                }
                if (pcondition == "topropetl")
                {
                    // A wrestler moving toward the top rope is put on layer 29.
                    pmodel.Layer = 29;
                }
                // Moves the entrance to its second stage. Layer 20, an upward-or-downward Y
                // velocity of 10 and a scale of 3.5 are set together. Changing pcondition keeps
                // this branch from repeating on the next trigger.
                if (pcondition == "entering")
                {
                    pcondition = "entering2";
                    pmodel.Layer = 20;
                    pmodel.Physics.VelocityY = 10;

                    pscale = 3.5f;

                }

                // A rope bounce swaps two rope sprites for their bent images. The sprites are
                // named by pDirection: wt and wm for -1, et and em for 1. The image names come
                // from ArenaMaker.ropeArrayVertBend, indexed by entries 0 and 1 of the current
                // arena's Game.Arenas row. A pDirection other than -1 or 1 changes no rope.
                if (pstate == "bounce")
                {
                    if (pDirection == -1)
                    {
                        T2DStaticSprite wt = TorqueObjectDatabase.Instance.FindObject("wt") as T2DStaticSprite;
                        Resource<Microsoft.Xna.Framework.Graphics.Texture> rtexturewt = ResourceManager.Instance.LoadTexture("data/images/" + ArenaMaker.ropeArrayVertBend[Game.Arenas[Game.theArenaToDisplay][0]]);
                        (wt.Material as SimpleMaterial).SetTexture(rtexturewt.Instance);

                        T2DStaticSprite wm = TorqueObjectDatabase.Instance.FindObject("wm") as T2DStaticSprite;
                        Resource<Microsoft.Xna.Framework.Graphics.Texture> rtexturewm = ResourceManager.Instance.LoadTexture("data/images/" + ArenaMaker.ropeArrayVertBend[Game.Arenas[Game.theArenaToDisplay][1]]);
                        (wm.Material as SimpleMaterial).SetTexture(rtexturewm.Instance);

                    }
                    if (pDirection == 1)
                    {
                        T2DStaticSprite et = TorqueObjectDatabase.Instance.FindObject("et") as T2DStaticSprite;
                        Resource<Microsoft.Xna.Framework.Graphics.Texture> rtextureet = ResourceManager.Instance.LoadTexture("data/images/" + ArenaMaker.ropeArrayVertBend[Game.Arenas[Game.theArenaToDisplay][0]]);
                        (et.Material as SimpleMaterial).SetTexture(rtextureet.Instance);

                        T2DStaticSprite em = TorqueObjectDatabase.Instance.FindObject("em") as T2DStaticSprite;
                        Resource<Microsoft.Xna.Framework.Graphics.Texture> rtextureem = ResourceManager.Instance.LoadTexture("data/images/" + ArenaMaker.ropeArrayVertBend[Game.Arenas[Game.theArenaToDisplay][1]]);
                        (em.Material as SimpleMaterial).SetTexture(rtextureem.Instance);
                    }
                }

                // Recovers 2 energy per trigger while energy is under 230. For example, 226
                // becomes 228. 230 is also the value a pinned steel-man opponent is reset to in
                // channel 3.
                if (pcondition == "regain")
                {
                    if (penergy < 230)
                    {

                        penergy += 2;

                    }


                }
                // Ducking restores standing hittability at this point. If the opponent is
                // striking, the condition becomes duckingButAbleToStrike, which the strike branch
                // below accepts as a target condition.
                if (pcondition == "ducking")
                {
                    phittableStanding = true;
                    if (pfocus.pcondition == "strike")
                    {
                        pcondition = "duckingButAbleToStrike";
                    }
                }

                // A cage Irish-whip receipt adds the cage sound and a camera shake.
                if (pstate == "cageiwhiprec")
                {
                    Audio.Play("cagehit");
                    Game.ShakeTheCamera();
                }


                // Impact feedback for a receiver of a standing or downed grapple. The camera
                // shakes, the punch sound plays and both controllers rumble with the same
                // settings. A head smash in a cage match also plays the cage sound.
                if (pcondition == "grappleReceive" || pcondition == "downgrapplerec")
                {
                    Game.ShakeTheCamera();
                    Audio.Play("punchsfx");
                    Game.RumbleController(.8f, .8f, 100, pcontrol);
                    Game.RumbleController(.8f, .8f, 100, pfocus.pcontrol);
                    if (Game.Match.name == "cage" && pstate == "headsmashrec")
                    {
                        Audio.Play("cagehit");
                    }
                }

                // Landing from a top-rope strike. stop runs and ptopropemove is cleared. Channel 3
                // sets ptopropemove true while the move is in the air.
                if (pcondition == "topropestrike")
                {

                    stop();
                    ptopropemove = false;
                    // The hit test is measured by the opponent: pfocus.distanceToXY against this
                    // wrestler's MyRealX and Y, with tolerances 20 and 4. Only a down or downhit
                    // opponent can be hit.
                    if ((pfocus.pcondition == "down" || pfocus.pcondition == "downhit") && pfocus.distanceToXY(pmodel.MyRealX, pmodel.Position.Y, 20, 4))
                    {

                        pfocus.animate("downhithead", false);
                        pfocus.pcondition = "downhit";
                        Game.ShakeTheCamera();
                        Game.slam(pcontrol, pfocus.pcontrol);
                        // Damage grows with pBounceCount. For example, with 2 bounces energyDown
                        // receives 4 + 2 = 6.
                        pfocus.energyDown(4 + pBounceCount);
                    }
                    else
                    {
                        // On a miss the attacker takes the fall. It gets the downhithead sequence,
                        // the strikeReceive condition and energyDown(3). Its position is first
                        // snapped to MyRealX so the model stays where the fall is drawn.
                        Game.ShakeTheCamera();
                        Game.slam(pcontrol, pfocus.pcontrol);
                        pstate = "downhitfeet";
                        pcondition = "strikeReceive";
                        pmodel.SetSequence("default", "downhithead", 0.1f);
                        pmodel.Position = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                        energyDown(3);
                    }
                }


                // Settles a running strike at the contact frame. Move slots 12 and 13 of myMoves
                // are treated as attacks on a downed opponent. Every other running move is treated
                // as an attack on a standing opponent.
                if (pcondition == "runningstrike")
                {
                    if (pstate == myMoves[12][0] || pstate == myMoves[13][0])
                    {

                        // A downed-opponent hit uses the window 20 by 3, measured from the
                        // opponent. It costs the opponent 3 + pBounceCount. A miss makes the
                        // attacker fall, as with the top-rope strike, but costs only 2.
                        if ((pfocus.pcondition == "down" || pfocus.pcondition == "downhit") && pfocus.distanceToXY(pmodel.MyRealX, pmodel.Position.Y, 20, 3))
                        {

                            pfocus.animate("downhithead", false);
                            pfocus.pcondition = "downhit";
                            Game.ShakeTheCamera();
                            pfocus.energyDown(3 + pBounceCount);

                            Game.slam(pcontrol, pfocus.pcontrol);

                        }
                        else
                        {
                            Game.ShakeTheCamera();
                            Game.slam(pcontrol, pfocus.pcontrol);
                            pstate = "downhitfeet";
                            pcondition = "strikeReceive";
                            pmodel.SetSequence("default", "downhithead", 0.1f);
                            pmodel.Position = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                            energyDown(2);
                        }
                    }
                    else if (pfocus.phittableStanding && (pfocus.pcondition == "dizzy" || pfocus.pcondition == "onrope" || pfocus.pcondition == "fine" || pfocus.pcondition == "strike" || pfocus.pcondition == "runOutOfControl") && pfocus.distanceToXY(pmodel.MyRealX, pmodel.Position.Y, 14, 3))
                    {
                        // A standing target within 14 by 3 gets here. Only a target on the ropes
                        // has special handling, which depends on the match: cage, survival and
                        // steel-men, or the default toss over the ropes. Every other accepted
                        // condition is a plain knockdown, handled in the final else.
                        if (pfocus.pcondition == "onrope")
                        {

                            // In a cage the rope runner is caught by the cage instead. The target
                            // loses 3 and becomes a grapple receiver playing cagerunrec.
                            if (Game.Match.name == "cage")
                            {
                                pfocus.energyDown(3);
                                pfocus.pcondition = "grappleReceive";
                                pfocus.animate("cagerunrec", true);

                            }
                            else if (Game.Match.name == "survival" || Game.Match.name == "steel-men")
                            {
                                // Survival and steel-men matches never send anyone out. The target
                                // is knocked down in place, its down count goes up and both
                                // wrestlers lose standing hittability.
                                Game.ShakeTheCamera();
                                pfocus.phitCount = 0;
                                pfocus.animate("hitdown", true);

                                Game.slam(pcontrol, pfocus.pcontrol);
                                pfocus.stop();
                                pfocus.pcondition = "strikeReceive";
                                pfocus.pnumberOfDowns += 1;
                                phittableStanding = false;
                                pfocus.phittableStanding = false;
                                pfocus.energyDown(3);
                            }
                            else
                            {
                                // random.Next(1, 3) returns 1 or 2, so each outcome has an even
                                // chance. A 1 sends the target over the top rope, and a 2 sends
                                // the attacker out.
                                Random random = new Random();
                                if (random.Next(1, 3) == 1)
                                {
                                    Game.slam(pcontrol, pfocus.pcontrol);
                                    Game.ShakeTheCamera();
                                    pfocus.phitCount = 0;
                                    // The target goes over the ropes. It is marked exit and
                                    // insideoutside, gains a down and loses 3 energy. In a match
                                    // without a referee it is marked eliminated straight away.
                                    pfocus.animate("ropehitover", true);

                                    pfocus.stop();
                                    pfocus.pcondition = "exit";
                                    pfocus.pnumberOfDowns++;
                                    phittableStanding = false;
                                    pfocus.phittableStanding = false;
                                    pfocus.energyDown(3);
                                    pfocus.pwhere = "insideoutside";
                                    if (Game.Match.referee == false)
                                    {
                                        pfocus.pcondition = "eliminated";
                                    }
                                }
                                else
                                {

                                    // The target counters with a back drop. The target plays
                                    // backdropout and becomes roperev, while this wrestler plays
                                    // backdropoutrec and is the one marked exit, insideoutside,
                                    // and eliminated when there is no referee.
                                    pfocus.stop();
                                    stop();
                                    pfocus.animate("backdropout", true);
                                    pfocus.pcondition = "roperev";
                                    animate("backdropoutrec", true);
                                    pfocus.pmodel.Position = new Vector2(pfocus.pmodel.MyRealX, pfocus.pmodel.Position.Y);
                                    // Places the attacker 15 units inside the rope bound it faces.
                                    // For example, facing 1 with pboundsXRight 100 gives X 85, and
                                    // facing -1 with pboundsXLeft 0 gives X 15.
                                    float xLine = (float)(pboundsXRight - 15);
                                    if (pDirection == -1)
                                    {
                                        xLine = (float)(pboundsXLeft + 15);
                                    }
                                    pmodel.Position = new Vector2(xLine, pmodel.Position.Y);

                                    phitCount = 0;
                                    pcondition = "exit";
                                    pnumberOfDowns++;
                                    phittableStanding = false;
                                    pfocus.phittableStanding = false;
                                    energyDown(3);
                                    pwhere = "insideoutside";
                                    if (Game.Match.referee == false)
                                    {
                                        pcondition = "eliminated";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Standard running knockdown. Damage grows with bounces, for example 3
                            // + 1 = 4 after one bounce.
                            Game.ShakeTheCamera();
                            pfocus.phitCount = 0;
                            pfocus.animate("hitdown", true);

                            Game.slam(pcontrol, pfocus.pcontrol);
                            pfocus.stop();
                            pfocus.pcondition = "strikeReceive";
                            pfocus.pnumberOfDowns += 1;
                            phittableStanding = false;
                            pfocus.phittableStanding = false;
                            pfocus.energyDown(3 + pBounceCount);
                        }

                    }
                }

                // Settles a standing strike at its contact frame. The nested checks all run in
                // order against the current states. A knockdown earlier in this block clears
                // pfocus.phittableStanding, which skips the standing-hit section at the end.
                if (pcondition == "strike")
                {
                    // Move slot 7 aimed at a grounded or rising opponent can miss. It misses when
                    // the opponent is getting up, or when it is down but neither its feet nor its
                    // head is within 10 by 3.5. On a miss the attacker turns round, falls with
                    // downhithead and loses 2.
                    if (pstate == myMoves[7][0])
                    {
                        if (pfocus.pcondition == "getup" || ((pfocus.pcondition == "down" || pfocus.pcondition == "downhit") && (!distanceToXY(pfocus.pmodel.MyFeetX, pfocus.pmodel.MyFeetY, 10, 3.5f) && !distanceToXY(pfocus.pmodel.MyHeadX, pfocus.pmodel.MyHeadY, 10, 3.5f))))
                        {
                            Game.ShakeTheCamera();
                            // Turning round flips pDirection and sets the matching Rotation2.
                            // Facing 1 uses an X rotation of π, and facing -1 uses 0, the same
                            // pairing as in the grapple setup below.
                            if (pDirection == -1)
                            {
                                pDirection = 1;
                                pmodel.Rotation2 = new Vector3(((float)Math.PI), ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));
                            }
                            else
                            {
                                pDirection = -1;
                                pmodel.Rotation2 = new Vector3(0, ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));
                            }
                            Game.slam(pcontrol, pfocus.pcontrol);

                            pstate = "downhithead";
                            pcondition = "strikeReceive";
                            pmodel.SetSequence("default", "downhithead", 0.1f);
                            energyDown(2);
                        }
                    }

                    // Ground hits on a down, downhit or grapple-receiving opponent only count for
                    // move slots 6 and 7.
                    if (pfocus.pcondition == "down" || pfocus.pcondition == "downhit" || pfocus.pcondition == "grappleReceive")
                    {
                        if (pstate == myMoves[6][0] || pstate == myMoves[7][0])
                        {
                            // The feet and head tests are independent. If both are within 10 by
                            // 3.5, the opponent is hit twice in one call and takes the damage
                            // twice. Slot 7 costs 2 per hit and adds shake and slam. Other moves
                            // cost 1 and add the punch sound and rumble.
                            if (distanceToXY(pfocus.pmodel.MyFeetX, pfocus.pmodel.MyFeetY, 10, 3.5f))
                            {
                                pfocus.animate("downhitfeet", false);
                                pfocus.pcondition = "downhit";
                                if (pstate == myMoves[7][0])
                                {
                                    pfocus.energyDown(2);
                                    Game.ShakeTheCamera();
                                    Game.slam(pcontrol, pfocus.pcontrol);
                                }
                                else
                                {
                                    pfocus.energyDown(1);
                                    Audio.Play("punchsfx");
                                    Game.RumbleController(.8f, .8f, 100, pcontrol);
                                    Game.RumbleController(.8f, .8f, 100, pfocus.pcontrol);
                                }
                            }
                            if (distanceToXY(pfocus.pmodel.MyHeadX, pfocus.pmodel.MyHeadY, 10, 3.5f))
                            {
                                pfocus.animate("downhithead", false);
                                pfocus.pcondition = "downhit";
                                if (pstate == myMoves[7][0])
                                {
                                    pfocus.energyDown(2);
                                    Game.ShakeTheCamera();
                                    Game.slam(pcontrol, pfocus.pcontrol);
                                }
                                else
                                {
                                    Audio.Play("punchsfx");
                                    pfocus.energyDown(1);
                                    Game.RumbleController(.8f, .8f, 100, pcontrol);
                                    Game.RumbleController(.8f, .8f, 100, pfocus.pcontrol);
                                }
                            }
                        }
                    }

                    // An opponent running out of control within 17.5 by 3 is knocked down.
                    // Clearing its phittableStanding here means the standing-hit section below is
                    // skipped in this call.
                    if (pfocus.pcondition == "runOutOfControl" && distanceTo(pfocus.pname, 17.5f, 3))
                    {
                        Game.ShakeTheCamera();
                        pfocus.phitCount = 0;
                        pfocus.animate("hitdown", true);

                        Game.slam(pcontrol, pfocus.pcontrol);
                        pfocus.stop();
                        pfocus.pcondition = "strikeReceive";
                        pfocus.pnumberOfDowns += 1;
                        pfocus.phittableStanding = false;
                        pfocus.energyDown(3);
                    }

                    // Standing hits need the opponent to be hittable and in one of five standing
                    // conditions, including duckingButAbleToStrike.
                    if (pfocus.phittableStanding)
                    {
                        if (pfocus.pcondition == "dizzy" || pfocus.pcondition == "onrope" || pfocus.pcondition == "fine" || pfocus.pcondition == "strike" || pfocus.pcondition == "duckingButAbleToStrike")
                        {
                            // The opponent's pfocus is set from Game.wrestlers at this wrestler's
                            // pnum. This happens before the range check, so it is set even when
                            // the strike then misses.
                            pfocus.pfocus = Game.wrestlers[pnum];

                            if (distanceTo(pfocus.pname, 17.5f, 3))
                            {

                                // With the american grapple style, a grapplenew strike that
                                // connects starts a standing drag grapple instead of a hit. Both
                                // wrestlers are put in drag and dragrec and play the grapstand
                                // animations.
                                if (Game.grapplestyle == "american" && pstate == "grapplenew")
                                {
                                    pfocus.pfocus = Game.wrestlers[pnum];
                                    pfocus.stop();
                                    pcondition = "drag";
                                    pfocus.pcondition = "dragrec";
                                    animate("grapstand", false);
                                    pfocus.animate("grapstandrec", false);

                                    // getoutofgrapple is scheduled later when both wrestlers are
                                    // CPU-controlled with energy under 5 (3000 instead of 1700).
                                    if (pcontrol == "cpu" && pfocus.pcontrol == "cpu" && penergy < 5 && pfocus.penergy < 5)
                                    {
                                        Game.Instance.Engine.RealTimeSchedule.Schedule(3000, getoutofgrapple, this);
                                    }
                                    else
                                    {
                                        Game.Instance.Engine.RealTimeSchedule.Schedule(1700, getoutofgrapple, this);
                                    }

                                    // The two wrestlers are turned to face each other. The one
                                    // with the smaller X faces 1 and the other faces -1. Equal X
                                    // counts as the attacker being on the right.
                                    if (pmodel.Position.X < pfocus.pmodel.Position.X)
                                    {
                                        pDirection = 1;
                                        pfocus.pDirection = -1;
                                    }
                                    else
                                    {
                                        pDirection = -1;
                                        pfocus.pDirection = 1;
                                    }

                                    float fy = pmodel.Position.Y;
                                    float fx;

                                    // The opponent is placed 10 units in front of the attacker at
                                    // the attacker's Y. For example, an attacker at X 40 facing 1
                                    // puts the opponent at X 50. The rotations are set to match
                                    // each facing.
                                    if (pfocus.pDirection == -1)
                                    {
                                        fx = pmodel.Position.X + 10;
                                        pmodel.Rotation2 = new Vector3(((float)Math.PI), ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));
                                        pfocus.pmodel.Rotation2 = new Vector3(0, ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));
                                    }
                                    else
                                    {
                                        fx = pmodel.Position.X - 10;
                                        pfocus.pmodel.Rotation2 = new Vector3(((float)Math.PI), ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));
                                        pmodel.Rotation2 = new Vector3(0, ((float)Math.PI / 2.0f), ((float)Math.PI / 2.0f));

                                    }
                                    pfocus.pmodel.Position = new Vector2(fx, fy);

                                }
                                else
                                {
                                    // Every other connecting standing strike plays the punch sound
                                    // and rumbles both controllers. A chair the target is holding
                                    // is dropped first.
                                    Audio.Play("punchsfx");
                                    Game.RumbleController(.8f, .8f, 100, pcontrol);
                                    Game.RumbleController(.8f, .8f, 100, pfocus.pcontrol);

                                    if(pfocus.pchair)
                                        pfocus.dropchair();

                                    // A dizzy or on-rope target, or any chairshot, is knocked down
                                    // instead of staggered. A chairshot adds the cage sound and 4
                                    // extra damage, then clears this wrestler's pchair, so a
                                    // chairshot on a dizzy target costs 4 + 3 = 7 in total.
                                    if (pfocus.pcondition == "dizzy" || pfocus.pcondition == "onrope" || pstate == "chairshot")
                                    {
                                        if (pstate == "chairshot")
                                        {
                                            Audio.Play("cagehit");
                                            pfocus.energyDown(4);
                                            pchair = false;
                                        }
                                        // The hit sprite is chosen by side: bangright when the
                                        // target is to the right, bangleft when it is to the left.
                                        // When both X values are equal, neither branch matches and
                                        // no sprite is made.
                                        if (pfocus.pmodel.Position.X > (pmodel.Position.X))
                                        {
                                            T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("bangright") as T2DSceneObject;
                                            T2DSceneObject bang = newObj.Clone() as T2DSceneObject;
                                            // The spark sits 7 units past the target's X, shifted
                                            // by the Y centre of the target's mesh 2. It is raised
                                            // from the target's Y by 1 plus mesh 2's Z centre
                                            // times this wrestler's ShapeScale.X. So the sprite
                                            // follows that mesh in the current pose.
                                            Vector2 pBan = new Vector2(pfocus.pmodel.Position.X + 7 + pfocus.pmodel.Shape.Meshes[2].Center.Y, pfocus.pmodel.Position.Y - 1 - pfocus.pmodel.Shape.Meshes[2].Center.Z * pmodel.ShapeScale.X);

                                            bang.Position = pBan;
                                            TorqueObjectDatabase.Instance.Register(bang);
                                        }

                                        if (pfocus.pmodel.Position.X < (pmodel.Position.X))
                                        {
                                            T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("bangleft") as T2DSceneObject;
                                            T2DSceneObject bang = newObj.Clone() as T2DSceneObject;
                                            Vector2 pBan = new Vector2(pfocus.pmodel.Position.X - 7 + pfocus.pmodel.Shape.Meshes[2].Center.Y, pfocus.pmodel.Position.Y - 1 - pfocus.pmodel.Shape.Meshes[2].Center.Z * pmodel.ShapeScale.X);
                                            bang.Position = pBan;
                                            TorqueObjectDatabase.Instance.Register(bang);
                                        }

                                        Game.ShakeTheCamera();
                                        pfocus.phitCount = 0;
                                        pfocus.animate("hitdown", true);

                                        Game.slam(pcontrol, pfocus.pcontrol);
                                        pfocus.stop();
                                        pfocus.pcondition = "strikeReceive";
                                        pfocus.pnumberOfDowns += 1;
                                        phittableStanding = false;
                                        pfocus.phittableStanding = false;
                                        pfocus.energyDown(3);


                                    }
                                    else
                                    {
                                        // A normal strike dizzies the target when any of these
                                        // holds: it has already taken more than 2 hits, this
                                        // wrestler is hot, or the target's energy is below 20.
                                        // Counting from 0, the hits go 1, 2, 3, and the fourth hit
                                        // sees 3 and dizzies, resetting the count. Rumble and
                                        // royal matches never take this path.
                                        if (((pfocus.phitCount > 2 || pcurrentlyhot || pfocus.penergy < 20) && (Game.Match.name != "rumble" && Game.Match.name != "royal")))
                                        {
                                            pfocus.phitCount = 0;
                                            pfocus.animate("hitdiz", false);
                                            pfocus.stop();
                                            pfocus.pcondition = "dizzy";
                                        }
                                        else
                                        {
                                            pfocus.stop();
                                            pfocus.pcondition = "receive";
                                            pfocus.phitCount += 1;
                                            // A receiving target inside the ring plays kickhit and
                                            // turns dizzy after a kick, or plays punchhit after
                                            // any other strike. A target outside the ring plays
                                            // punchhitoutside.
                                            if (pfocus.pwhere == "ring")
                                            {
                                                if (pstate == "kick")
                                                {
                                                    pfocus.animate("kickhit", false);
                                                    pfocus.stop();
                                                    pfocus.pcondition = "dizzy";
                                                }
                                                else
                                                {

                                                    pfocus.animate("punchhit", false);
                                                }
                                                // Pushes the target back against its facing. A
                                                // target facing 1 gets VelocityX -20, and one facing
                                                // -1 gets 20.
                                                pfocus.pmodel.Physics.VelocityX = -20 * pfocus.pDirection;

                                            }
                                            else
                                            {
                                                pfocus.animate("punchhitoutside", false);
                                            }

                                        }
                                        // The same spark placement as above, without the
                                        // knockdown. A kick shifts the spark's Y by 8 so it
                                        // appears at a different height from a punch.
                                        if (pfocus.pmodel.Position.X > (pmodel.Position.X))
                                        {
                                            T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("bangright") as T2DSceneObject;
                                            T2DSceneObject bang = newObj.Clone() as T2DSceneObject;
                                            Vector2 pBan = new Vector2(pfocus.pmodel.Position.X + 7 + pfocus.pmodel.Shape.Meshes[2].Center.Y, pfocus.pmodel.Position.Y - 1 -pfocus.pmodel.Shape.Meshes[2].Center.Z * pmodel.ShapeScale.X);
                                            if (pstate == "kick")
                                            {
                                                pBan.Y += 8;
                                            }
                                            bang.Position = pBan;
                                            TorqueObjectDatabase.Instance.Register(bang);
                                        }
                                        if (pfocus.pmodel.Position.X < (pmodel.Position.X))
                                        {
                                            T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("bangleft") as T2DSceneObject;
                                            T2DSceneObject bang = newObj.Clone() as T2DSceneObject;
                                            Vector2 pBan = new Vector2(pfocus.pmodel.Position.X - 7 + pfocus.pmodel.Shape.Meshes[2].Center.Y, pfocus.pmodel.Position.Y - 1 - pfocus.pmodel.Shape.Meshes[2].Center.Z * pmodel.ShapeScale.X);
                                            if (pstate == "kick")
                                            {
                                                pBan.Y += 8;
                                            }
                                            bang.Position = pBan;
                                            TorqueObjectDatabase.Instance.Register(bang);
                                        }
                                    }
                                }

                            }
                        }
                    }

                }
            }
            // Channel 3 comes at a different animation point from channel 2.
            if (channel == 3)
            {
                // Marks the top-rope strike as airborne. The landing in channel 2 clears the flag.
                if (pcondition == "topropestrike")
                {
                    ptopropemove = true;
                }
                if (pstate == "cagerunrec")
                {
                    Audio.Play("cagehit");
                }

                // A CPU opponent standing fine and focused on this wrestler, found by matching
                // names, may duck the incoming strike. It becomes ducking and unhittable, and
                // plays the duck sound.
                if (pcondition == "strike" && pfocus.pcontrol == "cpu" && pfocus.pcondition == "fine" && pfocus.pfocus.pname == pname)
                {
                    // Difficulty sets the range for the roll. A smaller randRange narrows the
                    // values prandom.Next can return from 1, so a roll of 1 (a duck) is more
                    // likely on hard (3) than on medium (4) or easy (6). An unknown difficulty
                    // keeps the starting value of 4.
                    int randRange = 4;

                    if (Game.difficulty == "easy")
                    {
                        randRange = 6;
                    }
                    if (Game.difficulty == "medium")
                    {
                        randRange = 4;
                    }
                    if (Game.difficulty == "hard")
                    {
                        randRange = 3;
                    }

                    int randomchance = prandom.Next(1, randRange);

                    if (randomchance == 1)
                    {
                        pfocus.stop();
                        pfocus.animate("duck", false);
                        pfocus.pcondition = "ducking";
                        pfocus.phittableStanding = false;
                        Audio.Play("ducksfx");
                    }
                }

                //slam
                if (pcondition == "grappleReceive" || pcondition == "tagging" || pstate == "ropehitover" || pstate == "backdropout")
                {
                    // Impact moment for slams, tags, a throw over the ropes and back drops. The
                    // camera shake always happens.
                    Game.ShakeTheCamera();
                    // A light slam goes through Game.slam, either because plevel is below 3 or
                    // because the state is the cage fall. A heavier one gives both controllers a
                    // longer, stronger rumble and plays a heavier slam sound with cheers.
                    if (plevel < 3 || pstate == "cagefall")
                    {

                        Game.slam(pcontrol, pfocus.pcontrol);
                    }
                    else
                    {
                        Game.RumbleController(.9f, .9f, 600, pcontrol);
                        Game.RumbleController(.9f, .9f, 600, pfocus.pcontrol);
                        Audio.Play("slam2sfx");
                        Audio.Play("cheersfx");
                    }


                    // The impact sprite is cloned from the impact template and placed one unit
                    // right of MyRealX at the model's Y. It is put on layer 26 after it is
                    // registered.
                    T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("impact") as T2DSceneObject;
                    T2DSceneObject impact = newObj.Clone() as T2DSceneObject;
                    Vector2 pImpact = new Vector2(pmodel.MyRealX+1, pmodel.Position.Y);
                    impact.Position = pImpact;
                    TorqueObjectDatabase.Instance.Register(impact);
                    impact.Layer = 26;
                }

                //pin
                if (pcondition == "pin")
                {
                    // Each channel 3 trigger during a pin adds one to the count. Counts 1 and 2
                    // show the one and two sprites 15 units off the pinned opponent's Y with the
                    // punch sound. Count 3 settles the pin, and any count after 3 does nothing
                    // here.
                    pmyPinCount += 1;
                    // The first lookup of one is replaced inside each count branch before any
                    // clone is made.
                    T2DSceneObject newObj = TorqueObjectDatabase.Instance.FindObject("one") as T2DSceneObject;
                    if (pmyPinCount == 1)
                    {
                        Audio.Play("punchsfx");
                        newObj = TorqueObjectDatabase.Instance.FindObject("one") as T2DSceneObject;
                        T2DSceneObject countSprite = newObj.Clone() as T2DSceneObject;
                        Vector2 pImpact = new Vector2(pfocus.pmodel.Position.X, pfocus.pmodel.Position.Y - 15);
                        countSprite.Position = pImpact;
                        countSprite.Layer = 0;
                        TorqueObjectDatabase.Instance.Register(countSprite);
                    }
                    if (pmyPinCount == 2)
                    {
                        Audio.Play("punchsfx");
                        newObj = TorqueObjectDatabase.Instance.FindObject("two") as T2DSceneObject;
                        T2DSceneObject countSprite = newObj.Clone() as T2DSceneObject;
                        Vector2 pImpact = new Vector2(pfocus.pmodel.Position.X, pfocus.pmodel.Position.Y - 15);
                        countSprite.Position = pImpact;
                        countSprite.Layer = 0;
                        TorqueObjectDatabase.Instance.Register(countSprite);

                    }
                    if (pmyPinCount == 3)
                    {
                        // A three count needs the opponent in pinrec3, or in pplexrec with energy
                        // below 10. An opponent still in pplexrec with energy above 9 instead
                        // sends this wrestler to move further down.
                        if (pfocus.pstate == "pinrec3" || ((pfocus.pstate == "pplexrec") && pfocus.penergy < 10))
                        {
                            newObj = TorqueObjectDatabase.Instance.FindObject("three") as T2DSceneObject;

                            // A normal pin win applies only in matches that allow pins, outside
                            // survival and the steel variants. It sets the message image, the two
                            // decisions and the three sprite. It also plays bell, cheer and punch
                            // sounds and stops the current audio cue.
                            if (Game.Match.pin && Game.Match.name != "survival" && Game.Match.name != "steel-man" && Game.Match.name != "steel-men")
                            {
                                // The message is from the human's side. When a CPU pins a human
                                // player the loser image is shown. Every other pairing shows
                                // winner.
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

                                T2DSceneObject countSprite = newObj.Clone() as T2DSceneObject;
                                Vector2 pImpact = new Vector2(pfocus.pmodel.Position.X, pfocus.pmodel.Position.Y - 15);
                                countSprite.Position = pImpact;
                                countSprite.Layer = 0;
                                TorqueObjectDatabase.Instance.Register(countSprite);


                                Audio.Play("bellsfx");
                                Audio.Play("cheersfx");
                                Audio.Play("punchsfx");
                                Game.audioCue.Stop(AudioStopOptions.Immediate);

                                // The end cue only replaces the stopped cue outside single and tag
                                // championship modes. In those modes nothing new starts here.
                                if (Game.singlechampMode == false && Game.tagchampMode == false)
                                {
                                    Game.audioCue = Audio.Play("end");
                                }

                            }
                            // In steel-man and steel-men matches a pin scores a point and the bout
                            // continues. psteelCount rises, and the opponent is reset to level 1,
                            // 230 energy and no hits, with the three sprite and bell shown.
                            if (Game.Match.name == "steel-man" || Game.Match.name == "steel-men")
                            {
                                psteelCount++;
                                pfocus.phitCount = 0;
                                pfocus.plevel = 1;
                                pfocus.penergy = 230;

                                T2DSceneObject countSprite = newObj.Clone() as T2DSceneObject;
                                Vector2 pImpact = new Vector2(pfocus.pmodel.Position.X, pfocus.pmodel.Position.Y - 15);
                                countSprite.Position = pImpact;
                                countSprite.Layer = 0;
                                TorqueObjectDatabase.Instance.Register(countSprite);
                                Audio.Play("bellsfx");
                                Audio.Play("cheersfx");
                                Audio.Play("punchsfx");

                            }
                            // In survival the pinned opponent is set inactive rather than declared
                            // loser. A plex pin also returns this wrestler to move.
                            if (Game.Match.name == "survival")
                            {

                                pfocus.pactive = false;
                                T2DSceneObject countSprite = newObj.Clone() as T2DSceneObject;
                                Vector2 pImpact = new Vector2(pfocus.pmodel.Position.X, pfocus.pmodel.Position.Y - 15);
                                countSprite.Position = pImpact;
                                countSprite.Layer = 0;
                                TorqueObjectDatabase.Instance.Register(countSprite);
                                Audio.Play("bellsfx");
                                Audio.Play("cheersfx");
                                Audio.Play("punchsfx");

                                if (pstate == "pplex")
                                {
                                    pcondition = "move";
                                }

                            }
                        }
                        // A pplexrec opponent whose energy is above 9 is not pinned, and this
                        // wrestler goes back to move. This check uses the opponent state as it is
                        // after the count-3 handling above.
                        if (pfocus.pstate == "pplexrec" && pfocus.penergy > 9)
                        {
                            pcondition = "move";
                        }

                    }
                }
            }

            if (channel == 4)
            {
                // Crowd cheer is limited to the match state, so this trigger is silent on other
                // screens that play the same animations.
                if (Game.state == "match")
                {
                    Audio.Play("cheersfx");
                }

            }

        }
        }
}
