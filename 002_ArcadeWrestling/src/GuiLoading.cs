namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using RenveBex.Torque.GUI;

    // The full-screen picture shown once the start press is taken, while storage is chosen and the save is read.
    class GuiLoading : GUIBitmap, IGUIScreen
    {
        public GuiLoading()
        {
            GUIBitmapStyle style = new GUIBitmapStyle();
            // Off, so the control keeps the 800x600 size set below rather than taking the
            // picture's own size.
            style.SizeToBitmap = false;
            Name = "GuiLoading";
            Style = style;
            Bitmap = "data\\images\\loading";
            Size = new Vector2(800, 600);
        }
    }
}
