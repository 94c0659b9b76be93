/*
 * Clips a convex polygon against a set of half-spaces and carries a per-vertex edge byte through
 * the clipping. For each plane, a vertex is kept when its dot product with the axis is at most the
 * plane distance. The ClipRect overloads fill static axis and distance arrays for a rectangle and
 * pass them to ClipPlanes. All work uses static scratch arrays, so the polygon and edge arrays
 * handed back refer to buffers that the next call overwrites, and calls must not overlap.
 */
using RenveBex.Torque.Util;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    internal class ClipPoly
    {
        /// <summary>
        /// Axes for the rectangle centred on the origin are set once in the static constructor.
        /// _planeAxes2 is refilled by the oriented ClipRect on every call.
        /// </summary>
        private static Vector3[] _planeAxes = new Vector3[4];
        private static Vector3[] _planeAxes2 = new Vector3[4];
        private static float[] _planeDists = new float[4];
        /// <summary>
        /// Eight slots are needed because each plane adds at most one vertex, so a quad clipped by
        /// four planes stays within eight.
        /// </summary>
        private static Vector3[] _buffer = new Vector3[8];
        private static Vector3[] _buffer2 = new Vector3[8];
        private static byte[] _edge = new byte[8];
        private static byte[] _edge2 = new byte[8];

        static ClipPoly()
        {
            _planeAxes[0] = new Vector3(1, 0, 0);
            _planeAxes[1] = new Vector3(-1, 0, 0);
            _planeAxes[2] = new Vector3(0, 1, 0);
            _planeAxes[3] = new Vector3(0, -1, 0);
        }

        public static int ClipPlanes(ref Vector3[] poly, ref byte[] edge, ref int vertCount,
            Vector3[] planeAxes, float[] planeDists)
        {
            // The caller's arrays are only read. Output goes to the scratch pair, which alternate
            // roles between passes.
            Vector3[] inPoly = poly;
            Vector3[] outPoly = _buffer;
            byte[] inEdge = edge;
            byte[] outEdge = _edge;
            // Edge bit i is added to new vertices only when exactly three planes are given.
            bool check = planeAxes.Length == 3;
            // The loop stops early once one vertex or none remains.
            for (int i = 0; i < planeAxes.Length && vertCount > 1; i++)
            {
                Vector3 axis = planeAxes[i];
                float dist = planeDists[i];
                int newCount = 0;
                // The walk over edges s to e starts with the closing edge, from the last vertex to
                // the first.
                int s = vertCount - 1;
                float sDist = Vector3.Dot(inPoly[s], axis);
                int sIn = sDist <= dist ? 1 : 0;

                for (int e = 0; e < vertCount; e++)
                {
                    float eDist = Vector3.Dot(inPoly[e], axis);
                    int eIn = eDist <= dist ? 1 : 0;
                    if ((eIn ^ sIn) != 0)
                    {
                        // A crossing vertex keeps only the edge bits that both endpoints share.
                        outEdge[newCount] = (byte)(inEdge[e] & inEdge[s]);
                        if (check)
                        {
                            outEdge[newCount] |= (byte)(1 << i);
                        }
                        // The new point is interpolated to the plane: with sDist 0, eDist 4 and
                        // dist 1, it lies a quarter of the way from s to e.
                        outPoly[newCount++] = inPoly[s] +
                            (inPoly[e] - inPoly[s]) * (dist - sDist) / (eDist - sDist);
                    }
                    if (eIn != 0)
                    {
                        outEdge[newCount] = inEdge[e];
                        outPoly[newCount++] = inPoly[e];
                    }

                    s = e;
                    sDist = eDist;
                    sIn = eIn;
                }
                // After the first pass the caller's arrays drop out of the rotation. Substituting
                // _buffer2 makes the swap leave later passes reading _buffer and writing _buffer2,
                // alternating.
                if (inPoly == poly)
                {
                    inPoly = _buffer2;
                    inEdge = _edge2;
                }
                TorqueUtil.Swap(ref inPoly, ref outPoly);
                TorqueUtil.Swap(ref inEdge, ref outEdge);
                vertCount = newCount;
            }
            // poly and edge now point at whichever scratch buffer holds the last pass, not at the
            // caller's arrays.
            poly = inPoly;
            edge = inEdge;

            return vertCount;
        }

        public static int ClipRect(ref Vector3[] poly, ref byte[] edge, ref int vertCount, Vector3 rectSize)
        {
            // This keeps points with -X <= x <= X and -Y <= y <= Y in the polygon's own space; Z
            // is not limited.
            _planeDists[0] = _planeDists[1] = rectSize.X;
            _planeDists[2] = _planeDists[3] = rectSize.Y;
            return ClipPlanes(ref poly, ref edge, ref vertCount, _planeAxes, _planeDists);
        }

        public static int ClipRect(ref Vector3[] poly, ref byte[] edge, ref int vertCount,
            ref Vector3 x, ref Vector3 y, ref Vector3 p, ref Vector3 rectSize)
        {
            _planeAxes2[0] = x;
            _planeAxes2[1] = -x;
            _planeAxes2[2] = y;
            _planeAxes2[3] = -y;

            // This centres the rectangle on p: the +x plane sits at x·p + X and the -x plane keeps
            // x·v at or above x·p - X, so x·v stays within X of x·p.
            _planeDists[0] = Vector3.Dot(x, p);
            _planeDists[1] = -_planeDists[0];
            _planeDists[2] = Vector3.Dot(y, p);
            _planeDists[3] = -_planeDists[2];

            _planeDists[0] += rectSize.X;
            _planeDists[1] += rectSize.X;
            _planeDists[2] += rectSize.Y;
            _planeDists[3] += rectSize.Y;

            return ClipPlanes(ref poly, ref edge, ref vertCount, _planeAxes2, _planeDists);
        }
    }
}
