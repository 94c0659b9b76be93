// Stand-in for the Torque X engine's XNA glue (RenveBex.Torque.XNA): the engine component with the data
// path settings shape loading reads and the game time of the frame.
using System;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.XNA
{
    public class TorqueEngineComponent
    {
        private static TorqueEngineComponent _instance = new TorqueEngineComponent();
        private string _dataPathOverride = string.Empty;
        private string _executableDirectory = AppContext.BaseDirectory.TrimEnd('/', '\\');
        private GameTime _gameTime = new GameTime();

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
            set { _dataPathOverride = value; }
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
    }
}
