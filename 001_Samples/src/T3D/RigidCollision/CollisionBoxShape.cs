using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// An oriented box
    /// </summary>
    public class CollisionBoxShape : CollisionShape
    {
        /// <summary>
        /// The default half size of 0.5 gives a unit cube; the full extent on each axis is twice
        /// HalfSize.
        /// </summary>
        private Vector3 _halfSize = new Vector3(0.5f);   ///< Half the size on each axis.
        private Vector3 _center = Vector3.Zero;          ///< Local center of the box.

        public CollisionBoxShape()
        {
            // Tags the shape as a box for code that switches on the shape type.
            _type = ShapeType.BoxShape;
        }

        public Vector3 HalfSize
        {
            get { return _halfSize; }
            set { _halfSize = value; }
        }

        public Vector3 Center
        {
            get { return _center; }
            set { _center = value; }
        }
    }
}
