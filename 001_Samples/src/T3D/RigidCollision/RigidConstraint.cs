/*
 * Base for solver constraints between one or two rigid bodies; subclasses implement Prepare and
 * Resolve and copy their own fields through _CopyTo.
 */
using RenveBex.Torque.Util;

namespace RenveBex.Torque.T3D.RigidCollision
{
    public abstract class RigidConstraint
    {
        protected RigidBody _body1;
        public RigidBody Body1 { get { return _body1; } set { _body1 = value; } }
        protected RigidBody _body2;
        public RigidBody Body2 { get { return _body2; } set { _body2 = value; } }
        public RigidBody GetAlternateBody(RigidBody body)
        {
            // Returns body1 for any body other than body1 itself, including one not in this
            // constraint.
            if (_body1 != body) return _body1;
            else return _body2;
        }
        public abstract void Prepare(float timeStep);
        public abstract void Resolve();

        public RigidConstraint Clone()
        {
            // Gets a new instance of the same type from the pooler, then lets the subclass copy
            // its settings; the bodies are not copied here.
            RigidConstraint o = (RigidConstraint)ObjectPooler.Construct(this);
            _CopyTo(o);
            return o;
        }

        protected virtual void _CopyTo(RigidConstraint constraint)
        {
        }
    }
}
