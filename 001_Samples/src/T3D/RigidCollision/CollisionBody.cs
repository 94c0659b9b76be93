using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// The collision shapes of one object and where they are in the world
    /// </summary>
    public class CollisionBody
    {
        private List<CollisionShape> _collisionShapes = new List<CollisionShape>();
        private Matrix _transform = Matrix.Identity;
        private T3DRigidComponent _rigidComponent;

        /// <summary>
        /// Returns the list itself, so callers edit the shapes directly. CollisionPair.Create
        /// indexes into it.
        /// </summary>
        public List<CollisionShape> CollisionShapes { get { return _collisionShapes; } }

        /// <summary>
        /// Body to world transform
        /// </summary>
        public Matrix Transform { get { return _transform; } set { _transform = value; } }

        public T3DRigidComponent RigidComponent { get { return _rigidComponent; } set { _rigidComponent = value; } }
    }
}
