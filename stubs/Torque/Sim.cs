// Stand-in for the Torque X simulation (RenveBex.Torque.Sim): scheduled events on game time, the process list
// that runs fixed ticks and per-frame animation callbacks on game time, moves, players and their input maps, and
// the input devices.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;

namespace RenveBex.Torque.Sim
{
    public class ScheduledEventArguments : EventArgs
    {
        private object _dataToSend;

        public ScheduledEventArguments(object dataToSend)
        {
            _dataToSend = dataToSend;
        }

        public object DataToSend
        {
            get { return _dataToSend; }
        }
    }

    public delegate void ScheduledEventDelegate(object sender, ScheduledEventArguments scheduleEventArguments);

    /// <summary>Events that fire once their time (ms of game time from when they were scheduled) has come.</summary>
    public class EventScheduler
    {
        private class ScheduledEvent
        {
            public int Id;
            public double Due;
            public ScheduledEventDelegate Callback;
            public object Data;
        }

        private List<ScheduledEvent> _events = new List<ScheduledEvent>();
        private double _time;
        private int _nextId = 1;

        public int Schedule(int milliseconds, ScheduledEventDelegate callback)
        {
            return Schedule(milliseconds, callback, null);
        }

        public int Schedule(int milliseconds, ScheduledEventDelegate callback, object data)
        {
            ScheduledEvent ev = new ScheduledEvent();
            ev.Id = _nextId++;
            ev.Due = _time + milliseconds;
            ev.Callback = callback;
            ev.Data = data;
            int at = _events.FindIndex(delegate(ScheduledEvent e) { return e.Due > ev.Due; });
            _events.Insert(at < 0 ? _events.Count : at, ev);
            return ev.Id;
        }

        /// <summary>Moves game time on and fires, in order, every event that has come due.</summary>
        public void Advance(double milliseconds)
        {
            _time += milliseconds;
            while (_events.Count > 0 && _events[0].Due <= _time)
            {
                ScheduledEvent ev = _events[0];
                _events.RemoveAt(0);
                ev.Callback(this, new ScheduledEventArguments(ev.Data));
            }
        }
    }

    public interface ITickObject
    {
        void ProcessTick(Move move, float dt);
        void InterpolateTick(float k);
    }

    public interface IAnimatedObject
    {
        void UpdateAnimation(float dt);
    }

    /// <summary>
    /// Input of one tick: the positions of the two thumbsticks.
    /// </summary>
    public class Move
    {
        public List<Vector2> Sticks = new List<Vector2>(new Vector2[2]);
    }

    public class InputMap
    {
    }

    public class Player
    {
        private TorqueObject _controlObject;
        private InputMap _inputMap = new InputMap();
        private Move _move = new Move();

        public TorqueObject ControlObject
        {
            get { return _controlObject; }
            set { _controlObject = value; }
        }

        public InputMap InputMap
        {
            get { return _inputMap; }
            set { _inputMap = value; }
        }

        /// <summary>
        /// The move this player's input gives the object it controls each tick.
        /// </summary>
        public Move Move
        {
            get { return _move; }
        }
    }

    public class PlayerManager
    {
        private static PlayerManager _instance = new PlayerManager();
        private List<Player> _players = new List<Player>();

        public static PlayerManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Starts afresh (tests start from here).
        /// </summary>
        public static void Reset()
        {
            _instance = new PlayerManager();
        }

        public Player GetPlayer(int index)
        {
            while (_players.Count <= index)
                _players.Add(new Player());
            return _players[index];
        }

        internal Move _GetMove(TorqueObject controlObject)
        {
            for (int i = 0; i < _players.Count; i++)
            {
                if (_players[i].ControlObject == controlObject)
                    return _players[i].Move;
            }
            return null;
        }
    }

    public class InputManager
    {
        private static InputManager _instance = new InputManager();
        private List<string> _devices = new List<string>(new string[] { "keyboard", "gamepad0", "gamepad1", "gamepad2", "gamepad3" });

        public static InputManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Id of the named device, or -1.
        /// </summary>
        public int FindDevice(string name)
        {
            return _devices.IndexOf(name);
        }
    }

    /// <summary>
    /// Runs the tick objects every TickSec of game time with the move of the player controlling their
    /// object, and the animated objects once per advance with the elapsed time.
    /// </summary>
    public class ProcessList
    {
        private class _Callback<T>
        {
            public TorqueObject Owner;
            public T Callback;
        }

        public const float TickSec = 1.0f / 60.0f;

        private static ProcessList _instance = new ProcessList();
        private List<_Callback<ITickObject>> _tickList = new List<_Callback<ITickObject>>();
        private List<_Callback<IAnimatedObject>> _animationList = new List<_Callback<IAnimatedObject>>();
        private float _timeSinceTick;

        public static ProcessList Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Starts afresh (tests start from here).
        /// </summary>
        public static void Reset()
        {
            _instance = new ProcessList();
        }

        public void AddTickCallback(TorqueObject owner, ITickObject tickObject)
        {
            _Callback<ITickObject> callback = new _Callback<ITickObject>();
            callback.Owner = owner;
            callback.Callback = tickObject;
            _tickList.Add(callback);
        }

        public void AddAnimationCallback(TorqueObject owner, IAnimatedObject animatedObject)
        {
            _Callback<IAnimatedObject> callback = new _Callback<IAnimatedObject>();
            callback.Owner = owner;
            callback.Callback = animatedObject;
            _animationList.Add(callback);
        }

        public void AdvanceTime(float elapsed)
        {
            _tickList.RemoveAll(delegate(_Callback<ITickObject> c) { return c.Owner.IsDisposed; });
            _animationList.RemoveAll(delegate(_Callback<IAnimatedObject> c) { return c.Owner.IsDisposed; });

            _timeSinceTick += elapsed;
            while (_timeSinceTick >= TickSec)
            {
                _timeSinceTick -= TickSec;
                foreach (_Callback<ITickObject> c in _tickList.ToArray())
                {
                    if (c.Owner.IsRegistered)
                        c.Callback.ProcessTick(PlayerManager.Instance._GetMove(c.Owner), TickSec);
                }
            }
            foreach (_Callback<ITickObject> c in _tickList.ToArray())
            {
                if (c.Owner.IsRegistered)
                    c.Callback.InterpolateTick(_timeSinceTick / TickSec);
            }
            foreach (_Callback<IAnimatedObject> c in _animationList.ToArray())
            {
                if (c.Owner.IsRegistered)
                    c.Callback.UpdateAnimation(elapsed);
            }
        }
    }
}

// A namespace the code imports without using any of its types.
namespace RenveBex.Torque.Sim.CDInterfaces
{
    internal class NamespacePlaceholder
    {
    }
}
