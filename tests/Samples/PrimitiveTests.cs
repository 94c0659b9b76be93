/*
 * Builds box, sphere and plane primitives, renders each once on an object at (0, 10, 0), and
 * checks the mesh counts, object and world boxes, and instance type each one submits. Further
 * tests cover vertex-buffer sharing between spheres, buffer release on Dispose, and the vertex and
 * index counts of the static solids.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class PrimitiveTests : EngineTest
    {
        private RenderInstance RenderOne(T3DPrimitiveRenderComponent primitive)
        {
            T3DSceneComponent scene = new T3DSceneComponent();
            scene.Position = new Vector3(0, 10, 0);
            primitive.Material = new RenderMaterial();
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(scene, primitive)));

            SceneRenderState srs = new SceneRenderState();
            // The render state's world matrix must carry the scene transform, because the
            // instance's ObjectTransform and WorldBox are expected to follow it: here a
            // translation of 10 on Y.
            srs.World.MultiplyMatrixLocal(scene.Transform);
            primitive.Render(srs);

            Assert.Single(SceneRenderer.RenderManager.Instances);
            RenderInstance ri = SceneRenderer.RenderManager.Instances[0];
            Assert.Same(primitive.Material, ri.Material);
            return ri;
        }

        [Fact]
        public void BoxBuildsItsMeshAndSubmitsIt()
        {
            T3DBox box = new T3DBox();
            box.Size = new Vector3(2, 4, 6);
            RenderInstance ri = RenderOne(box);

            // Size is a full extent, so the box is centred with half sizes (1, 2, 3), and moved up
            // 10 it spans Y 8 to 12.
            Assert.Equal(new Vector3(-1, -2, -3), box.ObjectBox.Min);
            Assert.Equal(RenderInstance.RenderInstanceType.Mesh, ri.Type);
            // 24 vertices are four per face for six faces, and 12 triangles are two per face.
            Assert.Equal(24, ri.VertexCount);
            Assert.Equal(12, ri.PrimitiveCount);
            Assert.Equal(Matrix.CreateTranslation(0, 10, 0), ri.ObjectTransform);
            Assert.Equal(new Vector3(-1, 8, -3), ri.WorldBox.Min);
            Assert.Equal(new Vector3(1, 12, 3), ri.WorldBox.Max);
        }

        [Fact]
        public void SphereBuildsItsSubdividedMeshAndSubmitsIt()
        {
            T3DSphere sphere = new T3DSphere();
            sphere.Subdivisions = 2;
            sphere.Radius = 3.0f;
            sphere.IsTranslucent = true;
            RenderInstance ri = RenderOne(sphere);

            Assert.Equal(new Vector3(3), sphere.ObjectBox.Max);
            Assert.Equal(RenderInstance.RenderInstanceType.Translucent, ri.Type);
            Assert.Equal(126, ri.VertexCount);
            Assert.Equal(128, ri.PrimitiveCount);
            // A unit mesh is scaled by Radius and then placed by the object translation. The world
            // minimum is the centre (0, 10, 0) less 3 on each axis.
            Assert.Equal(Matrix.CreateScale(3.0f) * Matrix.CreateTranslation(0, 10, 0), ri.ObjectTransform);
            Assert.Equal(new Vector3(-3, 7, -3), ri.WorldBox.Min);
        }

        [Fact]
        public void SphereOfAnotherColourGetsItsOwnVerticesAndACopyKeepsColourAndTranslucency()
        {
            T3DSphere red = new T3DSphere();
            red.Subdivisions = 1;
            red.Color = new Vector4(1, 0, 0, 1);
            red.IsTranslucent = true;
            T3DSphere blue = new T3DSphere();
            blue.Subdivisions = 1;
            blue.Color = new Vector4(0, 0, 1, 1);
            T3DSphere copy = new T3DSphere();
            red.CopyTo(copy);

            RenderInstance redInstance = RenderOne(red);
            SceneRenderer.RenderManager.Instances.Clear();
            // Spheres of different colours must not share a vertex buffer, while a CopyTo of the
            // red sphere renders from the red sphere's buffer and stays translucent.
            Assert.NotSame(redInstance.VertexBuffer, RenderOne(blue).VertexBuffer);
            SceneRenderer.RenderManager.Instances.Clear();
            RenderInstance copyInstance = RenderOne(copy);
            Assert.Same(redInstance.VertexBuffer, copyInstance.VertexBuffer);
            Assert.Equal(RenderInstance.RenderInstanceType.Translucent, copyInstance.Type);
        }

        [Fact]
        public void DisposedMeshLetsGoOfItsBuffers()
        {
            T3DBoxMesh mesh = new T3DBoxMesh();
            Matrix rotation = Matrix.Identity;
            // Rendering once gives the mesh its buffers, so Dispose has something to release.
            mesh.Render(new SceneRenderState(), new RenderMaterial(), ref rotation);
            Assert.False(mesh.Mesh.VertexBuffer.IsNull);

            mesh.Dispose();
            Assert.True(mesh.Mesh.VertexBuffer.IsNull);
            Assert.True(mesh.Mesh.IndexBuffer.IsNull);
        }

        [Fact]
        public void PlaneBuildsItsGridAndSubmitsIt()
        {
            T3DPlane plane = new T3DPlane();
            plane.Tesselation = 2;
            plane.Width = 5.0f;
            plane.Height = 2.0f;
            RenderInstance ri = RenderOne(plane);

            // Width and Height act as half extents: X spans -5 to 5 and Y 8 to 12 around the
            // object.
            Assert.Equal(new Vector3(5, 2, 0.1f), plane.ObjectBox.Max);
            // Tesselation 2 matches a 4 by 4 grid of 16 vertices, and 3 by 3 cells of two
            // triangles each, 18 in all.
            Assert.Equal(16, ri.VertexCount);
            Assert.Equal(18, ri.PrimitiveCount);
            Assert.Equal(new Vector3(-5, 8, 0), ri.WorldBox.Min);
            Assert.Equal(new Vector3(5, 12, 0), ri.WorldBox.Max);
        }

        [Fact]
        public void StaticSolidsHaveTheirVertexAndIndexCounts()
        {
            Vector3[] verts;
            Vector2[] texCoords;
            short[] indices;

            T3DSimpleMeshBase.CreateBox(out verts, out texCoords, out indices);
            // Indices come three per triangle: box 12, tetrahedron 4, octahedron 8 and icosahedron
            // 20 triangles.
            Assert.Equal(new[] { 24, 24, 36 }, new[] { verts.Length, texCoords.Length, indices.Length });
            T3DSimpleMeshBase.CreateTetraHedron(out verts, out indices);
            Assert.Equal(new[] { 4, 12 }, new[] { verts.Length, indices.Length });
            T3DSimpleMeshBase.CreateOctahedron(out verts, out indices);
            Assert.Equal(new[] { 6, 24 }, new[] { verts.Length, indices.Length });
            T3DSimpleMeshBase.CreateIcosahedron(out verts, out indices);
            Assert.Equal(new[] { 12, 60 }, new[] { verts.Length, indices.Length });
            // Only the icosahedron from the last call is checked to lie on the unit sphere.
            foreach (Vector3 v in verts)
                Assert.Equal(1.0f, v.Length(), 4);
        }
    }
}
