using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// Base of the collision shapes. A shape without geometry of its own is hit by no query.
    /// </summary>
    public abstract class CollisionShape
    {
        /// <summary>
        /// Sphere shapes read the other shape's Type in _CreateCollisionPair to pick the pair
        /// class.
        /// </summary>
        public enum ShapeType
        {
            SphereShape,
            BoxShape,
            MeshShape,
        }

        #region Private member variables

        protected ShapeType _type;
        protected T3DSimpleMeshBase _boundsMesh;
        private bool _isLoaded;
        /// <summary>
        /// Static, so every shape draws its debug bounds with the same material.
        /// </summary>
        private static RenderMaterial _material;
        #endregion

        #region Public access

        public ShapeType Type { get { return _type; } }

        public bool IsLoaded { get { return _isLoaded; } protected set { _isLoaded = value; } }

        /// <summary>
        /// Material the debug bounds are drawn with
        /// </summary>
        public static RenderMaterial Material { get { return _material; } }

        /// <summary>
        /// Bounds in shape space
        /// </summary>
        public virtual Box3F Bounds { get { return new Box3F(); } }

        /// <summary>
        /// The base only reports success; the sphere shape builds its bounds mesh first and then
        /// stores this result in IsLoaded.
        /// </summary>
        public virtual bool OnLoaded(TorqueObject owner)
        {
            return true;
        }

        /// <summary>
        /// Bounds in world space for the given shape to world transform
        /// </summary>
        public virtual void ComputeBounds(ref Matrix mat, out Box3F bounds)
        {
            // A zero-size box at the transform's origin, for shapes with no extent of their own.
            bounds = new Box3F(mat.Translation, mat.Translation);
        }

        public virtual bool CastRay(RayCastQueryData queryData)
        {
            // Base shapes report no hit and leave queryData untouched.
            return false;
        }

        public virtual bool QuerySphere(SphereQueryData queryData)
        {
            return false;
        }

        public virtual void RenderBounds(SceneRenderState sceneRenderState, ref Matrix rotationOnly)
        {
        }
        #endregion

        #region Internal methods

        // used internally to get specific collision types
        protected internal virtual CollisionPair _CreateCollisionPair(CollisionBody thisBody,
            CollisionBody otherBody, int shapeIdx1, int shapeIdx2)
        {
            // Null means no pair class exists for this combination of shapes.
            return null;
        }
        #endregion
    }
}
