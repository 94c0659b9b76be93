using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A triangle mesh. Each triangle carries 2 bits of flags per edge (edge 0: v0-v1, 1: v1-v2, 2: v2-v0);
    /// 2 or 3 mark an interior edge.
    /// </summary>
    public class CollisionMeshShape : CollisionShape
    {
        #region MeshIterator - the triangles overlapping a box

        /// <summary>
        /// Keeps its position between calls, so each traversal needs a new iterator.
        /// </summary>
        public class MeshIterator
        {
            private CollisionMeshShape _mesh;
            private Box3F _box;
            private int _triangle;

            /// <summary>
            /// Iterates the triangles of the mesh whose bounds overlap the box (mesh space)
            /// </summary>
            public MeshIterator(CollisionMeshShape mesh, Box3F box)
            {
                _mesh = mesh;
                _box = box;
            }

            public bool GetNext(out Vector3 v0, out Vector3 v1, out Vector3 v2, out int flags)
            {
                // The triangle count comes from the edge flag array, one entry per triangle.
                // _indices must hold three entries per flag.
                while (_triangle < _mesh._edgeFlags.Length)
                {
                    // Advanced before the test, so each triangle is returned at most once per
                    // iterator.
                    int i = _triangle++;
                    v0 = _mesh._vertices[_mesh._indices[i * 3]];
                    v1 = _mesh._vertices[_mesh._indices[i * 3 + 1]];
                    v2 = _mesh._vertices[_mesh._indices[i * 3 + 2]];
                    flags = _mesh._edgeFlags[i];
                    Vector3 min = Vector3.Min(v0, Vector3.Min(v1, v2));
                    Vector3 max = Vector3.Max(v0, Vector3.Max(v1, v2));
                    // An inclusive axis-aligned bounds test only. A triangle can pass without
                    // actually crossing the box, and bounds that merely touch count as overlap.
                    if (min.X <= _box.Max.X && max.X >= _box.Min.X && min.Y <= _box.Max.Y && max.Y >= _box.Min.Y &&
                        min.Z <= _box.Max.Z && max.Z >= _box.Min.Z)
                        return true;
                }
                // Out parameters must be assigned, so they are zeroed. Once exhausted, later calls
                // keep returning false.
                v0 = v1 = v2 = Vector3.Zero;
                flags = 0;
                return false;
            }
        }
        #endregion

        #region Private member variables

        private Vector3[] _vertices;
        private int[] _indices;
        private int[] _edgeFlags;
        #endregion

        /// <summary>
        /// Main ctor
        /// </summary>
        /// <param name="vertices">Vertices in mesh space</param>
        /// <param name="indices">Three vertex indices per triangle</param>
        /// <param name="edgeFlags">Edge flags per triangle</param>
        public CollisionMeshShape(Vector3[] vertices, int[] indices, int[] edgeFlags)
        {
            _type = ShapeType.MeshShape;
            // The arrays are referenced, not copied, so later changes to them show up in the
            // shape.
            _vertices = vertices;
            _indices = indices;
            _edgeFlags = edgeFlags;
        }
    }
}
