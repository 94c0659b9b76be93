// Stand-in for Torque X's GUI (RenveBex.Torque.GUI): the canvas holds one content control with its tree of
// child controls (Folder); each frame it lets them render (OnRender) and prints a line for every visible
// text that differs from what that control showed before; putting a control on the canvas prints a line.
// A splash runs its fade-in, wait and fade-out on game time, then calls OnFadeFinished.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.GUI
{
    /// <summary>
    /// The canvas instance keeps one content control, and Tick and Render walk the Folder tree down
    /// from it. Each walk goes over a copy of the child list, so a control may join or leave a
    /// folder during the walk. A hidden control and its whole subtree are skipped when rendering
    /// but are still ticked. A splash with a GUISplashStyle calls OnFadeFinished once, when its
    /// elapsed time reaches the sum of its three fade times less 1e-4 seconds; with 1 + 2 + 1
    /// seconds, it finishes on the tick that brings it to 3.9999 seconds or more.
    /// </summary>
    public enum CustomColor
    {
        ColorBase
    }

    public class GUIStyle
    {
    }

    public class GUIBitmapStyle : GUIStyle
    {
        public bool SizeToBitmap = true;
        public bool PreserveAspectRatio;
    }

    public class GUISplashStyle : GUIBitmapStyle
    {
        public float FadeInSec;
        public float FadeWaitSec;
        public float FadeOutSec;
        public string Bitmap;
    }

    /// <summary>A colour for each CustomColor slot.</summary>
    public class CustomColorTable
    {
        private Color[] _colors = new Color[Enum.GetValues(typeof(CustomColor)).Length];

        public Color this[CustomColor slot]
        {
            get { return _colors[(int)slot]; }
            set { _colors[(int)slot] = value; }
        }
    }

    public class GUITextStyle : GUIStyle
    {
        private CustomColorTable _textColor = new CustomColorTable();

        public string FontType;

        public CustomColorTable TextColor
        {
            get { return _textColor; }
        }
    }

    public class GUIMLTextStyle : GUITextStyle
    {
    }

    public delegate void OnWakeDelegate(GUIControl control);

    public class GUIControl : TorqueObject
    {
        private GUIStyle _style;
        private Vector2 _position;
        private Vector2 _size;
        private bool _visible = true;
        private GUIControl _folder;
        private List<GUIControl> _children = new List<GUIControl>();

        /// <summary>Called when the control is put on the canvas.</summary>
        public OnWakeDelegate OnGUIWake;

        public GUIStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Vector2 Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>The control this one sits in.</summary>
        public GUIControl Folder
        {
            get { return _folder; }
            set
            {
                if (_folder != null)
                    _folder._children.Remove(this);
                _folder = value;
                if (_folder != null)
                    _folder._children.Add(this);
            }
        }

        public virtual void OnRender(Vector2 offset, RectangleF updateRect)
        {
        }

        internal virtual void _Tick(float dt)
        {
            foreach (GUIControl child in _children.ToArray())
                child._Tick(dt);
        }

        internal void _Render(Vector2 offset)
        {
            if (!_visible)
                return;
            Vector2 at = offset + _position;
            OnRender(at, new RectangleF(at, _size));
            foreach (GUIControl child in _children.ToArray())
                child._Render(at);
        }
    }

    public class GUIBitmap : GUIControl
    {
        private string _bitmap;

        public string Bitmap
        {
            get { return _bitmap; }
            set { _bitmap = value; }
        }
    }

    public delegate void OnFadeFinishedDelegate();

    public class GUISplash : GUIBitmap
    {
        private float _elapsed;
        private bool _finished;

        public OnFadeFinishedDelegate OnFadeFinished;

        internal override void _Tick(float dt)
        {
            base._Tick(dt);
            GUISplashStyle style = Style as GUISplashStyle;
            if (_finished || style == null)
                return;
            _elapsed += dt;
            if (_elapsed + 1e-4f < style.FadeInSec + style.FadeWaitSec + style.FadeOutSec)
                return;
            _finished = true;
            if (OnFadeFinished != null)
                OnFadeFinished();
        }
    }

    public class GUISceneview : GUIControl
    {
    }

    public class GUIText : GUIControl
    {
        private string _text;
        private string _shown;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override void OnRender(Vector2 offset, RectangleF updateRect)
        {
            if (_text == _shown)
                return;
            _shown = _text;
            Screen.Print("text: " + (_text ?? string.Empty).Replace("\n", "\\n"));
        }
    }

    public class GUIMLText : GUIText
    {
    }

    public class GUICanvas
    {
        private static GUICanvas _instance = new GUICanvas();

        private GUIControl _contentControl;

        public static GUICanvas Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts an empty canvas (each new game does).</summary>
        public static void Reset()
        {
            _instance = new GUICanvas();
        }

        public GUIControl ContentControl
        {
            get { return _contentControl; }
        }

        public void SetContentControl(GUIControl control)
        {
            _contentControl = control;
            Screen.Print("canvas: " + control.GetType().Name);
            if (control.OnGUIWake != null)
                control.OnGUIWake(control);
        }

        /// <summary>Runs the timers of the controls on the canvas.</summary>
        public void Tick(float dt)
        {
            if (_contentControl != null)
                _contentControl._Tick(dt);
        }

        /// <summary>Lets the controls on the canvas render.</summary>
        public void Render()
        {
            if (_contentControl != null)
                _contentControl._Render(Vector2.Zero);
        }
    }
}
