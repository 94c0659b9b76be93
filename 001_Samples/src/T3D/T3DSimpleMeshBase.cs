/*
 * Abstract base for small procedural meshes held in dynamic vertex and index buffers and submitted
 * to the render manager. Render builds the buffers on demand through the subclass's _CreateMesh,
 * which can take geometry from the static box, tetrahedron, octahedron and icosahedron generators
 * and upload it with _SetMeshData. ContentLost handlers invalidate a buffer when its content is
 * lost, and Render rebuilds whenever either buffer reports IsNull. Color is baked into the
 * vertices at build time, while IsTranslucent is read on each submit.
 */
namespace RenveBex.Torque.T3D
{
   using System;
   using RenveBex.Torque.Core;
   using RenveBex.Torque.GFX;
   using RenveBex.Torque.Materials;
   using RenveBex.Torque.MathUtil;
   using RenveBex.Torque.RenderManager;
   using RenveBex.Torque.SceneGraph;

   public abstract class T3DSimpleMeshBase : IDisposable
   {
      /// <summary>
      /// Holds the buffers and counts Render submits: TriangleCount is index count divided by
      /// three, VertexCount the number of vertices uploaded.
      /// </summary>
      public struct TriangleMesh
      {
         public int VertexCount;
         public int TriangleCount;

         public Resource<Microsoft.Xna.Framework.Graphics.DynamicVertexBuffer> VertexBuffer;

         public Resource<Microsoft.Xna.Framework.Graphics.DynamicIndexBuffer> IndexBuffer;
      }

      private Microsoft.Xna.Framework.Vector4 _color = new Microsoft.Xna.Framework.Vector4(1, 1, 1, 1);
      public Microsoft.Xna.Framework.Vector4 Color
      {
         get { return this._color; }
         set { this._color = value; }
      }

      /// <summary>
      /// Defaults to true, so meshes go into the translucent bin unless a caller switches it off.
      /// </summary>
      private bool _isTranslucent = true;
      public bool IsTranslucent
      {
         get { return this._isTranslucent; }
         set { this._isTranslucent = value; }
      }

      protected TriangleMesh _mesh;
      public TriangleMesh Mesh { get { return this._mesh; } }

      /// <summary>
      /// Only holds an instance while Render fills and submits it; cleared afterwards.
      /// </summary>
      protected RenderInstance ri;
      public virtual void Render(SceneRenderState srs, RenderMaterial material, ref Microsoft.Xna.Framework.Matrix rotationOnly)
      {
         // The first check builds the mesh lazily, including after a content loss invalidated a
         // buffer; the second returns without drawing if the subclass still produced no buffers.
         if (_mesh.IndexBuffer.IsNull || _mesh.VertexBuffer.IsNull)
         {
            this._CreateMesh();
         }
         if (_mesh.IndexBuffer.IsNull || _mesh.VertexBuffer.IsNull)
         {
            return;
         }

         // A fresh instance is taken per call, so each Render submits one draw.
         ri = RenderManager.SceneRenderer.RenderManager.AllocateInstance();

         ri.Type = this._isTranslucent ? RenderInstance.RenderInstanceType.Translucent : RenderInstance.RenderInstanceType.Mesh;
         // The transform is the current top of the world stack, so subclasses push their placement
         // before calling this.
         ri.ObjectTransform = srs.World.Top;
         ri.WorldBox = this._GetWorldBox(srs.World.Top);
         ri.VertexBuffer = _mesh.VertexBuffer.Instance;
         // Vertex size and declaration match the PCTTBN data written in _SetMeshData.
         ri.VertexSize = GFXVertexFormat.VertexSize;
         ri.VertexDeclaration = GFXVertexFormat.GetVertexDeclaration(srs.Gfx.Device);
         ri.BaseVertex = 0;
         ri.VertexCount = _mesh.VertexCount;
         ri.StartIndex = 0;
         ri.IndexBuffer = _mesh.IndexBuffer.Instance;
         ri.PrimitiveType = Microsoft.Xna.Framework.Graphics.PrimitiveType.TriangleList;
         // For a triangle list the primitive count is the number of triangles, for example 12 for
         // the box.
         ri.PrimitiveCount = _mesh.TriangleCount;
         ri.UTextureAddressMode = Microsoft.Xna.Framework.Graphics.TextureAddressMode.Wrap;
         ri.VTextureAddressMode = Microsoft.Xna.Framework.Graphics.TextureAddressMode.Wrap;
         ri.Material = material;

         RenderManager.SceneRenderer.RenderManager.AddInstance(ri);

         ri = null;
      }

      /// <summary>
      /// Produces positions, texture coordinates and indices but no normals; a caller passing these
      /// to _SetMeshData must supply its own normals array of the same length.
      /// </summary>
      public static void CreateBox(out Microsoft.Xna.Framework.Vector3[] verts, out Microsoft.Xna.Framework.Vector2[] texCoords, out short[] indices)
      {
         // Box from -1 to 1 on each axis built from 24 vertices, four per face, so each face
         // carries its own texture coordinates: 0-3 lie on x=-1, 4-7 on x=1, 8-11 on y=1, 12-15 on
         // y=-1, 16-19 on z=1 and 20-23 on z=-1.
         verts = new Microsoft.Xna.Framework.Vector3[24];

         verts[0] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, -1.0f);
         verts[1] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, 1.0f);
         verts[2] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, -1.0f);
         verts[3] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, 1.0f);

         verts[4] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, -1.0f);
         verts[5] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, 1.0f);
         verts[6] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, -1.0f);
         verts[7] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, 1.0f);

         verts[8] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, -1.0f);
         verts[9] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, -1.0f);
         verts[10] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, 1.0f);
         verts[11] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, 1.0f);

         verts[12] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, -1.0f);
         verts[13] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, -1.0f);
         verts[14] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, 1.0f);
         verts[15] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, 1.0f);

         verts[16] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, 1.0f);
         verts[17] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, 1.0f);
         verts[18] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, 1.0f);
         verts[19] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, 1.0f);

         verts[20] = new Microsoft.Xna.Framework.Vector3(-1.0f, -1.0f, -1.0f);
         verts[21] = new Microsoft.Xna.Framework.Vector3(1.0f, -1.0f, -1.0f);
         verts[22] = new Microsoft.Xna.Framework.Vector3(-1.0f, 1.0f, -1.0f);
         verts[23] = new Microsoft.Xna.Framework.Vector3(1.0f, 1.0f, -1.0f);

         texCoords = new Microsoft.Xna.Framework.Vector2[24];
         // Every face repeats the same four corners of the 0..1 texture square.
         texCoords[0] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[1] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[2] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[3] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);
         texCoords[4] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[5] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[6] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[7] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);
         texCoords[8] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[9] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[10] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[11] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);
         texCoords[12] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[13] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[14] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[15] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);
         texCoords[16] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[17] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[18] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[19] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);
         texCoords[20] = new Microsoft.Xna.Framework.Vector2(0.0f, 1.0f);
         texCoords[21] = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
         texCoords[22] = new Microsoft.Xna.Framework.Vector2(1.0f, 1.0f);
         texCoords[23] = new Microsoft.Xna.Framework.Vector2(1.0f, 0.0f);

         // Two triangles per face, 36 indices giving 12 triangles; each pair shares the face
         // diagonal, for example 0,2,1 and 1,2,3 share edge 1-2.
         indices = new short[] {
                0,  2,  1,  1,  2,  3,
                4,  5,  6,  6,  5,  7,
                8,  9, 10, 10,  9, 11,
               12, 14, 13, 13, 14, 15,
               16, 18, 17, 17, 18, 19,
               20, 21, 22, 22, 21, 23};
      }

      public static void CreateTetraHedron(out Microsoft.Xna.Framework.Vector3[] verts, out short[] indices)
      {
         // Four alternate corners of a cube, each of length 1 since three times 0.57735026 squared
         // is 1.
         verts = new Microsoft.Xna.Framework.Vector3[] {
            new Microsoft.Xna.Framework.Vector3( 0.57735026f,  0.57735026f,  0.57735026f),
            new Microsoft.Xna.Framework.Vector3(-0.57735026f, -0.57735026f,  0.57735026f),
            new Microsoft.Xna.Framework.Vector3(-0.57735026f,  0.57735026f, -0.57735026f),
            new Microsoft.Xna.Framework.Vector3( 0.57735026f, -0.57735026f, -0.57735026f)};

         // Four triangles, one per face.
         indices = new short[]
         {
            0, 1, 2,
            0, 3, 1,
            2, 1, 3,
            3, 0, 2
         };
      }

      public static void CreateOctahedron(out Microsoft.Xna.Framework.Vector3[] verts, out short[] indices)
      {
         // The six unit points on the axes; index 4 is +Z and 5 is -Z.
         verts = new Microsoft.Xna.Framework.Vector3[]
         {
            new Microsoft.Xna.Framework.Vector3( 1,  0,  0),
            new Microsoft.Xna.Framework.Vector3(-1,  0,  0),
            new Microsoft.Xna.Framework.Vector3( 0,  1,  0),
            new Microsoft.Xna.Framework.Vector3( 0, -1,  0),
            new Microsoft.Xna.Framework.Vector3( 0,  0,  1),
            new Microsoft.Xna.Framework.Vector3( 0,  0, -1),
         };

         // Eight triangles: the first four share vertex 4 at +Z and the last four share vertex 5
         // at -Z.
         indices = new short[]
         {
            0, 4, 2,
            2, 4, 1,
            1, 4, 3,
            3, 4, 0,
            0, 2, 5,
            2, 1, 5,
            1, 3, 5,
            3, 0, 5
         };
      }

      public static void CreateIcosahedron(out Microsoft.Xna.Framework.Vector3[] verts, out short[] indices)
      {
         // Twelve vertices built from cyclic arrangements of 0.8506508, 0.5257311 and zero with
         // signs; each has length 1 since the two squares sum to 1.
         verts = new Microsoft.Xna.Framework.Vector3[]
         {
            new Microsoft.Xna.Framework.Vector3(  0.8506508f, 0.5257311f, 0.0f ),
            new Microsoft.Xna.Framework.Vector3( -0.8506508f, 0.5257311f, 0.0f ),
            new Microsoft.Xna.Framework.Vector3( -0.8506508f, -0.5257311f, 0.0f ),
            new Microsoft.Xna.Framework.Vector3(  0.8506508f, -0.5257311f, 0.0f ),
            new Microsoft.Xna.Framework.Vector3(  0.5257311f, 0.0f, 0.8506508f ),
            new Microsoft.Xna.Framework.Vector3(  0.5257311f, 0.0f, -0.8506508f ),
            new Microsoft.Xna.Framework.Vector3( -0.5257311f, 0.0f, -0.8506508f ),
            new Microsoft.Xna.Framework.Vector3( -0.5257311f, 0.0f, 0.8506508f ),
            new Microsoft.Xna.Framework.Vector3(  0.0f, 0.8506508f, 0.5257311f ),
            new Microsoft.Xna.Framework.Vector3(  0.0f, -0.8506508f, 0.5257311f),
            new Microsoft.Xna.Framework.Vector3(  0.0f, -0.8506508f, -0.5257311f ),
            new Microsoft.Xna.Framework.Vector3(  0.0f, 0.8506508f, -0.5257311f)
         };

         // Twenty triangles over the twelve vertices.
         indices = new short[]
         { 
            4, 8, 7,
            4, 7, 9,
            5, 6, 11,
            5, 10, 6,
            0, 4, 3,
            0, 3, 5,
            2, 7, 1,
            2, 1, 6,
            8, 0, 11,
            8, 11, 1,
            9, 10, 3,
            9, 2, 10,
            8, 4, 0,
            11, 0, 5,
            4, 9, 3,
            5, 3, 10,
            7, 8, 1,
            6, 1, 11,
            7, 2, 9,
            6, 10, 2
         };
      }

      #region Internal functions
      /// <summary>
      /// Subclasses fill _mesh here; Render calls it whenever either buffer is null.
      /// </summary>
      protected abstract void _CreateMesh();
      /// <summary>
      /// Receives the world stack top at submit time and returns the bounds Render stores on the
      /// instance.
      /// </summary>
      protected abstract Box3F _GetWorldBox(Microsoft.Xna.Framework.Matrix transform);

      /// <summary>
      /// Uploads the triangles into new buffers of the mesh, as PCTTBN vertices in the mesh's color.
      /// </summary>
      protected void _SetMeshData(Microsoft.Xna.Framework.Vector3[] verts, Microsoft.Xna.Framework.Vector2[] texCoords, Microsoft.Xna.Framework.Vector3[] normals, short[] indices)
      {
         // Two bytes per index, matching the sixteen-bit element size; the box's 36 indices take
         // 72 bytes.
         this._mesh.IndexBuffer = ResourceManager.Instance.CreateDynamicIndexBuffer(
             ResourceProfiles.ManualStaticIBProfile, indices.Length * sizeof(ushort), Microsoft.Xna.Framework.Graphics.IndexElementSize.SixteenBits);
         this._mesh.IndexBuffer.Instance.SetData<short>(indices, 0, indices.Length);
         this._mesh.TriangleCount = indices.Length / 3;

         this._mesh.VertexBuffer = ResourceManager.Instance.CreateDynamicVertexBuffer(
             ResourceProfiles.ManualStaticVBProfile, verts.Length * GFXVertexFormat.VertexSize);
         // Only the first verts.Length entries are written and uploaded.
         GFXVertexFormat.PCTTBN[] vertbuf = Torque.Util.TorqueUtil.GetScratchArray<GFXVertexFormat.PCTTBN>(verts.Length);
         for (int i = 0; i < verts.Length; i++)
         {
            // texCoords and normals need at least verts.Length entries; each vertex gets the
            // current Color, a zero second texture coordinate, tangent (1,0,0,0) and its normal
            // with w set to 0.
            vertbuf[i] = new GFXVertexFormat.PCTTBN(verts[i], new Microsoft.Xna.Framework.Graphics.Color(this.Color),
                texCoords[i], Microsoft.Xna.Framework.Vector2.Zero, new Microsoft.Xna.Framework.Vector4(1, 0, 0, 0), new Microsoft.Xna.Framework.Vector4(normals[i], 0));
         }
         this._mesh.VertexBuffer.Instance.SetData<GFXVertexFormat.PCTTBN>(vertbuf, 0, verts.Length);
         this._mesh.VertexCount = verts.Length;

         // Each buffer has its own handler, so a content loss invalidates only the buffer that
         // lost it.
         this._mesh.IndexBuffer.Instance.ContentLost += this._IBInstance_ContentLost;
         this._mesh.VertexBuffer.Instance.ContentLost += this._VBInstance_ContentLost;
      }

      protected void _VBInstance_ContentLost(object sender, EventArgs e)
      {
         // Unsubscribes from the lost instance before invalidating it; the next Render then sees
         // the null buffer and calls _CreateMesh.
         this._mesh.VertexBuffer.Instance.ContentLost -= this._VBInstance_ContentLost;
         this._mesh.VertexBuffer.Invalidate();
      }

      protected void _IBInstance_ContentLost(object sender, EventArgs e)
      {
         this._mesh.IndexBuffer.Instance.ContentLost -= this._IBInstance_ContentLost;
         this._mesh.IndexBuffer.Invalidate();
      }
      #endregion

      #region IDisposable Members

      protected bool _IsDisposed;

      public bool IsDisposed
      {
         get { return this._IsDisposed; }
      }

      /// <summary>
      /// Detaches both handlers and invalidates whichever buffers exist before marking the mesh
      /// disposed.
      /// </summary>
      public virtual void Dispose()
      {
         if (!this._mesh.IndexBuffer.IsNull)
         {
            this._mesh.IndexBuffer.Instance.ContentLost -= this._IBInstance_ContentLost;
            this._mesh.IndexBuffer.Invalidate();
         }
         if (!this._mesh.VertexBuffer.IsNull)
         {
            this._mesh.VertexBuffer.Instance.ContentLost -= this._VBInstance_ContentLost;
            this._mesh.VertexBuffer.Invalidate();
         }
         this._IsDisposed = true;
      }
      #endregion
   }
}
