/*
 * Runs one wrestler's per-frame logic by reading and writing string-valued state fields on this
 * wrestler, on its focus opponent (`pfocus`) and on its partner (`ppartner`). The frame first does
 * match-wide work: chair and cage sprites, the button-matching minigame, the shadow, hot tags and
 * the championship confirm. While `pactive` is set it then handles rope hits, grapples, Irish
 * whips, crashes and get-ups, and hands control to `WrestlerAI.AI` or `WrestlerInput` depending on
 * `pcontrol`. Inactive wrestlers in survival matches instead walk out of the ring. Several
 * transitions arm delayed callbacks on `RealTimeSchedule`, and the first frame after `Game.state`
 * becomes "match" performs the setup that the rest of this method depends on, such as `pshadow`
 * and the minigame sprites.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Materials;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.Util;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace ArcadeWrestling {
    public partial class Wrestler {

        // Default Method
        public void WrestlerUpdate() {
            // Chair held or chair shot: position the chair sprites
            if (pchair || pstate == "chairshot") {
                // Both chair sprites are looked up by name every frame, and only the one matching
                // the facing direction is shown. The hand offset subtracts `pDirection`, so the
                // chair sits one unit behind the hand on the side the wrestler faces away from.
                T2DSceneObject chairR = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairRight");
                T2DSceneObject chairL = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("chairLeft");
                Vector2 chairPos = new Vector2(pmodel.MyHandX - pDirection, pmodel.MyHandY + 3f);

                // The chair is drawn one layer below the wrestler model, so the wrestler's arm
                // renders over it.
                chairR.Layer = pmodel.Layer - 1;
                chairL.Layer = pmodel.Layer - 1;

                // The fixed ±20 tilt is applied only while the chair is held. During "chairshot"
                // the rotation is left as it is, so the swing is not overwritten each frame.
                if (pstate != "chairshot") {
                    chairR.SetRotation(20, true);
                    chairL.SetRotation(-20, true);
                }

                // Set visibility by facing direction
                if (pDirection == 1) {
                    // When `pDirection` is 1, only the right-facing chair is shown and moved. If
                    // `pDirection` is neither 1 nor -1, neither sprite is touched.
                    chairR.Visible = true;
                    chairL.Visible = false;
                    chairR.SetPosition(chairPos, true);
                }
                if (pDirection == -1) {
                    chairR.Visible = false;
                    chairL.Visible = true;
                    chairL.SetPosition(chairPos, true);
                }
            }
            // Handling the Cage
            if (Game.Match.name == "cage") {
                // Once the opponent's condition becomes "cagewin", a wrestler still in "fine" is
                // switched to "cagelost" exactly once, because the "fine" check fails on every
                // later frame.
                if (pcondition == "fine" && pfocus.pcondition == "cagewin") {
                    pcondition = "cagelost";
                    animate("energystart", false);
                    stop();
                }

                T2DSceneObject yAndUp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("YandUp");
                // The "YandUp" indicator is shown while either wrestler is above the -6 Y line and
                // not in the "cageout" state. Otherwise it is hidden, so it tracks both wrestlers
                // every frame.
                if ((pmodel.Position.Y < -6f && pstate != "cageout") || (pfocus.pmodel.Position.Y < -6f && pfocus.pstate != "cageout")) {
                    yAndUp.Visible = true;
                }
                else yAndUp.Visible = false;
            }

            // Grapple receiver without a grappler: check for a frozen state
            if (pstate == "grapplerec" && pfocus.pstate != "grapple")
            {
                // This schedules a `checkIfFrozen` callback 1000 later on every frame in which
                // this wrestler is a grapple receiver while its focus is no longer in "grapple".
                Game.Instance.Engine.RealTimeSchedule.Schedule(1000, new ScheduledEventDelegate(checkIfFrozen));
            }

            // Determine if wrestler went off the screen
            if (pmodel.Position.X < -5000) {
                stop();
                pactive = false;
                pcondition = "done";
            }

            // Kicking wrestler back into fine state if man they wrestled has gone into fine state
            if (pcondition == "mademychoice" || pcondition == "playingthegame") {
                // The "mademychoice" and "playingthegame" conditions last only while the opponent
                // is outside "fine". As soon as the opponent returns to "fine", this wrestler is
                // reset to a standing, hittable "fine" state.
                if (pfocus.pcondition == "fine") {
                    pcondition = "fine";
                    animate("stand", false);
                    pAICondition = "fine";
                    phittableStanding = true;
                    stop();
                }
            }
           // Switching focus regularly for rolling match types
            if (Game.Match.name == "royal" || Game.Match.name == "rumble" || Game.Match.name == "survival" || Game.Match.name == "steel-men") {
                    // In these multi-wrestler match types `switchfocus` runs on every frame in
                    // which the wrestler is "fine" or in "runningstrike". Their focus can
                    // therefore change between frames.
                    if (pcondition == "fine" || pcondition == "runningstrike") {
                        switchfocus();
                    }
            }

            // Minigame 2 (button matching, speed depends on energy)
            if (pMinigame2) {
                // The step size for the button minigame is taken from this wrestler's own energy.
                // The ranges are tested in order, and a later match overwrites an earlier one, so
                // at energy 92.5 the value is first set to 1 and then to 0.5. Energy of 231 or
                // more matches no range and keeps the default of 1.
                float speed = 1f;

                if (penergy < 231f && penergy > 184f) {
                    speed = 2f;
                }
                if (penergy < 185f && penergy > 138f) {
                    speed = 1.5f;
                }
                if (penergy < 139f && penergy > 92f) {
                    speed = 1f;
                }
                if (penergy < 93f && penergy > 66f) {
                    speed = 0.5f;
                }
                if (penergy < 67f) {
                    speed = 0.4f;
                }
                // In an elimination or cage minigame the step is taken from the opponent's energy
                // instead and replaces the value chosen above. A fresher opponent gives a smaller
                // step: opponent energy 200 gives 0.3, and energy below 67 gives 0.7.
                if (pcondition == "eliminate" || pcondition == "cage") {
                    if (pfocus.penergy < 231f && pfocus.penergy > 184f) {
                        speed = 0.3f;
                    }
                    if (pfocus.penergy < 185f && pfocus.penergy > 138f) {
                        speed = 0.35f;
                    }
                    if (pfocus.penergy < 139f && pfocus.penergy > 92f) {
                        speed = 0.4f;
                    }
                    if (pfocus.penergy < 93f && pfocus.penergy > 66f) {
                        speed = 0.5f;
                    }
                    if (pfocus.penergy < 67f) {
                        speed = 0.7f;
                    }
                }
                // The chosen step is doubled before use. For example, own energy 200 gives 2 and
                // then 4, so each correct press widens the white bar by 4.
                speed *= 2;

                //green
                if (!this.buttonY && !this.buttonB && !this.buttonA && !this.buttonX && (GamePad.GetState(this.pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(this.pi).IsKeyDown(Keys.M))) {
                    // All four colour handlers require every button latch to be clear, and each
                    // sets its own latch. A held button therefore counts once, and no other colour
                    // registers until the latches are cleared in the player-input section, which
                    // runs later in the frame.
                    this.buttonA = true;
                    float n = 0f;
                    // A press is correct when the coloured sprite for that button is the one
                    // currently visible. A correct press adds the step to the white bar's X size,
                    // and crossing 36.25 wins the minigame.
                    if (this.minigreen.Visible) {
                        n = this.miniwhite.Size.X + speed;
                        // Winning hides the bar, records `pminigame2Winner`, ends the minigame and
                        // sets `ptimeToGetUp`, which the "down" handling below uses to start the
                        // get-up.
                        if (n > 36.25) {
                            this.minigreen.Visible = false;
                            this.miniwhite.Visible = false;
                            this.pminigame2Winner = true;
                            this.pMinigame2 = false;
                            this.ptimeToGetUp = true;
                        }
                        else {
                            // A correct press that does not yet pass 36.25 picks the next colour
                            // through `selectNextMiniGame2Element`. The widened size is still
                            // written below.
                            this.selectNextMiniGame2Element();
                        }
                    }
                    else {
                        // A wrong press shrinks the bar: by the step on "easy" and by twice the
                        // step on "medium". On "hard", or any other difficulty value, `n` ends as
                        // 1, and any result at or below zero is also raised to 1. For example,
                        // width 5, step 4 on "medium" gives -3, which becomes 1.
                        if (Game.difficulty == "easy") {
                            n = this.miniwhite.Size.X - speed * 1f;
                        }
                        if (Game.difficulty == "medium") {
                            n = this.miniwhite.Size.X - speed * 2f;
                        }
                        if (Game.difficulty == "hard" || n <= 0f) {
                            n = 1f;
                        }
                    }
                    // The bar's height is fixed at 1.042, so only its width changes. The width
                    // carries over between presses and minigame rounds unless it is set elsewhere.
                    this.miniwhite.Size = new Vector2(n, 1.042f);
                }//blue
                // Blue handler: the same rules as green, driven by the X button or the J key.
                if (!this.buttonY && !this.buttonB && !this.buttonA && !this.buttonX && (GamePad.GetState(this.pi).Buttons.X == ButtonState.Pressed || Keyboard.GetState(this.pi).IsKeyDown(Keys.J))) {
                    this.buttonX = true;
                    float n = 0f;
                    if (this.miniblue.Visible) {
                        n = this.miniwhite.Size.X + speed;
                        if (n > 36.25) {
                            this.miniblue.Visible = false;
                            this.miniwhite.Visible = false;
                            this.pminigame2Winner = true;
                            this.pMinigame2 = false;
                            this.ptimeToGetUp = true;
                        }
                        else {
                            this.selectNextMiniGame2Element();
                        }
                    }
                    else {
                        if (Game.difficulty == "easy") {
                            n = this.miniwhite.Size.X - speed * 1f;
                        }
                        if (Game.difficulty == "medium") {
                            n = this.miniwhite.Size.X - speed * 2f;
                        }
                        if (Game.difficulty == "hard" || n <= 0f) {
                            n = 1f;
                        }
                    }
                    this.miniwhite.Size = new Vector2(n, 1.042f);
                }//yellow
                if (!this.buttonY && !this.buttonB && !this.buttonA && !this.buttonX && (GamePad.GetState(this.pi).Buttons.Y == ButtonState.Pressed || Keyboard.GetState(this.pi).IsKeyDown(Keys.I))) {
                    this.buttonY = true;
                    float n = 0f;
                    if (this.miniyellow.Visible) {
                        n = this.miniwhite.Size.X + speed;
                        if (n > 36.25) {
                            this.miniyellow.Visible = false;
                            this.miniwhite.Visible = false;
                            this.pminigame2Winner = true;
                            this.pMinigame2 = false;
                            this.ptimeToGetUp = true;
                        }
                        else {
                            this.selectNextMiniGame2Element();
                        }
                    }
                    else {
                        if (Game.difficulty == "easy") {
                            n = this.miniwhite.Size.X - speed * 1f;
                        }
                        if (Game.difficulty == "medium") {
                            n = this.miniwhite.Size.X - speed * 2f;
                        }
                        if (Game.difficulty == "hard" || n <= 0f) {
                            n = 1f;
                        }
                    }
                    this.miniwhite.Size = new Vector2(n, 1.042f);
                }//red
                // Red handler: the same rules as green, driven by the B button or the K key.
                if (!this.buttonY && !this.buttonB && !this.buttonA && !this.buttonX && (GamePad.GetState(this.pi).Buttons.B == ButtonState.Pressed || Keyboard.GetState(this.pi).IsKeyDown(Keys.K))) {
                    this.buttonB = true;
                    float n = 0f;
                    if (this.minired.Visible) {
                        n = this.miniwhite.Size.X + speed;
                        if (n > 36.25) {
                            this.minired.Visible = false;
                            this.miniwhite.Visible = false;
                            this.pminigame2Winner = true;
                            this.pMinigame2 = false;
                            this.ptimeToGetUp = true;
                        }
                        else {
                            this.selectNextMiniGame2Element();
                        }
                    }
                    else {
                        if (Game.difficulty == "easy") {
                            n = this.miniwhite.Size.X - speed * 1f;
                        }
                        if (Game.difficulty == "medium") {
                            n = this.miniwhite.Size.X - speed * 2f;
                        }
                        if (Game.difficulty == "hard" || n <= 0f) {
                            n = 1f;
                        }
                    }
                    this.miniwhite.Size = new Vector2(n, 1.042f);
                }
                
            }

                // Checking reset condition
                if (pcondition != "waitingformatch") {
                // Handling placements of shadows
                Vector2 v2p = new Vector2(pmodel.MyRealX, pmodel.Position.Y);
                // The shadow normally follows the model's real X and current Y. During rope entry
                // and entrance it uses the feet Y instead.
                if (this.pstate == "ropeenter" || this.pstate == "entrance") {
                    v2p = new Vector2(pmodel.MyRealX, pmodel.MyFeetY);
                }
                // Finished wrestlers, and eliminated wrestlers in rumble and royal matches, have
                // their shadow moved to X -10000 rather than hidden.
                if (pcondition == "done" || (Game.Match.name == "rumble" && pcondition == "eliminated") || (Game.Match.name == "royal" && pcondition == "eliminated")) {
                    v2p = new Vector2(-10000f, 0f);
                }
                // This needs `pshadow` to exist. It is created by the match-start block at the end
                // of this method, and the "waitingformatch" guard skips this block until then.
                pshadow.Position = v2p;
                pshadow.Layer = pmodel.Layer + 1;
               
            }

            // Hot Tag situations
            if (Game.Match.name == "tag") {
                // A hot tag fires for a wrestler that is not active and holds `phottag` while its
                // partner's energy is strictly between 90 and 100.
                if (ppartner.penergy < 100 && ppartner.penergy > 90 && phottag && !this.pactive) {
                    // All four hot-tag flags, on both teams, are cleared, so the trigger cannot
                    // fire again for anyone until something sets a flag again.
                    phottag = false;
                    ppartner.phottag = false;
                    pfocus.ppartner.phottag = false;
                    pfocus.phottag = false;

                    pcurrentlyhot = true;
                    // `pcurrentlyhot` stays set until the `stophottag` callback runs after 40000.
                    Game.Instance.Engine.RealTimeSchedule.Schedule(40000, new ScheduledEventDelegate(stophottag));
                    animate("hotready", false);
                }

                // Representing that the wrestler is in hot tag
                if (pcurrentlyhot) {
                    // While hot, the "fire" sprite is moved each frame to the wrestler's real X,
                    // offset 9.3 on Y.
                    T2DSceneObject fire = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("fire");
                    Vector2 pos = new Vector2(pmodel.MyRealX, pmodel.Position.Y - 9.3f);
                    fire.SetPosition(pos, true);
                }
            }

            // Championship victory
            if (pcondition == "champ") {
                // Confirming a championship uses a release-then-press edge. `buttonA` must first
                // be seen released, so a press still held from earlier does not immediately move
                // `Game.state` to "matchover2".
                if (GamePad.GetState(pi).Buttons.A == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.M)) {
                    buttonA = false;
                }
                if (!buttonA && (GamePad.GetState(pi).Buttons.A == ButtonState.Pressed || Keyboard.GetState(this.pi).IsKeyDown(Keys.M))) {
                    buttonA = true;
                    Game.state = "matchover2";
                }
            }

            // Active wrestler in the match
            if (this.pactive) {
                // Keep the wrestler within the boundaries
                boarderControl();
                // Ring and outside boundaries depend on the depth position
                this.pboundsXLeft = (this.pmodel.Position.Y + 113.25) / -4.125;
                // The ring bounds are symmetric about X 0 and scale linearly with Y. For example,
                // Y 0 gives about ±27.45 for the ropes and about ±61.81 for the outside area,
                // while Y -10 gives about ±25.03 for the ropes.
                this.pboundsXRight = (this.pmodel.Position.Y + 113.25) / 4.125;
                this.poutboundsXRight = (this.pmodel.Position.Y + 304.303) / 4.923;
                this.poutboundsXLeft = (this.pmodel.Position.Y + 304.303) / -4.923;
                // Punched into the ropes
                if (this.pstate == "punchhit" && this.pwhere == "ring") {
                    // Pushed against the right ropes
                    if (this.pDirection == -1 && this.pmodel.Position.X > this.pboundsXRight) {
                        // A wrestler hit while facing left and pushed past the right rope is
                        // pinned to the rope in the "onrope" condition. The next check mirrors
                        // this for the left rope. This condition enables the cage and elimination
                        // moves that follow.
                        this.stop();
                        this.animate("oprope", true);
                        this.pcondition = "onrope";
                        this.pmodel.Position = new Vector2((float)this.pboundsXRight, this.pmodel.Position.Y);
                    }
                    // Same thing, on the left ropes
                    if (this.pDirection == 1 && this.pmodel.Position.X < this.pboundsXLeft) {
                        this.stop();
                        this.animate("oprope", true);
                        this.pcondition = "onrope";
                        this.pmodel.Position = new Vector2((float)this.pboundsXLeft, this.pmodel.Position.Y);
                    }
                }
                // Opponent on the ropes in a cage match: cage move
                if (this.distanceTo(pfocus.pname, 9, 2) && this.pcondition == "fine"
                    && this.pfocus.pcondition == "onrope" && Game.Match.name == "cage" && this.pcontrol != "cpu") {
                    // A non-CPU "fine" wrestler near an opponent on the ropes in a cage match
                    // performs the cage move. The attacker is placed 8 units ahead of the opponent
                    // along the opponent's facing, and the opponent is then shifted 7 units the
                    // other way from its own current X.
                    Vector2 v2 = new Vector2();
                    v2.Y = this.pfocus.pmodel.Position.Y;
                    v2.X = this.pfocus.pmodel.Position.X + (8f * this.pfocus.pDirection);
                    this.pmodel.SetPosition(v2, true);
                    v2.X = this.pfocus.pmodel.Position.X - (7 * this.pfocus.pDirection);
                    this.pfocus.pmodel.SetPosition(v2, true);
                    this.animate("ropecage", true);
                    this.pfocus.animate("ropecagerec", true);

                    // The opponent ends in "grappleReceive" and this wrestler in "move". The
                    // grapple check further down requires "fine", so it cannot trigger on the same
                    // frame.
                    this.pcondition = "move";
                    this.pfocus.pcondition = "grappleReceive";

                    this.stop();
                }
                // Opponent on the ropes without a referee: elimination move
                if (this.distanceTo(pfocus.pname, 9, 2) && this.pcondition == "fine"
                    && this.pfocus.pcondition == "onrope" && !Game.Match.referee && this.pcontrol != "cpu") {

                    // Without a referee, the same setup becomes an elimination using offsets of 6
                    // and 5. It also starts the button minigame, where "eliminate" makes the step
                    // depend on the opponent's energy.
                    Vector2 v2 = new Vector2();
                    v2.Y = this.pfocus.pmodel.Position.Y;
                    v2.X = this.pfocus.pmodel.Position.X + (6f * this.pfocus.pDirection);
                    this.pmodel.SetPosition(v2, true);
                    v2.X = this.pfocus.pmodel.Position.X - (5 * this.pfocus.pDirection);
                    this.pfocus.pmodel.SetPosition(v2, true);
                    this.animate("elim", true);
                    this.pfocus.animate("elimrec", true);

                    this.pcondition = "eliminate";
                    this.pfocus.pcondition = "eliminaterec";
                    this.stop();

                    startTheSecondMiniGame();
                }

                // Grapple when close to the opponent
                if (this.distanceTo(this.pfocus.pname, 9, 2) && !this.pchair && !this.pfocus.pchair && this.pcondition == "fine" && (this.pfocus.pcondition == "fine" || this.pfocus.pcondition == "dizzy" || this.pfocus.pcondition == "regain")) {
                    // A grapple starts when both wrestlers are close, neither holds a chair, this
                    // wrestler is "fine" and the opponent is "fine", "dizzy" or "regain". Both
                    // dizzy flags are cleared first, so only this grapple can set them again.
                    this.pfocus.pDizzyBeforeIWasGrappled = false;
                    this.pDizzyBeforeIWasGrappled = false;
                    this.stop();
                    this.pfocus.stop();
                    if (Game.grapplestyle == "original") {
                        // In the original style, a dizzy or regaining opponent is flagged here.
                        // The check against the flag below then always makes this wrestler the
                        // grappler.
                        if (this.pfocus.pcondition == "dizzy" || this.pfocus.pcondition == "regain") {
                            this.pfocus.pDizzyBeforeIWasGrappled = true;
                        }
                        // When two CPU wrestlers meet, `Next(1, 3)` returns 1 or 2, so each side
                        // wins the grapple half the time.
                        if (this.pcontrol == "cpu" && this.pfocus.pcontrol == "cpu") {
                            System.Random random = new System.Random();
                            if (random.Next(1, 3) == 1) {
                                // The opponent's focus is set to the wrestler stored at this
                                // wrestler's `pnum` index, so the pair face each other during the
                                // grapple.
                                this.pfocus.pfocus = Game.wrestlers[this.pnum];
                                if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X) {
                                    this.pDirection = 1;
                                }
                                else {
                                    this.pDirection = -1;
                                }
                                this.pcondition = "grappled";
                                this.pfocus.pcondition = "grapple";
                                this.animate("grapplerec", false);
                                this.pfocus.animate("grapple", false);

                                // The grappler is moved next to the receiver, 10 units away on the
                                // side given by the grappler's facing, and each model's
                                // `Rotation2` is set so the pair face each other.
                                float y = this.pmodel.Position.Y;
                                float x;
                                if (this.pfocus.pDirection == -1) {
                                    x = this.pmodel.Position.X + 10f;
                                    this.pmodel.Rotation2 = right;
                                    this.pfocus.pmodel.Rotation2 = left;
                                }
                                else {
                                    x = this.pmodel.Position.X - 10f;
                                    this.pfocus.pmodel.Rotation2 = right;
                                    this.pmodel.Rotation2 = left;
                                }
                                this.pfocus.pmodel.Position = new Vector2(x, y);
                            }
                            else { 
                                // This branch and the final `else` below are the same: this
                                // wrestler grapples, and its model is placed 10 units from the
                                // opponent.
                                this.pfocus.pfocus = Game.wrestlers[this.pnum];
                                if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X) {
                                    this.pfocus.pDirection = -1;
                                }
                                else {
                                    this.pfocus.pDirection = 1;
                                }
                                this.pcondition = "grapple";
                                this.pfocus.pcondition = "grappled";
                                this.animate("grapple", false);
                                this.pfocus.animate("grapplerec", false);

                                float y = this.pfocus.pmodel.Position.Y;
                                float x;
                                if (this.pDirection == -1) {
                                    x = this.pfocus.pmodel.Position.X + 10f;
                                    this.pfocus.pmodel.Rotation2 = right;
                                    this.pmodel.Rotation2 = left;
                                }
                                else {
                                    this.pmodel.Rotation2 = right;
                                    this.pfocus.pmodel.Rotation2 = left;
                                    x = this.pfocus.pmodel.Position.X - 10f;
                                }
                                this.pmodel.Position = new Vector2(x, y);
                            }
                        } else if (this.pfocus.phitCount < this.phitCount && !this.pfocus.pDizzyBeforeIWasGrappled) {
                            this.pfocus.pfocus = Game.wrestlers[this.pnum];
                            if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X) {
                                this.pDirection = 1;
                            }
                            else {
                                this.pDirection = -1;
                            }
                            this.pcondition = "grappled";
                            this.pfocus.pcondition = "grapple";
                            this.animate("grapplerec", false);
                            this.pfocus.animate("grapple", false);

                            float y = this.pmodel.Position.Y;
                            float x;
                            if (this.pfocus.pDirection == -1) {
                                x = this.pmodel.Position.X + 10f;
                                this.pmodel.Rotation2 = right;
                                this.pfocus.pmodel.Rotation2 = left;
                            }
                            else {
                                x = this.pmodel.Position.X - 10f;
                                this.pfocus.pmodel.Rotation2 = right;
                                this.pmodel.Rotation2 = left;
                            }
                            this.pfocus.pmodel.Position = new Vector2(x, y);
                        }
                        else {
                            this.pfocus.pfocus = Game.wrestlers[this.pnum];
                            if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X) {
                                this.pfocus.pDirection = -1;
                            }
                            else {
                                this.pfocus.pDirection = 1;
                            }
                            this.pcondition = "grapple";
                            this.pfocus.pcondition = "grappled";
                            this.animate("grapple", false);
                            this.pfocus.animate("grapplerec", false);

                            float y = this.pfocus.pmodel.Position.Y;
                            float x;
                            if (this.pDirection == -1) {
                                x = this.pfocus.pmodel.Position.X + 10f;
                                this.pfocus.pmodel.Rotation2 = right;
                                this.pmodel.Rotation2 = left;
                            }
                            else {
                                this.pmodel.Rotation2 = right;
                                this.pfocus.pmodel.Rotation2 = left;
                                x = this.pfocus.pmodel.Position.X - 10f;
                            }
                            this.pmodel.Position = new Vector2(x, y);
                        }
                        // Every original-style grapple schedules `StartTheMiniGame` after 500 with
                        // this wrestler as its argument. The opponent's direction is then set
                        // opposite to this wrestler's.
                        Game.Instance.Engine.RealTimeSchedule.Schedule(500, new ScheduledEventDelegate(StartTheMiniGame), this);
                        if (this.pDirection == -1) {
                            this.pfocus.pDirection = 1;
                        }
                        else {
                            this.pfocus.pDirection = -1;
                        }
                    }
                    // In the "japan" style both wrestlers enter "fireproGrapple" and the outcome
                    // is stored in `firepro`. It is random between two CPUs, "notyet" when a human
                    // is involved, and forced to "winner" for this wrestler against a dizzy or
                    // regaining opponent.
                    if (Game.grapplestyle == "japan") {
                        this.pfocus.pfocus = Game.wrestlers[this.pnum];
                        if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X) {
                            this.pfocus.pDirection = -1;
                        }
                        else {
                            this.pfocus.pDirection = 1;
                        }
                        if (this.pcontrol == "cpu" && this.pfocus.pcontrol == "cpu") {
                            System.Random random2 = new System.Random();
                            if (random2.Next(1, 3) == 1) {
                                this.firepro = "winner";
                                this.pfocus.firepro = "loser";
                            }
                            else {
                                this.firepro = "loser";
                                this.pfocus.firepro = "winner";
                            }
                        }
                        else {
                            this.firepro = "notyet";
                            this.pfocus.firepro = "notyet";
                        }
                        if (this.pfocus.pcondition == "dizzy" || this.pfocus.pcondition == "regain") {
                            this.firepro = "winner";
                            this.pfocus.firepro = "loser";
                        }
                        this.pcondition = "fireproGrapple";
                        this.pfocus.pcondition = "fireproGrapple";
                        this.animate("grapplefirepro", false);
                        this.pfocus.animate("grapplefirepro", false);

                        // This wrestler is placed 10 units from the opponent using the same facing
                        // rule as the original style.
                        float y = this.pfocus.pmodel.Position.Y;
                        float x;
                        if (this.pDirection == -1) {
                            x = this.pfocus.pmodel.Position.X + 10f;
                            this.pfocus.pmodel.Rotation2 = right;
                            this.pmodel.Rotation2 = left;
                        }
                        else {
                            this.pmodel.Rotation2 = right;
                            this.pfocus.pmodel.Rotation2 = left;
                            x = this.pfocus.pmodel.Position.X - 10f;
                        }
                        this.pmodel.Position = new Vector2(x, y);
                    }
                }

                // Top rope move: home in on the opponent
                if (this.pcondition == "topropestrike" && this.ptopropemove) {
                    // During a top-rope strike, the X and Y velocities steer toward the opponent
                    // at ±20 and stop inside a dead zone of 7 on X and 1 on Y.
                    if (this.pmodel.Position.X > this.pfocus.pmodel.Position.X + 7f) {
                        this.pmodel.Physics.VelocityX = -20f;
                    }
                    else if (this.pmodel.Position.X < this.pfocus.pmodel.Position.X - 7f) {
                        this.pmodel.Physics.VelocityX = 20f;
                    }
                    else {
                        this.pmodel.Physics.VelocityX = 0f;
                    }
                    if (this.pmodel.Position.Y > this.pfocus.pmodel.Position.Y + 1f) {
                        this.pmodel.Physics.VelocityY = -20f;
                    }
                    else if (this.pmodel.Position.Y < this.pfocus.pmodel.Position.Y - 1f) {
                        this.pmodel.Physics.VelocityY = 20f;
                    }
                    else {
                        this.pmodel.Physics.VelocityY = 0f;
                    }
                }

                // CPU-controlled wrestler
                if (pcontrol == "cpu") {
                    // CPU wrestlers are driven by `WrestlerAI.AI`. Only in the "over" condition is
                    // `WrestlerInput` also called, after releasing `buttonA`, so a human can
                    // advance a CPU-held screen.
                    WrestlerAI.AI(Game.wrestlers[pnum]);
                    if (this.pcondition == "over") {
                        if (GamePad.GetState(this.pi).Buttons.A == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.M)) {
                            buttonA = false;
                        }
                        WrestlerInput();
                    }
                }
                // Player-controlled wrestler
                if (this.pcontrol != "cpu") {

                    // Map control to player index
                    if (pcontrol == "one") {
                        // `pcontrol` selects the gamepad and keyboard index read for the rest of
                        // this frame and by `WrestlerInput`. Any value other than "one" to "four"
                        // keeps the previous index.
                        pi = PlayerIndex.One;
                    }
                    if (pcontrol == "two") {
                        pi = PlayerIndex.Two;
                    }
                    if (pcontrol == "three") {
                        pi = PlayerIndex.Three;
                    }
                    if (pcontrol == "four") {
                        pi = PlayerIndex.Four;
                    }

                    // Release button and stick flags
                    if (GamePad.GetState(this.pi).Buttons.A == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.M)) {
                        // Each latch is cleared only when both the gamepad button and its mapped
                        // key (M, K, J or I) are up. The minigame handlers above and
                        // `WrestlerInput` depend on these latches for one-shot presses.
                        buttonA = false;
                    }
                    if (GamePad.GetState(this.pi).Buttons.B == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.K)) {
                        buttonB = false;
                    }
                    if (GamePad.GetState(this.pi).Buttons.X == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.J)) {
                        buttonX = false;
                    }
                    if (GamePad.GetState(this.pi).Buttons.Y == ButtonState.Released && Keyboard.GetState(this.pi).IsKeyUp(Keys.I)) {
                        buttonY = false;
                    }
                    // The stick latch is cleared only when neither arrow key is down and the stick
                    // is inside ±0.8 on that axis.
                    if (!Keyboard.GetState(this.pi).IsKeyDown(Keys.Down) &&
                        !Keyboard.GetState(this.pi).IsKeyDown(Keys.Up) &&
                        GamePad.GetState(this.pi).ThumbSticks.Left.Y < 0.8f &&
                        GamePad.GetState(this.pi).ThumbSticks.Left.Y > -0.8f) {
                        this.stickY = false;
                    }
                    if (!Keyboard.GetState(this.pi).IsKeyDown(Keys.Left) &&
                        !Keyboard.GetState(this.pi).IsKeyDown(Keys.Right) &&
                        GamePad.GetState(this.pi).ThumbSticks.Left.X < 0.8f &&
                        GamePad.GetState(this.pi).ThumbSticks.Left.X > -0.8f) {
                        this.stickY = false;
                    }

                    // Input is read after the latches are updated, so a button released on this
                    // frame can already register a new press.
                    this.WrestlerInput();
                }

                // Irish whip: running out of control
                if (pcondition == "runOutOfControl") {
                    // When a whipped wrestler comes within 4 units of the rope it faces, it is
                    // placed 3 units inside the rope. For example, with the right bound at 27.45
                    // it is placed at 24.45.
                    if (this.pDirection == 1 && this.pboundsXRight - this.pmodel.Position.X < 4.0f && this.pstate == "run" && this.pwhere == "ring") {
                        this.pmodel.Position = new Vector2((float)(this.pboundsXRight - 3.0), this.pmodel.Position.Y);
                        // In a cage match the wrestler hits the cage instead of bouncing. It is
                        // knocked down, its down count goes up and it loses energy through
                        // `energyDown(2)`.
                        if (Game.Match.name == "cage") {
                            this.animate("cageiwhiprec", true);
                            this.pcondition = "strikeReceive";
                            this.pnumberOfDowns++;
                            this.phittableStanding = false;
                            this.energyDown(2);
                        }
                        else {
                            // Outside a cage the wrestler bounces off the ropes, and
                            // `Game.resetRopes` is scheduled after 800.
                            this.animate("bounce", false);
                            Game.Instance.Engine.RealTimeSchedule.Schedule(800, new ScheduledEventDelegate(Game.resetRopes));
                        }
                        this.stop();
                    }
                    // The irish whip (right to left)
                    if (this.pDirection == -1 && this.pmodel.Position.X - this.pboundsXLeft < 4.0f && this.pstate == "run" && this.pwhere == "ring") {
                        this.pmodel.Position = new Vector2((float)(this.pboundsXLeft + 3.0), this.pmodel.Position.Y);
                        if (Game.Match.name == "cage") {
                            this.animate("cageiwhiprec", true);
                            this.pcondition = "strikeReceive";
                            this.pnumberOfDowns++;
                            this.phittableStanding = false;
                            this.energyDown(2);
                        }
                        else {
                            this.animate("bounce", false);
                            Game.Instance.Engine.RealTimeSchedule.Schedule(800, new ScheduledEventDelegate(Game.resetRopes));
                        }
                        this.stop();
                    }
                    // A whipped wrestler who reaches an opponent waiting in "iwhipready", and is
                    // not mid-bounce, is caught. The catcher plays an animation from `myMoves` and
                    // this wrestler plays the matching receiving animation.
                    if (this.distanceTo(this.pfocus.pname, 17, 3) && this.pstate != "bounce" && pfocus.pcondition == "iwhipready") {
                        this.stop();
                        this.pfocus.stop();
                        this.pcondition = "grappleReceive";
                        this.pfocus.pcondition = "move";
                        this.energyDown(3);
                        this.pnumberOfDowns++;
                        // At `plevel` 4 the catch uses move slot 15, and at any other level slot
                        // 14. In both, element 0 is the catcher's animation and element 1 is the
                        // receiver's.
                        if (this.plevel == 4) {
                            this.pfocus.animate(this.pfocus.myMoves[15][0], true);
                            this.animate(this.pfocus.myMoves[15][1], true);
                        }
                        else {
                            this.pfocus.animate(this.pfocus.myMoves[14][0], true);
                            this.animate(this.pfocus.myMoves[14][1], true);
                        }

                        // The receiver is placed 16 units from the catcher, a wider gap than the
                        // 10 used for a standing grapple.
                        float y = this.pfocus.pmodel.Position.Y;
                        float x;
                        if (this.pDirection == -1) {
                            x = this.pfocus.pmodel.Position.X + 16f;
                            this.pfocus.pmodel.Rotation2 = right;
                            this.pmodel.Rotation2 = left;
                        }
                        else {
                            this.pmodel.Rotation2 = right;
                            this.pfocus.pmodel.Rotation2 = left;
                            x = this.pfocus.pmodel.Position.X - 16f;
                        }
                        this.pmodel.Position = new Vector2(x, y);
                    }
                }
                // A controlled run bounces off the ropes the same way as a whip, but never
                // triggers the cage damage.
                if (pcondition == "runInControl") {
                    if (this.pDirection == 1 && this.pboundsXRight - this.pmodel.Position.X < 4.0f && this.pstate == "run" && this.pwhere == "ring") {
                        this.pmodel.Position = new Vector2((float)(this.pboundsXRight - 3.0), this.pmodel.Position.Y);
                        this.animate("bounce", false);
                        Game.Instance.Engine.RealTimeSchedule.Schedule(800, new ScheduledEventDelegate(Game.resetRopes));
                        this.stop();
                    }
                    // The irish whip (right to left)
                    if (this.pDirection == -1 && this.pmodel.Position.X - this.pboundsXLeft < 4.0f && this.pstate == "run" && this.pwhere == "ring") {
                        this.pmodel.Position = new Vector2((float)(this.pboundsXLeft + 3.0), this.pmodel.Position.Y);
                        this.animate("bounce", false);
                        Game.Instance.Engine.RealTimeSchedule.Schedule(800, new ScheduledEventDelegate(Game.resetRopes));
                        this.stop();
                    }

                    // Keep the running speed
                    if (pstate == "run") {
                        // While in the "run" state the speed is forced to 40 in the facing
                        // direction every frame.
                        if (this.pDirection == -1) {
                            this.pmodel.Physics.VelocityX = -40f;
                        }
                        if (this.pDirection == 1) {
                            this.pmodel.Physics.VelocityX = 40f;
                        }

                    }
                    // Pushing the stick or arrow key against the running direction ends a
                    // controlled run and returns to "fine", except during a bounce.
                    if (this.pstate != "bounce" && this.pDirection == -1 && (GamePad.GetState(this.pi).ThumbSticks.Left.X > 0.0f || (Keyboard.GetState(this.pi).IsKeyDown(Keys.Right)))) {
                        this.pcondition = "fine";
                        this.animate("stand", false);
                        this.pAICondition = "fine";
                        this.phittableStanding = true;
                        this.stop();
                    }
                    if (this.pstate != "bounce" && this.pDirection == 1 && (GamePad.GetState(this.pi).ThumbSticks.Left.X < 0.0f || (Keyboard.GetState(this.pi).IsKeyDown(Keys.Left)))) {
                        this.pcondition = "fine";
                        this.animate("stand", false);
                        this.pAICondition = "fine";
                        this.phittableStanding = true;
                        this.stop();
                    }
                }
                // Outside the ring, a run crashes when X passes the outer bound, or when Y is
                // below 44 and X is past -51 going right (or 51 going left), since `&&` binds
                // before `||`. The crash shakes the camera, resets the hit count and costs 3
                // energy.
                if ((pcondition == "runInControl" || pcondition == "runOutOfControl") && pwhere == "outside" 
                    && (pmodel.MyRealX > poutboundsXRight ||
                    pmodel.Position.Y < 44 && pmodel.MyRealX > -51f)) {
                    Game.ShakeTheCamera();
                    this.phitCount = 0;
                    this.animate("hitdown", true);
                    Game.slam(pcontrol, pfocus.pcontrol);
                    this.stop();
                    this.pcondition = "strikeReceive";
                    this.pnumberOfDowns++;
                    this.phittableStanding = false;
                    this.energyDown(3);
                } else if ((pcondition == "runInControl" || pcondition == "runOutOfControl") && pwhere == "outside"
                    && (pmodel.MyRealX < poutboundsXLeft ||
                    pmodel.Position.Y < 44 && pmodel.MyRealX < 51f)) {
                    Game.ShakeTheCamera();
                    this.phitCount = 0;
                    this.animate("hitdown", true);
                    Game.slam(pcontrol, pfocus.pcontrol);
                    this.stop();
                    this.pcondition = "strikeReceive";
                    this.pnumberOfDowns++;
                    this.phittableStanding = false;
                    this.energyDown(3);
                }
                // A dizzy wrestler standing in "standingdizzy" recovers to "fine" once
                // `ptimeToGetUp` is set, for example by winning the minigame.
                if (this.pcondition == "dizzy" && this.pstate == "standingdizzy" && ptimeToGetUp) {
                    this.pcondition = "fine";
                    this.animate("stand", false);
                    this.pAICondition = "fine";
                    this.phittableStanding = true;
                    this.stop();
                }
                // A downed wrestler is stopped every frame. Getting up needs `ptimeToGetUp` and a
                // decision other than "loser", and it ends any running minigame.
                if (this.pcondition == "down") {
                    this.stop();
                    if (this.ptimeToGetUp && this.pdecision != "loser") {
                        this.pcondition = "getup";
                        stopTheSecondMiniGame();
                        if (pwhere == "ring") {
                            // In the ring the get-up animation and a Y velocity of ±15 depend on
                            // whether Y is above 10 and on the facing direction. The ±15 moves the
                            // wrestler toward the other side of the 10 line.
                            if (this.pmodel.Position.Y > 10f) {
                                if (pDirection == 1) {
                                    this.animate("getupdown", false);
                                }
                                else {
                                    this.animate("getupup", false);
                                }
                                this.pmodel.Physics.VelocityY = -15f;
                            }
                            else {
                                if (this.pDirection == 1) {
                                    this.animate("getupup", false);
                                }
                                else {
                                    this.animate("getupdown", false);
                                }
                                this.pmodel.Physics.VelocityY = 15f;
                            }
                        }
                        // Outside the ring a single "getup" animation is used with no Y movement.
                        if (pwhere == "outside") {
                            this.animate("getup", false);
                        }
                    }
                }

                // When in survival mode, all wrestlers who aren't the last one standing must find their way out of the ring
            } else if (Game.Match.name == "survival") {
                // Inactive survival wrestlers count how many wrestlers are still active. The exit
                // logic runs only while more than one is active.
                int active = 0;
                for (int i = 0; i < Game.wrestlers.Length; i++) {
                    if (Game.wrestlers[i].pactive) {
                        active++;
                    }
                }

                // Checks for if you're more than just one wrestler left standing
                if (active > 1) {
                    // A downed inactive wrestler gets up into "surv-getup", and its minigame is
                    // stopped.
                    if (this.pcondition == "down" && this.pcondition != "surv-getup") {
                        this.animate("getup", false);
                        this.pcondition = "surv-getup";
                        this.stopTheSecondMiniGame();
                    }
                    // In "surv-exit" the wrestler faces right and walks at 20 until within 4 of
                    // the right rope. It is then placed 3 units outside the rope, made unhittable
                    // and set to "surv-out".
                    if (this.pcondition == "surv-exit") {
                        this.pDirection = 1;
                        this.pmodel.Rotation2 = right;
                        this.animate("walk", true);
                        this.pmodel.Physics.VelocityX = 20f;
                        if ((double)this.pboundsXRight - this.pmodel.Position.X < 4.0) {
                            this.pmodel.Physics.VelocityX = 0f;
                            this.pcondition = "surv-out";
                            this.phittableStanding = false;
                            this.animate("ropeexit", true);
                            this.pmodel.Position = new Vector2((float)this.pboundsXRight + 3f, this.pmodel.Position.Y);
                        }
                    }
                }
            }

            // Match start setup
            if (this.pcondition == "waitingformatch" && Game.state == "match") {
                // The first frame of the match clones the named "shadow" template, registers the
                // clone and keeps it as this wrestler's own shadow on layer 30. The shadow code
                // near the top needs this before it runs.
                T2DSceneObject shadowTemp = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("shadow");
                T2DSceneObject shadow = (T2DSceneObject)shadowTemp.Clone();
                shadow.Position = new Vector2(pmodel.Position.X, pmodel.Position.Y);
                TorqueObjectDatabase.Instance.Register(shadow);
                shadow.Layer = 30;
                pshadow = shadow;

                // The per-match fields are reset here, and the animation-trigger callback is
                // hooked to this wrestler's `OnAnimationTrigger`.
                phittableStanding = true;
                phitCount = 0;
                plevel = 1;
                this.pmodel.OnAnimationTrigger = new T2DShape3D.OnAnimationTriggerDelegate(this.OnAnimationTrigger);
                ptimeToGetUp = true;
                pabm = false;
                pnumberOfDowns = 0;
                pdecision = "notyet";

                // Player one gets the minigame sprites with suffix 1, and players two to four
                // share the suffix-2 set. A "cpu" wrestler gets neither, so these fields keep any
                // earlier value.
                if (pcontrol == "one") {
                    this.miniblue = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniblue1");
                    this.minigreen = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("minigreen1");
                    this.minired = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("minired1");
                    this.miniyellow = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniyellow1");
                    this.miniwhite = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniwhite1");
                }
                if (pcontrol == "two" || pcontrol == "three" || pcontrol == "four") {
                    this.miniblue = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniblue2");
                    this.minigreen = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("minigreen2");
                    this.minired = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("minired2");
                    this.miniyellow = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniyellow2");
                    this.miniwhite = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("miniwhite2");
                }
                this.pminigame2Winner = false;
                this.pcurrentlyhot = false;
                // Rumble entrants switch later; everyone else starts standing
                if (Game.Match.name == "rumble" && pstate == "enter") {
                    // A rumble entrant still in "enter" stays in "waitingformatch", and
                    // `timeToSwitch` is scheduled after 10. Every other wrestler becomes "fine"
                    // and stands at once.
                    Game.Instance.Engine.RealTimeSchedule.Schedule(10, new ScheduledEventDelegate(timeToSwitch), this);
                } else {
                    this.pcondition = "fine";
                    this.animate("stand", false);
                }
            }
            // A "fine" wrestler always faces its focus, and a horizontal distance of exactly zero
            // counts as facing right.
            if (pcondition == "fine") {
                if ((this.pfocus.pmodel.MyRealX - this.pmodel.MyRealX) >= 0) {
                    this.pmodel.Rotation2 = right;
                    this.pDirection = 1;
                }
                else {
                    this.pmodel.Rotation2 = left;
                    this.pDirection = -1;
                }
            }

        }
    }
}
