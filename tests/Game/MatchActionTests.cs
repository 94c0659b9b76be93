using System;
using ArcadeWrestling;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.T2D;
using Xunit;
using Game = ArcadeWrestling.Game;

namespace Tests.Wrestling
{
    // The in-match actions a player drives from the keyboard (WrestlerInput) in a match against the CPU.
    public class MatchActionTests
    {
        static Wrestler _human;
        static Wrestler _cpu;

        static void ToMatch(int type)
        {
            // The player at Controller 1 is wrestlers[0], and the CPU is wrestlers[1].
            MatchRun.ToMatch(type, new[] { "Controller 1", "Computer AI" });
            _human = Game.wrestlers[0];
            _cpu = Game.wrestlers[1];
        }

        static float Dx()
        {
            return _cpu.pmodel.Position.X - _human.pmodel.Position.X;
        }

        static float Dy()
        {
            return _cpu.pmodel.Position.Y - _human.pmodel.Position.Y;
        }

        static string Away()
        {
            // The direction pointing away from the CPU along X.
            return Dx() > 0 ? "Left" : "Right";
        }

        // Original style: B (K) kicks the CPU standing in reach, which reels (kickhit).
        [Fact]
        public void AKickMakesTheCpuReel()
        {
            ToMatch(0);
            MatchRun.Play(() => _human.pstate == "kick" && _cpu.pstate == "kickhit", 60, () =>
            {
                // K is fed only when both wrestlers are fine and the CPU is 10 to 16 units away in
                // X and within 2.5 in Y, inside kick reach.
                if (InputFeed.Idle && _human.pcondition == "fine" && _cpu.pcondition == "fine" && Math.Abs(Dx()) > 10 && Math.Abs(Dx()) < 16 && Math.Abs(Dy()) < 2.5)
                    InputFeed.Feed("K");
            });
            Assert.Equal("dizzy", _cpu.pcondition);
        }

        // Y (I) runs; the run bounces off the ropes and comes back; X (J) on the way drops a running strike on the
        // downed CPU (lined up with it first, not pinning it).
        [Fact]
        public void ARunBouncesOffTheRopesAndTheRunningStrikeHitsTheDownedCpu()
        {
            ToMatch(0);
            bool bounced = false;
            float energy = 0;
            // Slot 12 is the first downrun slot, so this is the running strike on a downed
            // wrestler.
            MatchRun.Play(() => _human.pstate == _human.myMoves[12][0] && _cpu.pcondition == "downhit", 120, () =>
            {
                bounced |= _human.pstate == "bounce";
                energy = _cpu.penergy;
                if (!InputFeed.Idle)
                    return;
                if (_human.pcondition == "fine" && _cpu.pcondition == "down" && Math.Abs(Dy()) < 2)
                {
                    // Cleared as each run starts, so only a bounce from this run lets the strike
                    // be fed.
                    bounced = false;
                    InputFeed.Feed(Away() + "+I");
                }
                else if (_human.pcondition == "fine" && _cpu.pcondition == "down")
                    InputFeed.Feed(Dy() > 0 ? "Down" : "Up");
                else if (_human.pcondition == "runInControl" && _human.pstate == "run" && bounced && Dx() * _human.pDirection > 0 && Math.Abs(Dx()) < 18)
                    InputFeed.Feed("J");
                else if (_human.pcondition != "runInControl")
                    MatchRun.Fight();
            });
            Assert.True(bounced);
            Assert.True(_cpu.penergy < energy);
        }

        // While dragging, X (J) whips the CPU into the ropes; it bounces back and A (M) catches it with the whip move.
        [Fact]
        public void AnIrishWhipSendsTheCpuOffTheRopes_AndACatchOnTheWayBackTakesItDown()
        {
            ToMatch(0);
            bool bounced = false;
            // Slot 14 is the first iwhip slot. Its second sequence is the receiver's, which the
            // final assert checks.
            MatchRun.Play(() => _human.pstate == _human.myMoves[14][0] && _cpu.pcondition == "grappleReceive", 120, () =>
            {
                bounced |= _cpu.pstate == "bounce";
                if (!InputFeed.Idle)
                    return;
                if (_human.pcondition == "drag")
                    InputFeed.Feed("J");
                else if (_cpu.pcondition == "runOutOfControl")
                {
                    // M is fed only as the CPU runs back toward the player (Dx against its
                    // direction) within 30 units.
                    if (_human.pcondition == "fine" && bounced && _cpu.pstate == "run" && Dx() * _cpu.pDirection < 0 && Math.Abs(Dx()) < 30)
                        InputFeed.Feed("M");
                }
                else
                {
                    bounced = false;
                    MatchRun.Fight();
                }
            });
            Assert.Equal(_human.myMoves[14][1], _cpu.pstate);
        }

        // The player drags the CPU, worn down (level 3), backing into the ropes and throws it out, follows through the
        // ropes (Y toward them), picks up the chair the scene keeps outside (X), drops it (A), picks it up again and hits
        // the CPU with it (X): the chair breaks. Then back into the ring from the apron (Y toward it).
        [Fact]
        public void ThePlayerThrowsTheCpuOut_FollowsThroughTheRopes_AndAChairShotBreaksTheChair()
        {
            ToMatch(0);
            MatchRun.Play(() => _cpu.pcondition == "fine", 1);
            // Energy 80 and level 3 put the CPU past level 2, so the drag branch backs it toward
            // the ropes.
            _cpu.penergy = 80;
            _cpu.plevel = 3;
            T2DSceneObject chair = (T2DSceneObject)RenveBex.Torque.Core.TorqueObjectDatabase.Instance.FindObject("chair");
            T2DSceneObject broken = (T2DSceneObject)RenveBex.Torque.Core.TorqueObjectDatabase.Instance.FindObject("chairBroken");
            bool thrown = false, exited = false, dropping = false, dropped = false;
            float energy = 0;
            MatchRun.Play(() => broken.Visible, 300, () =>
            {
                thrown |= _cpu.pstate == "throwoutyes";
                exited |= _human.pstate == "ropeexit";
                if (dropping && !_human.pchair)
                {
                    // The drop counts only if the player went through pickupweapon and the chair
                    // shows on the ground again.
                    dropped = _human.pstate == "pickupweapon" && chair.Visible;
                    dropping = false;
                }
                if (!InputFeed.Idle)
                    return;
                if (_human.pwhere == "ring")
                {
                    if (_human.pcondition == "drag" && _cpu.plevel > 2)
                        InputFeed.Feed(Away());
                    else if (_human.pcondition == "fine" && _cpu.pwhere == "outside")
                        InputFeed.Feed((_cpu.pmodel.Position.X > 0 ? "Right" : "Left") + "+I");
                    else if (_cpu.pwhere == "ring" && _cpu.pcondition != "down")
                        MatchRun.Fight();
                }
                else if (_human.pwhere == "outside" && _human.pcondition != "fine")
                    MatchRun.Fight();
                else if (_human.pwhere == "outside")
                {
                    // Once the player is outside past X 51 or Y 44 and the chair is hidden, it is
                    // placed 4 units below the player.
                    if (!chair.Visible && !_human.pchair && (Math.Abs(_human.pmodel.Position.X) > 51 || _human.pmodel.Position.Y > 44))
                    {
                        chair.Position = _human.pmodel.Position + new Vector2(0, 4);
                        chair.Visible = true;
                    }
                    // Holding the chair, the player heads for the CPU; otherwise for a point 8
                    // below the chair.
                    Vector2 to = _human.pchair ? _cpu.pmodel.Position : chair.Position + new Vector2(0, 8);
                    Vector2 d = to - _human.pmodel.Position;
                    if (!_human.pchair && !chair.Visible)
                        return;
                    else if (_human.pchair && !dropped && !dropping)
                    {
                        dropping = true;
                        InputFeed.Feed("M");
                    }
                    else if (!_human.pchair && _human.distanceToXY(to.X, to.Y, 6, 6))
                        InputFeed.Feed("J");
                    else if (Math.Abs(d.X) > (_human.pchair ? 14 : 4))
                        InputFeed.Feed(d.X > 0 ? "Right" : "Left");
                    else if (Math.Abs(d.Y) > 2)
                        InputFeed.Feed(d.Y > 0 ? "Down" : "Up");
                    else if (_human.pchair && _cpu.pcondition == "fine")
                    {
                        // Energy is taken as the swing starts, so the later assert measures the
                        // chair hit.
                        energy = _cpu.penergy;
                        InputFeed.Feed("J");
                    }
                }
            });
            Assert.True(thrown);
            Assert.True(exited);
            Assert.True(dropped);
            Assert.False(_human.pchair);
            Assert.False(chair.Visible);
            Assert.True(_cpu.penergy < energy);

            // Back in from the apron: Y toward the ring.
            MatchRun.Play(() => _human.pwhere == "ring", 60, () =>
            {
                if (InputFeed.Idle && _human.pcondition == "fine")
                    InputFeed.Feed((_human.pmodel.Position.X < 0 ? "Right" : "Left") + "+I");
            });
            Assert.Equal("stand", _human.pstate);
        }

        // With the CPU down, the player walks to the far corner and climbs the turnbuckle (Up with Right), then A (M)
        // dives onto the CPU; waiting up there without A, the player dives anyway after 3 s.
        [Fact]
        public void ThePlayerClimbsTheTurnbuckleAndDivesOntoTheDownedCpu()
        {
            ToMatch(0);
            bool climbed = false;
            float energy = 0;
            MatchRun.Play(() => _human.pcondition == "topropestrike" && _cpu.pcondition == "downhit", 300, () =>
            {
                climbed |= _human.pcondition == "topropewait";
                if (!InputFeed.Idle)
                    return;
                if (_human.pcondition == "topropewait")
                {
                    if (_cpu.pcondition == "down")
                    {
                        energy = _cpu.penergy;
                        InputFeed.Feed("M");
                    }
                }
                else if (_human.pcondition == "drag")
                    InputFeed.Feed(_cpu.plevel < 4 ? "M" : "J");
                else if (_cpu.pcondition != "down")
                    MatchRun.Fight();
                else if (_human.pcondition == "fine")
                    InputFeed.Feed(_human.pmodel.Position.Y > -9 ? "Up" : _human.pmodel.Position.X < 24.4 ? "Right" : "Up+Right");
            });
            Assert.True(climbed);
            Assert.True(_cpu.penergy < energy);

            // Up again and waiting, without A: the dive comes by itself after 3 s.
            bool waiting = false;
            MatchRun.Play(() => waiting && _human.pcondition == "topropestrike", 120, () =>
            {
                waiting |= _human.pcondition == "topropewait";
                if (InputFeed.Idle && _human.pcondition == "fine")
                    InputFeed.Feed(_human.pmodel.Position.Y > -9 ? "Up" : _human.pmodel.Position.X < 24.4 ? "Right" : "Up+Right");
            });
        }

        // In the steel cage the player whips the CPU (X while dragging) into the cage wall, and drags it (backing
        // away) into the wall head first.
        [Fact]
        public void InTheCageAnIrishWhipSendsTheCpuIntoTheWall_AndADragToTheWallSmashesItsHead()
        {
            ToMatch(6);
            bool whipped = false, smashed = false;
            MatchRun.Play(() => whipped && smashed, 300, () =>
            {
                whipped |= _cpu.pstate == "cageiwhiprec";
                smashed |= _cpu.pstate == "headsmashrec";
                if (!InputFeed.Idle)
                    return;
                // The whip comes first; once it has landed, the player backs away to drag the CPU
                // head first into the wall.
                if (_human.pcondition == "drag")
                    InputFeed.Feed(whipped ? Away() : "J");
                else if (_cpu.pcondition != "down" && _cpu.pcondition != "runOutOfControl")
                    MatchRun.Fight();
            });
            // Neither cage move ends the match.
            Assert.Equal("match", Game.state);
        }

        // The player lets the CPU take them down a third time, then mashes the button of the colour shown (green A, blue X,
        // yellow Y, red B) while down: the bar fills and they get up.
        [Fact]
        public void DownedAThirdTimeThePlayerGetsUpByMashingTheButtonShown()
        {
            ToMatch(0);
            MatchRun.Play(() => _human.pcondition == "getup" && _human.miniwhite.Size.X > 36.25, 300, () =>
            {
                if (_human.pMinigame2 && (_human.pcondition == "down" || _human.pcondition == "downhit"))
                    MatchRun.Fight();
            });
            Assert.True(_human.pminigame2Winner);
        }

        [Fact]
        public void ThePauseMenuTogglesTheInstructions_AndResumingHidesThem()
        {
            ToMatch(0);
            // Each press waits until its condition holds: pause first, then each M toggles the
            // instructions.
            MatchRun.Press("Enter", () => Game.paused);
            MatchRun.Press("M", () => Game.instructions);
            MatchRun.Press("M", () => !Game.instructions);
            MatchRun.Press("M", () => Game.instructions);
            MatchRun.Press("Enter", () => !Game.paused);
            Assert.False(Game.instructions);
            Assert.Equal("match", Game.state);
        }
    }
}
