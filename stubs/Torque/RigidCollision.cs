// Stand-in for the rigid collision manager of the Torque X engine (RenveBex.Torque.T3D.RigidCollision): the manager
// object, its rigid scene, which keeps the constraints given to it, and its collision scene. It runs no simulation.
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

        public List<object> Constraints
        {
            get { return _constraints; }
        }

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

    /// <summary>
    /// The collision world rays are cast through. The stand-in's world holds no geometry: every ray misses and
    /// leaves the query's Intersection as it was. The query type lives in the library that builds on these stand-ins.
    /// </summary>
    public class CollisionScene
    {
        public void CastRay(object rayCastQueryData)
        {
        }
    }

    public class RigidCollisionManager : TorqueObject
    {
        private RigidScene _rigidScene = new RigidScene();
        private CollisionScene _collisionScene = new CollisionScene();

        public CollisionScene CollisionScene
        {
            get { return _collisionScene; }
        }

        public RigidScene RigidScene
        {
            get { return _rigidScene; }
        }
    }
}
