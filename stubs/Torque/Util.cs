// Stand-in for the utilities of the Torque X engine (RenveBex.Torque.Util): the finite state machine that
// registers named states per object and runs their transitions, random numbers, swapping, scratch arrays and object
// construction, with only the members this code base calls.
using System;
using System.Collections.Generic;

namespace RenveBex.Torque.Util
{
    public interface IFSMObject
    {
        FSMState CurrentState { get; set; }
        FSMState PreviousState { get; set; }
    }

    public abstract class FSMState
    {
        private string _stateName;

        public string StateName
        {
            get { return _stateName; }
            internal set { _stateName = value; }
        }

        public virtual void Enter(IFSMObject obj)
        {
        }

        public virtual void Exit(IFSMObject obj)
        {
        }

        /// <summary>
        /// Runs the state; returns the name of the state to go to, or null to stay.
        /// </summary>
        public virtual string Execute(IFSMObject obj)
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps the states registered for each object and moves objects between them.
    /// </summary>
    public class FSM
    {
        private static FSM _instance = new FSM();
        private Dictionary<IFSMObject, Dictionary<string, FSMState>> _states = new Dictionary<IFSMObject, Dictionary<string, FSMState>>();

        public static FSM Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Starts afresh (tests start from here).
        /// </summary>
        public static void Reset()
        {
            _instance = new FSM();
        }

        public FSMState RegisterState<T>(IFSMObject obj, string name) where T : FSMState, new()
        {
            return _AddState(obj, name, new T());
        }

        /// <summary>
        /// Registers a state of the type named (full or short name); null if there is no such state type.
        /// </summary>
        public FSMState RegisterState(IFSMObject obj, string typeName, string name)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    if ((type.FullName == typeName || type.Name == typeName) && typeof(FSMState).IsAssignableFrom(type) && !type.IsAbstract)
                        return _AddState(obj, name, (FSMState)Activator.CreateInstance(type));
                }
            }
            return null;
        }

        /// <summary>
        /// Exits the current state and enters the named one, unless it is already current or unknown.
        /// </summary>
        public void SetState(IFSMObject obj, string name)
        {
            Dictionary<string, FSMState> states;
            FSMState state;
            if (name == null || !_states.TryGetValue(obj, out states) || !states.TryGetValue(name, out state))
                return;
            if (state == obj.CurrentState)
                return;

            if (obj.CurrentState != null)
                obj.CurrentState.Exit(obj);
            obj.PreviousState = obj.CurrentState;
            obj.CurrentState = state;
            state.Enter(obj);
        }

        public void Execute(IFSMObject obj)
        {
            if (obj.CurrentState == null)
                return;
            string next = obj.CurrentState.Execute(obj);
            if (next != null)
                SetState(obj, next);
        }

        private FSMState _AddState(IFSMObject obj, string name, FSMState state)
        {
            Dictionary<string, FSMState> states;
            if (!_states.TryGetValue(obj, out states))
            {
                states = new Dictionary<string, FSMState>();
                _states.Add(obj, states);
            }
            state.StateName = name;
            states[name] = state;
            return state;
        }
    }

    public static class TorqueUtil
    {
        private static class _Scratch<T>
        {
            public static T[] Array = new T[0];
        }

        private static Random _random = new Random();

        /// <summary>
        /// A random float from min to max.
        /// </summary>
        public static float GetFastRandomFloat(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// A reusable array of at least the given length.
        /// </summary>
        public static T[] GetScratchArray<T>(int size)
        {
            if (_Scratch<T>.Array.Length < size)
                _Scratch<T>.Array = new T[size];
            return _Scratch<T>.Array;
        }
    }

    public static class ObjectPooler
    {
        /// <summary>
        /// A new instance of the template's runtime type; the caller copies what it needs into it.
        /// </summary>
        public static object Construct(object template)
        {
            return Activator.CreateInstance(template.GetType());
        }
    }
}
