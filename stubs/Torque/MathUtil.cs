// Stand-in for the Torque X math utilities (RenveBex.Torque.MathUtil): the axis-aligned box Box3F and
// matrix row extraction, on top of the XNA math stand-in.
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
        /// The box around the eight corners of the box transformed by the matrix.
        /// </summary>
        public static Box3F Transform(ref Box3F box, ref Matrix matrix)
        {
            Vector3 corner = Vector3.Transform(box.Min, matrix);
            Box3F result = new Box3F(corner, corner);
            for (int i = 1; i < 8; i++)
            {
                Vector3 point = new Vector3((i & 1) != 0 ? box.Max.X : box.Min.X, (i & 2) != 0 ? box.Max.Y : box.Min.Y, (i & 4) != 0 ? box.Max.Z : box.Min.Z);
                result.Extend(Vector3.Transform(point, matrix));
            }
            return result;
        }
    }

    public static class MatrixUtil
    {
        /// <summary>
        /// Row 0, 1 or 2 of the matrix: its X, Y or Z axis.
        /// </summary>
        public static Vector3 MatrixGetRow(int row, ref Matrix matrix)
        {
            switch (row)
            {
                case 0:
                    return new Vector3(matrix.M11, matrix.M12, matrix.M13);
                case 1:
                    return new Vector3(matrix.M21, matrix.M22, matrix.M23);
                case 2:
                    return new Vector3(matrix.M31, matrix.M32, matrix.M33);
                default:
                    return new Vector3(matrix.M41, matrix.M42, matrix.M43);
            }
        }
    }
}
