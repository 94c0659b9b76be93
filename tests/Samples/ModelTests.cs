/*
 * Builds a two-bone, two-mesh model in the resource manager and checks what the XNA and XSI render
 * components submit. The expected output is one render instance per mesh, placed by its bone's
 * absolute transform and carrying either the mesh effect or a material found by name. The tests
 * also check the object box and a named transform interface for each bone. The XSI test
 * additionally checks that a frame's elapsed game time is fed to its animation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using RenveBex.Torque.TS;
using RenveBex.Torque.XNA;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class ModelTests : EngineTest
    {
        private T3DSceneComponent _scene = new T3DSceneComponent();
        private Effect _hullEffect = new Effect();
        private RenderMaterial _gunMaterial = new RenderMaterial();

        /// <summary>
        /// A model whose "hull" (two parts) hangs on the root bone, one up, and whose "gun" hangs on the
        /// "arm" bone, one along X from the root.
        /// </summary>
        private Model NewModel(string name)
        {
            // The root sits at (0, 0, 1), and the arm is its child at (1, 0, 0), so the arm's
            // absolute transform is (1, 0, 1).
            ModelBone root = new ModelBone("root", 0, null, Matrix.CreateTranslation(0, 0, 1));
            ModelBone arm = new ModelBone("arm", 1, root, Matrix.CreateTranslation(1, 0, 0));
            VertexDeclaration declaration = new VertexDeclaration(new GraphicsDevice());
            ModelMesh hull = new ModelMesh("hull", root, new BoundingSphere(Vector3.Zero, 2), new VertexBuffer(), new IndexBuffer(),
                new List<ModelMeshPart> { new ModelMeshPart(10, 5, 32, declaration, _hullEffect), new ModelMeshPart(20, 7, 32, declaration, _hullEffect) });
            ModelMesh gun = new ModelMesh("gun", arm, new BoundingSphere(new Vector3(3, 0, 0), 1), new VertexBuffer(), new IndexBuffer(),
                new List<ModelMeshPart> { new ModelMeshPart(4, 2, 24, declaration, new Effect()) });
            Model model = new Model(new List<ModelBone> { root, arm }, new List<ModelMesh> { hull, gun });
            ResourceManager.Instance.AddModel(name, model);
            // The gun instance is expected to carry this material, while the hull keeps its own
            // effect wrapped in an XNABasicEffect.
            MaterialManager.Add("models/gun", _gunMaterial);
            return model;
        }

        private List<RenderInstance> RegisterAndRender(T3DRenderComponent render)
        {
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(_scene, render)));
            // Render is called directly with a fresh SceneRenderState. The instances are read from
            // the shared SceneRenderer queue, which EngineTest resets for each test.
            render.Render(new SceneRenderState());
            return SceneRenderer.RenderManager.Instances;
        }

        private void AssertModelRendered(T3DRenderComponent render, List<RenderInstance> instances)
        {
            // The expected box is the union of the meshes' bounding spheres as given, without bone
            // offsets: the hull spans ±2 about the origin and the gun 3±1 on X, giving (-2, -2,
            // -2) to (4, 2, 2).
            Assert.Equal(new Vector3(-2, -2, -2), render.ObjectBox.Min);
            Assert.Equal(new Vector3(4, 2, 2), render.ObjectBox.Max);

            Assert.Equal(2, instances.Count);
            // Three parts yield two instances: the hull's two parts arrive as one instance with
            // summed counts, 10+20 = 30 vertices and 5+7 = 12 primitives.
            Assert.Equal(new[] { 30, 12, 32 }, new[] { instances[0].VertexCount, instances[0].PrimitiveCount, instances[0].VertexSize });
            Assert.Equal(Matrix.CreateTranslation(0, 0, 1), instances[0].ObjectTransform);
            Assert.Same(_hullEffect, ((XNABasicEffect)instances[0].Material).Effect);
            Assert.Equal(Matrix.CreateTranslation(1, 0, 1), instances[1].ObjectTransform);
            Assert.Same(_gunMaterial, instances[1].Material);

            // Each bone is exposed by name as a transform3D interface. The arm keeps its local
            // offset and is parented to the scene group's transform.
            ValueInPlaceInterface<Transform3D> arm = render.Owner.Components.GetInterface<ValueInPlaceInterface<Transform3D>>("transform3D", "arm");
            Assert.Equal(Matrix.CreateTranslation(1, 0, 0), arm.Value.LocalMatrix);
            Assert.Same(_scene.Transform3D, arm.Value.ParentTransform);
        }

        [Fact]
        public void XNARenderComponentSubmitsEachMeshWithItsBoneAndMaterial()
        {
            NewModel("models/ship.xnb");
            T3DXNARenderComponent render = new T3DXNARenderComponent();
            render.Filename = "models/ship.xnb";

            AssertModelRendered(render, RegisterAndRender(render));
        }

        [Fact]
        public void XSIRenderComponentAlsoPlaysItsAnimationsEachFrame()
        {
            Model model = NewModel("models/walker.xsi");
            XSIAnimationData data = new XSIAnimationData();
            XSIAnimationContent walk = new XSIAnimationContent();
            data.RuntimeAnimationContentDictionary.Add("walk", walk);
            model.Tag = data;
            // The frame's elapsed time is 0.5 s, and the walk animation is expected to advance by
            // exactly that.
            TorqueEngineComponent.Instance.GameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5));
            T3DXSIRenderComponent render = new T3DXSIRenderComponent();
            render.Filename = "models/walker.xsi";

            AssertModelRendered(render, RegisterAndRender(render));
            Assert.Same(walk, render.Animations[0]);
            Assert.Same(model, walk.Model);
            Assert.Equal(TimeSpan.FromSeconds(0.5), walk.Time);
            // Bone 1's playback transform equals the arm's absolute (1, 0, 1).
            Assert.Equal(Matrix.CreateTranslation(1, 0, 1), data.BoneTransforms[1]);
        }

        [Fact]
        public void XNARenderComponentTurnsXnaAxesIntoTorqueAxesWhenAsked()
        {
            NewModel("models/ship.xnb");
            T3DXNARenderComponent render = new T3DXNARenderComponent();
            render.Filename = "models/ship.xnb";
            render.ConvertToTorqueCoords = true;

            List<RenderInstance> instances = RegisterAndRender(render);

            // the hull's bone is one along XNA's +Z (backward), which is Torque's +Y
            Vector3 hull = instances[0].ObjectTransform.Translation;
            Assert.Equal(0.0f, hull.X, 4);
            Assert.Equal(1.0f, hull.Y, 4);
            Assert.Equal(0.0f, hull.Z, 4);
        }
    }
}
