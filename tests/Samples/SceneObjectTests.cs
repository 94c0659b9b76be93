/*
 * Tests for objects built from components: billboards that clone a template around themselves, an
 * avatar that animates and takes its camera's projection, and a constraint component that joins
 * two rigid bodies in the collision manager's scene. Each test assembles a TorqueObject from
 * components and registers it with the object database. It then checks the result through public
 * members, or through private fields read by reflection in the avatar's case. The Marker list is
 * static, so the billboard test clears it before counting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.T3D.RigidCollision;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class SceneObjectTests : EngineTest
    {
        /// <summary>
        /// Notes each object it is registered on.
        /// </summary>
        private class Marker : TorqueComponent
        {
            /// <summary>
            /// Static, so it gathers owners from every instance and every test; a test must clear
            /// it before relying on its count.
            /// </summary>
            public static List<TorqueObject> Registered = new List<TorqueObject>();

            protected override bool _OnRegister(TorqueObject owner)
            {
                Registered.Add(owner);
                // Passing the base result through keeps the marker from changing whether
                // registration succeeds.
                return base._OnRegister(owner);
            }
        }

        [Fact]
        public void BillboardsCloneTheTemplateAroundThemselvesAndRegisterTheClones()
        {
            Marker.Registered.Clear();
            TorqueObject template = new TorqueObject();
            template.Components.AddComponent(new T3DSceneComponent());
            template.Components.AddComponent(new T3DBillboardRenderComponent());
            template.Components.AddComponent(new Marker());
            XTerrainBillboards billboards = new XTerrainBillboards();
            billboards.BillboardTemplate = template;
            // Five clones spread within 10 units of the origin component's position (100,200,5).
            // The checks below therefore accept X in [90,110] and Y in [190,210], with Z kept at
            // exactly 5.
            billboards.Quantity = 5;
            billboards.SpreadRadius = 10.0f;
            T3DSceneComponent origin = new T3DSceneComponent();
            origin.Position = new Vector3(100, 200, 5);
            billboards.Components.AddComponent(origin);

            // Registering the billboards object is expected to register each clone, so Marker
            // records five owners, none of them the unregistered template.
            Assert.True(TorqueObjectDatabase.Instance.Register(billboards));

            Assert.Equal(5, Marker.Registered.Count);
            foreach (TorqueObject clone in Marker.Registered)
            {
                Assert.NotSame(template, clone);
                Assert.True(clone.IsRegistered);
                Vector3 position = clone.Components.FindComponent<T3DSceneComponent>().Position;
                Assert.InRange(position.X, 90.0f, 110.0f);
                Assert.InRange(position.Y, 190.0f, 210.0f);
                Assert.Equal(5.0f, position.Z);
            }
        }

        [Fact]
        public void AvatarAnimatesEachFrameAndRendersWithThePlayersCameraProjection()
        {
            T3DSceneGraph graph = new T3DSceneGraph();
            Assert.True(TorqueObjectDatabase.Instance.Register(graph));
            TorqueObject player = new TorqueObject();
            // The avatar is expected to use this camera, so the asserted projection uses FOV 1.0,
            // far distance 500 and a near distance of 0.01.
            player.Name = "Player";
            FreeCameraComponent camera = new FreeCameraComponent();
            camera.FOV = 1.0f;
            camera.FarDistance = 500.0f;
            player.Components.AddComponent(camera);
            Assert.True(TorqueObjectDatabase.Instance.Register(player));
            Avatar avatar = new Avatar();
            avatar.ObjectType = TorqueObjectDatabase.Instance.GetObjectType("avatar");

            Assert.True(TorqueObjectDatabase.Instance.Register(avatar));
            // Half a second of processing is expected to move the animation to 0.5 s, as checked
            // below.
            ProcessList.Instance.AdvanceTime(0.5f);
            graph.Render(new SceneGraphTests.Camera(), 1.0f, avatar.ObjectType);

            // The animation and renderer are private fields, so they are read by reflection under
            // the names shown.
            AvatarAnimation animation = (AvatarAnimation)typeof(Avatar).GetField("avatarAnimation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(avatar);
            AvatarRenderer renderer = (AvatarRenderer)typeof(Avatar).GetField("avatarRender", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(avatar);
            Assert.Same(avatar, Avatar.Instance);
            Assert.Equal(AvatarAnimationPreset.Clap, animation.Preset);
            Assert.Equal(TimeSpan.FromSeconds(0.5), animation.CurrentPosition);
            Assert.Equal(Matrix.CreatePerspectiveFieldOfView(1.0f, GFXDevice.Instance.Device.Viewport.AspectRatio, 0.01f, 500.0f), renderer.Projection);
        }

        [Fact]
        public void ConstraintComponentBindsItsConstraintToTwoRigidComponentsAndTheScene()
        {
            RigidCollisionManager manager = new RigidCollisionManager();
            Assert.True(TorqueObjectDatabase.Instance.Register(manager));
            T3DSceneComponent sceneA = new T3DSceneComponent();
            sceneA.SceneGroup = "a";
            T3DSceneComponent sceneB = new T3DSceneComponent();
            sceneB.SceneGroup = "b";
            sceneB.Position = new Vector3(2, 0, 0);
            T3DRigidComponent rigidA = new T3DRigidComponent();
            rigidA.SceneGroupName = "a";
            T3DRigidComponent rigidB = new T3DRigidComponent();
            rigidB.SceneGroupName = "b";
            RigidBallJoint joint = new RigidBallJoint();
            T3DRigidConstraintComponent constraint = new T3DRigidConstraintComponent();
            constraint.Body1 = "a";
            constraint.Body2 = "b";
            constraint.RigidManager = manager;
            constraint.RigidConstraint = joint;
            TorqueObject obj = NewObject(sceneA, sceneB, rigidA, rigidB, constraint);

            // Registration is expected to bind Body1 and Body2 by matching the constraint's names
            // to each rigid component's SceneGroupName. Body B starts at scene B's position
            // (2,0,0), and the joint is added to the manager's scene.
            Assert.True(TorqueObjectDatabase.Instance.Register(obj));
            Assert.Same(rigidA.RigidBody, joint.Body1);
            Assert.Same(rigidB.RigidBody, joint.Body2);
            Assert.Equal(new Vector3(2, 0, 0), joint.Body2.Position);
            Assert.Equal(new object[] { joint }, manager.RigidScene.Constraints);

            // The clone is expected to hold its own constraint of the same type rather than share
            // the joint.
            TorqueObject clone = (TorqueObject)obj.Clone();
            RigidConstraint cloned = clone.Components.FindComponent<T3DRigidConstraintComponent>().RigidConstraint;
            Assert.IsType<RigidBallJoint>(cloned);
            Assert.NotSame(joint, cloned);

            // Unregistering the object is expected to take its joint back out of the rigid scene.
            TorqueObjectDatabase.Instance.Unregister(obj);
            Assert.Empty(manager.RigidScene.Constraints);
        }

        [Fact]
        public void ConstraintComponentWithAMissingBodyDoesNotRegister()
        {
            RigidCollisionManager manager = new RigidCollisionManager();
            T3DRigidComponent rigid = new T3DRigidComponent();
            T3DRigidConstraintComponent constraint = new T3DRigidConstraintComponent();
            // No rigid component here matches either name: Body1 is empty, and the one rigid
            // component sets no group for "wheel" to match. Registration is expected to fail
            // without binding Body2 or adding the constraint.
            constraint.Body1 = "";
            constraint.Body2 = "wheel";
            constraint.RigidManager = manager;
            constraint.RigidConstraint = new RigidBallJoint();

            Assert.False(TorqueObjectDatabase.Instance.Register(NewObject(new T3DSceneComponent(), rigid, constraint)));
            Assert.Null(constraint.RigidConstraint.Body2);
            Assert.Empty(manager.RigidScene.Constraints);
        }
    }
}
