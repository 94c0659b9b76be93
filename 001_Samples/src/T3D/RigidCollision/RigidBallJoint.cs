/*
 * Ties one local point on each of two bodies so that both points stay at the same world position.
 * Prepare must run before Resolve each step, because it caches the lever arms, the separation
 * direction and the bias that Resolve reads. Resolve first cancels the relative velocity of the
 * two points. It then applies a correcting push along the separation direction.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// This constraint attempts to keep the anchor points for two bodies in the same world space point.
    /// </summary>
    public class RigidBallJoint : RigidConstraint
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public RigidBallJoint() { }

        /// <summary>
        /// Main ctor
        /// </summary>
        /// <param name="a">Body 1</param>
        /// <param name="b">Body 2</param>
        /// <param name="pa">Join point on body 1</param>
        /// <param name="pb">Join point on body 2</param>
        public RigidBallJoint(RigidBody a, RigidBody b, Vector3 pa, Vector3 pb)
        {
            // Both bodies must already belong to the same rigid scene.
            Assert.Fatal(a.RigidScene != null && b.RigidScene != null, "RigidConstraint: Bodies must be in a scene");
            Assert.Fatal(a.RigidScene == b.RigidScene, "RigidConstraint: Bodies not in the same scene");
            _body1 = a;
            _body2 = b;
            _bodyPoint1 = pa;
            _bodyPoint2 = pb;
        }

        #region public access

        public Vector3 BodyPoint1 { get { return _bodyPoint1; } set { _bodyPoint1 = value; } }

        public Vector3 BodyPoint2 { get { return _bodyPoint2; } set { _bodyPoint2 = value; } }
        #endregion

        #region RigidConstraint Overrides

        public override void Prepare(float timeStep)
        {
            // Transforms each local join point to world space. The offset from each body's
            // position is then the lever arm used for point velocities and impulses.
            Vector3 v1 = Vector3.Transform(_bodyPoint1, _body1.Transform);
            _r1 = v1 - _body1.Position;
            Vector3 v2 = Vector3.Transform(_bodyPoint2, _body2.Transform);
            _r2 = v2 - _body2.Position;

            // The bias corrects 10% of the separation per step, halved. For example, with a time
            // step of 0.05 and a separation of 1, the bias is 0.1 / 0.1 · 1 = 1.
            _bias = (0.1f / (timeStep * 2.0f)) * (v1 - v2).Length();

            // With zero separation there is no direction to correct along, so _normal and _inertia
            // keep their previous values and Resolve skips the correction.
            if (_bias != 0)
            {
                _normal = (v1 - v2);
                Assert.Fatal(_normal.Length() > 1.0E-10f, "test for min separation rather than 0?");
                _normal.Normalize();
                // The stop constants along the separation direction are summed across both bodies.
                // Their inverse is the impulse per unit of relative velocity along that direction.
                float stopConstant = _body1.GetStopConstant(_r1, _normal) + _body2.GetStopConstant(_r2, _normal);
                _inertia = 1.0f / stopConstant;
            }
        }

        public override void Resolve()
        {
            // resolve velocity pass
            Vector3 a = _body1.GetPointVelocity(_r1) -
                _body2.GetPointVelocity(_r2);
            float f = a.Length();
            if (f != 0)
            {
                // Takes the unit direction of the relative point velocity and divides that
                // velocity by the combined stop constant. This gives the impulse that cancels it,
                // applied with opposite signs to the two bodies.
                Vector3 dv = (1.0f / f) * a;
                float stopConstant = _body1.GetStopConstant(_r1, dv) +
                    _body2.GetStopConstant(_r2, dv);

                Vector3 impulse = a / stopConstant;

                _body1.ApplyImpulse(_r1, -impulse);
                _body2.ApplyImpulse(_r2, impulse);
            }

            // resolve disace discrepency
            if (_bias != 0)
            {
                // Subtracts the current relative velocity along _normal from the bias. The result,
                // scaled by the cached inertia, is the impulse along _normal; body1 receives it
                // negated, which moves it back toward body2's point.
                float dist = _bias - Vector3.Dot(_body1.GetPointVelocity(_r1), _normal) +
                    Vector3.Dot(_body2.GetPointVelocity(_r2), _normal);
                Vector3 impulse = dist * _inertia * _normal;
                _body1.ApplyImpulse(_r1, -impulse);
                _body2.ApplyImpulse(_r2, impulse);
            }
        }

        protected override void _CopyTo(RigidConstraint constraint)
        {
            base._CopyTo(constraint);
            RigidBallJoint rbj = constraint as RigidBallJoint;
            // Only the local join points are copied; bodies and cached solver data are set
            // elsewhere or recomputed in Prepare.
            rbj.BodyPoint1 = BodyPoint1;
            rbj.BodyPoint2 = BodyPoint2;
        }

        #endregion 

        #region Cached resolution data

        private Vector3 _bodyPoint1;
        private Vector3 _bodyPoint2;

        private float _bias;

        private Vector3 _r1;
        private Vector3 _r2;
        private Vector3 _normal;
        private float _inertia;
        #endregion
    }
}
