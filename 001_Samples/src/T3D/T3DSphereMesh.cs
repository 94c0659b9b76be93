/*
 * Renders a sphere as a subdivided octahedron whose vertices lie on the unit sphere, placed by
 * Center and sized by Radius on the world stack. _CreateMesh builds buffers once per combination
 * of subdivision level and Color and keeps them in a static cache shared by every instance,
 * rebuilding an entry only when its buffers have become null. Each subdivision pass splits every
 * triangle into four, adding three normalized edge midpoints per triangle.
 */
namespace RenveBex.Torque.T3D
{
   using System;
   using System.Collections.Generic;
   using RenveBex.Torque.Core;
   using RenveBex.Torque.GFX;
   using RenveBex.Torque.Materials;
   using RenveBex.Torque.MathUtil;
   using RenveBex.Torque.SceneGraph;

   public class T3DSphereMesh : T3DSimpleMeshBase
   {
      /// <summary>
      /// Keyed by clamped subdivision level and Color, because the color is baked into the
      /// vertices.
      /// </summary>
      private static Dictionary<KeyValuePair<int, Microsoft.Xna.Framework.Vector4>, TriangleMesh> _sphereCache = new Dictionary<KeyValuePair<int, Microsoft.Xna.Framework.Vector4>, TriangleMesh>();
      private int _subdivideLevel;
      private float _radius;
      private Microsoft.Xna.Framework.Vector3 _center;

      public T3DSphereMesh(int subdivisionLevel)
      {
         this._subdivideLevel = subdivisionLevel;
      }

      public float Radius
      {
         get { return this._radius; }
         set { this._radius = value; }
      }

      public Microsoft.Xna.Framework.Vector3 Center
      {
         get { return this._center; }
         set { this._center = value; }
      }

      public override void Render(SceneRenderState srs, RenderMaterial material, ref Microsoft.Xna.Framework.Matrix rotationOnly)
      {
         srs.World.Push();
         // The mesh has radius 1, so these two matrices set its drawn position and size;
         // base.Render reads the stack top for both the transform and the world box.
         srs.World.MultiplyMatrixLocal(Microsoft.Xna.Framework.Matrix.CreateTranslation(this._center));
         srs.World.MultiplyMatrixLocal(Microsoft.Xna.Framework.Matrix.CreateScale(this._radius));

         base.Render(srs, material, ref rotationOnly);

         srs.World.Pop();
      }

      #region Internal functions
      protected override void _CreateMesh()
      {
         // Negative levels are clamped to 0, which leaves the plain octahedron.
         this._subdivideLevel = Math.Max(0, this._subdivideLevel);
         KeyValuePair<int, Microsoft.Xna.Framework.Vector4> key = new KeyValuePair<int, Microsoft.Xna.Framework.Vector4>(this._subdivideLevel, this.Color);

         if (T3DSphereMesh._sphereCache.ContainsKey(key))
         {
            // use our cached mesh
            this._mesh = T3DSphereMesh._sphereCache[key];

            // A cached entry whose buffers were invalidated falls through, is rebuilt and then
            // overwrites the entry.
            if (!this._mesh.VertexBuffer.IsNull && !this._mesh.IndexBuffer.IsNull)
               return;
         }

         // get an octahedron
         Microsoft.Xna.Framework.Vector3[] verts;
         short[] indices;

         T3DSimpleMeshBase.CreateOctahedron(out verts, out indices);

         // subdivide
         for (int i = 0; i < this._subdivideLevel; i++)
         {
            // Each pass multiplies triangles by four and adds three vertices per old triangle: 8
            // triangles and 6 vertices become 32 and 30, then 128 and 126; six passes reach 32766
            // vertices, close to the largest value a short index can hold.
            this._subdivideSphere(ref verts, ref indices);
         }

         // create index buffer
         this._mesh.IndexBuffer = ResourceManager.Instance.CreateDynamicIndexBuffer(
             ResourceProfiles.ManualStaticIBProfile, indices.Length * sizeof(ushort), Microsoft.Xna.Framework.Graphics.IndexElementSize.SixteenBits);
         this._mesh.IndexBuffer.Instance.SetData<short>(indices, 0, indices.Length);
         this._mesh.TriangleCount = indices.Length / 3;

         // create vertex buffer
         int size = verts.Length * GFXVertexFormat.VertexSize;
         this._mesh.VertexBuffer = ResourceManager.Instance.CreateDynamicVertexBuffer(
             ResourceProfiles.ManualStaticVBProfile,
             size);
         GFXVertexFormat.PCTTBN[] vertbuf = Torque.Util.TorqueUtil.GetScratchArray<GFXVertexFormat.PCTTBN>(verts.Length);

         for (int i = 0; i < verts.Length; i++)
         {
            // The position doubles as the normal because every vertex lies on the unit sphere;
            // texture coordinates are zero.
            vertbuf[i] = new GFXVertexFormat.PCTTBN(verts[i], new Microsoft.Xna.Framework.Graphics.Color(this.Color),
                Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Vector2.Zero, new Microsoft.Xna.Framework.Vector4(1, 0, 0, 0), new Microsoft.Xna.Framework.Vector4(verts[i], 0));
         }

         this._mesh.VertexBuffer.Instance.SetData<GFXVertexFormat.PCTTBN>(vertbuf, 0, verts.Length);
         this._mesh.VertexCount = verts.Length;

         // cache the mesh
         T3DSphereMesh._sphereCache[key] = this._mesh;

         this._mesh.IndexBuffer.Instance.ContentLost += this._IBInstance_ContentLost;
         this._mesh.VertexBuffer.Instance.ContentLost += this._VBInstance_ContentLost;
      }

      private void _subdivideSphere(ref Microsoft.Xna.Framework.Vector3[] verts, ref short[] indices)
      {
         Microsoft.Xna.Framework.Vector3[] oldVerts = verts;
         short[] oldIndices = indices;
         Assert.Fatal(oldIndices.Length % 3 == 0, "doh");
         int numOldTris = oldIndices.Length / 3;

         // Room for all old vertices plus three midpoints per old triangle; neighbouring triangles
         // each get their own copy of a shared edge's midpoint.
         verts = new Microsoft.Xna.Framework.Vector3[oldVerts.Length + (numOldTris * 3)];
         indices = new short[oldIndices.Length * 4];

         int index = 0;
         int nextNewVertIndex = oldVerts.Length;
         for (int i = 0; i < numOldTris; i++)
         {
            short i1 = oldIndices[(i * 3) + 0];
            short i2 = oldIndices[(i * 3) + 1];
            short i3 = oldIndices[(i * 3) + 2];
            short i12 = (short)nextNewVertIndex++;
            short i23 = (short)nextNewVertIndex++;
            short i31 = (short)nextNewVertIndex++;

            // Old vertices keep their indices, so the original index values stay valid; a vertex
            // shared by several triangles is simply copied more than once.
            verts[i1] = oldVerts[i1];
            verts[i2] = oldVerts[i2];
            verts[i3] = oldVerts[i3];
            // Despite the names, i12 holds the midpoint of i1 and i3, i23 that of i1 and i2, and
            // i31 that of i2 and i3; normalizing moves each midpoint back onto the unit sphere.
            verts[i12] = 0.5f * (oldVerts[i1] + oldVerts[i3]);
            verts[i23] = 0.5f * (oldVerts[i2] + oldVerts[i1]);
            verts[i31] = 0.5f * (oldVerts[i3] + oldVerts[i2]);
            verts[i12].Normalize();
            verts[i23].Normalize();
            verts[i31].Normalize();

            // Four triangles replace the old one: a corner triangle at each of i1, i2 and i3, and
            // a centre triangle made of the three midpoints.
            indices[index++] = i1;
            indices[index++] = i23;
            indices[index++] = i12;

            indices[index++] = i23;
            indices[index++] = i2;
            indices[index++] = i31;

            indices[index++] = i12;
            indices[index++] = i23;
            indices[index++] = i31;

            indices[index++] = i12;
            indices[index++] = i31;
            indices[index++] = i3;
         }
      }
      #endregion

      protected override Box3F _GetWorldBox(Microsoft.Xna.Framework.Matrix transform)
      {
         // return box around sphere
         Microsoft.Xna.Framework.Vector3 extent = new Microsoft.Xna.Framework.Vector3(1);
         // A box from -1 to 1 around the unit mesh, transformed by the stack top that already
         // holds Center and Radius.
         Box3F box = new Box3F(-extent, extent);
         box = Box3F.Transform(ref box, ref transform);
         return box;
      }
   }
}
