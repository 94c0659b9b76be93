/*
 * Tests a sphere against the plane through Transform2's translation, with that matrix's third row
 * as normal, and adds at most one contact.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// This is a sphere vs plane CollisionPair type
    /// </summary>
    internal class CollisionSpherePlanePair : CollisionPair
    {
        public override bool Test()
        {
            return true;
        }

        // Presumes both geometries are in world space.
        public override bool Intersect(CollisionContactList list)
        {
            CollisionSphereShape s1 = Shape1 as CollisionSphereShape;
            float radius = s1.Radius;
            Vector3 center = Vector3.Transform(s1.Center, Transform1);

            // Get the sphere distance to the plane.            
            Matrix worldMatrix2 = Transform2;
            Vector3 worldOrigin2 = worldMatrix2.Translation;
            // Signed distance of the centre along the plane normal; above the radius there is no
            // contact.
            float d = Vector3.Dot(center - worldOrigin2, MatrixUtil.MatrixGetRow(2, ref worldMatrix2));
            if (d > radius)
            {
                return false;
            }

            CollisionContact contact = new CollisionContact();
            contact.Id = 1;
            contact.Normal = MatrixUtil.MatrixGetRow(2, ref worldMatrix2);
            // For a centre behind the plane, the contact sits at the centre with depth fixed at
            // -radius.
            if (d < 0)
            {
                contact.Position = center;
                contact.Depth = -radius;
            }
            else
            {
                // Otherwise the contact is the sphere point nearest the plane; d 0.3 and radius 1
                // give depth -0.7.
                contact.Position = center - contact.Normal * radius;
                contact.Depth = d - radius;
            }
            
            list.Add(ref contact);
            return true;
        }
    }
}
