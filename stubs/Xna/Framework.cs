// Stand-in for the XNA Framework 3.1 game loop (Microsoft.Xna.Framework): Game, GameTime, PlayerIndex and
// game components. Run() steps frames of 1/60 s of game time, paced in real time, feeding the keyboard and
// pads from the lines of standard input (see Input.cs); it returns at the end of standard input or on Exit().
// Tests set Game.Stepped so that Run() only starts the game and they call Tick() themselves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3
    }

    public class GameTime
    {
        private TimeSpan _elapsedGameTime;

        public GameTime()
        {
        }

        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            _elapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime
        {
            get { return _elapsedGameTime; }
        }
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    public interface IUpdateable
    {
        void Update(GameTime gameTime);
    }

    public class GameComponent : IGameComponent, IUpdateable
    {
        private Game _game;

        public GameComponent(Game game)
        {
            _game = game;
        }

        public Game Game
        {
            get { return _game; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class GameComponentCollection : List<IGameComponent>
    {
    }

    public class GameServiceContainer : IServiceProvider
    {
        private Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public object GetService(Type type)
        {
            object provider;
            _services.TryGetValue(type, out provider);
            return provider;
        }
    }

    public class Game
    {
        /// <summary>When set (by a test), Run() only starts the game; the caller steps it with Tick().</summary>
        public static bool Stepped;

        private GameComponentCollection _components = new GameComponentCollection();
        private GameServiceContainer _services = new GameServiceContainer();
        private GraphicsDevice _graphicsDevice = new GraphicsDevice();
        private TimeSpan _targetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private TimeSpan _totalGameTime;
        private bool _exiting;
        private ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        private volatile bool _endOfInput;

        public GameComponentCollection Components
        {
            get { return _components; }
        }

        public GameServiceContainer Services
        {
            get { return _services; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return _graphicsDevice; }
        }

        public void Run()
        {
            Initialize();
            BeginRun();
            if (Stepped)
                return;

            Thread reader = new Thread(_ReadInput);
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            while (!_exiting)
            {
                string line;
                while (_lines.TryDequeue(out line))
                    InputFeed.Feed(line);
                if (_endOfInput && _lines.IsEmpty && InputFeed.Idle)
                    break;

                Tick();

                TimeSpan ahead = _totalGameTime - clock.Elapsed;
                if (ahead > TimeSpan.Zero)
                    Thread.Sleep(ahead);
            }
        }

        /// <summary>One frame: the input moves on by a frame, then Update and Draw.</summary>
        public void Tick()
        {
            InputFeed.Step(_targetElapsedTime);
            _totalGameTime += _targetElapsedTime;
            GameTime gameTime = new GameTime(_totalGameTime, _targetElapsedTime);
            Update(gameTime);
            Draw(gameTime);
        }

        /// <summary>Raised when the game is told to exit.</summary>
        public event EventHandler Exiting;

        public void Exit()
        {
            _exiting = true;
            if (Exiting != null)
                Exiting(this, EventArgs.Empty);
        }

        protected virtual void Initialize()
        {
            foreach (IGameComponent component in _components)
                component.Initialize();
        }

        protected virtual void BeginRun()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (IGameComponent component in _components.ToArray())
            {
                IUpdateable updateable = component as IUpdateable;
                if (updateable != null)
                    updateable.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        private void _ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                _lines.Enqueue(line);
            _endOfInput = true;
        }
    }
}
