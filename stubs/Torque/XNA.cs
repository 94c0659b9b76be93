// Stand-in for the Torque X engine component (RenveBex.Torque.XNA): the engine inside the XNA game, with the
// data path settings shape loading reads and the game time of the frame. Each update is one engine tick: game
// time moves on, scheduled events fire, the process list runs, the GUI canvas runs its timers.
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Sim;

namespace RenveBex.Torque.XNA
{
    public class TorqueEngineComponent : GameComponent
    {
        private static TorqueEngineComponent _instance = new TorqueEngineComponent(null);
        private string _dataPathOverride = string.Empty;
        private string _executableDirectory = AppContext.BaseDirectory.TrimEnd('/', '\\');
        private GameTime _gameTime = new GameTime();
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

        /// <summary>
        /// Folder put before paths starting with "data", or empty.
        /// </summary>
        public string DataPathOverride
        {
            get { return _dataPathOverride; }
        }

        public string ExecutableDirectory
        {
            get { return _executableDirectory; }
        }

        /// <summary>
        /// Time of the frame being run.
        /// </summary>
        public GameTime GameTime
        {
            get { return _gameTime; }
            set { _gameTime = value; }
        }

        public EventScheduler RealTimeSchedule
        {
            get { return _realTimeSchedule; }
        }

        public override void Update(GameTime gameTime)
        {
            _gameTime = gameTime;
            _realTimeSchedule.Advance(gameTime.ElapsedGameTime.TotalMilliseconds);
            ProcessList.Instance.AdvanceTime((float)gameTime.ElapsedGameTime.TotalSeconds);
            GUICanvas.Instance.Tick((float)gameTime.ElapsedGameTime.TotalSeconds);
        }
    }
}
