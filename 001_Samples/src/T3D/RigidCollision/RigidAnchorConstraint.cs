using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A constraint that will project a body to an anchor
    /// </summary>
    public class RigidAnchorConstraint : RigidConstraint
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public RigidAnchorConstraint() { }

        /// <summary>
        /// Main ctor
        /// </summary>
        /// <param name="a">The body we want to constrain</param>
        /// <param name="point">The point on the body to constrain</param>
        /// <param name="anchor">The world position to constrain the point to</param>
        public RigidAnchorConstraint(RigidBody a, Vector3 point, Vector3 anchor)
        {
            // Only body 1 is constrained; _body2 stays null.
            Assert.Fatal(a.RigidScene != null, "RigidConstraint: Bodies must be in a scene");
            _body1 = a;
            _body2 = null;
            _bodyPoint = point;
            _anchorPoint = anchor;
        }

        #region Public access

        public Vector3 BodyPoint { get { return _bodyPoint; } set { _bodyPoint = value; } }

        public Vector3 AnchorPoint { get { return _anchorPoint; } set { _anchorPoint = value; } }
        #endregion
        #region RigidConstraint Overrides

        public override void Prepare(float timeStep)
        {
            // _bodyPoint is in body space, so it is moved to world space every step.
            Vector3 pt = Vector3.Transform(_bodyPoint, _body1.Transform);
            // Target velocity that closes 10% of the error per step: an error of 1 with timeStep
            // 0.02 asks for 5 units/s, or 0.1 per step.
            _bias = (.1f/timeStep) * (_anchorPoint - pt);          
            // Offset from the center of mass, used both for point velocity and for the impulse.
            _r = pt - _body1.Position;
        }

        public override void Resolve()
        {
            //solve
            Vector3 delta = _bias - _body1.GetPointVelocity(_r);

            //first, track down the direction required to fix the error
            float magnitude = delta.Length();
            // Already at the target velocity; this also avoids dividing by zero when the direction
            // is normalized.
            if (magnitude == 0f) return;
            //what impulse will move us in that direction?
            float stopConstant = _body1.GetStopConstant(_r, 1.0f / magnitude * delta);
            //apply that impulse
            _body1.ApplyImpulse(_r, delta / stopConstant);
        }

        /// <summary>
        /// Only the points are copied; _bias and _r are rebuilt by Prepare.
        /// </summary>
        protected override void _CopyTo(RigidConstraint constraint)
        {
            base._CopyTo(constraint);
            RigidAnchorConstraint rawc = constraint as RigidAnchorConstraint;
            rawc.BodyPoint = BodyPoint;
            rawc.AnchorPoint = AnchorPoint;
        }
        #endregion

        #region Cached resolution data

        private Vector3 _bodyPoint;
        private Vector3 _anchorPoint;

        private Vector3 _bias;
        private Vector3 _r;
        #endregion
    }
}
