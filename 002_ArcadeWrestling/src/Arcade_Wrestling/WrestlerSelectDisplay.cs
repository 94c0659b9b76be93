namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using RenveBex.Torque.GUI;
    using RenveBex.Torque.MathUtil;

    // The overlay of the controller and wrestler choice: the saved wrestlers, the one picked, and who controls it.
    class WrestlerSelectDisplay : GUISceneview, IGUIScreen
    {
        GUIMLText cawList;
        GUIText cawName;
        GUIText control;

        public WrestlerSelectDisplay()
        {
            GUIStyle myStyle = new GUIStyle();
            Name = "WrestlerSelectDisplay";
            Style = myStyle;
            Size = new Vector2(800, 600);
            GUITextStyle textStyle = new GUIMLTextStyle();
            textStyle.FontType = "data/fonts/Emu";
            textStyle.TextColor[CustomColor.c0] = Color.White;

            cawList = new GUIMLText();
            cawList.Style = textStyle;
            cawList.Position = new Vector2(300, 120);
            cawList.Folder = this;

            cawName = new GUIText();
            cawName.Style = textStyle;
            cawName.Position = new Vector2(60, 440);
            cawName.Folder = this;

            control = new GUIText();
            control.Style = textStyle;
            control.Position = new Vector2(60, 480);
            control.Folder = this;
        }

        public override void OnRender(Vector2 offset, RectangleF updateRect)
        {
            bool choosing = Game.state == "controllerselect" || Game.state == "wselect";
            cawList.Visible = choosing;
            cawName.Visible = choosing && Game.currentCAW != null;
            control.Visible = choosing;
            cawList.Text = Game.caws;
            if (Game.currentCAW != null)
            {
                cawName.Text = Game.currentCAW.myName;
            }
            control.Text = Game.playerControl;
        }
    }
}
