/*
 * Builds a small scene in the engine's object database and runs it for one second of game time,
 * printing what the components report. Each object gets a scene component first, through NewObject
 * or NewGroup, and then its other components, and only after that is it registered. The rigid
 * collision manager is registered before anything else and is handed to the joint. The player
 * object is bound to player 0, and the process list passes that player's move to the player's tick
 * callbacks while the loop advances time.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;
using RenveBex.Torque.T3D.RigidCollision;
using RenveBex.Torque.TS;
using RenveBex.Torque.Util;

namespace RenveBex.Torque.Example
{
    /// <summary>
    /// Does the engine's part for the 3D samples: registers a scene of primitives, a walking player with a rigid
    /// body, ground control and an animation, and two bodies tied by a ball joint; runs a second of ticks and prints
    /// what the components computed.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            RigidCollisionManager rigidManager = new RigidCollisionManager();
            TorqueObjectDatabase.Instance.Register(rigidManager);

            // primitives, each on its own object, rendered once
            T3DBox box = new T3DBox();
            box.Size = new Vector3(2, 2, 2);
            T3DSphere sphere = new T3DSphere();
            sphere.Radius = 1.5f;
            sphere.Subdivisions = 2;
            T3DPlane plane = new T3DPlane();
            plane.Tesselation = 3;
            foreach (T3DPrimitiveRenderComponent primitive in new T3DPrimitiveRenderComponent[] { box, sphere, plane })
            {
                TorqueObjectDatabase.Instance.Register(NewObject(Vector3.Zero, primitive));
                // The list is cleared before each render so that index 0 holds an instance from
                // this primitive's render, not one left over from the previous primitive.
                SceneRenderer.RenderManager.Instances.Clear();
                primitive.Render(new SceneRenderState());
                RenderInstance ri = SceneRenderer.RenderManager.Instances[0];
                Console.WriteLine("{0}: {1} vertices, {2} triangles, world box {3} to {4}", primitive.GetType().Name,
                    ri.VertexCount, ri.PrimitiveCount, ri.WorldBox.Min, ri.WorldBox.Max);
            }

            // the player: a rigid body on the ground, walked by player 0's stick, with a walk cycle on a shape thread
            T3DRigidComponent rigid = new T3DRigidComponent();
            T3DGroundControlComponent control = new T3DGroundControlComponent();
            control.ForwardSpeed = 5.0f;
            // These flags start the controller already grounded and in contact, in line with the
            // "OnGround" start state named below.
            control.IsOnGround = true;
            control.IsInContact = true;
            control.HasMadeContact = true;
            control.StartState = "OnGround";
            // StartState names the first of these two registrations. The state names must match
            // that string exactly.
            FSM.Instance.RegisterState<OnGroundControlState>(control, "OnGround");
            FSM.Instance.RegisterState<InAirControlState>(control, "InAir");
            T3DTSRenderComponent render = new T3DTSRenderComponent();
            render.Shape = WalkerShape();
            // Thread "legs" plays sequence "walk", which is the only name WalkerShape gives. The
            // TSAnimation below refers to both by the same strings.
            render.AddThread("legs", "walk", true);
            T3DAnimationComponent animation = new T3DAnimationComponent();
            TorqueObject player = NewObject(new Vector3(0, 0, 1), rigid, control, render, animation);
            TorqueObjectDatabase.Instance.Register(player);
            TSAnimation walk = new TSAnimation();
            walk.Name = "walk";
            walk.SequenceName = "walk";
            walk.ThreadName = "legs";
            animation.AddAnimation(walk);
            walk.Play();
            // The process list looks up each tick owner's move through the control object. This
            // object receives player 0's Move, and every other object receives null.
            PlayerManager.Instance.GetPlayer(0).ControlObject = player;
            // Stick 0 is pushed fully along Y. Nothing resets it, so every tick of the loop sees
            // this value.
            PlayerManager.Instance.GetPlayer(0).Move.Sticks[0] = new Vector2(0, 1);

            // two bodies tied by a ball joint
            T3DRigidComponent left = new T3DRigidComponent();
            T3DRigidComponent right = new T3DRigidComponent();
            left.SceneGroupName = "left";
            right.SceneGroupName = "right";
            T3DRigidConstraintComponent joint = new T3DRigidConstraintComponent();
            // These use the same names as the rigid components' SceneGroupName and the groups that
            // NewGroup creates below.
            joint.Body1 = "left";
            joint.Body2 = "right";
            joint.RigidManager = rigidManager;
            joint.RigidConstraint = new RigidBallJoint();
            TorqueObject pair = new TorqueObject();
            pair.Components.AddComponent(NewGroup("left", new Vector3(-1, 0, 0)));
            pair.Components.AddComponent(NewGroup("right", new Vector3(1, 0, 0)));
            pair.Components.AddComponent(left);
            pair.Components.AddComponent(right);
            pair.Components.AddComponent(joint);
            TorqueObjectDatabase.Instance.Register(pair);
            // This is read only after Register, once all five components sit on a registered
            // object.
            Console.WriteLine("ball joint: bodies at {0} and {1}, {2} constraint(s) in the rigid scene",
                joint.RigidConstraint.Body1.Position, joint.RigidConstraint.Body2.Position, rigidManager.RigidScene.Constraints.Count);

            // Each pass adds exactly one TickSec, so each frame runs one tick. Sixty frames make
            // one second, which is half of the walk sequence's 2.0 duration. Frames 20, 40 and 60
            // print.
            for (int frame = 1; frame <= 60; frame++)
            {
                ProcessList.Instance.AdvanceTime(ProcessList.TickSec);
                if (frame % 20 == 0)
                {
                    Console.WriteLine("frame {0}: player velocity {1} in state {2}, walk at {3:0.00}", frame,
                        rigid.Velocity, control.CurrentState.StateName, walk.GetPosition());
                }
            }
        }

        private static T3DSceneComponent NewGroup(string name, Vector3 position)
        {
            T3DSceneComponent scene = new T3DSceneComponent();
            scene.SceneGroup = name;
            scene.Position = position;
            return scene;
        }

        /// <summary>
        /// The scene component goes in first, under the unnamed group, and the other components
        /// follow in order. The object is returned unregistered.
        /// </summary>
        private static TorqueObject NewObject(Vector3 position, params TorqueComponent[] components)
        {
            TorqueObject obj = new TorqueObject();
            obj.Components.AddComponent(NewGroup(string.Empty, position));
            foreach (TorqueComponent component in components)
                obj.Components.AddComponent(component);
            return obj;
        }

        /// <summary>
        /// A shape with one two-second sequence, "walk", as the exporter would give it.
        /// </summary>
        private static Shape WalkerShape()
        {
            // Names[0] and Sequences[0] pair up, and Duration is the only field set on the
            // sequence.
            Shape shape = new Shape();
            shape.Names = new string[] { "walk" };
            shape.Sequences = new Shape.Sequence[] { new Shape.Sequence() };
            shape.Sequences[0].Duration = 2.0f;
            return shape;
        }
    }
}
