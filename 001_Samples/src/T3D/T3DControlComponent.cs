using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Util;
using RenveBex.Torque.Sim;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// A component that is used to control an object from a Move.
    /// </summary>
    /// <remarks>This class controls finite state logic for control.</remarks>
    public class T3DControlComponent : T3DSceneClient, IFSMObject, ITickObject
    {
        #region Serialization support

        /// <summary>
        /// One entry per state; Type and Name are passed unchanged to FSM.RegisterState when the
        /// component registers.
        /// </summary>
        protected internal class XMLControlState
        {
            public string Name = "";
            public string Type = "";
        }

        /// <summary>
        /// Serialize a list of item states for us
        /// </summary>
        [TorqueXmlDeserializeInclude]
        [XmlElement(ElementName = "ControlStates")]
        protected internal List<XMLControlState> _xmlStates;

        #endregion
        #region Public properties

        /// <summary>
        /// The current state of the control
        /// </summary>
        private FSMState _currentState;
        /// <summary>
        /// Not carried over by cloning; a copy enters StartState in its own _PostRegister.
        /// </summary>
        [TorqueCloneIgnore]
        public FSMState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        /// <summary>
        /// The previous state of the control
        /// </summary>
        private FSMState _previousState;
        [TorqueCloneIgnore]
        public FSMState PreviousState
        {
            get { return _previousState; }
            set { _previousState = value; }
        }

        /// <summary>
        /// Name of our starting state
        /// </summary>
        private string _startState;
        /// <summary>
        /// Name of our starting state
        /// </summary>
        public string StartState
        {
            get { return _startState; }
            set { _startState = value; }
        }

        /// <summary>
        /// Rigid of the component.
        /// </summary>
        private T3DRigidComponent _rigid;
        /// <summary>
        /// Rigid of the component.
        /// </summary>
        public T3DRigidComponent Rigid
        {
            get { return _rigid; }
        }
        #endregion

        // Process control
        public void ProcessTick(Move move, float dt)
        {
            // Order matters: the move is applied first, then the FSM may change state, and only
            // then does the state that is now current update.
            _UpdateControl(move, dt);
            FSM.Instance.Execute(this);
            // The current state must be a ControlState or the cast throws; null skips the update.
            if (_currentState != null) ((ControlState)_currentState).UpdateControl(this, move, dt);
        }

        public virtual void InterpolateTick(float k)
        {
        }

        /// <summary>
        /// Copy this control.
        /// </summary>
        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            T3DControlComponent control = (T3DControlComponent)obj;
            control.StartState = StartState;
            // The list is shared with the copy rather than duplicated; each component only clears
            // its own reference on register.
            control._xmlStates = _xmlStates;
        }

        /// <summary>
        /// Register this control.
        /// </summary>
        /// <param name="owner">The object we will be registered on.</param>
        /// <returns>True if registration is successful, false otherwise.</returns>
        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner)) return (false);
            // Registers XML states
            if (_xmlStates != null)
            {
                for (int i = 0; i < _xmlStates.Count; i++)
                {
                    FSM.Instance.RegisterState(this, _xmlStates[i].Type, _xmlStates[i].Name);
                }
                // Cleared so a later registration does not register the same states twice.
                _xmlStates = null;
            }
            TorqueInterfaceWrap<T3DRigidComponent> interf = Owner.Components.GetInterface<TorqueInterfaceWrap<T3DRigidComponent>>
                ("rigid", SceneGroupName);
            // Rigid stays null when the owner has no "rigid" interface in this scene group.
            if (interf != null && interf.Wrap != null) _rigid = interf.Wrap;
            ProcessList.Instance.AddTickCallback(owner, this);
            return (true);
        }

        /// <summary>
        /// Called after owner is registered.
        /// </summary>
        protected override void _PostRegister()
        {
            base._PostRegister();
            // Runs after _OnRegister has registered the XML states, so the start state name can be
            // found.
            FSM.Instance.SetState(this, _startState);
        }

        /// <summary>
        /// Called after the owner is registered.  Used to register interfaces.
        /// </summary>
        /// <param name="owner">Owner of this component.</param>
        protected override void _RegisterInterfaces(TorqueObject owner)
        {
            base._RegisterInterfaces(owner);
            Owner.RegisterCachedInterface("physics", SceneGroupName, this,
                new TorqueInterfaceWrap<T3DControlComponent>());
        }

        /// <summary>
        /// Interface virtual method for updating control based on a Move - intended for child classes to override
        /// </summary>
        /// <param name="move">The move we are basing our control on</param>
        /// <param name="dt">delta time</param>
        protected virtual void _UpdateControl(Move move, float dt)
        {
        }
    }
}
