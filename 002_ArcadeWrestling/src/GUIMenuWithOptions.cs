/*
 * An options overlay that shows the current difficulty and damage settings. The constructor
 * creates two white labels at fixed positions near the top left. OnRender makes them visible only
 * while Game.state is "options", and hides them in any other state.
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

    class GUIMenuWithOptions : GUIBitmap, IGUIScreen
    {
        GUIText Difficulty;
        GUIText Damage;
        public GUIMenuWithOptions()
        {
            GUIStyle myStyle = new GUIStyle();          
            Name = "MM";
            Style = myStyle;
            Size = new Vector2( 800, 600 );
            // Both labels share this single style.
            GUITextStyle cmsgTextStyle = new GUITextStyle();
            cmsgTextStyle.TextColor[CustomColor.ColorBase] = Color.White;
            cmsgTextStyle.FontType = "data/fonts/Emu";

            Difficulty = new GUIText();
            Difficulty.Style = cmsgTextStyle;
            Difficulty.Position = new Vector2(33,25);
            Difficulty.Folder = this;

            Damage = new GUIText();
            Damage.Style = cmsgTextStyle;
            Damage.Position = new Vector2(33,54);
            Damage.Folder = this;
        }

        public override void OnRender(Vector2 offset, RectangleF updateRect)
        {
            base.OnRender(offset, updateRect);
            if (Game.state == "options")
            {
                Difficulty.Visible = true;
                Damage.Visible = true;
                // Both values are read from Game again on every draw, so a change made on the
                // options screen appears on the next frame. The damage number is turned into text
                // with ToString.
                Difficulty.Text = Game.difficultyOriginal;
                Damage.Text = Game.damage.ToString();
            }
            else
            {
                Difficulty.Visible = false;
                Damage.Visible = false;
            }
        }
    }
}
