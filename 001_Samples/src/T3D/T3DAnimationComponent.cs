using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Graphics;

using RenveBex.Torque.Scripting;
using RenveBex.Torque.Core;
using RenveBex.Torque.Platform;
using RenveBex.Torque.Util;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core.MMath;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Particle;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Sim.CDInterfaces;
using RenveBex.Torque.Serialization;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// Component that controls all animation on a T3D object.
    /// 
    /// This component is created by the TXGame Exporter and then
    /// animations are added either via code or via XML exporting an
    /// animated TS shape.
    /// 
    /// Animation can be updated either by the ProcessList and setting the
    /// Active flag, or via a call to UpdateAnimation().
    /// 
    /// This component also depends on a T3DInputComponent and a 
    /// T3DControlComponent being members of the scene.
    /// </summary>
    public class T3DAnimationComponent : T3DSceneClient, IAnimatedObject
    {
        /// <summary>
        /// List of animation objects that is managed by this component.
        /// </summary>
        [XmlElement(ElementName = "Animations")]
        [TorqueXmlDeserializeInclude()]
        private List<Animation> _animations = new List<Animation>();

        /// <summary>
        /// Control component that is assigned to the owner object.
        /// </summary>
        private T3DControlComponent _physics;

        /// <summary>
        /// Input component that is assinged to the owner object.
        /// </summary>
        private T3DInputComponent _input;

        /// <summary>
        /// Returns the Control component that is assigned to the owner
        /// object.
        /// </summary>
        public T3DControlComponent Control
        {
            get { return _physics; }
        }

        /// <summary>
        /// Returns the Input component that is assigned to the owner
        /// object.
        /// </summary>
        public T3DInputComponent Input
        {
            get { return _input; }
        }

        #region Public Methods
        /// <summary>
        /// Adds an animation to this component.
        /// </summary>
        /// <param name="animation">Animation to add.</param>
        public void AddAnimation(Animation animation)
        {
            // Setup runs here only when an owner already exists. Otherwise _OnRegister sets up
            // every animation in the list.
            _animations.Add(animation);
            if (Owner != null)
                animation.Setup(this);
        }

        /// <summary>
        /// Removes the given animation from this component.
        /// </summary>
        /// <param name="animation">Animation to remove.</param>
        public void RemoveAnimation(Animation animation)
        {
            // List.Remove drops only the first matching entry and does nothing if the animation is
            // absent.
            _animations.Remove(animation);
        }

        /// <summary>
        /// Returns the animation that has the given name.
        /// </summary>
        /// <param name="animation">Name of animation to retrieve.</param>
        /// <returns></returns>
        public Animation GetAnimation(string animation)
        {
            // Uses a linear, case-sensitive name match. The first match wins, and null is returned
            // when none matches.
            for (int i = 0; i < _animations.Count; i++)
            {
                if (_animations[i].Name == animation)
                    return _animations[i];
            }
            return null;
        }

        /// <summary>
        /// Updates the animation and current state machine.
        /// </summary>
        /// <param name="dt">Elapsed time</param>
        public void UpdateAnimation(float dt)
        {
            // Animations update in the order they were added.
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Update(dt);
            }
        }
        #endregion


        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DAnimationComponent animComp = (T3DAnimationComponent)obj;
            // When the list is null, the target keeps its own list. Otherwise each animation is
            // cloned, so the two components do not share Animation instances.
            if (_animations == null) return;
            List<Animation> animList = new List<Animation>();
            for (int i = 0; i < _animations.Count; i++)
                animList.Add(_animations[i].Clone());
            animComp._animations = animList;

        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner)) return false;

            // The control and input components are optional. When a lookup fails, the field is not
            // set and Control or Input may return null.
            TorqueInterfaceWrap<T3DControlComponent> iPhysics = owner.Components.GetInterface<TorqueInterfaceWrap<T3DControlComponent>>("physics", SceneGroupName);
            if (iPhysics != null)
            {
                _physics = iPhysics.Wrap;
            }

            TorqueInterfaceWrap<T3DInputComponent> iInput = owner.Components.GetInterface<TorqueInterfaceWrap<T3DInputComponent>>("input", SceneGroupName);
            if (iInput != null)
            {
                _input = iInput.Wrap;
            }
            // Setup runs after both lookups, so Control and Input are already set when it is
            // called.
            for (int i = 0; i < _animations.Count; i++)
            {
                _animations[i].Setup(this);
            }

            ProcessList.Instance.AddAnimationCallback(owner, this);

            return true;
        }

        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            // Exposes this component to other components as "animation" in the same scene group.
            owner.RegisterCachedInterface("animation", SceneGroupName, this, new TorqueInterfaceWrap<T3DAnimationComponent>());
        }

    }
}
