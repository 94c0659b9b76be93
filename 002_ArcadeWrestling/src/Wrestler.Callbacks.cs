/*
 * Scheduled callbacks and helpers that run a wrestler through a match: the entrance with a gradual
 * scale-up, breaking out of a drag grapple, starting the button mini game, picking a new opponent
 * and declaring the winner, and applying damage. Each static callback acts only while Game.state
 * is "match" and takes its wrestler from DataToSend. timeToSwitch starts the entrance and queues
 * scaleup, which keeps re-queuing itself through scaleup2 while the wrestler is still entering.
 * Most methods also change the focused opponent (pfocus), so both wrestlers' conditions move
 * together.
 */
using System;
using RenveBex;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;



namespace ArcadeWrestling
{
    public partial class Wrestler
    {
        /// <summary>
        /// Starts the entrance: the condition becomes "entering", the entrance animation plays, the
        /// model gets an upward velocity of 5, and the cheer sound plays.
        /// </summary>
        public static void timeToSwitch(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state == "match")
            {
                Wrestler thisWrestler = (Wrestler)scheduleEventArguments.DataToSend;
                thisWrestler.pcondition="entering";
                thisWrestler.animate("entrance", true);//walk into the ring
                thisWrestler.pmodel.Physics.VelocityY = 5;
                Audio.Play("cheersfx");
                //scale up here

                thisWrestler.pscale = 1;
                // The first growth tick comes after 100; later ticks are queued 50 apart by
                // scaleup2.
                Game.Instance.Engine.RealTimeSchedule.Schedule(100, scaleup, thisWrestler);
            }
        }



  
        /// <summary>
        /// Only queues the next scaleup tick, which keeps the growth loop going.
        /// </summary>
        public static void scaleup2(Wrestler w)
        {

            Game.Instance.Engine.RealTimeSchedule.Schedule(50, scaleup, w);

        }

        public static void scaleup(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state=="match")
            {
                Wrestler entrant = (Wrestler)scheduleEventArguments.DataToSend;

                // The loop runs only in "entering" or "entering2"; once the condition changes, the
                // else branch snaps the scale to its final 3.5 and no further tick is queued.
                if (entrant.pcondition == "entering" || entrant.pcondition == "entering2")
                {

                    // The "reveal" sprite fades by 0.05 per tick. When a step takes it below zero,
                    // the next tick sets it back to 0.
                    T2DStaticSprite r = (T2DStaticSprite)TorqueObjectDatabase.Instance.FindObject("reveal");
                    if (r.VisibilityLevel >= 0)
                    {
                        r.VisibilityLevel -= 0.05f;
                    }
                    else
                    {
                        r.VisibilityLevel = 0;
                    }

                    // Growing from 1 by 0.023 per tick reaches the 3.5 cap after about 109 ticks
                    // (2.5 / 0.023 ≈ 108.7). Reaching the cap does not stop the loop; only a
                    // change of condition does.
                    if (entrant.pscale < 3.5)
                    {
                        entrant.pscale += 0.023f;
                    }
                    else
                    {
                        entrant.pscale = 3.5f;
                    }
                    entrant.pmodel.ShapeScale = new Vector3(entrant.pscale);
                    scaleup2(entrant);
                }
                else
                {
                    entrant.pscale = 3.5f;
                    entrant.pmodel.ShapeScale = new Vector3(entrant.pscale);
                }
            }
        }

        /// <summary>
        /// Ends a drag grapple. It acts only if the attacker is still in "dragrec", so a grapple
        /// that has already moved on is left alone.
        /// </summary>
        public static void getoutofgrapple(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state == "match")
            {
                Wrestler attackingSide = (Wrestler)scheduleEventArguments.DataToSend;
                if (attackingSide.pcondition == "dragrec")
                {
                    attackingSide.stop();
                    attackingSide.pfocus.stop();
                    attackingSide.pcondition = "move";
                    attackingSide.pfocus.pcondition = "grappleReceive";
                    // The defender is counted as downed once more and loses energy scaled by
                    // energyDown; neither wrestler can be hit while standing.
                    attackingSide.pfocus.pnumberOfDowns++;
                    attackingSide.phittableStanding = false;
                    attackingSide.pfocus.phittableStanding = false;
                    attackingSide.pfocus.energyDown(4);
                    attackingSide.animate(attackingSide.myMoves[0][0], true);
                    attackingSide.pfocus.animate(attackingSide.myMoves[0][1], true);
                    // Outside the ring with Y below 44, the head-smash pair replaces the first
                    // move pair. The last animate calls decide which animation both wrestlers end
                    // up playing.
                    if (attackingSide.pwhere == "outside" && attackingSide.pmodel.Position.Y < 44f)
                    {
                        attackingSide.animate("headsmash", true);
                        attackingSide.pfocus.animate("headsmashrec", true);
                    }
                    else
                    {
                        attackingSide.animate(attackingSide.myMoves[0][0], true);
                        attackingSide.pfocus.animate(attackingSide.myMoves[0][1], true);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Starts the grapple mini game unless the defender was dizzy before the grapple, in which
        /// case the grappler wins it outright with no button prompt.
        /// </summary>
        public static void StartTheMiniGame(object sender, ScheduledEventArguments scheduleEventArguments)
        {
            if (Game.state == "match")
            {
                Wrestler grappler = (Wrestler)scheduleEventArguments.DataToSend;
                //check for dizzy
                if (grappler.pfocus.pDizzyBeforeIWasGrappled==true)
                {
                    grappler.pminigamewinner = true;
                    grappler.pfocus.pminigamewinner = false;
                }
                else
                {
                    Random r = new Random();
                    // Next(1, 5) returns 1 to 4, so exactly one of the four branches below runs.
                    // For example, 3 gives both wrestlers the goal button "a", and their input
                    // strings are cleared first.
                    int randomresult = r.Next(1, 5);
                    grappler.pmini = "";
                    grappler.pfocus.pmini = "";
                    if (randomresult == 1)
                    {
                        grappler.pminigoal = "x";
                        grappler.pfocus.pminigoal = "x";
                    }
                    if (randomresult == 2)
                    {
                        grappler.pminigoal = "y";
                        grappler.pfocus.pminigoal = "y";
                    }
                    if (randomresult == 3)
                    {
                        grappler.pminigoal = "a";
                        grappler.pfocus.pminigoal = "a";
                    }
                    if (randomresult == 4)
                    {
                        grappler.pminigoal = "b";
                        grappler.pfocus.pminigoal = "b";
                    }
                    MiniGame.StartMiniGame(grappler);
                }
                // Set in both branches, so the grappler's AI is always back to "fine" after this
                // call.
                grappler.pAICondition = "fine"; //fine, down, dizzy, outofcontrol
            }
        }
        /// <summary>
        /// Retargets this wrestler and, under king-of-the-ring rules, ends the match when no other
        /// wrestler is active. Game.wrestlers is indexed by pnum.
        /// </summary>
        public void switchfocus()
        {

            //check and see if all the other wrestlers are "done". If so, then we are the winner! (this is king of ring rules win)

            float best = 10000;//set to the worst sqrt
            float newbest;
            bool allothersdone = true;
            Wrestler newenemy = this.pfocus;
            int othersActive = 0;
            // The search runs only when the current focus is inactive, is facing someone else, is
            // down, done, still entering, or exiting in survival.
            if (this.pfocus.pactive == false || this.pfocus.pfocus != Game.wrestlers[this.pnum] || this.pfocus.pcondition=="down" ||  this.pfocus.pcondition == "done" || this.pfocus.pstate == "enter" || this.pfocus.pcondition == "surv-exit")
            {//change focus
                for (int i = 0; i < Game.wrestlers.Length; i++)
                {

 
                    newbest = this.distanceCheck(Game.wrestlers[i]);
                    if (Game.wrestlers[i].pactive == true && Game.wrestlers[i].pnum != this.pnum)
                    {
                        allothersdone = false;
                        othersActive++;
                    }
                    // Only active others in "fine", "down", "dizzy" or "onrope" can become the new
                    // target, and the nearest one wins. Because best starts at 10000, anyone at
                    // distance 10000 or more is ignored; if no one qualifies, the old focus is
                    // kept.
                    if (newbest < best && Game.wrestlers[i].pactive == true && Game.wrestlers[i].pnum != this.pnum)
                    {
                        if (Game.wrestlers[i].pcondition == "fine" || Game.wrestlers[i].pcondition == "down" || Game.wrestlers[i].pcondition == "dizzy" || Game.wrestlers[i].pcondition == "onrope")
                        {
                            newenemy = Game.wrestlers[i];
                            best = newbest;
                        }
                    }

                }
                // With no other active wrestler, this one wins. Every wrestler's condition becomes
                // "over", the music switches to the end cue, and a result image is chosen.
                if (allothersdone == true)
                {
                    for (int i = 0; i < Game.wrestlers.Length; i++)
                    {
                        Game.wrestlers[i].pcondition = "over";
                    }
                    this.stop();//in case they were running
                    this.animate("winner", false);
                    this.pdecision = "winner";
                    Game.audioCue.Stop(AudioStopOptions.Immediate);
                    Game.audioCue = Audio.Play("end");
                    Audio.Play("cheersfx");
                    // A CPU winner shows the loser image to the player. A human winner gets the
                    // rumble image with confetti in a rumble match, and the winner image
                    // otherwise.
                    if (this.pcontrol == "cpu")
                    {
                        Game.Match.message = "data/images/loser.png";
                    }
                    else
                    {
                        if (Game.Match.name == "rumble")
                        {
                            Game.Match.message = "data/images/kingRumble.png";
                            T2DParticleEffect particle = ((T2DParticleEffect)TorqueObjectDatabase.Instance.FindObject("confetti"));
                            particle.PlayEffect(true);
                        }
                        else
                        {
                            Game.Match.message = "data/images/winner.png";
                        }
                    }

                  
  


                }
                else
                {
                    // When two others are active and this CPU wrestler's nearest target is down,
                    // it switches to a wrestler in "fine" or "regain". If several match, the last
                    // one in array order whose index differs from pnum is chosen.
                    if (othersActive == 2)//next to the last guy down
                    {
                        if (newenemy.pstate == "down" && this.pcontrol == "cpu")
                        {
                            //find the other person controlling
                            for (int i = 0; i < Game.wrestlers.Length; i++)
                            {
                                //find the one that is not you
                                if (i != this.pnum)
                                {
                                    if (Game.wrestlers[i].pcondition == "fine" || Game.wrestlers[i].pcondition == "regain")
                                    {
                                        newenemy = Game.wrestlers[i];
                                    }
                                }


                            }

                        }

                    }


                    this.pfocus = newenemy;
                    // If the chosen target has left the match, a CPU wrestler stops and stands
                    // instead of chasing it.
                    if (this.pfocus.pcondition == "done" || this.pfocus.pcondition == "eliminated")//not in game anymore)
                    {

                        if (this.pcontrol == "cpu")
                        {
                            this.animate("stand", false);
                            this.stop();
                        }



                    }
                }

            }

        }
        /// <summary>
        /// Sets up the second mini game. The four coloured prompts are placed on the wrestler and
        /// hidden, the white one is shown offset by (-9.1, -2.982) at size 1 by 1.042, and the
        /// winner flag is cleared before the first element is picked.
        /// </summary>
        public void startTheSecondMiniGame()
        {
            this.pMinigame2 = true;
            Vector2 StandardPos = new Vector2(this.pmodel.MyRealX, this.pmodel.Position.Y);
            Vector2 TwoOverPos = new Vector2(this.pmodel.MyRealX - 9.1f, this.pmodel.Position.Y - 2.982f);//adjust for legends
            this.miniblue.SetPosition(StandardPos, true);
            this.miniyellow.SetPosition(StandardPos, true);
            this.minigreen.SetPosition(StandardPos, true);
            this.minired.SetPosition(StandardPos, true);
            this.miniwhite.SetPosition(TwoOverPos, true);
            this.miniblue.Visible = false;
            this.miniyellow.Visible = false;
            this.minigreen.Visible = false;
            this.minired.Visible = false;
            this.miniwhite.Visible = true;
            this.miniwhite.Size = new Vector2(1, 1.042f);
            this.pminigame2Winner = false;
            this.selectNextMiniGame2Element();
        }


        /// <summary>
        /// The damage dealt is amount × Match.damagefactor × Game.damage. The level is set from the
        /// new energy: above 80 and below 155 gives 2, 10 to 80 gives 3, below 10 gives 4, and 155
        /// or more leaves it unchanged. For example, with both factors at 1, energy 156 hit for 4
        /// becomes 152 and the level becomes 2. At exactly 80, the first test fails and the second
        /// gives 3.
        /// </summary>
        public void energyDown(int amount)
        {

            this.penergy = this.penergy - (amount * Game.Match.damagefactor * Game.damage);
            if (this.penergy < 155 && this.penergy > 80)
            {
                this.plevel = 2;
            }
            if (this.penergy <81 && this.penergy >= 10)
            {
                this.plevel = 3;
            }
            if (this.penergy < 10)
            {
                this.plevel = 4;
            }
        }

    }
}
