/*
 * Builds a flat grid mesh in the z = 0 plane, facing +Z. The grid has Width and Height as half
 * extents and tesselation + 1 cells on each side. Each cell is filled with two triangles over a
 * shared vertex grid. The world bounds are the same rectangle, flat in Z, moved by the transform.
 */
namespace RenveBex.Torque.T3D
{
   using RenveBex.Torque.MathUtil;

   public class T3DPlaneMesh : T3DSimpleMeshBase
   {
      private int _tesselation;
      private float _width = 1.0f;
      private float _height = 1.0f;

      /// <summary>
      /// A plane cut into tesselation + 1 cells along each side.
      /// </summary>
      public T3DPlaneMesh(int tesselation)
      {
         this._tesselation = tesselation;
      }

      /// <summary>
      /// Half the extent of the plane along X.
      /// </summary>
      public float Width
      {
         get { return this._width; }
         set { this._width = value; }
      }

      /// <summary>
      /// Half the extent of the plane along Y.
      /// </summary>
      public float Height
      {
         get { return this._height; }
         set { this._height = value; }
      }

      #region Internal functions
      protected override void _CreateMesh()
      {
         // A negative tesselation is clamped to zero, so there is always at least one cell. For
         // example, tesselation 2 gives 3 cells, 4 vertices per side and 16 vertices.
         int cells = System.Math.Max(0, this._tesselation) + 1;
         int side = cells + 1;

         // grid of vertices over [-Width, Width] x [-Height, Height] at z = 0, facing +Z
         Microsoft.Xna.Framework.Vector3[] verts = new Microsoft.Xna.Framework.Vector3[side * side];
         Microsoft.Xna.Framework.Vector2[] texCoords = new Microsoft.Xna.Framework.Vector2[side * side];
         Microsoft.Xna.Framework.Vector3[] normals = new Microsoft.Xna.Framework.Vector3[side * side];
         for (int y = 0; y < side; y++)
         {
            for (int x = 0; x < side; x++)
            {
               float u = (float)x / cells;
               float v = (float)y / cells;
               // u and v run from 0 to 1, and 2u - 1 maps them onto -Width..Width and
               // -Height..Height.
               verts[y * side + x] = new Microsoft.Xna.Framework.Vector3((2 * u - 1) * this._width, (2 * v - 1) * this._height, 0);
               // v is flipped so that texture row 0 lies at the +Y edge of the plane.
               texCoords[y * side + x] = new Microsoft.Xna.Framework.Vector2(u, 1 - v);
               normals[y * side + x] = Microsoft.Xna.Framework.Vector3.UnitZ;
            }
         }

         // two triangles per cell, counter-clockwise seen from +Z
         short[] indices = new short[cells * cells * 6];
         int index = 0;
         for (int y = 0; y < cells; y++)
         {
            for (int x = 0; x < cells; x++)
            {
               // i0 is the cell's corner at the lower x and y, i1 is its neighbour in x, i2 is one
               // row up, and i3 is the opposite corner. With side 4, cell (1,1) gives 5, 6, 9 and
               // 10.
               short i0 = (short)(y * side + x);
               short i1 = (short)(i0 + 1);
               short i2 = (short)(i0 + side);
               short i3 = (short)(i2 + 1);
               indices[index++] = i0;
               indices[index++] = i1;
               indices[index++] = i2;
               indices[index++] = i2;
               indices[index++] = i1;
               indices[index++] = i3;
            }
         }

         this._SetMeshData(verts, texCoords, normals, indices);
      }

      protected override Box3F _GetWorldBox(Microsoft.Xna.Framework.Matrix transform)
      {
         // Both corners have z = 0, so the local box has no depth before it is transformed.
         Box3F box = new Box3F(new Microsoft.Xna.Framework.Vector3(-this._width, -this._height, 0), new Microsoft.Xna.Framework.Vector3(this._width, this._height, 0));
         return Box3F.Transform(ref box, ref transform);
      }
      #endregion
   }
}
