/*
 * Builds a box mesh centred on the origin from the unit box that CreateBox returns. It scales
 * every vertex by half of Extents and gives each face flat normals. The world bounds come from the
 * same half extents, moved by the transform.
 */
namespace RenveBex.Torque.T3D
{
   using RenveBex.Torque.MathUtil;

   public class T3DBoxMesh : T3DSimpleMeshBase
   {
      /// <summary>
      /// Entries are indexed by face, in the face order the vertex loop in _CreateMesh expects.
      /// </summary>
      private static Microsoft.Xna.Framework.Vector3[] _faceNormals = new Microsoft.Xna.Framework.Vector3[]
      {
         -Microsoft.Xna.Framework.Vector3.UnitX,
         Microsoft.Xna.Framework.Vector3.UnitX,
         Microsoft.Xna.Framework.Vector3.UnitY,
         -Microsoft.Xna.Framework.Vector3.UnitY,
         Microsoft.Xna.Framework.Vector3.UnitZ,
         -Microsoft.Xna.Framework.Vector3.UnitZ,
      };

      private Microsoft.Xna.Framework.Vector3 _extents = Microsoft.Xna.Framework.Vector3.One;

      /// <summary>
      /// Full size of the box along each axis.
      /// </summary>
      public Microsoft.Xna.Framework.Vector3 Extents
      {
         get { return this._extents; }
         set { this._extents = value; }
      }

      #region Internal functions
      protected override void _CreateMesh()
      {
         Microsoft.Xna.Framework.Vector3[] verts;
         Microsoft.Xna.Framework.Vector2[] texCoords;
         short[] indices;

         T3DSimpleMeshBase.CreateBox(out verts, out texCoords, out indices);

         // scale the unit box and give each face's four vertices its normal
         Microsoft.Xna.Framework.Vector3[] normals = new Microsoft.Xna.Framework.Vector3[verts.Length];
         for (int i = 0; i < verts.Length; i++)
         {
            // Half of Extents is used per axis, so Extents is the full size, matching the
            // ±Extents/2 bounds in _GetWorldBox.
            verts[i] = verts[i] * this._extents / 2.0f;
            // Integer division gives each run of four vertices one face normal. For example,
            // vertices 8 to 11 take entry 2, which is +Y.
            normals[i] = T3DBoxMesh._faceNormals[i / 4];
         }

         this._SetMeshData(verts, texCoords, normals, indices);
      }

      protected override Box3F _GetWorldBox(Microsoft.Xna.Framework.Matrix transform)
      {
         // Uses the local box before the transform, so rotation and scale in the transform enlarge
         // the box as Box3F.Transform computes it.
         Box3F box = new Box3F(-this._extents / 2.0f, this._extents / 2.0f);
         return Box3F.Transform(ref box, ref transform);
      }
      #endregion
   }
}
