using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// Two shapes of two bodies that may touch. Shape1 belongs to body 1, Shape2 to body 2; the transforms
    /// are those of the bodies.
    /// </summary>
    public abstract class CollisionPair
    {
        #region Private member variables

        private CollisionBody _body1;
        private CollisionBody _body2;
        private CollisionShape _shape1;
        private CollisionShape _shape2;
        #endregion

        #region Public access

        public CollisionShape Shape1 { get { return _shape1; } }

        public CollisionShape Shape2 { get { return _shape2; } }

        /// <summary>
        /// Read from the body on every access, so the pair follows body movement without being
        /// rebuilt.
        /// </summary>
        public Matrix Transform1 { get { return _body1.Transform; } }

        public Matrix Transform2 { get { return _body2.Transform; } }

        /// <summary>
        /// Quick test: may the shapes touch?
        /// </summary>
        public abstract bool Test();

        /// <summary>
        /// Adds the contacts between the shapes to the list; true if any were found.
        /// </summary>
        public abstract bool Intersect(CollisionContactList list);

        /// <summary>
        /// The indices must be valid for each body's shape list. Shapes are fetched once here, so
        /// later edits to those lists do not change the pair.
        /// </summary>
        public static CollisionPair Create<T>(CollisionBody body1, CollisionBody body2, int shapeIdx1, int shapeIdx2)
            where T : CollisionPair, new()
        {
            T pair = new T();
            pair._body1 = body1;
            pair._body2 = body2;
            pair._shape1 = body1.CollisionShapes[shapeIdx1];
            pair._shape2 = body2.CollisionShapes[shapeIdx2];
            return pair;
        }
        #endregion
    }
}
