/*
 * Geometry helpers for single triangles used by the rigid collision pairs: edge-flag tests,
 * support points, projection spans, closest-point queries and a ray test. Edge flags pack two bits
 * per edge, with edge 0 in bits 0-1, edge 1 in bits 2-3 and edge 2 in bits 4-5. The closest-point
 * methods return a region code whose edge values minus four index those same fields: 4 for v0-v1,
 * 5 for v1-v2 and 6 for v0-v2. This is how the sphere-mesh pair skips interior edges.
 */
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    internal class TriangleHelper
    {
        // Test if the secondary edge on a triangle has an interior angle.
        public static bool IsInteriorEdge(int flags, int edge)
        {
            // Shifting by twice the edge index selects its two-bit field, and values 2 and 3 (high
            // bit set) count as interior. For example, flags 0b1000 with edge 1 gives field 2, so
            // the result is true.
            int eflags = (flags >> (edge << 1)) & 3;
            return eflags == 3 || eflags == 2;
        }

        // Test to see if a point is on an interior edge.
        public static bool IsInteriorPoint(int flags, int edgeMask)
        {
            // An empty mask selects no edge and yields false.
            if (edgeMask == 0)
            {
                return false;
            }

            for (int i = 0; i < 3; i++)
            {
                // Every edge named in the mask must have its high flag bit set; a single field of
                // 0 or 1 makes the point not interior.
                if ((edgeMask & (1 << i)) != 0)
                {
                    int qf = (flags >> (i << 1)) & 3;
                    if (qf == 0 || qf == 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static Vector3 GetSupportPointLocal(ref Matrix mat, ref Vector3 v0,
            ref Vector3 v1, ref Vector3 v2, ref Vector3 vector)
        {
            // Picks the vertex with the largest projection on vector, with the earlier vertex
            // winning ties, then places it with mat.
            Vector3 pos = v0;
            float dp = Vector3.Dot(vector, v0);
            float c = Vector3.Dot(vector, v1);
            if (c > dp)
            {
                dp = c;
                pos = v1;
            }
            if (Vector3.Dot(vector, v2) > dp)
            {
                pos = v2;
            }
            Vector3.Transform(ref pos, ref mat, out pos);
            return pos;
        }

        public static Vector3 GetSupportPoint(ref Matrix mat, ref Vector3 v0,
            ref Vector3 v1, ref Vector3 v2, ref Vector3 vector)
        {
            Matrix nmat;
            // The direction is turned into the triangle's local frame, ignoring translation,
            // before the vertex is chosen.
            Matrix.Invert(ref mat, out nmat);
            Vector3 vec;
            Vector3.TransformNormal(ref vector, ref nmat, out vec);
            return GetSupportPointLocal(ref mat, ref v0, ref v1, ref v2, ref vec);
        }

        public static Vector2 GetSpan(ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, ref Vector3 axis)
        {
            Vector2 res = new Vector2();
            // Both ends start at v0. An else-if is enough because a value below the minimum cannot
            // also exceed the maximum.
            res.X = res.Y = Vector3.Dot(axis, v0);
            float dot = Vector3.Dot(axis, v1);
            if (dot < res.X)
            {
                res.X = dot;
            }
            else if (dot > res.Y)
            {
                res.Y = dot;
            }
            dot = Vector3.Dot(axis, v2);
            if (dot < res.X)
            {
                res.X = dot;
            }
            else if (dot > res.Y)
            {
                res.Y = dot;
            }
            return res;
        }

        /// <summary>
        /// Region tests over the three vertices and three edges find the feature of the triangle
        /// nearest qp, and rp receives the point on it. The return codes are 0, 1 and 3 for v0, v1
        /// and v2; 4, 5 and 6 for edges v0-v1, v1-v2 and v0-v2; and 7 for the interior.
        /// </summary>
        public static int GetClosestPoint(ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, ref Vector3 qp, out Vector3 rp)
        {
            Vector3 v01 = v1 - v0;
            Vector3 v02 = v2 - v0;
            Vector3 vcq = qp - v0;
            float d1 = Vector3.Dot(v01, vcq);
            float d1_2 = Vector3.Dot(v02, vcq);
            // qp projects behind v0 along both edges that leave it.
            if (d1 <= 0.0 && d1_2 <= 0.0)
            {
                // In v0 region...
                rp = v0;
                return 0;
            }

            Vector3 v1q = qp - v1;
            float d2 = Vector3.Dot(v01, v1q);
            float d2_2 = Vector3.Dot(v02, v1q);
            // d2_2 - d2 is the projection of qp - v1 on v2 - v1, so the two tests put qp beyond
            // v1, away from both other vertices.
            if (d2 >= 0.0 && d2_2 <= d2)
            {
                // In v1 region...
                rp = v1;
                return 1;
            }

            Vector3 v2q = qp - v2;
            float d3 = Vector3.Dot(v01, v2q);
            float d3_2 = Vector3.Dot(v02, v2q);
            // d3 - d3_2 is the projection of qp - v2 on v1 - v2, so the two tests put qp beyond
            // v2, away from both other vertices.
            if (d3_2 >= 0.0 && d3 <= d3_2)
            {
                // In v2 region...
                rp = v2;
                return 3;
            }

            // vc, vb and va are the unnormalised barycentric weights of v2, v1 and v0. A
            // non-positive weight, together with qp lying between that edge's ends, puts qp in the
            // opposite edge's region.
            float vc = d1 * d2_2 - d2 * d1_2;
            if (vc <= 0.0 && d1 >= 0.0 && d2 <= 0.0)
            {
                // In v01 screen...
                float v = d1 / (d1 - d2);
                // Worked example: v0 (0,0,0), v1 (2,0,0), v2 (0,2,0) and qp (1,-1,0) give d1 2, d2
                // -2 and vc -8. So v = 2/4 = 0.5, rp is (1,0,0) and the code is 4.
                rp = v0 + v01 * v;
                return 4;
            }

            float vb = d3 * d1_2 - d1 * d3_2;
            if (vb <= 0.0 && d1_2 >= 0.0 && d3_2 <= 0.0)
            {
                // In v02 screen...
                float v = d1_2 / (d1_2 - d3_2);
                rp = v0 + v02 * v;
                return 6;
            }

            float va = d2 * d3_2 - d3 * d2_2;
            if (va <= 0.0 && d2_2 - d2 >= 0.0 && d3 - d3_2 >= 0.0)
            {
                // In v12 screen...
                float v = (d2_2 - d2) / (d2_2 - d2 + (d3 - d3_2));
                // d2_2 - d2 and d3 - d3_2 measure qp along the edge from v1 and from v2, so their
                // ratio places rp between the two ends.
                rp = v1 + (v2 - v1) * v;
                return 5;
            }

            // If we got here inside the triangle... compute barycentric coordinates
            float denom = 1 / (va + vb + vc);
            // For qp (0.5,0.5,1) on the same triangle, va is 8, vb 4 and vc 4. That gives weights
            // 0.25 for v1 and v2, rp (0.5,0.5,0) and code 7.
            float vv = vb * denom;
            float w = vc * denom;
            rp = v0 + v01 * vv + v02 * w;
            return 7;
        }

        /// <summary>
        /// Uses the same region tests, formulas and return codes as GetClosestPoint, written out
        /// per component; the sphere-mesh pair calls this form.
        /// </summary>
        public static int GetClosestPointInline(ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, ref Vector3 qp, out Vector3 rp)
        {
            float _v0x, _v0y, _v0z, _v1x, _v1y, _v1z, _v2x, _v2y, _v2z;

            _v0x = v0.X;
            _v0y = v0.Y;
            _v0z = v0.Z;
            _v1x = v1.X;
            _v1y = v1.Y;
            _v1z = v1.Z;
            _v2x = v2.X;
            _v2y = v2.Y;
            _v2z = v2.Z;

            float qpx, qpy, qpz;
            qpx = qp.X;
            qpy = qp.Y;
            qpz = qp.Z;

            float v01x, v01y, v01z, v02x, v02y, v02z, vcqx, vcqy, vcqz;
            v01x = _v1x - _v0x;
            v01y = _v1y - _v0y;
            v01z = _v1z - _v0z;
            v02x = _v2x - _v0x;
            v02y = _v2y - _v0y;
            v02z = _v2z - _v0z;
            vcqx = qpx - _v0x;
            vcqy = qpy - _v0y;
            vcqz = qpz - _v0z;

            float d1 = v01x * vcqx + v01y * vcqy + v01z * vcqz;
            float d1_2 = v02x * vcqx + v02y * vcqy + v02z * vcqz;
            if (d1 <= 0.0f && d1_2 <= 0.0f)
            {
                // In v0 region...
                rp = v0;
                return 0;
            }

            float v1qx, v1qy, v1qz;
            v1qx = qpx - _v1x;
            v1qy = qpy - _v1y;
            v1qz = qpz - _v1z;

            float d2 = v01x * v1qx + v01y * v1qy + v01z * v1qz;
            float d2_2 = v02x * v1qx + v02y * v1qy + v02z * v1qz;
            if (d2 >= 0.0f && d2_2 <= d2)
            {
                // In v1 region...
                rp = v1;
                return 1;
            }

            float v2qx, v2qy, v2qz;
            v2qx = qpx - _v2x;
            v2qy = qpy - _v2y;
            v2qz = qpz - _v2z;

            float d3 = v01x * v2qx + v01y * v2qy + v01z * v2qz;
            float d3_2 = v02x * v2qx + v02y * v2qy + v02z * v2qz;
            if (d3_2 >= 0.0f && d3 <= d3_2)
            {
                // In v2 region...
                rp = v2;
                return 3;
            }

            float vc = d1 * d2_2 - d2 * d1_2;
            float v;
            if (vc <= 0.0f && d1 >= 0.0f && d2 <= 0.0f)
            {
                // In v01 screen...
                v = d1 / (d1 - d2);
                rp = new Vector3(_v0x + v01x * v, _v0y + v01y * v, _v0z + v01z * v);
                return 4;
            }

            float vb = d3 * d1_2 - d1 * d3_2;
            if (vb <= 0.0f && d1_2 >= 0.0f && d3_2 <= 0.0f)
            {
                // In v02 screen...
                v = d1_2 / (d1_2 - d3_2);
                rp = new Vector3(_v0x + v02x * v, _v0y + v02y * v, _v0z + v02z * v);
                return 6;
            }

            float va = d2 * d3_2 - d3 * d2_2;
            if (va <= 0.0f && d2_2 - d2 >= 0.0f && d3 - d3_2 >= 0.0f)
            {
                // In v12 screen...
                v = (d2_2 - d2) / (d2_2 - d2 + (d3 - d3_2));
                rp = new Vector3(_v1x + (_v2x - _v1x) * v,
                    _v1y + (_v2y - _v1y) * v, _v1z + (_v2z - _v1z) * v);
                return 5;
            }

            // If we got here inside the triangle... compute barycentric coordinates
            float denom = 1.0f / (va + vb + vc);
            float vvDenom = vb * denom;
            float wDenom = vc * denom;

            rp = new Vector3(_v0x + v01x * vvDenom + v02x * wDenom,
                _v0y + v01y * vvDenom + v02y * wDenom, _v0z + v01z * vvDenom + v02z * wDenom);

            return 7;
        }


        /// <summary>
        /// Intersects the ray start + t * dir with the triangle, with t measured in multiples of
        /// dir. t stays -1 for the rejections made before it is computed.
        /// </summary>
        public static bool IntersectRay(ref Vector3 start, ref Vector3 dir,
            ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, ref Vector3 normal, out float t)
        {
            // start + mT * < dir, dir, dir > =
            // v0 + mU1 * < v1x - v0x, v1y - v0y, v1z - v0z > + 
            // mV * < v2x - v0x, v2y - v0y, v2z - v0z >
            t = -1.0f;
            Vector3 v0v1, v0v2;
            Vector3.Subtract(ref v1, ref v0, out v0v1);
            Vector3.Subtract(ref v2, ref v0, out v0v2);

            Vector3 mvc;
            Vector3.Cross(ref dir, ref v0v2, out mvc);
            float det;
            Vector3.Dot(ref v0v1, ref mvc, out det);
            // det equals dir dotted with cross(v0v2, v0v1), the normal returned on a hit. So only
            // rays running against that normal pass, and parallel rays with det 0 are rejected
            // too.
            if (det >= 0.0f)
            {
                return false;
            }

            float recip = 1 / det;
            Vector3 tvc;
            Vector3.Subtract(ref start, ref v0, out tvc);
            // mU and mV are the barycentric coordinates along v0-v1 and v0-v2; each must be
            // non-negative and their sum at most 1.
            float mU = Vector3.Dot(tvc, mvc) * recip;

            if (mU < 0.0f || mU > 1.0f)
            {
                return false;
            }

            Vector3 qvec;
            Vector3.Cross(ref tvc, ref v0v1, out qvec);
            float mV = Vector3.Dot(dir, qvec) * recip;
            if (mV < 0.0f || mU + mV > 1.0f)
            {
                return false;
            }

            Vector3.Dot(ref v0v2, ref qvec, out t);
            t = t * recip;
            // Hits behind start are rejected, and the negative t is left in place.
            if (t < 0.0f)
            {
                return false;
            }
            // normal is written only on a hit and is not normalised.
            Vector3.Cross(ref v0v2, ref v0v1, out normal);

            return true;
        }
    }
}
