using Microsoft.Xna.Framework;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using RenveBex.Torque.Core;
using RenveBex.Torque.Util;

namespace RenveBex.Torque.T3D
{
    /// <summary>
    /// This class is an AnimationState machine that plays
    /// concurrent animations.
    /// 
    /// You define any AnimationStates that you need in code, then
    /// add them to AnimationStateMachine via calls to AddAnimation()
    /// </summary>
    public class AnimationFSM : Animation, IFSMObject
    {
        #region XML Classes
        /// <summary>
        /// Helper class to maintain animation states after XML deserialization.
        /// </summary>
        protected internal class XMLAnimation
        {
            /// Animation to add to the state.
            public Animation Animation = null;

            /// Type of state to associate with this animation.
            public string StateType = string.Empty;
        }
        #endregion

        /// <summary>
        /// List of animation states setup by Torque XML serializer.
        /// </summary>
        [TorqueXmlDeserializeInclude()]
        [XmlElement(ElementName = "AnimationStates")]
        protected internal List<XMLAnimation> _xmlAnimations = null;

        /// <summary>
        /// The current state that this object is executing.
        /// </summary>
        private FSMState _currentState = null;
        /// <summary>
        /// The previous state that this object was executing.
        /// </summary>
        private FSMState _previousState = null;

        /// <summary>
        /// Name of the start state.
        /// </summary>
        private string _startState = null;

        /// <summary>
        /// Is the animation active?
        /// </summary>
        private bool _isActive = true;

        /// <summary>
        /// Maps state name to its Animation. The current state's name selects which animation
        /// Update advances.
        /// </summary>
        private Hashtable _animationHash = new Hashtable();

        /// <summary>
        /// Get/Set the current state.
        /// </summary>
        public FSMState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        /// <summary>
        /// Get/Set the previous state.
        /// </summary>
        public FSMState PreviousState
        {
            get { return _previousState; }
            set { _previousState = value; }
        }

        /// <summary>
        /// Get/Set the start state
        /// </summary>
        public string StartState
        {
            get { return _startState; }
            set { _startState = value; }
        }

        /// <summary>
        /// Indicates whether this fsm is activated/playing.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
        }

        public override bool Setup(T3DAnimationComponent manager)
        {
            if (!base.Setup(manager)) return false;

            // Animations added before a manager existed get their setup here. Those added
            // afterwards are set up in AddAnimation.
            foreach (Animation animation in _animationHash.Values)
                animation.Setup(manager);
            // Must run before the start state is set, so a start state declared in XML is already
            // registered.
            _ProcessXMLAnimations();

            // Setup the start state.
            FSM.Instance.SetState(this, _startState);
            return true;
        }

        public override void Update(float dt)
        {
            // While active, CurrentState must name a key of the hash. Its animation advances by dt
            // scaled by TimeScale, then the FSM may switch state.
            if (_isActive)
            {
                (_animationHash[_currentState.StateName] as Animation).Update(dt * TimeScale);
                FSM.Instance.Execute(this);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Animation Interface
        ///////////////////////////////////////////////////////////////////////
        #region Animation Interface
        public override void Play()
        {
            _isActive = true;
        }

        public override void Pause()
        {
            _isActive = false;
        }

        public override void Stop()
        {
            // Resets to the start state before deactivating, so a later Play resumes from the
            // start state.
            FSM.Instance.SetState(this, _startState);
            _isActive = false;
        }

        public override void SetPosition(float pos)
        {
        }

        public override float GetPosition()
        {
            return 0.0f;
        }

        #endregion

        public void AddAnimation<T>(Animation animation) where T : AnimationState, new()
        {
            string animName = animation.Name;
            // Duplicate names are ignored; the first animation registered under a name is kept.
            if (_animationHash.Contains(animName))
                return;

            // With no manager yet, setup is deferred to Setup.
            if (this.Manager != null)
                animation.Setup(this.Manager);
            FSM.Instance.RegisterState<T>(this, animName);
            _animationHash.Add(animName, animation);
        }

        public Animation GetAnimation(string name)
        {
            // Returns null for an unknown name, since the Hashtable indexer yields null for
            // missing keys.
            return _animationHash[name] as Animation;
        }


        private void _ProcessXMLAnimations()
        {
            if (_xmlAnimations == null) return;
            for(int i=  0; i < _xmlAnimations.Count; i++)
            {
                // Each entry is cloned, so the deserialized list is only read and can be shared
                // between copies.
                Animation animation = _xmlAnimations[i].Animation.Clone();
                string type = _xmlAnimations[i].StateType;
                string name = animation.Name;
                // Entries with no name, or a name already present, are skipped.
                if(string.IsNullOrEmpty(name) || _animationHash.Contains(name))
                    continue;
                FSMState state = FSM.Instance.RegisterState(this, type, name);
                // Kept only if the FSM registered an AnimationState for it; otherwise the clone is
                // dropped.
                if(state != null && state is AnimationState)
                {
                    animation.Setup(this.Manager);
                    _animationHash.Add(name, animation);
                }
            }
            // Cleared so the XML entries are processed only once per instance.
            _xmlAnimations = null;
        }

        protected override void _CopyTo(Animation animation)
        {
            base._CopyTo(animation);
            AnimationFSM animfsm = (AnimationFSM)animation;
            animfsm.StartState = this.StartState;

            // Both objects then reference the same list. Processing only reads it, clones each
            // entry and clears its own field.
            if (_xmlAnimations != null) 
            {
                // XML Animations have not been processed yet, 
                // so just copy them over.
                animfsm._xmlAnimations = _xmlAnimations;
            }
            // With an empty hash, the copy keeps the hash it already had.
            if (_animationHash.Count < 1) return;

            // Each animation is cloned so the copy never advances the original's animations.
            Hashtable hash = new Hashtable();
            string[] keys = new string[_animationHash.Count];
            _animationHash.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                hash.Add(key, (_animationHash[key] as Animation).Clone());
            }
            animfsm._animationHash = hash;
        }
    }
}
