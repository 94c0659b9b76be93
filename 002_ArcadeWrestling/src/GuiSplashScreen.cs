namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;
    using RenveBex.Torque.GUI;
    using RenveBex.Torque.MathUtil;

    // The title splash, "press start". Start (or Enter) leads to "beforebegin", paused, where the game
    // waits for the pad (A, or M) that will control it.
    class GuiSplashScreen : GUIBitmap, IGUIScreen
    {
        public GuiSplashScreen()
        {
            GUIBitmapStyle style = new GUIBitmapStyle();
            style.SizeToBitmap = false;
            // Keeps the splash's proportions inside the fixed 800x600 control.
            style.PreserveAspectRatio = true;
            Name = "GuiSplashScreen";
            Style = style;
            Bitmap = "data\\images\\splash";
            Size = new Vector2(800, 600);
        }

        public override void OnRender(Vector2 offset, RectangleF updateRect)
        {
            base.OnRender(offset, updateRect);
            // The press is checked while drawing, once per rendered frame. The null test lets only
            // the first press change state; later presses leave "beforebegin" alone.
            if (Game.state == null && (InputHelper.IsNewPress(Buttons.Start) || InputHelper.IsNewPress(Keys.Enter)))
            {
                Game.state = "beforebegin";
                Game.paused = true;
            }
        }
    }
}
