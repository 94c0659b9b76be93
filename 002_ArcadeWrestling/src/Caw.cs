/*
 * A screen for the create-a-wrestler and arena-edit states that draws a wrestler list, the current
 * wrestler's name and colour, and an arena attribute label. The constructor builds the text
 * controls once and attaches them to this screen. OnRender runs on every draw, reads the shared
 * Game.state string and other Game fields, and decides which controls are visible and what they
 * say. The name and the colour line each have a black copy drawn two pixels right and two pixels
 * down from the white one. In the "cawlook" state, a name that is a single space moves the game to
 * the "nameOops" state.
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

    class Caw : GUISceneview, IGUIScreen
    {


        GUIMLText cawList; 
        GUIText cawName;     
        /// <summary>
        /// Black copy of cawName, placed at (422,83) against cawName's (420,81).
        /// </summary>
        GUIText cawdsName;
        GUIText cawColor;     
        GUIText cawdsColor;
        GUIText arenaAtt;

        public Caw()
        {
        
            GUIStyle myStyle = new GUIStyle();          
            Name = "CawScreen";
            Style = myStyle;
            Size = new Vector2( 800, 600 );
            // All four styles use the same font and differ only in text colour: black for
            // boldShadowed and white for the others.
            GUITextStyle cmsgTextStyle = new GUIMLTextStyle();
            cmsgTextStyle.FontType = "data/fonts/Emu";
            cmsgTextStyle.TextColor[CustomColor.ColorBase] = Color.White;
            GUITextStyle nameStyle = new GUIMLTextStyle();
            nameStyle.FontType = "data/fonts/Emu";
            GUITextStyle boldShadowed = new GUIMLTextStyle();
            boldShadowed.FontType = "data/fonts/Emu";
            GUITextStyle _cmsgTextStyle = new GUIMLTextStyle();
            _cmsgTextStyle.FontType = "data/fonts/Emu";
           
            nameStyle.TextColor[CustomColor.ColorBase] = Color.White;
            boldShadowed.TextColor[CustomColor.ColorBase] = Color.Black;
            _cmsgTextStyle.TextColor[CustomColor.ColorBase] = Color.White;        

            cawList = new GUIMLText();
            cawList.Style = cmsgTextStyle; 
            // Text and position are set here, and OnRender reads both again from Game on every
            // draw.
            cawList.Text = Game.caws;
            cawList.Position = Game.CawListPos; 
            cawList.Visible = true;
            cawList.Folder = this;
           
            cawdsColor = new GUIText();
            cawdsColor.Style = boldShadowed;
            cawdsColor.Position = new Vector2(252,602);

            cawColor = new GUIText();
            cawColor.Style = _cmsgTextStyle;
            cawColor.Position = new Vector2(250,600);

            cawdsColor.Folder = this;
            cawColor.Folder = this;
         
            cawdsName = new GUIText();
            cawdsName.Style = boldShadowed;
            cawdsName.Position = new Vector2(422,83);

            cawName = new GUIText();
            cawName.Style = nameStyle;
            cawName.Position = new Vector2(420,81);

            cawdsName.Folder = this;
            cawName.Folder = this;
            arenaAtt = new GUIText();
            arenaAtt.Style = nameStyle;
            arenaAtt.Position = new Vector2(166,243);
            arenaAtt.Folder = this;
            // Stays hidden until OnRender sees the "arenaedit" state.
            arenaAtt.Visible = false;
        }      

		public override void OnRender(Vector2 offset, RectangleF updateRect)
		{
            // Taking the list text from Game.caws on every draw means changes made elsewhere show
            // up without any call into this screen.
            cawList.Text = Game.caws;
			base.OnRender(offset, updateRect);
            if (Game.state == "cawload" || Game.state == "cawmove") 
            {
                cawList.Visible = true;
                cawList.Position = Game.CawListPos;
                if (Game.state == "cawload")
                {
                    // The list background is a scene object, looked up by the name "cawlistbg" on
                    // every draw. It is made visible only in "cawload". In "cawmove" it keeps
                    // whatever visibility it already had.
                    T2DSceneObject cawListbg = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cawlistbg");
                    cawListbg.Visible = true; 
                }
            }
            else
            {
                cawList.Visible = false;
                // In every state other than the two list states, both the list and its background
                // are hidden.
                T2DSceneObject cawListbg = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("cawlistbg");
                cawListbg.Visible = false; 
            }
            if (Game.state == "cawlook")
            {
                cawName.Visible = true;
                cawName.Text = Game.currentCAW.myName;

                // A name of exactly one space counts as no name. The state becomes "nameOops", so
                // the next draw takes the else branch below and hides the name controls.
                if (cawName.Text == " ")
                {
                    T2DSceneObject nameOops = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject("nameOops");
                    nameOops.Visible = true;
                    Game.state = "nameOops";
                    // The scene object whose name equals the wrestler's name, here " ", is marked
                    // for deletion.
                    T2DSceneObject caw = (T2DSceneObject)TorqueObjectDatabase.Instance.FindObject(Game.currentCAW.myName);
                    caw.MarkForDelete = true;  
                }
                else
                {
                    cawdsName.Visible = true;
                    cawdsName.Text = Game.currentCAW.myName;
                    cawColor.Visible = true;
                    // Two lookups in a row. Game.CawLookYsPos picks an entry of the current
                    // wrestler's colours, and that entry indexes Game.theColorNames. For example,
                    // if CawLookYsPos is 2 and currentCAWColors[2] is 5, the text is "Current
                    // Color: " followed by theColorNames[5].
                    cawColor.Text = "Current Color: " + Game.theColorNames[Game.currentCAWColors[Game.CawLookYsPos]];
                    cawdsColor.Visible = true;
                    cawdsColor.Text = "Current Color: " + Game.theColorNames[Game.currentCAWColors[Game.CawLookYsPos]];
                }
            }
            else
            {
                cawName.Visible = false;     
                cawdsName.Visible = false;
                cawColor.Visible = false;     
                cawdsColor.Visible = false;
            }
            // This check runs after the cawlook block, which has already hidden the name controls
            // in this state. Here the arena label is shown, with the text at index
            // Game.currArenaAttribute of ArenaMaker.ArenaAttributes.
            if (Game.state == "arenaedit")
            {
                cawName.Visible = false;
                cawdsName.Visible = false;
                cawList.Visible = false;
                arenaAtt.Visible = true;
                arenaAtt.Text = ArenaMaker.ArenaAttributes[Game.currArenaAttribute];
            }         
            // In any other state the arena label is hidden on every draw.
            if (Game.state != "arenaedit")
            {
                arenaAtt.Visible = false;       
            }
            
		}
    }
}
