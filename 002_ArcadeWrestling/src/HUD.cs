/*
 * A HUD screen that holds three score text fields. The constructor creates only _score, and the
 * ScoreText property reads and writes that control's Text. OnRender is overridden with an empty
 * body, so it does not call base.OnRender.
 */
namespace ArcadeWrestling
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using RenveBex.Torque.GUI;
    using RenveBex.Torque.MathUtil;
    using RenveBex.Torque.SceneGraph;
    using RenveBex.Torque.T2D;
    using RenveBex.Torque.Core;

    class HUD : GUISceneview, IGUIScreen
    {
		private GUIText _playerScoreMult;
        private GUIText _score;
        private GUIText _hscore;

		public HUD()
		{
			// ScoreText reads from this control, so it needs to exist before the property is used.
			_score = new GUIText();
		}

		public override void OnRender(Vector2 offset, RectangleF updateRect)
		{
		}

        public string ScoreText
        {
            get { return _score.Text; }
            set { _score.Text = value; }
        }


    }


}
