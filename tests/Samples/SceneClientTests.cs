/*
 * Checks how scene clients attach to an object's scene group at registration and how their boxes
 * feed the group's world box. The cases cover following the group's position and falling back to
 * the object's group when a named group is missing. They also cover registration failing when the
 * object has no group, and a client's own transform reaching the group's box and its copies.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.T3D;
using RenveBex.Torque.TS;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class SceneClientTests : EngineTest
    {
        [Fact]
        public void SolidClientJoinsItsGroupAndTakesItsWorldBoxFromTheGroupTransform()
        {
            T3DSceneComponent scene = new T3DSceneComponent();
            scene.Position = new Vector3(10, 0, 0);
            T3DSolidSceneClient solid = new T3DSolidSceneClient();
            solid.ObjectBox = new Box3F(-1, -1, -1, 1, 1, 1);
            TorqueObject obj = NewObject(scene, solid);

            Assert.True(TorqueObjectDatabase.Instance.Register(obj));
            Assert.Same(scene, solid.SceneGroup);
            // A box of ±1 around the group at (10, 0, 0) spans 9 to 11 on X, for both the client
            // and the group.
            Assert.Equal(new Vector3(9, -1, -1), solid.WorldBox.Min);
            Assert.Equal(new Vector3(11, 1, 1), scene.WorldBox.Max);

            scene.Position = new Vector3(20, 0, 0);
            // Moving the group updates both boxes with no other call.
            Assert.Equal(new Vector3(19, -1, -1), solid.WorldBox.Min);
            Assert.Equal(new Vector3(21, 1, 1), scene.WorldBox.Max);

            TorqueObjectDatabase.Instance.Unregister(obj);
            Assert.Null(solid.SceneGroup);
            // Once the object is unregistered the group's box is empty, so its max is just its
            // position.
            Assert.Equal(scene.Position, scene.WorldBox.Max);
        }

        [Fact]
        public void ClientWithoutItsNamedGroupJoinsTheObjectsGroupOrFailsWithoutOne()
        {
            T3DSceneComponent scene = new T3DSceneComponent();
            T3DSceneClient named = new T3DSceneClient();
            named.SceneGroupName = "turret";
            T3DSceneClient none = new T3DSceneClient();
            none.SceneGroupName = "none";
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(scene, named, none)));
            Assert.Same(scene, named.SceneGroup);
            // The missing "turret" group is replaced by the object's group, and the client's
            // SceneGroupName is rewritten to that group's name. The name "none" leaves the client
            // with no group.
            Assert.Equal(scene.SceneGroup, named.SceneGroupName);
            Assert.Null(none.SceneGroup);

            TorqueObject groupless = new TorqueObject();
            groupless.Components.AddComponent(new T3DSceneClient());
            // A client on an object with no scene group makes Register fail and leaves the object
            // unregistered.
            Assert.False(TorqueObjectDatabase.Instance.Register(groupless));
            Assert.False(groupless.IsRegistered);
        }

        [Fact]
        public void ClientWithItsOwnTransformBoxesByItDirtiesItsGroupAndPassesItToClones()
        {
            T3DSceneComponent scene = new T3DSceneComponent();
            T3DSolidSceneClient solid = new T3DSolidSceneClient();
            solid.ObjectBox = new Box3F(-1, -1, -1, 1, 1, 1);
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(scene, solid)));
            solid.Transform3D = new Transform3DInPlace();
            Assert.Equal(new Vector3(1, 1, 1), scene.WorldBox.Max);

            solid.Transform3D.LocalMatrix = Matrix.CreateTranslation(0, 0, 5);
            Assert.True(scene.DirtyObjectBox);
            // The client's own translation of 5 on Z lifts the group's box max from 1 to 6 and
            // marks the group's object box dirty.
            Assert.Equal(new Vector3(1, 1, 6), scene.WorldBox.Max);

            T3DSolidSceneClient copy = new T3DSolidSceneClient();
            solid.CopyTo(copy);
            Assert.Equal(Matrix.CreateTranslation(0, 0, 5), copy.Transform);
            Assert.Equal(solid.ObjectBox.Min, copy.ObjectBox.Min);
        }
    }
}
