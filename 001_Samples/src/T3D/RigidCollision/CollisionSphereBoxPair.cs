/*
 * Produces at most one sphere-versus-box contact. The sphere centre is moved into the box's local
 * frame and classified per axis against the half extents. If it lies inside, it is pushed out
 * through the nearest face; otherwise it is measured against the nearest box point. Test always
 * passes, so all rejection happens in Intersect, and every contact gets Id 1.
 */
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    internal class CollisionSphereBoxPair : CollisionPair
    {
        public override bool Test()
        {
            return true;
        }

        // Presumes both geometries are in world space.
        public override bool Intersect(CollisionContactList list)
        {
            CollisionSphereShape s1 = Shape1 as CollisionSphereShape;
            CollisionBoxShape b2 = Shape2 as CollisionBoxShape;
            float radius = s1.Radius;
            Vector3 halfSize = b2.HalfSize;                                            
			// Shape centres are offsets in each transform's frame. Folding them into the
			// translations makes each matrix place the shape itself.
			Matrix sphereXform = Transform1;
			sphereXform.Translation = Vector3.Transform(s1.Center, sphereXform);
			Matrix boxXform = Transform2;
			boxXform.Translation = Vector3.Transform(b2.Center, boxXform);
            Matrix invBoxXform;
            Matrix.Invert(ref boxXform, out invBoxXform);
			
            Vector3 localSpherePos;
			Vector3 spherePos = sphereXform.Translation;
            Vector3.Transform(ref spherePos, ref invBoxXform, out localSpherePos);

            // Classify to find the region on each axis.
            // -1 means the sphere is outside of the min, +1 outside the max,
            // or 0 if it's inside.
            float rx = localSpherePos.X > halfSize.X ? 1 :
                (localSpherePos.X < -halfSize.X ? -1 : 0);
            float ry = localSpherePos.Y > halfSize.Y ? 1 :
                (localSpherePos.Y < -halfSize.Y ? -1 : 0);
            float rz = localSpherePos.Z > halfSize.Z ? 1 :
                (localSpherePos.Z < -halfSize.Z ? -1 : 0);

            float dist;
            Vector3 localNormal = new Vector3(rx, ry, rz);
            // All three classes being zero means the centre lies inside the box.
            if (localNormal.LengthSquared() < 0.1f)
            {
                // The sphere may be in the box, find the closest plane.
                float maxProj = (System.Math.Abs(localSpherePos.X) - halfSize.X);
                float projVal = localSpherePos.X;
                int maxAxis = 0;
                // The least negative value of |p| - half picks the face nearest the centre. For
                // half (1,1,1) and centre (0.8,0.1,0), X wins with -0.2.
                float proj = System.Math.Abs(localSpherePos.Y) - halfSize.Y;
                if (proj > maxProj)
                {
                    maxAxis = 1;
                    maxProj = proj;
                    projVal = localSpherePos.Y;
                }
                proj = System.Math.Abs(localSpherePos.Z) - halfSize.Z;
                if (proj > maxProj)
                {
                    maxAxis = 2;
                    maxProj = proj;
                    projVal = localSpherePos.Z;
                }

                CollisionContact contact = new CollisionContact();
                contact.Id = 1;
                contact.Position = sphereXform.Translation;
                // The normal is the box row for that face, flipped when the centre lies on the
                // negative side.
                contact.Normal = MathUtil.MatrixUtil.MatrixGetRow(maxAxis, ref boxXform);
                if (projVal < 0)
                {
                    contact.Normal = contact.Normal * -1.0f;
                }
                // Depth is negative here: with maxProj -0.2 and radius 0.5 it is -0.7. The contact
                // position is the sphere centre itself.
                contact.Depth = maxProj - radius;
                list.Add(ref contact);
                return true;
            }

            // Scale localNormal to half-size,
            // then find length to get closest box point.
            localNormal = localNormal * (localNormal * localSpherePos - halfSize);
            // Componentwise, r * (r * p - half) is the signed offset beyond the box surface on
            // each outside axis and zero on the others. With half (1,1,1) and p (3,0,0) this gives
            // (2,0,0) and dist 2.
            dist = localNormal.Length();
            float radialDist = dist - radius;
            // A distance greater than the radius means no touch; a radius of 2.5 in that example
            // gives depth -0.5.
            if (radialDist > 0)
            {
                return false;
            }

            CollisionContact contactEnd = new CollisionContact();
            contactEnd.Id = 1;
            contactEnd.Depth = radialDist;
            // Unit direction from the box surface toward the sphere, carried into world space as
            // the contact normal.
            Vector3 norm = localNormal / dist;
            Vector3.TransformNormal(ref norm, ref boxXform, out contactEnd.Normal);
            // The contact point is the sphere surface point facing the box, mapped back to world
            // space.
            Vector3 pos = localSpherePos - norm * radius;
            Vector3.Transform(ref pos, ref boxXform, out contactEnd.Position);
            list.Add(ref contactEnd);
            return true;
        }
    }
}
