/*
 * Collects sphere-versus-triangle-mesh contacts. The sphere centre is moved into mesh space, and
 * the mesh is queried for triangles whose bounds meet a box slightly larger than the sphere. One
 * contact is added for each triangle within the radius, except where the closest point falls on an
 * edge flagged interior. Intersect reports whether this call added any contact.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D.RigidCollision
{
    internal class CollisionSphereMeshPair : CollisionPair
    {
        public override bool Test()
        {
            return true;
        }
        
        // Presumes both geometries are in world space.
        public override bool Intersect(CollisionContactList contactList)
        {
            CollisionSphereShape sphere = Shape1 as CollisionSphereShape;
            CollisionMeshShape mesh = Shape2 as CollisionMeshShape;
            float radius = sphere.Radius;
            float radiusSquared = radius * radius;

            // The count taken before the loop is compared at the end, so contacts already in the
            // list are not counted.
            int contactCount = contactList.Count;
 			Matrix meshToWorld = Transform2;
            Matrix worldToMesh = Matrix.Invert(meshToWorld);
            Vector3 sphereCenter = Vector3.Transform(sphere.Center, Transform1);
            Vector3 localPos = Vector3.Transform(sphereCenter, worldToMesh);
            // A half extent of 1.05 times the radius gives the query box a small margin around the
            // sphere.
            Vector3 halfDim = new Vector3(1.05f * radius);
            Box3F box = new Box3F(localPos - halfDim, localPos + halfDim);

            // Find the triangles which intersect the sphere
            // bounding box and find if those triangles
            // intersect the actual sphere.
            int flags;
            Vector3 v0, v1, v2;
            int i = 0;
            CollisionMeshShape.MeshIterator itr = new CollisionMeshShape.MeshIterator(mesh, box);
            while (itr.GetNext(out v0, out v1, out v2, out flags))
            {
                Vector3 closestPoint;
                int part = TriangleHelper.GetClosestPointInline(ref v0, ref v1, ref v2, ref localPos, out closestPoint);
                // Codes 4 to 6 are edge regions, and part - 4 is the edge index whose flags are
                // tested.
                if ((part < 4 || part > 6) || !TriangleHelper.IsInteriorEdge(flags, part - 4))
                {
                    Vector3 distToTris = localPos - closestPoint;
                    float distToTrisSq = distToTris.LengthSquared();
                    if (distToTrisSq <= radiusSquared)
                    {
                        Vector3 v02 = v2 - v0;
                        Vector3 v01 = v1 - v0;
                        Vector3 normal = Vector3.Cross(v02, v01);
                        // A centre lying on the triangle has no offset, so the face normal stands
                        // in as the direction.
                        if (distToTrisSq == 0)
                        {                                                  
                            distToTris = normal;
                        }
                        else
                        {                                                        
                            // From here the variable holds the plain distance, which the depth
                            // below uses.
                            distToTrisSq = (float)System.Math.Sqrt(distToTrisSq);
                        }

                        // Turns the direction to the side the face normal points to.
                        if (Vector3.Dot(normal, distToTris) < 0)
                        {                            
                            distToTris = distToTris * -1;
                        }

                        // The inverse-transpose of the mesh transform carries the direction into
                        // world space as a normal.
                        Vector3 sepNorm = Vector3.TransformNormal(
                            distToTris, Matrix.Transpose(worldToMesh));
                        sepNorm.Normalize();
                        Vector3 pos = sphereCenter - sphere.Radius * sepNorm;

                        CollisionContact c = new CollisionContact();
                        // Id is the iteration index plus one, and the index counts skipped
                        // triangles too.
                        c.Id = i + 1;
                        c.Position = pos;
                        c.Normal = sepNorm;
                        // Radius 1 at distance 0.6 gives depth -0.4; a centre on the triangle
                        // gives depth -radius.
                        c.Depth = distToTrisSq - radius;
                        contactList.Add(ref c);
                    }
                }
                i++;
            }

            return !(contactCount == contactList.Count);
        }
    }
}
