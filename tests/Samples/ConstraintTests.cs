/*
 * Tests rigid-body contact resolution and joints one pass at a time. Helpers register
 * scene-plus-rigid objects in the object database, give each a collision shape and a fixed mass
 * and inertia, then run the narrow phase and prepare a RigidContactConstraint as the collision
 * manager would. A test then calls a single resolve, shock or callback step and checks velocities,
 * callback order, contact chains or cloned joint data against numbers worked out by hand.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D;
using RenveBex.Torque.T3D.RigidCollision;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class ConstraintTests : EngineTest
    {
        /// <summary>
        /// One frame at 60 Hz; the expected push-out and joint speeds below divide by it.
        /// </summary>
        private const float Dt = 1.0f / 60.0f;

        public ConstraintTests()
        {
            // xUnit builds a fresh instance for each test, so every test registers its own
            // RigidCollisionManager before any rigid component.
            TorqueObjectDatabase.Instance.Register(new RigidCollisionManager());
        }

        // A registered rigid component at the given place, with one collision shape.
        private T3DRigidComponent Rigid(CollisionShape shape, Vector3 position, RigidMaterial material)
        {
            T3DRigidComponent component = new T3DRigidComponent();
            T3DSceneComponent scene = new T3DSceneComponent();
            scene.Position = position;
            TorqueObjectDatabase.Instance.Register(NewObject(scene, component));
            RigidBody body = component.RigidBody;
            CollisionBody collision = body.GetData<CollisionBody>();
            collision.CollisionShapes.Add(shape);
            // The collision body takes the rigid body's transform, so the shape sits at the scene
            // position passed in.
            collision.Transform = body.Transform;
            body.Material = material;
            // A solid ball of mass 2 and radius 1: I = 2/5 m r^2.
            body.InvMass = 0.5f;
            // I = 2/5 × 2 × 1² = 0.8, so the inverse inertia is 1.25 on every axis.
            body.InvInertia = Matrix.CreateScale(1.25f);
            return component;
        }

        private T3DRigidComponent Ball(Vector3 position, RigidMaterial material)
        {
            CollisionSphereShape sphere = new CollisionSphereShape();
            return Rigid(sphere, position, material);
        }

        private T3DRigidComponent Ground(RigidMaterial material)
        {
            T3DRigidComponent ground = Rigid(new CollisionBoxShape(), Vector3.Zero, material);
            // Frozen, so the ground never moves; resolves change only the ball's velocity.
            ground.RigidBody.Frozen = true;
            return ground;
        }

        // Narrow phase then contact constraint, one step as the collision manager runs it.
        private RigidContactConstraint Contact<T>(T3DRigidComponent a, T3DRigidComponent b) where T : CollisionPair, new()
        {
            CollisionContactList list = new CollisionContactList();
            CollisionPair.Create<T>(a.RigidBody.GetData<CollisionBody>(), b.RigidBody.GetData<CollisionBody>(), 0, 0).Intersect(list);
            RigidContactConstraint contact = new RigidContactConstraint();
            contact.Reset(a.RigidBody, b.RigidBody);
            contact.SetContactManifold(list);
            contact.Prepare(Dt);
            return contact;
        }

        [Fact]
        public void FallingBallBouncesByRestitution()
        {
            // Set 0.99 up, the ball already overlaps the ground plane z = 0 by 0.01, so the plane
            // pair yields one contact under its centre.
            T3DRigidComponent ball = Ball(new Vector3(0, 0, 0.99f), new RigidMaterial(0.5f, 0.5f, 0.4f));
            T3DRigidComponent ground = Ground(new RigidMaterial(0.9f, 0.5f, 0.4f));
            ball.Velocity = new Vector3(0, 0, -4);

            Contact<CollisionSpherePlanePair>(ball, ground).ResolveCollision();

            // From −4 the ball leaves at +2, keeping half its approach speed, as the ball's 0.5
            // gives, not the ground's 0.9. The normal runs through the centre, so there is no
            // sideways change and no spin.
            Assert.Equal(2.0f, ball.Velocity.Z, 4);
            Assert.Equal(0.0f, ball.Velocity.X, 4);
            Assert.Equal(Vector3.Zero, ball.RigidBody.AngularVelocity);
        }

        [Fact]
        public void FrictionSlowsASlidingBall()
        {
            T3DRigidComponent ball = Ball(new Vector3(0, 0, 0.99f), new RigidMaterial(0, 0.5f, 0.4f));
            T3DRigidComponent ground = Ground(new RigidMaterial(0, 0.5f, 0.5f));
            ball.Velocity = new Vector3(3, 0, -2);

            Contact<CollisionSpherePlanePair>(ball, ground).ResolveCollision();

            // Normal impulse 4 (mass 2 stopped from 2); kinetic friction 0.4 * 0.5 of it along -X.
            Assert.Equal(0.0f, ball.Velocity.Z, 4);
            // 3 − 0.5 × (0.4 × 0.5 × 4) = 3 − 0.4 = 2.6, the inverse mass 0.5 turning the friction
            // impulse into a change in speed.
            Assert.Equal(3.0f - 0.5f * (0.4f * 0.5f * 4), ball.Velocity.X, 4);
            // Friction acts at the bottom of the ball, below its centre, so slowing the slide
            // along X also spins it about +Y.
            Assert.True(ball.RigidBody.AngularVelocity.Y > 0);
        }

        [Fact]
        public void RestingContactPushesOutByTheDepthBiasWithoutBounce()
        {
            T3DRigidComponent ball = Ball(new Vector3(0, 0, 0.9f), new RigidMaterial(1, 0, 0));
            T3DRigidComponent ground = Ground(new RigidMaterial(1, 0, 0));
            // The constraint is prepared while the ball is still at rest, before its downward
            // speed is set.
            RigidContactConstraint contact = Contact<CollisionSpherePlanePair>(ball, ground);
            ball.Velocity = new Vector3(0, 0, -1);

            contact.ResolveContact(1.0f);
            // The ball overlaps by 0.1. The resolve cancels the −1 approach with no bounce and
            // leaves 0.1 × 0.1 / (2 × Dt) = 0.3 upward to push it out.
            Assert.Equal(0.1f * 0.1f / (2 * Dt), ball.Velocity.Z, 4);

            // The shock pass stands a static body in for the frozen one.
            ball.Velocity = new Vector3(0, 0, -1);
            RigidBody staticBody = new RigidBody();
            staticBody.Frozen = true;
            // The frozen static body stands in for the ground, and the pass gives the same 0.3
            // upward result.
            contact.ResolveShock(staticBody);
            Assert.Equal(0.1f * 0.1f / (2 * Dt), ball.Velocity.Z, 4);
        }

        [Fact]
        public void SlidingBallOnFrozenGroundIsSlowedButNotReversedByTheShockPass()
        {
            T3DRigidComponent ball = Ball(new Vector3(0, 0, 0.9f), new RigidMaterial(0, 0.5f, 0.3f));
            T3DRigidComponent ground = Ground(new RigidMaterial(0, 0.5f, 0.5f));
            RigidContactConstraint contact = Contact<CollisionSpherePlanePair>(ball, ground);
            ball.Velocity = new Vector3(0.5f, 0, -1);

            RigidBody staticBody = new RigidBody();
            staticBody.Frozen = true;
            contact.ResolveShock(staticBody);

            // The offset (0,0,−1) from the centre is the contact point at the bottom; its X speed
            // must end between 0 and 0.49, slower than the starting 0.5 but not reversed.
            float slip = ball.RigidBody.GetPointVelocity(new Vector3(0, 0, -1)).X;
            Assert.InRange(slip, -0.0001f, 0.49f);
        }

        [Fact]
        public void ContactBetweenRegisteredComponentsCallsBothOnCollision()
        {
            T3DRigidComponent a = Ball(Vector3.Zero, new RigidMaterial());
            T3DRigidComponent b = Ball(new Vector3(1.5f, 0, 0), new RigidMaterial());
            List<T3DRigidComponent> seen = new List<T3DRigidComponent>();
            T3DRigidComponent.OnCollisionDelegate record = delegate(T3DRigidComponent us, T3DRigidComponent them, RigidContactConstraint.Contact[] contacts, int count, float dt)
            {
                Assert.Equal(1, count);
                seen.Add(us);
                seen.Add(them);
            };
            a.OnCollision = record;
            b.OnCollision = record;

            Contact<CollisionSphereSpherePair>(a, b).Callback(Dt);

            // The first body's callback runs first with itself as us, then the second body's,
            // which gives the order a, b, b, a.
            Assert.Equal(new T3DRigidComponent[] { a, b, b, a }, seen);
        }

        [Fact]
        public void ContactChainsLinkEachBodysConstraints()
        {
            T3DRigidComponent a = Ball(Vector3.Zero, new RigidMaterial());
            T3DRigidComponent b = Ball(Vector3.Zero, new RigidMaterial());
            T3DRigidComponent c = Ball(Vector3.Zero, new RigidMaterial());
            RigidContactConstraint ab = new RigidContactConstraint();
            ab.Reset(a.RigidBody, b.RigidBody);
            // Each new contact is linked into both bodies' chains; b is in both constraints, so
            // its chain must hold both.
            ab._AddContactChain(a.RigidBody, b.RigidBody);
            RigidContactConstraint cb = new RigidContactConstraint();
            cb.Reset(c.RigidBody, b.RigidBody);
            cb._AddContactChain(c.RigidBody, b.RigidBody);

            RigidBody other;
            // The latest constraint added heads b's chain. Walking on from it for b yields the
            // earlier constraint and reports the other body c; walking past that ends with null
            // and reports a.
            Assert.Same(cb, b.RigidBody.ContactChain);
            Assert.Same(ab, cb.WalkContactChain(b.RigidBody, out other));
            Assert.Same(c.RigidBody, other);
            Assert.Null(ab.WalkContactChain(b.RigidBody, out other));
            Assert.Same(a.RigidBody, other);
            Assert.Same(ab, a.RigidBody.ContactChain);
        }

        [Fact]
        public void BallJointPullsItsPointsTogether()
        {
            RigidBody a = Ball(Vector3.Zero, new RigidMaterial()).RigidBody;
            RigidBody b = Ball(new Vector3(3, 0, 0), new RigidMaterial()).RigidBody;
            // The points are in body space: (1,0,0) on a at the origin is (1,0,0) in the world,
            // and (−1,0,1) on b at (3,0,0) is (2,0,1), √2 apart.
            RigidBallJoint joint = new RigidBallJoint(a, b, new Vector3(1, 0, 0), new Vector3(-1, 0, 1));

            joint.Prepare(Dt);
            joint.Resolve();

            // Points (1,0,0) and (2,0,1): they close at 0.1 of their distance per two steps.
            Vector3 pa = new Vector3(1, 0, 0);
            Vector3 pb = new Vector3(2, 0, 1);
            Vector3 closing = a.GetPointVelocity(pa - a.Position) - b.GetPointVelocity(pb - b.Position);
            Vector3 dir = Vector3.Normalize(pb - pa);
            Assert.Equal(0.1f * (pb - pa).Length() / (2 * Dt), Vector3.Dot(closing, dir), 3);
        }

        [Fact]
        public void AnchorPullsItsPointToTheWorldAnchor()
        {
            RigidBody body = Ball(new Vector3(0, 0, 1), new RigidMaterial()).RigidBody;
            // The body point (1,0,0) on a body at (0,0,1) sits at (1,0,1) in the world, 2 below
            // the anchor at (1,0,3).
            RigidAnchorConstraint anchor = new RigidAnchorConstraint(body, new Vector3(1, 0, 0), new Vector3(1, 0, 3));

            anchor.Prepare(Dt);
            anchor.Resolve();

            Vector3 v = body.GetPointVelocity(new Vector3(1, 0, 0));
            Assert.Equal(0.0f, v.X, 3);
            // One pass gives the point 0.1 × 2 / Dt = 12 upward and no X speed; unlike the ball
            // joint's check, this divides by Dt, not 2 × Dt.
            Assert.Equal(0.1f * 2 / Dt, v.Z, 3);
        }

        [Fact]
        public void ClonedConstraintKeepsItsAnchors()
        {
            RigidBody a = Ball(Vector3.Zero, new RigidMaterial()).RigidBody;
            RigidBody b = Ball(new Vector3(3, 0, 0), new RigidMaterial()).RigidBody;
            RigidBallJoint joint = new RigidBallJoint(a, b, new Vector3(1, 0, 0), new Vector3(-1, 0, 1));
            RigidAnchorConstraint anchor = new RigidAnchorConstraint(a, new Vector3(0, 1, 0), new Vector3(0, 2, 0));

            RigidBallJoint jointClone = Assert.IsType<RigidBallJoint>(joint.Clone());
            RigidAnchorConstraint anchorClone = Assert.IsType<RigidAnchorConstraint>(anchor.Clone());

            // The clones keep their body-space points and the world anchor.
            Assert.Equal(new Vector3(1, 0, 0), jointClone.BodyPoint1);
            Assert.Equal(new Vector3(-1, 0, 1), jointClone.BodyPoint2);
            Assert.Equal(new Vector3(0, 1, 0), anchorClone.BodyPoint);
            Assert.Equal(new Vector3(0, 2, 0), anchorClone.AnchorPoint);
            // The cloned joint is not attached to the original bodies.
            Assert.Null(jointClone.Body1);
        }
    }
}
