/*
 * Tests that the scene graph draws a registered object only when its type matches the render mask
 * and, unless reflections are on, its box lies in the camera's view. Two small implementations
 * feed the graph: a box that counts its renders and a fixed camera. Each test then reads the
 * counts after a single Render call.
 */
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class SceneGraphTests : EngineTest
    {
        /// <summary>
        /// A scene object as a game defines one: a box that counts its renders.
        /// </summary>
        public class BoxObject : ISceneObject3D
        {
            public Box3F Box;
            public TorqueObjectType Type;
            public bool IsVisible = true;
            public int Renders;

            /// <summary>
            /// The box reaches one unit past the center on every axis, so a box centered at
            /// (0,10,0) spans (-1,9,-1) to (1,11,1).
            /// </summary>
            public BoxObject(Vector3 center, TorqueObjectType type)
            {
                Box = new Box3F(center - Vector3.One, center + Vector3.One);
                Type = type;
            }

            public Box3F WorldBox { get { return Box; } }
            public TorqueObjectType ObjectType { get { return Type; } }
            public bool IsDisposed { get { return false; } }
            public bool Visible { get { return IsVisible; } }
            /// <summary>
            /// Each call adds one, so after one Render a count of 1 means the object was drawn once
            /// and 0 means it was skipped.
            /// </summary>
            public void Render(SceneRenderState srs) { Renders++; }
        }

        /// <summary>
        /// A camera at the origin looking along +Y with a quarter-turn field of view.
        /// </summary>
        public class Camera : ISceneCamera
        {
            public float FOV { get { return MathHelper.PiOver2; } }
            public float FarDistance { get { return 100.0f; } }
            public Matrix Transform { get { return Matrix.Identity; } }
        }

        [Fact]
        public void SceneGraphRendersOnlyTheObjectsOfTheMaskInsideTheFrustum()
        {
            T3DSceneGraph graph = new T3DSceneGraph();
            Assert.True(TorqueObjectDatabase.Instance.Register(graph));
            TorqueObjectType solid = TorqueObjectDatabase.Instance.GetObjectType("solid");
            TorqueObjectType trigger = TorqueObjectDatabase.Instance.GetObjectType("trigger");
            BoxObject ahead = new BoxObject(new Vector3(0, 10, 0), solid);
            BoxObject behind = new BoxObject(new Vector3(0, -10, 0), solid);
            BoxObject beyond = new BoxObject(new Vector3(0, 200, 0), solid);
            BoxObject aside = new BoxObject(new Vector3(30, 10, 0), solid);
            BoxObject other = new BoxObject(new Vector3(0, 10, 0), trigger);
            BoxObject removed = new BoxObject(new Vector3(0, 20, 0), solid);
            foreach (BoxObject obj in new[] { ahead, behind, beyond, aside, other, removed })
                graph.AddObject(obj);
            // The object is added and then removed, so its expected count of zero shows that
            // RemoveObject takes it out of what Render visits.
            graph.RemoveObject(removed);

            // With mask "solid" only ahead is expected to draw. Behind sits at y=-10, behind a
            // camera looking along +Y. Beyond sits at y=200, past the far distance of 100. Aside
            // sits at x=30, y=10, far off the view axis. Other has the trigger type.
            graph.Render(new Camera(), 1.0f, solid);

            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, new[] { ahead.Renders, behind.Renders, beyond.Renders, aside.Renders, other.Renders, removed.Renders });
        }

        [Fact]
        public void WithReflectionsTheSceneGraphRendersEveryVisibleObjectOfTheMaskAround()
        {
            T3DSceneGraph graph = new T3DSceneGraph();
            // With reflections on, the test expects the view check to be dropped, so the box
            // behind the camera is drawn. The invisible box and the one at y=200000 are still
            // expected not to be.
            graph.HasReflections = true;
            TorqueObjectType solid = TorqueObjectDatabase.Instance.GetObjectType("solid");
            BoxObject behind = new BoxObject(new Vector3(0, -10, 0), solid);
            BoxObject hidden = new BoxObject(new Vector3(0, 10, 0), solid);
            hidden.IsVisible = false;
            BoxObject outside = new BoxObject(new Vector3(0, 200000, 0), solid);
            foreach (BoxObject obj in new[] { behind, hidden, outside })
                graph.AddObject(obj);

            graph.Render(new Camera(), 1.0f, solid);

            Assert.Equal(new[] { 1, 0, 0 }, new[] { behind.Renders, hidden.Renders, outside.Renders });
        }
    }
}
