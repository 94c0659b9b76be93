// Stand-in for Torque X's game base (RenveBex.Torque.GameUtil): TorqueGame runs the engine component
// inside the XNA game, and its scene loader. Scenes come from the level editor and are not here: loading
// one loads nothing and prints a line; each name looked up in it that nothing registered gets a blank
// placeholder scene object, kept until that scene is unloaded.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.GUI;
using RenveBex.Torque.T2D;
using RenveBex.Torque.XNA;

namespace RenveBex.Torque.GameUtil
{
    public class TorqueSceneLoader
    {
        private Stack<string> _scenes = new Stack<string>();
        private Stack<List<TorqueObject>> _placeholders = new Stack<List<TorqueObject>>();

        public TorqueSceneLoader()
        {
            _placeholders.Push(new List<TorqueObject>());
            TorqueObjectDatabase.Instance.MissingObject = _Placeholder;
        }

        public void Load(string sceneFile)
        {
            _scenes.Push(sceneFile);
            _placeholders.Push(new List<TorqueObject>());
            Screen.Print("scene: " + sceneFile);
        }

        public void UnloadLastScene()
        {
            if (_scenes.Count == 0)
                return;
            _scenes.Pop();
            foreach (TorqueObject placeholder in _placeholders.Pop())
                TorqueObjectDatabase.Instance.Unregister(placeholder);
        }

        private TorqueObject _Placeholder(string name)
        {
            T2DScenePlaceholder placeholder = new T2DScenePlaceholder();
            _placeholders.Peek().Add(placeholder);
            return placeholder;
        }
    }

    public class TorqueGame : Microsoft.Xna.Framework.Game
    {
        private TorqueEngineComponent _engine;
        private TorqueSceneLoader _sceneLoader;

        public TorqueGame()
        {
            TorqueObjectDatabase.Reset();
            Sim.ProcessList.Reset();
            GUICanvas.Reset();
            _engine = new TorqueEngineComponent(this);
            Components.Add(_engine);
            _sceneLoader = new TorqueSceneLoader();
            ResourceManager.Instance.PushContentManager(new ContentManager(Services));
        }

        public TorqueEngineComponent Engine
        {
            get { return _engine; }
        }

        public TorqueSceneLoader SceneLoader
        {
            get { return _sceneLoader; }
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            GUICanvas.Instance.Render();
        }
    }
}
