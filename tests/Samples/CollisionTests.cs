/*
 * Tests the rigid-collision narrow phase and shape queries. Most tests put one shape on a
 * CollisionBody with a world transform, build a typed CollisionPair from two bodies and call
 * Intersect, which returns whether they touch and adds contacts to a CollisionContactList; each
 * contact's Depth is negative by the overlap, its Normal points from body 2 toward body 1, and its
 * Position is the sphere centre minus normal times radius. Later tests check the contact list's
 * capacity and lookup, sphere ray casts and sphere queries, a ray-triangle helper and sphere
 * bounds.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.T3D.RigidCollision;
using Xunit;

namespace Tests.Samples
{
    public class CollisionTests
    {
        /// <summary>
        /// Every body in these tests has exactly one shape, so a pair reads that shape and the
        /// given transform.
        /// </summary>
        private static CollisionBody Body(CollisionShape shape, Matrix transform)
        {
            CollisionBody body = new CollisionBody();
            body.CollisionShapes.Add(shape);
            body.Transform = transform;
            return body;
        }

        private static CollisionBody Sphere(float radius, Vector3 position)
        {
            CollisionSphereShape sphere = new CollisionSphereShape();
            sphere.Radius = radius;
            return Body(sphere, Matrix.CreateTranslation(position));
        }

        /// <summary>
        /// Fails the test unless Intersect reports a hit with exactly one contact, then returns
        /// that contact.
        /// </summary>
        private static CollisionContact Single(CollisionPair pair)
        {
            CollisionContactList list = new CollisionContactList();
            Assert.True(pair.Intersect(list));
            Assert.Equal(1, list.Count);
            return list[0];
        }

        private static void Near(Vector3 expected, Vector3 actual)
        {
            // Vectors are compared by distance within 1e-4 so float rounding in the transforms
            // does not fail a test.
            Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
        }

        // A floor: the plane pair reads only the transform of body 2, its XY plane.
        private static CollisionBody Floor(Matrix transform)
        {
            CollisionBoxShape box = new CollisionBoxShape();
            // Zero thickness along Z; the plane pair ignores the box size.
            box.HalfSize = new Vector3(100, 100, 0);
            return Body(box, transform);
        }

        private static CollisionMeshShape Quad(int diagonalFlags)
        {
            // Two triangles over [0,2]x[0,2] in the XY plane, facing +Z, sharing the diagonal (0,0)-(2,2):
            // edge 2 (v2-v0) of the first, edge 0 (v0-v1) of the second.
            Vector3[] verts = { new Vector3(0, 0, 0), new Vector3(0, 2, 0), new Vector3(2, 2, 0), new Vector3(2, 0, 0) };
            int[] indices = { 0, 1, 2, 0, 2, 3 };
            // The same flag bits are placed shifted by four for the first triangle, where the
            // diagonal is edge 2, and unshifted for the second, where it is edge 0.
            int[] flags = { diagonalFlags << 4, diagonalFlags };
            return new CollisionMeshShape(verts, indices, flags);
        }

        [Fact]
        public void SpherePlaneContactHasDepthNormalAndPosition()
        {
            // A quarter turn about X carries the floor's local +Z to world -Y, so the plane is y =
            // 5 with normal (0,-1,0). The centre is 0.6 in front of it, giving depth 0.6 − 1 =
            // −0.4 and position 4.4 + 1 = 5.4 in Y.
            Matrix plane = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateTranslation(0, 5, 0);
            CollisionPair pair = CollisionPair.Create<CollisionSpherePlanePair>(
                Sphere(1, new Vector3(3, 4.4f, 2)), Floor(plane), 0, 0);

            CollisionContact c = Single(pair);

            Assert.Equal(-0.4f, c.Depth, 4);
            Near(new Vector3(0, -1, 0), c.Normal);
            Near(new Vector3(3, 5.4f, 2), c.Position);
        }

        [Fact]
        public void SphereBelowPlaneTouchesAtItsCentreAtFullDepth()
        {
            // The centre is 3 below the plane, behind it; the contact is not deeper than the
            // radius but sits at the centre with depth −1.
            CollisionPair pair = CollisionPair.Create<CollisionSpherePlanePair>(
                Sphere(1, new Vector3(1, 2, -3)), Floor(Matrix.Identity), 0, 0);

            CollisionContact c = Single(pair);

            Assert.Equal(-1f, c.Depth, 4);
            Near(new Vector3(1, 2, -3), c.Position);
        }

        [Fact]
        public void SphereBoxContactHasDepthNormalAndPosition()
        {
            CollisionBoxShape box = new CollisionBoxShape();
            box.HalfSize = new Vector3(2, 1, 1);
            // In world space the box spans x 9 to 11, y −2 to 2 and z 0 to 2. The sphere centre at
            // y 2.5 is 0.5 past the face y = 2, giving depth 0.5 − 1 = −0.5 and normal +Y.
            box.Center = new Vector3(0, 0, 1);
            // Box turned a quarter about Z: its local X runs along world Y.
            Matrix boxXform = Matrix.CreateRotationZ(MathHelper.PiOver2) * Matrix.CreateTranslation(10, 0, 0);
            CollisionPair pair = CollisionPair.Create<CollisionSphereBoxPair>(
                Sphere(1, new Vector3(10, 2.5f, 1)), Body(box, boxXform), 0, 0);

            CollisionContact c = Single(pair);

            Assert.Equal(-0.5f, c.Depth, 4);
            Near(new Vector3(0, 1, 0), c.Normal);
            Near(new Vector3(10, 1.5f, 1), c.Position);
        }

        [Fact]
        public void SphereCentreInsideBoxPushesOutThroughTheNearestFace()
        {
            CollisionBoxShape box = new CollisionBoxShape();
            box.HalfSize = new Vector3(2, 2, 1);
            // The centre is 0.25 from the bottom face z = −1 and at least 1.5 from every other
            // face, so the push is out through −Z. The depth −0.75 is that 0.25 plus the 0.5
            // radius, and the contact sits at the centre.
            CollisionPair pair = CollisionPair.Create<CollisionSphereBoxPair>(
                Sphere(0.5f, new Vector3(0.5f, 0, -0.75f)), Body(box, Matrix.Identity), 0, 0);

            CollisionContact c = Single(pair);

            Assert.Equal(-0.75f, c.Depth, 4);
            Near(new Vector3(0, 0, -1), c.Normal);
            Near(new Vector3(0.5f, 0, -0.75f), c.Position);
        }

        [Fact]
        public void SphereMeshContactHasDepthNormalAndPosition()
        {
            // The quad is moved to x 10 to 12, y 0 to 2 at z = 1. The centre lies 0.6 above it
            // over the second triangle, giving depth −0.4. The first triangle's nearest point, on
            // the diagonal, is more than the radius away, so there is a single contact.
            CollisionMeshShape mesh = Quad(0);
            CollisionPair pair = CollisionPair.Create<CollisionSphereMeshPair>(
                Sphere(1, new Vector3(11.8f, 0.2f, 1.6f)), Body(mesh, Matrix.CreateTranslation(10, 0, 1)), 0, 0);

            CollisionContact c = Single(pair);

            Assert.Equal(-0.4f, c.Depth, 4);
            Near(new Vector3(0, 0, 1), c.Normal);
            Near(new Vector3(11.8f, 0.2f, 0.6f), c.Position);
        }

        [Fact]
        public void InteriorMeshEdgesMakeNoContact()
        {
            // Over the second triangle, near the diagonal: the first triangle's closest point is on the diagonal.
            Vector3 centre = new Vector3(1.2f, 1.0f, 0.5f);
            CollisionContactList list = new CollisionContactList();

            // With no flags on the diagonal, both triangles touch the sphere, one of them at the
            // shared edge, giving two contacts.
            CollisionPair.Create<CollisionSphereMeshPair>(Sphere(1, centre), Body(Quad(0), Matrix.Identity), 0, 0).Intersect(list);
            Assert.Equal(2, list.Count);

            list.Clear();
            // Flag value 3 on the diagonal drops the edge contact, leaving only the face contact
            // with normal +Z.
            CollisionPair.Create<CollisionSphereMeshPair>(Sphere(1, centre), Body(Quad(3), Matrix.Identity), 0, 0).Intersect(list);
            Assert.Equal(1, list.Count);
            Near(new Vector3(0, 0, 1), list[0].Normal);
        }

        [Fact]
        public void SphereSphereContactFromThePairTheSphereShapeCreates()
        {
            CollisionBody b1 = Sphere(1, new Vector3(1, 1, 2));
            CollisionBody b2 = Sphere(2, new Vector3(1, 1, 0));
            ((CollisionSphereShape)b2.CollisionShapes[0]).Center = new Vector3(0, 0, -0.5f);

            // A sphere shape builds its own pair for another sphere, and Test agrees with
            // Intersect that they touch.
            CollisionPair pair = b1.CollisionShapes[0]._CreateCollisionPair(b1, b2, 0, 0);
            Assert.True(pair.Test());
            CollisionContact c = Single(pair);

            Assert.Equal(-0.5f, c.Depth, 4);
            Near(new Vector3(0, 0, 1), c.Normal);
            Near(new Vector3(1, 1, 1), c.Position);
        }

        [Fact]
        public void SphereShapeMakesPairsOnlyWithSpheres()
        {
            CollisionBody b1 = Sphere(1, Vector3.Zero);
            CollisionBody b2 = Body(new CollisionBoxShape(), Matrix.Identity);

            // Pairing a sphere shape with a box this way throws InvalidOperationException instead
            // of returning a pair.
            Assert.Throws<InvalidOperationException>(() => b1.CollisionShapes[0]._CreateCollisionPair(b1, b2, 0, 0));
        }

        [Fact]
        public void NoContactWhenApart()
        {
            CollisionBoxShape box = new CollisionBoxShape();
            box.HalfSize = new Vector3(1);
            // Each case is just out of reach: 1.01 above the floor, about 1.13 from the box corner
            // (1,1,0), 1.01 above the quad, and centres 2.01 apart against radii summing to 2.
            CollisionPair[] pairs =
            {
                CollisionPair.Create<CollisionSpherePlanePair>(Sphere(1, new Vector3(0, 0, 1.01f)), Floor(Matrix.Identity), 0, 0),
                CollisionPair.Create<CollisionSphereBoxPair>(Sphere(1, new Vector3(1.8f, 1.8f, 0)), Body(box, Matrix.Identity), 0, 0),
                CollisionPair.Create<CollisionSphereMeshPair>(Sphere(1, new Vector3(1, 0.5f, 1.01f)), Body(Quad(0), Matrix.Identity), 0, 0),
                CollisionPair.Create<CollisionSphereSpherePair>(Sphere(1, new Vector3(0, 0, 2.01f)), Sphere(1, Vector3.Zero), 0, 0),
            };
            CollisionContactList list = new CollisionContactList();

            // A miss returns false and adds no contact, so the shared list stays empty.
            foreach (CollisionPair pair in pairs)
                Assert.False(pair.Intersect(list));
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void ContactListHoldsSixtyAndFindsByPosition()
        {
            CollisionContactList list = new CollisionContactList();
            for (int i = 0; i < CollisionContactList.MaxContacts; i++)
            {
                CollisionContact c = new CollisionContact();
                c.Id = i;
                c.Position = new Vector3(i, 0, 0);
                list.Add(ref c);
            }

            // MaxContacts is 60. Find matches 7.02 to the contact at x = 7 and returns −1 for 7.5,
            // which is 0.5 from both neighbours. A 61st Add throws InvalidOperationException.
            Assert.Equal(60, list.Count);
            Assert.Equal(7, list.Find(new Vector3(7.02f, 0, 0)));
            Assert.Equal(-1, list.Find(new Vector3(7.5f, 0, 0)));
            CollisionContact extra = new CollisionContact();
            Assert.Throws<InvalidOperationException>(() => list.Add(ref extra));
        }

        [Fact]
        public void SphereRayCastGivesEntryTimeAndNormal()
        {
            CollisionSphereShape sphere = new CollisionSphereShape();
            sphere.Radius = 2;
            sphere.Center = new Vector3(1, 0, 0);

            RayCastQueryData hit = new RayCastQueryData();
            hit.Position = new Vector3(1, 0, 10);
            hit.Direction = new Vector3(0, 0, -1);
            // Coming down from z = 10, the ray meets the top of the sphere at z = 2, so with a
            // unit direction Time is the distance 8, and the normal there is +Z.
            Assert.True(sphere.CastRay(hit));
            Assert.Equal(8f, hit.Time, 4);
            Near(new Vector3(0, 0, 1), hit.Normal);

            RayCastQueryData inside = new RayCastQueryData();
            inside.Position = new Vector3(1, 0, 1);
            inside.Direction = new Vector3(0, 0, -1);
            // A ray starting inside the sphere hits at Time 0.
            Assert.True(sphere.CastRay(inside));
            Assert.Equal(0f, inside.Time);

            RayCastQueryData away = new RayCastQueryData();
            away.Position = new Vector3(1, 0, 10);
            away.Direction = new Vector3(0, 0, 1);
            Assert.False(sphere.CastRay(away));

            RayCastQueryData past = new RayCastQueryData();
            past.Position = new Vector3(4, 0, 10);
            past.Direction = new Vector3(0, 0, -1);
            // x = 4 is 3 from the centre line, beyond radius 2, so the ray misses.
            Assert.False(sphere.CastRay(past));
        }

        [Fact]
        public void SphereQueryFindsOverlappingSpheres()
        {
            CollisionSphereShape sphere = new CollisionSphereShape();
            sphere.Radius = 1;

            SphereQueryData near = new SphereQueryData();
            near.Position = new Vector3(2.5f, 0, 0);
            near.Radius = 2;
            Assert.True(sphere.QuerySphere(near));
            Near(new Vector3(-0.5f, 0, 0), near.Intersection);

            SphereQueryData far = new SphereQueryData();
            far.Position = new Vector3(0, 3.5f, 0);
            far.Radius = 2;
            // Centres 3.5 apart are more than the radii sum of 3, so there is no overlap.
            Assert.False(sphere.QuerySphere(far));
        }

        [Fact]
        public void RayHitsTheTriangleFromItsFrontAndMissesAlongItsPlane()
        {
            Vector3 v0 = Vector3.Zero, v1 = Vector3.UnitX, v2 = Vector3.UnitY, normal = Vector3.Zero;
            Vector3 start = new Vector3(0.2f, 0.2f, -1), dir = Vector3.UnitZ;
            float t;
            // The ray starts 1 below the triangle in the z = 0 plane and moves +Z at unit speed,
            // so t = 1.
            Assert.True(TriangleHelper.IntersectRay(ref start, ref dir, ref v0, ref v1, ref v2, ref normal, out t));
            Assert.Equal(1.0f, t, 4);

            start = new Vector3(-1, 0.2f, 0);
            dir = Vector3.UnitX;
            // A ray lying in the triangle's own plane is reported as a miss.
            Assert.False(TriangleHelper.IntersectRay(ref start, ref dir, ref v0, ref v1, ref v2, ref normal, out t));
        }

        [Fact]
        public void SphereBoundsInShapeAndWorldSpace()
        {
            CollisionSphereShape sphere = new CollisionSphereShape();
            sphere.Radius = 2;
            sphere.Center = new Vector3(1, 0, 0);

            // Local bounds are the centre (1,0,0) plus or minus the radius 2 on each axis.
            Near(new Vector3(-1, -2, -2), sphere.Bounds.Min);
            Near(new Vector3(3, 2, 2), sphere.Bounds.Max);

            // The quarter turn about Z moves the centre to (0,1,0) and the lift puts it at
            // (0,1,5), giving world bounds of (0,1,5) plus or minus 2.
            Matrix mat = Matrix.CreateRotationZ(MathHelper.PiOver2) * Matrix.CreateTranslation(0, 0, 5);
            RenveBex.Torque.MathUtil.Box3F world;
            sphere.ComputeBounds(ref mat, out world);
            Near(new Vector3(-2, -1, 3), world.Min);
            Near(new Vector3(2, 3, 7), world.Max);
        }
    }
}
