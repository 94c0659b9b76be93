// Stand-in for the Torque X simulation (RenveBex.Torque.Sim): scheduled events on game time, and the
// process list that ticks objects each engine tick.
using System;
using System.Collections.Generic;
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

    /// <summary>
    /// An object whose animation advances each frame.
    /// </summary>
    public interface IAnimatedObject
    {
        void UpdateAnimation(float dt);
    }

    public class Move
    {
    }

    public interface ITickObject
    {
        void ProcessTick(Move move, float dt);
        void InterpolateTick(float k);
    }

    public class ProcessList
    {
        private static ProcessList _instance = new ProcessList();

        private List<KeyValuePair<TorqueObject, ITickObject>> _tickCallbacks = new List<KeyValuePair<TorqueObject, ITickObject>>();

        public static ProcessList Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts an empty process list (tests start from here).</summary>
        public static void Reset()
        {
            _instance = new ProcessList();
        }

        public void AddTickCallback(TorqueObject obj, ITickObject tickObject)
        {
            _tickCallbacks.Add(new KeyValuePair<TorqueObject, ITickObject>(obj, tickObject));
        }

        /// <summary>Ticks every object still registered (or given no owner); drops those unregistered.</summary>
        public void Tick(float dt)
        {
            _tickCallbacks.RemoveAll(delegate(KeyValuePair<TorqueObject, ITickObject> c) { return c.Key != null && !c.Key.IsRegistered; });
            foreach (KeyValuePair<TorqueObject, ITickObject> callback in _tickCallbacks.ToArray())
                callback.Value.ProcessTick(null, dt);
        }
    }
}
