// Stand-in for the XNA Framework 3.1 game timing (Microsoft.Xna.Framework.GameTime), with only the members this
// code base calls.
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        private TimeSpan _elapsedGameTime;
        private TimeSpan _totalGameTime;

        public GameTime()
        {
        }

        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            _totalGameTime = totalGameTime;
            _elapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime
        {
            get { return _elapsedGameTime; }
        }

        public TimeSpan TotalGameTime
        {
            get { return _totalGameTime; }
        }
    }
}
