/*
 * Lets a scene object declare a rigid constraint between two rigid components, named by Body1 and
 * Body2, and keeps that constraint registered in a collision manager's scene. On registration it
 * resolves both names to rigid bodies and assigns them to the constraint. It then re-runs the
 * property setters so the constraint is added to the scene. The RigidConstraint setter removes the
 * old constraint before storing a new one. It adds the new one only once an owner, a constraint
 * and a manager all exist. The RigidManager setter moves the constraint from the old manager to
 * the new one.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Util;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.T3D.RigidCollision;

namespace RenveBex.Torque.T3D
{
    public class T3DRigidConstraintComponent : TorqueComponent
    {
        #region Properties
        private string _body1;
        public string Body1
        {
            get { return _body1; }
            set { _body1 = value; }
        }

        private string _body2;
        public string Body2
        {
            get { return _body2; }
            set { _body2 = value; }
        }
        
        /// <summary>
        /// Constraint instance
        /// </summary>
        private RigidCollision.RigidConstraint _constraint;
        [TorqueCloneIgnore]
        public RigidCollision.RigidConstraint RigidConstraint
        {
            get { return _constraint; }
            set
            {
                if (_constraint != null && _rigidManager != null) _rigidManager.RigidScene.RemoveConstraint(_constraint);
                _constraint = value;
                if (Owner != null && _constraint != null && _rigidManager != null) _rigidManager.RigidScene.AddConstraint(_constraint);
            }
        }
        
        /// <summary>
        /// Handle to the RigidCollisionManager
        /// </summary>
        private RigidCollisionManager _rigidManager;
        public RigidCollisionManager RigidManager
        {
            get { return _rigidManager; }
            set
            {
                // Detaching through the property removes the constraint from the old manager's
                // scene. Reassigning it afterwards adds it to the new manager, if there is one.
                RigidConstraint constraint = _constraint;
                RigidConstraint = null;
                _rigidManager = value;
                RigidConstraint = constraint;
            }
        }
        #endregion

        #region Public methods

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DRigidConstraintComponent rc = obj as T3DRigidConstraintComponent;
            rc.Body1 = Body1;
            rc.Body2 = Body2;
            rc.RigidManager = RigidManager;
            // Each copy gets its own cloned constraint rather than sharing this one.
            rc.RigidConstraint = RigidConstraint == null ? null : RigidConstraint.Clone();
        }
        #endregion

        #region Protected methods

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner)) return(false);
            // Registration fails if no constraint or body name is set, or if either name does not
            // resolve to a rigid component.
            if (_constraint == null || _body1 == null || _body2 == null) return false;
            TorqueInterfaceWrap<T3DRigidComponent> rigidInterface = Owner.Components.GetInterface<TorqueInterfaceWrap<T3DRigidComponent>>
                ("rigid", _body1);
            if (rigidInterface == null || rigidInterface.Wrap == null) return false;
            _constraint.Body1 = rigidInterface.Wrap.RigidBody;
            rigidInterface = Owner.Components.GetInterface<TorqueInterfaceWrap<T3DRigidComponent>>
                ("rigid", _body2);
            if (rigidInterface == null || rigidInterface.Wrap == null) return false;
            _constraint.Body2 = rigidInterface.Wrap.RigidBody;
            // Self-assignment re-runs both setters now that Owner is set, so the constraint is
            // added to the manager's scene.
            RigidManager = RigidManager;
            RigidConstraint = RigidConstraint;
            return(true);
        }

        protected override void _OnUnregister()
        {
            base._OnUnregister();
            // Clearing the manager removes the constraint from the scene, while the component
            // keeps the constraint itself.
            RigidManager = null;
        }
        #endregion
    }
}
