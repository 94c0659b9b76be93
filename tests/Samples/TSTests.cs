/*
 * Tests for the shape render and animation components: sequence playback on shape threads,
 * track-driven thread positions, the interfaces the render component publishes, loading of shape
 * and sequence files, and the handling of an unknown sequence. Most tests build one object from
 * the shared scene, provider, animation and render components, with the animation list set by
 * reflection before registration. Time moves through ProcessList.AdvanceTime, and the assertions
 * read each thread's sequence and position afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.TS;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class TSTests : EngineTest
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so these components start
        /// fresh every time.
        /// </summary>
        private T3DSceneComponent _scene = new T3DSceneComponent();
        private T3DTSRenderComponent _render = new T3DTSRenderComponent();
        private T3DAnimationComponent _animation = new T3DAnimationComponent();
        /// <summary>
        /// The track test expects this provider's starting value to give a thread position of 0.25.
        /// </summary>
        private AnimationTests.ValueProvider _provider = new AnimationTests.ValueProvider();

        /// <summary>
        /// A shape with the nodes "root" and "rightHand" and the two-second sequences "run" and "wave".
        /// </summary>
        private static Shape NewShape()
        {
            Shape shape = new Shape();
            // Nodes and sequences name themselves by index into this array. Node 0 uses index 1
            // ("root"), node 1 uses index 2 ("rightHand"), sequence 0 uses index 0 ("run") and
            // sequence 1 uses index 3 ("wave").
            shape.Names = new string[] { "run", "root", "rightHand", "wave" };
            shape.Nodes = new Shape.Node[] { new Shape.Node(), new Shape.Node() };
            shape.Nodes[0].NameIndex = 1;
            shape.Nodes[1].NameIndex = 2;
            shape.Sequences = new Shape.Sequence[] { new Shape.Sequence(), new Shape.Sequence() };
            shape.Sequences[0].NameIndex = 0;
            shape.Sequences[0].Duration = 2.0f;
            shape.Sequences[1].NameIndex = 3;
            // Max corner (1,1,2) is what the render test reads back through the "bounds" interface
            // named "body".
            shape.Bounds = new Box3F(-1, -1, 0, 1, 1, 2);
            return shape;
        }

        private void Register(params Animation[] xmlAnimations)
        {
            // the XML deserializer fills the animation list before registration
            typeof(T3DAnimationComponent).GetField("_animations", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_animation, new List<Animation>(xmlAnimations));
            // The shape and scene client name are set before registering, so the render component
            // has them when the object registers.
            _render.Shape = NewShape();
            _render.SceneClientName = "body";
            TorqueObject obj = NewObject(_scene, _provider, _animation, _render);
            Assert.True(TorqueObjectDatabase.Instance.Register(obj));
        }

        [Fact]
        public void TSAnimationPlaysItsSequenceOnAThreadOfTheShape()
        {
            TSAnimation run = new TSAnimation();
            run.Name = "run";
            run.SequenceName = "run";
            run.ThreadName = "legs";
            Register(run);

            Assert.True(run.IsValid);
            Assert.Equal(0, run.SequenceId);
            Assert.Same(run.Thread, _render.Owner.Components.GetInterface<ValueInPlaceInterface<Thread>>("tsanimation", "legs").Value);

            // "run" lasts 2 s, so 0.5 s of play gives position 0.5 / 2 = 0.25.
            run.Play();
            ProcessList.Instance.AdvanceTime(0.5f);
            Assert.Equal(0, run.Thread.Sequence);
            Assert.Equal(0.25f, run.GetPosition(), 4);

            run.Pause();
            // While paused, the extra half second leaves the position at 0.25.
            ProcessList.Instance.AdvanceTime(0.5f);
            Assert.Equal(0.25f, run.GetPosition(), 4);

            // Stop is expected to reset the position to zero.
            run.Stop();
            Assert.Equal(0.0f, run.GetPosition());
        }

        [Fact]
        public void TSTrackAnimationSetsItsThreadToTheTrackValueEachFrame()
        {
            Register();
            TSTrackAnimation track = new TSTrackAnimation();
            track.SequenceName = "wave";
            track.ThreadName = "arm";
            track.TrackInterfaceName = "height";
            // Added after registration, yet it still gets a thread on "wave", sequence index 1.
            _animation.AddAnimation(track);

            ProcessList.Instance.AdvanceTime(0.1f);
            Assert.Equal(1, track.Thread.Sequence);
            Assert.Equal(0.25f, track.GetPosition());

            // The position follows the provider's value on the next frame, here 0.75, rather than
            // the elapsed time.
            _provider.Value.Value = 0.75f;
            ProcessList.Instance.AdvanceTime(0.1f);
            Assert.Equal(0.75f, track.GetPosition());
        }

        [Fact]
        public void TSRenderComponentGivesThreadsNodeTransformsAndBounds()
        {
            Register();
            // Threads can be made from a sequence index or a name. After UpdateAnimation(1.0),
            // "run" (true) is expected at 1 / 2 = 0.5, while "wave" (false) stays at 0.
            Thread run = _render.AddThread("run", 0, true);
            Thread wave = _render.AddThread("wave", "wave", false);
            _render.UpdateAnimation(1.0f);

            Assert.Equal(0.5f, run.Position);
            Assert.Equal(1, wave.Sequence);
            Assert.Equal(0.0f, wave.Position);

            TorqueComponentContainer components = _render.Owner.Components;
            Assert.Same(wave, components.GetInterface<ValueInPlaceInterface<Thread>>("tsanimation", "wave").Value);
            ValueInPlaceInterface<Transform3D> hand = components.GetInterface<ValueInPlaceInterface<Transform3D>>("transform3D", "rightHand");
            Assert.Equal(1, ((TSTransform3D)hand.Value).NodeIndex);
            Assert.Same(_scene.Transform3D, hand.Value.ParentTransform);
            // The name "ro*" is expected to match node "root", index 0.
            ValueInPlaceInterface<Transform3D> root = components.GetInterface<ValueInPlaceInterface<Transform3D>>("transform3D", "ro*");
            Assert.Equal(0, ((TSTransform3D)root.Value).NodeIndex);
            Assert.Equal(new Vector3(1, 1, 2), components.GetInterface<ValueInPlaceInterface<Box3F>>("bounds", "body").Value.Max);
            // The render interface has an empty name and wraps the component itself.
            Assert.Same(_render, components.GetInterface<TorqueInterfaceWrap<IRenderable3D>>("render", "").Wrap);
        }

        [Fact]
        public void TSRenderComponentLoadsItsShapeAndSequenceFiles()
        {
            // A unique temp folder holds empty files. The test expects the shape path to record
            // the folder and the sequence to be found as "jump" at index 0, while a missing shape
            // file throws. The finally block deletes the folder even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), "tstests-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "player.dts"), new byte[0]);
            File.WriteAllBytes(Path.Combine(folder, "jump.dsq"), new byte[0]);
            try
            {
                T3DTSRenderComponent render = new T3DTSRenderComponent();
                render.ShapeName = Path.Combine(folder, "player.dts");
                render.LoadSequence(Path.Combine(folder, "jump.dsq"));

                Assert.Equal(folder, render.Shape.FilePath);
                Assert.Equal(0, render.Shape.FindSequence("jump"));
                Assert.Throws<InvalidOperationException>(() => render.ShapeName = Path.Combine(folder, "missing.dts"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TSAnimationOfAnUnknownSequenceAddsNoThreadAndCannotPlay()
        {
            // The shape has no "fly" sequence, so the animation is expected to be invalid, to add
            // no "wings" thread interface, and to throw on Play.
            Register();
            TSAnimation fly = new TSAnimation();
            fly.SequenceName = "fly";
            fly.ThreadName = "wings";
            _animation.AddAnimation(fly);

            Assert.False(fly.IsValid);
            Assert.Null(_render.Owner.Components.GetInterface<ValueInPlaceInterface<Thread>>("tsanimation", "wings"));
            Assert.Throws<InvalidOperationException>(() => fly.Play());
        }
    }
}
