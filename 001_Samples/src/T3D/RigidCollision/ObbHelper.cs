/*
 * Support queries on an oriented box given as a matrix plus a size of half extents. The matrix
 * rows are the box axes and its translation is the centre. For a direction, the methods return the
 * facing face, the extreme corner, or the interval the box covers when projected. This lets the
 * box be compared with other shapes along chosen axes.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D.RigidCollision
{
    internal class ObbHelper
    {
        // Get the face of a box.
        public static void GetSupportFace(ref Matrix mat, Vector3 size, Vector3 vector, Vector3[] face)
        {
            Vector3 axis, axis1, axis2;
            // The largest-magnitude component of vector picks the face axis. On a tie between X
            // and Y the Y/Z branch runs, and any tie with Z picks Z.
            if (Math.Abs(vector.X) > Math.Abs(vector.Y))
            {
                if (Math.Abs(vector.X) > Math.Abs(vector.Z))
                {
                    axis = MatrixUtil.MatrixGetRow(0, ref mat);
                    axis *= size.X;
                    if (vector.X < 0)
                    {
                        axis *= -1;
                    }
                    axis1 = size.Y * MatrixUtil.MatrixGetRow(1, ref mat);
                    axis2 = size.Z * MatrixUtil.MatrixGetRow(2, ref mat);
                }
                else
                {
                    axis = MatrixUtil.MatrixGetRow(2, ref mat);
                    axis *= size.Z;
                    if (vector.Z < 0)
                    {
                        axis *= -1;
                    }
                    axis1 = size.X * MatrixUtil.MatrixGetRow(0, ref mat);
                    axis2 = size.Y * MatrixUtil.MatrixGetRow(1, ref mat);
                }
            }
            else
            {
                if (Math.Abs(vector.Y) > Math.Abs(vector.Z))
                {
                    axis = MatrixUtil.MatrixGetRow(1, ref mat);
                    axis *= size.Y;
                    if (vector.Y < 0)
                    {
                        axis *= -1;
                    }
                    axis1 = size.X * MatrixUtil.MatrixGetRow(0, ref mat);
                    axis2 = size.Z * MatrixUtil.MatrixGetRow(2, ref mat);
                }
                else
                {
                    axis = MatrixUtil.MatrixGetRow(2, ref mat);
                    axis *= size.Z;
                    if (vector.Z < 0)
                    {
                        axis *= -1;
                    }
                    axis1 = size.X * MatrixUtil.MatrixGetRow(0, ref mat);
                    axis2 = size.Y * MatrixUtil.MatrixGetRow(1, ref mat);
                }
            }

            // The face centre is the box centre pushed out along the signed axis, and the four
            // corners follow in order around the face. face needs room for four entries.
            Vector3 cen = mat.Translation + axis;
            face[0] = cen - axis1 - axis2;
            face[1] = cen - axis1 + axis2;
            face[2] = cen + axis1 + axis2;
            face[3] = cen + axis1 - axis2;
        }

        public static Vector3 GetSupportPointLocal(ref Matrix mat, Vector3 size, Vector3 vector)
        {
            Vector3 pos = mat.Translation;            
            // Each component's sign chooses the corner along that axis, with zero counting as
            // positive.
            pos += ((vector.X < 0.0f) ? -1.0f : 1.0f) * size.X * MatrixUtil.MatrixGetRow(0, ref mat);
            pos += ((vector.Y < 0.0f) ? -1.0f : 1.0f) * size.Y * MatrixUtil.MatrixGetRow(1, ref mat);
            pos += ((vector.Z < 0.0f) ? -1.0f : 1.0f) * size.Z * MatrixUtil.MatrixGetRow(2, ref mat);
            return pos;
        }

        public static Vector3 GetSupportPoint(ref Matrix mat, Vector3 size, Vector3 vector)
        {
            Matrix nmat;
            // The inverse matrix with TransformNormal carries a world direction into the box's own
            // axes, ignoring translation, before the signs are tested.
            Matrix.Invert(ref mat, out nmat);
            Vector3 vec;
            Vector3.TransformNormal(ref vector, ref nmat, out vec);
            return GetSupportPointLocal(ref mat, size, vec);
        }

        // Get the obb min and max when projected onto an axis.
        public static Vector2 GetSpan(ref Matrix mat, Vector3 size, Vector3 vector)
        {            
            // Since vector is a unit vector, the span of the
            // obb along the axis is the 'radius' of the
            // box vector along the axis, in both directions.
            float radius =
                Math.Abs(Vector3.Dot(vector, MatrixUtil.MatrixGetRow(0, ref mat))) * size.X +
                Math.Abs(Vector3.Dot(vector, MatrixUtil.MatrixGetRow(1, ref mat))) * size.Y +
                Math.Abs(Vector3.Dot(vector, MatrixUtil.MatrixGetRow(2, ref mat))) * size.Z;

            // Return the span, the axis dist from the origin
            // plus/minus the radius computed above.
            float dist = Vector3.Dot(vector, mat.Translation);
            // With identity axes, size (1,2,3), centre (0,5,0) and vector (0,1,0), radius is 2 and
            // dist is 5, so the span is (3,7).
            return new Vector2(dist - radius, dist + radius);
        }
    }
}
