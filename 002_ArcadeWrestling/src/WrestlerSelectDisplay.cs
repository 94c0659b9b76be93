/*
 * Builds four text controls once and then, on each render, fills them from Game's static fields,
 * so what it shows always follows the game's current state. They are visible only while Game.state
 * is "controllerselect" or "wselect", and hidden otherwise.
 */
namespace ArcadeWrestling
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using RenveBex.Torque.GUI;
    using RenveBex.Torque.MathUtil;

    // The overlay of the controller and wrestler choice: whom to pick, the saved wrestlers (the picked row kept in
    // place), the one picked, and who controls it.
    class WrestlerSelectDisplay : GUISceneview, IGUIScreen
    {
        GUIMLText _prompt;
        GUIMLText _cawList;
        GUIText _cawName;
        GUIText _control;

        public WrestlerSelectDisplay()
        {
            GUIStyle myStyle = new GUIStyle();
            Name = "WrestlerSelectDisplay";
            Style = myStyle;
            Size = new Vector2(800, 600);
            // One style object serves all four controls, both the multi-line and single-line ones,
            // so any change to it changes every line.
            GUITextStyle textStyle = new GUIMLTextStyle();
            textStyle.FontType = "data/fonts/Emu";
            textStyle.TextColor[CustomColor.ColorBase] = Color.White;

            _prompt = new GUIMLText();
            _prompt.Style = textStyle;
            _prompt.Position = new Vector2(60, 60);
            _prompt.Folder = this;

            // No position is set here, because OnRender places the list anew each frame.
            _cawList = new GUIMLText();
            _cawList.Style = textStyle;
            _cawList.Folder = this;

            _cawName = new GUIText();
            _cawName.Style = textStyle;
            _cawName.Position = new Vector2(60, 440);
            _cawName.Folder = this;

            _control = new GUIText();
            _control.Style = textStyle;
            _control.Position = new Vector2(60, 480);
            _control.Folder = this;
        }

        public override void OnRender(Vector2 offset, RectangleF updateRect)
        {
            base.OnRender(offset, updateRect);
            bool choosing = Game.state == "controllerselect" || Game.state == "wselect";
            _prompt.Visible = choosing;
            _cawList.Visible = choosing;
            // The name line also needs a wrestler picked. With Game.currentCAW null, its old text
            // stays but is hidden.
            _cawName.Visible = choosing && Game.currentCAW != null;
            _control.Visible = choosing;
            _prompt.Text = Game.wSelectText;
            _cawList.Text = Game.caws;
            // The list is placed at x 300, at the height in Game.wSelectYsPos.
            _cawList.Position = new Vector2(300, Game.wSelectYsPos);
            if (Game.currentCAW != null)
            {
                _cawName.Text = Game.currentCAW.myName;
            }
            _control.Text = Game.playerControl;
        }
    }
}
