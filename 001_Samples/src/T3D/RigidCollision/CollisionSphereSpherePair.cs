/*
 * Produces at most one contact for two sphere shapes. It moves both centres into world space with
 * their body transforms, then compares the distance between the centres with the sum of the radii.
 */
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// This is a sphere vs sphere CollisionPair type
    /// </summary>
    internal class CollisionSphereSpherePair : CollisionPair
    {
        public override bool Test()
        {
            // No cheap early test is made here, so Intersect does all the work.
            return true;
        }

        // Presumes both geometries are in world space.
        public override bool Intersect(CollisionContactList list)
        {
            CollisionSphereShape s1 = Shape1 as CollisionSphereShape;
            CollisionSphereShape s2 = Shape2 as CollisionSphereShape;
            Vector3 center1 = Vector3.Transform(s1.Center, Transform1);
            Vector3 center2 = Vector3.Transform(s2.Center, Transform2);

            // Get the distance between the centers.
            Vector3 delta = center1 - center2;
            float dist = delta.Length();
            // This is negative while the spheres overlap. Radii 1 and 2 with centres 2.5 apart
            // give -0.5, which becomes the contact depth.
            float radialDist = dist - (s1.Radius + s2.Radius);
            if (radialDist > 0)
            {
                return false;
            }

            CollisionContact contact = new CollisionContact();
            contact.Id = 1;
            // Coincident centres give no direction, so the normal falls back to +Z instead of
            // dividing by zero.
            contact.Normal = dist > 0 ? delta / dist : Vector3.UnitZ;
            // Since the normal points from sphere 2 toward sphere 1, this is the point on sphere
            // 1's surface that faces sphere 2.
            contact.Position = center1 - contact.Normal * s1.Radius;
            contact.Depth = radialDist;
            list.Add(ref contact);
            return true;
        }
    }
}
