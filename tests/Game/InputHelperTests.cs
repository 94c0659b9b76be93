/*
 * Checks that InputHelper.IsNewPress reports a key or pad button only on the frame its press
 * begins, feeding input through InputFeed. Each frame advances the feed by 1/60 s before Update
 * reads it.
 */
using System;
using ArcadeWrestling;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests.Wrestling
{
    public class InputHelperTests
    {
        // One frame as the game runs it: the input moves on, then Update reads it.
        static void Frame()
        {
            InputFeed.Step(TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
            InputHelper.Update();
        }

        [Fact]
        public void APressCountsOnlyOnTheFrameItStarts()
        {
            InputFeed.Reset();
            // A first empty frame gives the helper a previous state with nothing held.
            Frame();
            InputFeed.Feed("M");
            // The second M, fed before any release, shows up again as a new press within the 30
            // frames, as does pad A.
            InputFeed.Feed("M");
            InputFeed.Feed("One.A");

            Frame();
            Assert.True(InputHelper.IsNewPress(Keys.M));
            Assert.False(InputHelper.IsNewPress(Keys.J));
            Frame();
            // M is still held on the next frame, so it no longer counts as new.
            Assert.False(InputHelper.IsNewPress(Keys.M));

            bool pressedAgain = false;
            bool padPressed = false;
            for (int i = 0; i < 30; i++)
            {
                Frame();
                pressedAgain |= InputHelper.IsNewPress(Keys.M);
                padPressed |= InputHelper.IsNewPress(Buttons.A);
            }
            Assert.True(pressedAgain);
            Assert.True(padPressed);
        }
    }
}
