// Stand-in for the math utilities of the Torque X engine (RenveBex.Torque.MathUtil): the axis-aligned box,
// matrix rows and the GUI rectangle, with only the members this code base calls.
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.MathUtil
{
    public struct Box3F
    {
        public Vector3 Min;
        public Vector3 Max;

        public Box3F(Vector3 min, Vector3 max)
        {
            Min = min;
            Max = max;
        }

        public Box3F(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
        {
            Min = new Vector3(minX, minY, minZ);
            Max = new Vector3(maxX, maxY, maxZ);
        }

        /// <summary>
        /// Grows the box to hold the point.
        /// </summary>
        public void Extend(Vector3 point)
        {
            Min = Vector3.Min(Min, point);
            Max = Vector3.Max(Max, point);
        }

        /// <summary>
        /// The axis-aligned box holding the eight transformed corners of the box.
        /// </summary>
        public static Box3F Transform(ref Box3F box, ref Matrix mat)
        {
            Vector3 corner = Vector3.Transform(box.Min, mat);
            Box3F result = new Box3F(corner, corner);
            for (int i = 1; i < 8; i++)
            {
                corner = new Vector3((i & 1) != 0 ? box.Max.X : box.Min.X, (i & 2) != 0 ? box.Max.Y : box.Min.Y,
                    (i & 4) != 0 ? box.Max.Z : box.Min.Z);
                corner = Vector3.Transform(corner, mat);
                result.Min = Vector3.Min(result.Min, corner);
                result.Max = Vector3.Max(result.Max, corner);
            }
            return result;
        }
    }

    public static class MatrixUtil
    {
        /// <summary>
        /// Row 0, 1 or 2 of the matrix: the local X, Y or Z axis in world space.
        /// </summary>
        public static Vector3 MatrixGetRow(int row, ref Matrix mat)
        {
            switch (row)
            {
                case 0: return new Vector3(mat.M11, mat.M12, mat.M13);
                case 1: return new Vector3(mat.M21, mat.M22, mat.M23);
                case 2: return new Vector3(mat.M31, mat.M32, mat.M33);
                default: return new Vector3(mat.M41, mat.M42, mat.M43);
            }
        }
    }

    public struct RectangleF
    {
        public RectangleF(Vector2 point, Vector2 extent)
        {
        }
    }
}
