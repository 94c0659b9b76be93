/*
 * The main menu screen: an 800 by 600 control that shows the bitmap "data\images\capture" and has
 * a wake handler registered.
 */
namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using RenveBex.Torque.Core;
    using RenveBex.Torque.MathUtil;
    using RenveBex.Torque.Sim;
    using RenveBex.Torque.Util;
    using RenveBex.Torque.SceneGraph;
    using RenveBex.Torque.GUI;

    class GuiMainMenu : GUIBitmap, IGUIScreen
    {
        public GuiMainMenu()
        {
            GUIBitmapStyle style = new GUIBitmapStyle();
            style.SizeToBitmap = false;
            Name = "GuiMainMenu";
            Style = style;
            Bitmap = "data\\images\\capture";
            Size = new Vector2(800, 600);
            OnGUIWake = OnMainScreenWake;
        }

        /// <summary>
        /// Registered as this control's OnGUIWake handler. The body is empty, so waking the screen
        /// runs no extra code.
        /// </summary>
        public void OnMainScreenWake(GUIControl mainGUI)
        {
        }
    }
}
