// Stand-in for Torque X utilities (RenveBex.Torque.Util): Assert.
using System;

namespace RenveBex.Torque.Util
{
    public static class Assert
    {
        /// <summary>Stops with the message when the condition is false.</summary>
        public static void Fatal(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }
}
