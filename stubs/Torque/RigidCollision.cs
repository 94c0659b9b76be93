// Stand-in for the rigid collision manager of the Torque X engine (RenveBex.Torque.T3D.RigidCollision): the manager
// object and its rigid scene, which keeps the constraints given to it. It runs no simulation.
using System.Collections.Generic;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// The scene a rigid body belongs to. Constraints are kept as objects: their type lives in the library that
    /// builds on these stand-ins.
    /// </summary>
    public class RigidScene
    {
        private List<object> _constraints = new List<object>();

        public void AddConstraint(object constraint)
        {
            if (!_constraints.Contains(constraint))
                _constraints.Add(constraint);
        }

        public void RemoveConstraint(object constraint)
        {
            _constraints.Remove(constraint);
        }
    }

    public class RigidCollisionManager : TorqueObject
    {
        private RigidScene _rigidScene = new RigidScene();

        public RigidScene RigidScene
        {
            get { return _rigidScene; }
        }
    }
}
