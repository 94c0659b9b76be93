/*
 * A splash screen that fades in the image "data\images\gg" at 800 by 600 while keeping its aspect
 * ratio. It waits and then fades out, with each phase set to two seconds. When the fade finishes
 * it hands control to Game.Instance.goToSplashScreen.
 */
namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using RenveBex.Torque.Core;
    using RenveBex.Torque.GUI;
    using RenveBex.Torque.MathUtil;
    using RenveBex.Torque.Sim;
    using RenveBex.Torque.Util;

    class blanksplash : GUISplash, IGUIScreen
    {
        public blanksplash()
        {
            GUISplashStyle style = new GUISplashStyle();
            style.FadeInSec = 2.0f;
            style.FadeOutSec = 2.0f;
            style.FadeWaitSec = 2.0f;
            style.Bitmap = "data\\images\\gg";
            style.PreserveAspectRatio = true;
            Name = "GuiSplashScreen";
            Style = style;
            Size = new Vector2(800, 600);
            // Registers the handler that the GUISplash base calls once the fade sequence is
            // finished.
            OnFadeFinished = this.OnSplashFinished;
        }

        public void OnSplashFinished()
        {
            Game.Instance.goToSplashScreen();

        }
    }
}
