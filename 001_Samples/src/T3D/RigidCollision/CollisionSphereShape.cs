/*
 * Sphere collision shape defined by a local center and radius. It supplies bounding boxes, ray and
 * sphere intersection tests, a debug mesh and sphere-sphere collision pairs. CastRay and
 * QuerySphere use the center directly without any transform, so their inputs are taken in the
 * shape's own space. ComputeBounds moves only the center by the caller's matrix. OnLoaded and
 * RenderBounds both build a T3DSphereMesh from the current center and radius into _boundsMesh.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.T3D.RigidCollision
{
    public class CollisionSphereShape : CollisionShape
    {
        private float _radius = 1.0f; ///< Radius of the sphere.
        private Vector3 _center = Vector3.Zero;     ///< Local center of the sphere.

        public CollisionSphereShape()
        {
            _type = ShapeType.SphereShape;
        }

        public float Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public Vector3 Center
        {
            get { return _center; }
            set { _center = value; }
        }

        public override Box3F Bounds
        {
            get
            {
                // The box extends by the radius on every axis around the local center; for
                // example, center (1,0,0) with radius 2 gives (-1,-2,-2) to (3,2,2).
                return new Box3F(_center - new Vector3(_radius), _center + new Vector3(_radius));
            }
        }

        public override bool OnLoaded(TorqueObject owner)
        {
            // Later calls return early, so the mesh is built only on the first load.
            if (IsLoaded) return true;
            
            T3DSphereMesh sphere;
            sphere = new T3DSphereMesh(2);
            sphere.Center = _center;
            sphere.Radius = _radius;
            _boundsMesh = sphere;

            IsLoaded = base.OnLoaded(owner);
            return IsLoaded;
        }

        public override void ComputeBounds(ref Matrix mat, out Box3F bounds)
        {
            // Transform to world coords
            Vector3 worldCenter;
            Vector3.Transform(ref _center, ref mat, out worldCenter);

            // The radius is added unscaled, so the box matches the sphere only when mat carries no
            // scale.
            bounds.Min = bounds.Max = worldCenter;

            Vector3 extend = new Vector3(_radius, _radius, _radius);
            bounds.Min = bounds.Min - extend;
            bounds.Max = bounds.Max + extend;
        }

        public override bool CastRay(RayCastQueryData queryData)
        {
            Vector3 p = queryData.Position;
            Vector3 d = queryData.Direction;

            // Put ray into local coords
            // Pretty easy as long as we don't have a rotated sphere
            Vector3 m;
            Vector3.Subtract(ref p, ref _center, out m);
            float pd;
            Vector3.Dot(ref m, ref d, out pd);
            float mad;
            Vector3.Dot(ref m, ref m, out mad);
            // mad now holds |m|^2 - r^2, which is positive when the ray origin lies outside the
            // sphere.
            mad -= _radius * _radius; // m * m - r^2

            // The origin is outside (mad > 0) and the ray points away from the center (pd > 0), so
            // no hit is possible.
            if (mad > 0.0f && pd > 0.0f)
                return false;

            // Worked example: p=(0,0,-5), d=(0,0,1), center at the origin, r=1 gives pd=-5 and
            // mad=24, so discr=1, t=5-1=4, contact q=(0,0,-1), normal (0,0,-1).
            float discr = pd * pd - mad;

            // A negative discriminant corresponds to ray missing sphere
            if (discr < 0.0f)
                return false;

            // Ray now found to intersect sphere, compute smallest t value of intersection
            float t = -pd - (float)Math.Sqrt(discr);
            // An origin inside the sphere gives a negative t; clamping to 0 reports the hit at the
            // ray origin.
            if (t < 0.0f)
                t = 0.0f;

            queryData.Time = t;

            // Compute point of contact
            Vector3 q = p + d * t;
            Vector3 normal = q - _center;
            normal.Normalize();
            queryData.Normal = normal;

            return true;
        }

        public override bool QuerySphere(SphereQueryData queryData)
        {
            // Overlap exists when the distance between centers is at most the sum of the radii.
            // For example, centers 3 apart with radii 1 and 2.5 give 3-2.5-1=-0.5, an overlap of
            // 0.5.
            if (Vector3.Distance(_center, queryData.Position) - queryData.Radius - _radius <= 0.0f)
            {
                Vector3 intersection = _center - queryData.Position;
                intersection.Normalize();
                // The result points from the query sphere toward this center, and its length is
                // the penetration depth (0.5 in the example above).
                intersection *= (queryData.Radius + _radius - Vector3.Distance(_center, queryData.Position));
                queryData.Intersection = intersection;
                return true;
            }
            return false;
        }


        public override void RenderBounds(SceneRenderState sceneRenderState, ref Matrix rotationOnly)
        {
            // The mesh is rebuilt on every call, so changes to Radius or Center made after loading
            // show up in the debug render.
            T3DSphereMesh sphere = new T3DSphereMesh(2);
            sphere.Center = _center;
            sphere.Radius = _radius;
            _boundsMesh = sphere;

            _boundsMesh.Render(sceneRenderState, CollisionShape.Material, ref rotationOnly);
        }

        // used internally to get specific collision types
        protected internal override CollisionPair _CreateCollisionPair(CollisionBody thisBody,
            CollisionBody otherBody, int shapeIdx1, int shapeIdx2)
        {
            // Only sphere-sphere pairs are handled; any other shape type hits the fatal assert and
            // returns null.
            if (otherBody.CollisionShapes[shapeIdx2].Type == CollisionShape.ShapeType.SphereShape)
            {
                return CollisionPair.Create<CollisionSphereSpherePair>(thisBody, otherBody, shapeIdx1, shapeIdx2);
            }

            Assert.Fatal(false, "CollisionSphereShape._CreateCollisionPair - Can only create pairs for spheres.");
            return null;
        }
    }
}
