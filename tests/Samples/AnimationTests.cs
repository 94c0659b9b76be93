/*
 * Tests the animation classes as the engine drives them: registering an object wires its animation
 * component to sibling components, and each ProcessList.AdvanceTime updates the animations the
 * component holds. Later tests cover a state machine whose states pick the next animation, an
 * AnimationSet that forwards every call to its members, an InterfaceAnimation bound to a value
 * interface another component registers, and a state machine built from XML-style entries.
 * CountingAnimation is the shared test double: it counts Play, Pause and Stop calls and adds each
 * update's time to its position, so positions show how much time each animation was given.
 */
using System.Collections.Generic;
using System.Reflection;
using RenveBex.Torque.Core;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.Util;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class AnimationTests : EngineTest
    {
        /// <summary>
        /// An animation whose position moves with the time it is updated by.
        /// </summary>
        public class CountingAnimation : Animation
        {
            /// <summary>
            /// Each counter goes up once per call from the owning component, set or state machine,
            /// so tests can assert exactly how often each call was made.
            /// </summary>
            public int Plays;
            public int Pauses;
            public int Stops;
            private float _position;

            public override void Play() { Plays++; }
            public override void Pause() { Pauses++; }
            public override void Stop() { Stops++; }
            public override void SetPosition(float pos) { _position = pos; }
            public override float GetPosition() { return _position; }
            /// <summary>
            /// Position is the running sum of the dt values passed in, so it equals the total time
            /// this animation was updated with, after any time scaling by its owner.
            /// </summary>
            public override void Update(float dt) { _position += dt; }
        }

        private class IdleState : AnimationState
        {
            public override string Execute(IFSMObject obj)
            {
                // Execute returns the name of the state to move to, or null to stay: idle hands
                // over to jump once the idle animation's position reaches 1.0. The cast assumes
                // the machine passes itself as obj.
                return ((AnimationFSM)obj).GetAnimation("idle").GetPosition() >= 1.0f ? "jump" : null;
            }
        }

        /// <summary>
        /// No override, so this state keeps the base Execute and the tests never see it leave jump
        /// on its own.
        /// </summary>
        private class JumpState : AnimationState
        {
        }

        /// <summary>
        /// Provides a float value interface as a game component would.
        /// </summary>
        public class ValueProvider : TorqueComponent
        {
            /// <summary>
            /// Starts at 0.25, so a later assertion can tell the provider's value apart from an
            /// animation's own value.
            /// </summary>
            public ValueInPlaceInterface<float> Value = new ValueInPlaceInterface<float>(0.25f);

            protected override void _RegisterInterfaces(TorqueObject owner)
            {
                // Registered under both the C# keyword and the CLR type name, each with interface
                // name height, and both entries hold the same Value object.
                owner.RegisterCachedInterface("float", "height", this, Value);
                owner.RegisterCachedInterface("Single", "height", this, Value);
            }
        }

        /// <summary>
        /// Gives each double the name that GetAnimation and state names look it up by.
        /// </summary>
        private static CountingAnimation Counting(string name)
        {
            CountingAnimation anim = new CountingAnimation();
            anim.Name = name;
            return anim;
        }

        [Fact]
        public void AnimationComponentUpdatesItsAnimationsEachFrameAndClonesThem()
        {
            // Register must wire Control and Input to the sibling components and set walk's
            // Manager, which the assertions below check before any time passes.
            T3DAnimationComponent animation = new T3DAnimationComponent();
            T3DGroundControlComponent control = new T3DGroundControlComponent();
            T3DInputComponent input = new T3DInputComponent();
            CountingAnimation walk = Counting("walk");
            animation.AddAnimation(walk);
            TorqueObject obj = NewObject(new T3DSceneComponent(), control, input, animation);

            Assert.True(TorqueObjectDatabase.Instance.Register(obj));
            Assert.Same(control, animation.Control);
            Assert.Same(input, animation.Input);
            Assert.Same(animation, walk.Manager);
            Assert.Same(walk, animation.GetAnimation("walk"));

            // One 0.5 s tick gives walk a position of exactly 0.5, showing the component updates
            // its animations once per tick with the full tick time.
            ProcessList.Instance.AdvanceTime(0.5f);
            Assert.Equal(0.5f, walk.GetPosition());

            // The clone holds a new CountingAnimation under the same name instead of sharing walk.
            TorqueObject clone = (TorqueObject)obj.Clone();
            Animation cloned = clone.Components.FindComponent<T3DAnimationComponent>().GetAnimation("walk");
            Assert.IsType<CountingAnimation>(cloned);
            Assert.NotSame(walk, cloned);

            // After removal another 0.5 s tick leaves walk at 0.5, so a removed animation gets no
            // more updates and can no longer be found.
            animation.RemoveAnimation(walk);
            ProcessList.Instance.AdvanceTime(0.5f);
            Assert.Null(animation.GetAnimation("walk"));
            Assert.Equal(0.5f, walk.GetPosition());
        }

        [Fact]
        public void AnimationStateMachinePlaysTheStartStateAndMovesOnWhenItsStateSays()
        {
            AnimationFSM fsm = new AnimationFSM();
            fsm.StartState = "idle";
            // With TimeScale 2, each 0.25 s tick moves the current animation by 0.5.
            fsm.TimeScale = 2.0f;
            CountingAnimation idle = Counting("idle");
            CountingAnimation jump = Counting("jump");
            fsm.AddAnimation<IdleState>(idle);
            fsm.AddAnimation<JumpState>(jump);
            InterfaceAnimation<float> height = new InterfaceAnimation<float>();
            height.Name = "height";
            // height is added under JumpState, yet the component still sets its Manager on
            // registration.
            fsm.AddAnimation<JumpState>(height);
            T3DAnimationComponent animation = new T3DAnimationComponent();
            animation.AddAnimation(fsm);
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(new T3DSceneComponent(), animation)));

            Assert.Same(animation, height.Manager);
            Assert.Equal("idle", fsm.CurrentState.StateName);
            // Registering starts the machine in its start state, playing idle exactly once.
            Assert.Equal(1, idle.Plays);

            // First tick: idle reaches 0.5, under the 1.0 IdleState needs, so the state stays
            // idle.
            ProcessList.Instance.AdvanceTime(0.25f);
            Assert.Equal(0.5f, idle.GetPosition());
            Assert.Equal("idle", fsm.CurrentState.StateName);

            // Second tick brings idle to 1.0, IdleState returns jump, and the machine records idle
            // as previous and plays jump once.
            ProcessList.Instance.AdvanceTime(0.25f);
            Assert.Equal("jump", fsm.CurrentState.StateName);
            Assert.Equal("idle", fsm.PreviousState.StateName);
            Assert.Equal(1, jump.Plays);

            // While paused, a further tick leaves jump at 0.0, so the machine passes no time to
            // its animation.
            fsm.Pause();
            ProcessList.Instance.AdvanceTime(0.25f);
            Assert.Equal(0.0f, jump.GetPosition());
        }

        [Fact]
        public void AnimationSetPlaysItsAnimationsTogether()
        {
            AnimationSet set = new AnimationSet();
            CountingAnimation first = Counting("first");
            CountingAnimation second = Counting("second");
            // filled as the XML deserializer fills it
            typeof(AnimationSet).GetField("_animations", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(set, new List<Animation> { first, second });

            // Each call goes to both members: one Play, Pause and Stop each, and the position 0.25
            // plus update 0.5 gives 0.75 on each member and on the set itself.
            set.Play();
            set.SetPosition(0.25f);
            set.Update(0.5f);
            set.Pause();
            set.Stop();

            Assert.Equal(new[] { 1, 1, 1 }, new[] { first.Plays, first.Pauses, first.Stops });
            Assert.Equal(new[] { 1, 1, 1 }, new[] { second.Plays, second.Pauses, second.Stops });
            Assert.Equal(0.75f, second.GetPosition());
            Assert.Equal(0.75f, set.GetPosition());
        }

        [Fact]
        public void InterfaceAnimationBindsToTheOwnersValueInterface()
        {
            ValueProvider provider = new ValueProvider();
            InterfaceAnimation<float> heightAnimation = new InterfaceAnimation<float>();
            heightAnimation.InterfaceName = "height";
            T3DAnimationComponent animation = new T3DAnimationComponent();
            // The object is registered before the animation is added, so the binding must happen
            // during AddAnimation.
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(new T3DSceneComponent(), provider, animation)));

            animation.AddAnimation(heightAnimation);

            // The private field is read by reflection to confirm it holds the provider's own Value
            // object.
            object bound = typeof(InterfaceAnimation<float>).GetField("_interface", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(heightAnimation);
            Assert.Same(provider.Value, bound);
            // The animation's Value reads 0.0, not the provider's 0.25.
            Assert.Equal(0.0f, heightAnimation.Value);
        }

        [Fact]
        public void StateMachineFromXmlClonesItsAnimationsAndLeavesAStateThatCannotPlay()
        {
            CountingAnimation idle = Counting("idle");
            AnimationFSM fsm = new AnimationFSM();
            fsm.StartState = "idle";
            fsm._xmlAnimations = new List<AnimationFSM.XMLAnimation>();
            // Four entries: a state named by its short type name, a nested type named with its
            // full "+" name, a second idle entry with another state type, and a state type that
            // does not exist.
            foreach (string[] entry in new[] { new[] { "idle", "IdleState" }, new[] { "jump", "Tests.Samples.AnimationTests+JumpState" },
                new[] { "idle", "JumpState" }, new[] { "fall", "NoSuchState" } })
            {
                AnimationFSM.XMLAnimation xml = new AnimationFSM.XMLAnimation();
                // Both idle entries share one instance, so the test can check the machine plays a
                // copy of it instead of that instance.
                xml.Animation = entry[0] == "idle" ? idle : Counting(entry[0]);
                xml.StateType = entry[1];
                fsm._xmlAnimations.Add(xml);
            }
            T3DAnimationComponent animation = new T3DAnimationComponent();
            Assert.True(TorqueObjectDatabase.Instance.Register(NewObject(new T3DSceneComponent(), animation)));

            // The machine plays a clone of idle once and keeps IdleState as its current state;
            // jump is found, and fall, whose state type cannot be found, is left out.
            animation.AddAnimation(fsm);
            CountingAnimation playing = (CountingAnimation)fsm.GetAnimation("idle");
            Assert.NotSame(idle, playing);
            Assert.Equal(1, playing.Plays);
            Assert.IsType<IdleState>(fsm.CurrentState);
            Assert.NotNull(fsm.GetAnimation("jump"));
            Assert.Null(fsm.GetAnimation("fall"));

            // A clone of the machine keeps its start state and holds its own new copies of the
            // animations.
            AnimationFSM copy = (AnimationFSM)fsm.Clone();
            Assert.Equal("idle", copy.StartState);
            Assert.IsType<CountingAnimation>(copy.GetAnimation("jump"));
            Assert.NotSame(fsm.GetAnimation("jump"), copy.GetAnimation("jump"));

            // a state whose animation is not valid stops the machine at its start state
            TSAnimation broken = new TSAnimation();
            broken.Name = "broken";
            fsm.AddAnimation<JumpState>(broken);
            FSM.Instance.SetState(fsm, "broken");
            Assert.Equal("idle", fsm.CurrentState.StateName);
            Assert.Equal("broken", fsm.PreviousState.StateName);
            Assert.False(fsm.IsActive);
        }
    }
}
