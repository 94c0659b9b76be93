// Stand-in for the Torque X engine component (RenveBex.Torque.XNA): the engine inside the XNA game.
// Each update is one engine tick: game time moves on, scheduled events fire, ticked objects process,
// the GUI canvas runs its timers.
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Sim;

namespace RenveBex.Torque.XNA
{
    public class TorqueEngineComponent : GameComponent
    {
        private static TorqueEngineComponent _instance;

        private EventScheduler _realTimeSchedule = new EventScheduler();

        public TorqueEngineComponent(Game game)
            : base(game)
        {
            _instance = this;
        }

        public static TorqueEngineComponent Instance
        {
            get { return _instance; }
        }

        /// <summary>The program's folder, without a trailing separator.</summary>
        public string ExecutableDirectory
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public EventScheduler RealTimeSchedule
        {
            get { return _realTimeSchedule; }
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            _realTimeSchedule.Advance(gameTime.ElapsedGameTime.TotalMilliseconds);
            ProcessList.Instance.Tick(dt);
            GUICanvas.Instance.Tick(dt);
        }
    }
}
