// Stand-in for Torque X math utilities (RenveBex.Torque.MathUtil): RectangleF.
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.MathUtil
{
    public struct RectangleF
    {
        public Vector2 Point;
        public Vector2 Extent;

        public RectangleF(Vector2 point, Vector2 extent)
        {
            Point = point;
            Extent = extent;
        }
    }
}
