namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using RenveBex.Torque.GUI;

    // The full-screen picture shown while the animations load; each loading step sets its own Bitmap.
    class GuiLoad1 : GUIBitmap, IGUIScreen
    {
        public GuiLoad1()
        {
            GUIBitmapStyle style = new GUIBitmapStyle();
            // Off, so the control keeps the 800x600 size set below rather than taking the
            // picture's own size.
            style.SizeToBitmap = false;
            Name = "GuiLoad1";
            Style = style;
            Bitmap = "data\\images\\loading1";
            Size = new Vector2(800, 600);
        }
    }
}
