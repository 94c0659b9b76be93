/*
 * Draws the in-match heads-up display and the between-match result screen over a scene view. The
 * constructor builds every bitmap and text control once, at fixed pixel positions, and parents
 * each to this view through its Folder property. After that, only visibility, text, bitmap paths
 * and bar widths change. OnRender reads shared static state on Game on every call (state, paused,
 * instructions, Match, wrestlers, victorymessage, steelTime) and maps it onto those controls. It
 * also writes back to the wrestlers, capping each shown penergy at 230.
 */
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Materials;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using RenveBex.Torque.GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcadeWrestling
{
    class GameGUI : GUISceneview, IGUIScreen
    {
		private GUIBitmap safe;
		/// <summary>
		/// Frame behind the left energy bar. It is 4 pixels wider and taller than the bar and sits
		/// 2 pixels up and left of it, which leaves a 2-pixel border on every side.
		/// </summary>
		private GUIBitmap energybgBMAP;
		/// <summary>
		/// Left energy bar. OnRender sets its width to the wrestler's penergy, so a value of 230
		/// fills the frame exactly.
		/// </summary>
		private GUIBitmap energyBMAP;
		/// <summary>
		/// Right-slot counterparts of the left frame and bar, placed 300 pixels further right.
		/// </summary>
		private GUIBitmap energybgBMAP2;
		private GUIBitmap energyBMAP2;
		/// <summary>
		/// Centre banner whose bitmap path is copied from Game.Match.message.
		/// </summary>
		private GUIBitmap message;
		/// <summary>
		/// Pause overlay, shown only while Game.paused is set during a match.
		/// </summary>
		private GUIBitmap startmenu;
		/// <summary>
		/// Instructions overlay; OnRender picks its image from the match name.
		/// </summary>
		private GUIBitmap instmenu;
		//Font
        private GUIText debugText;
		/// <summary>
		/// Victory text drawn over the banner when Game.victorymessage is not empty.
		/// </summary>
		private GUIMLText vicText;
		/// <summary>
		/// Pause-menu hint describing the controls for the current Game.grapplestyle.
		/// </summary>
		private GUIMLText grapText;
       	/// <summary>
       	/// Each slot has a name pair: a black cawdsName copy and a white cawName copy 2 pixels up
       	/// and left of it, which reads as a drop shadow. The left pair is multi-line text and the
       	/// right pair is plain text.
       	/// </summary>
       	private GUIMLText cawdsName;
		private GUIMLText cawName;
        private GUIText cawdsName2;
		private GUIText cawName2;
		/// <summary>
		/// Shows the one-based arena number on the pause menu.
		/// </summary>
		private GUIText arenaNum;

        public GameGUI()
        {
			GUIStyle style = new GUIStyle();
            this.Name = "CawScreen";
            this.Style = style;
            this.Size = new Vector2(800,600);
			
			GUITextStyle cawNameStyle = new GUIMLTextStyle();
			cawNameStyle.FontType = "data/fonts/Emu";
			GUITextStyle cawdsNameStyle = new GUIMLTextStyle();
			cawdsNameStyle.FontType = "data/fonts/Emu";
			
			GUIMLTextStyle messageStyle = new GUIMLTextStyle();
			messageStyle.FontType = "data/fonts/Emu";
			messageStyle.TextColor[CustomColor.ColorBase] = Microsoft.Xna.Framework.Graphics.Color.White;
			GUIBitmapStyle bitmap_style = new GUIBitmapStyle();
			bitmap_style.SizeToBitmap = false;
			bitmap_style.PreserveAspectRatio = true;
			
			// Shared offset for the top HUD. For example, the left frame lands at x 133 and the
			// left bar at x 135.
			float x = 100f;
			float y = 55f;
			
			cawNameStyle.TextColor[CustomColor.ColorBase] = Microsoft.Xna.Framework.Graphics.Color.White;
			cawdsNameStyle.TextColor[CustomColor.ColorBase] = Microsoft.Xna.Framework.Graphics.Color.Black;
			this.energybgBMAP = new GUIBitmap();
			this.energybgBMAP.Style = bitmap_style;
            this.energybgBMAP.Position = new Vector2(33 + x, 45 + y);
			this.energybgBMAP.Bitmap = "data/images/energybg.jpg";
			this.energybgBMAP.Folder = this;
			this.energybgBMAP.Visible = true;
            this.energybgBMAP.Size = new Vector2(234, 32);
			
			this.energyBMAP = new GUIBitmap();
			this.energyBMAP.Style = bitmap_style;
            this.energyBMAP.Position = new Vector2(35+ x, 47 + y);
			this.energyBMAP.Bitmap = "data/images/energy.png";
			this.energyBMAP.Folder = this;
			this.energyBMAP.Visible = true;
            this.energyBMAP.Size = new Vector2(230, 28);
			
			this.energybgBMAP2 = new GUIBitmap();
			this.energybgBMAP2.Style = bitmap_style;
            this.energybgBMAP2.Position = new Vector2(333+ x, 45 + y);
			this.energybgBMAP2.Bitmap = "data/images/energybg.jpg";
			this.energybgBMAP2.Folder = this;
			this.energybgBMAP2.Visible = true;
            this.energybgBMAP2.Size = new Vector2(234, 32);
			
			this.energyBMAP2 = new GUIBitmap();
			this.energyBMAP2.Style = bitmap_style;
            this.energyBMAP2.Position = new Vector2(335+ x, 47 + y);
			this.energyBMAP2.Bitmap = "data/images/energy.png";
			this.energyBMAP2.Folder = this;
			this.energyBMAP2.Visible = true;
            this.energyBMAP2.Size = new Vector2(230, 28);
			
			this.message = new GUIBitmap();
			this.message.Style = bitmap_style;
            this.message.Position = new Vector2(245, 400);
			this.message.Bitmap = "data/images/nothing.png";
			this.message.Folder = this;
			this.message.Visible = true;
            this.message.Size = new Vector2(550, 250);
			
			this.startmenu = new GUIBitmap();
			this.startmenu.Style = bitmap_style;
            this.startmenu.Position = new Vector2(305, 200);
			this.startmenu.Bitmap = "data/images/startmenu.png";
			this.startmenu.Folder = this;
			this.startmenu.Visible = false;
            this.startmenu.Size = new Vector2(417, 264);
			
			
			//Names
			this.cawdsName = new GUIMLText();
			this.cawdsName.Style = cawdsNameStyle;
			this.cawdsName.Position = new Vector2(33 + x ,20 + y);
			this.cawName = new GUIMLText();
			this.cawName.Style = cawNameStyle;
			this.cawName.Position = new Vector2(31 + x ,18 + y);
			this.cawdsName.Folder = this;
			this.cawName.Folder = this;
			
			//Names
			this.cawdsName2 = new GUIText();
			this.cawdsName2.Style = cawdsNameStyle;
			this.cawdsName2.Position = new Vector2(333 + x ,20 + y);
			this.cawName2 = new GUIText();
			this.cawName2.Style = cawNameStyle;
			this.cawName2.Position = new Vector2(331 + x ,18 + y);
			this.cawdsName2.Folder = this;
			this.cawName2.Folder = this;
			//Debug Text
			this.debugText = new GUIText();
			this.debugText.Style = cawNameStyle;
			this.debugText.Position = new Vector2(325,25);
			this.debugText.Folder = this;
			
			this.vicText = new GUIMLText();
			this.vicText.Style = messageStyle;
			this.vicText.Position = new Vector2(402,417);
			this.vicText.Folder = this;
			this.vicText.Text = "    ";
			
			this.arenaNum = new GUIText();
			this.arenaNum.Style = cawNameStyle;
			this.arenaNum.Position = new Vector2(430,314);
			this.arenaNum.Folder = this;
			
			this.grapText = new GUIMLText();
			this.grapText.Style = messageStyle;
			this.grapText.Position = new Vector2(342,380);
			this.grapText.Folder = this;
			this.grapText.Text = "    ";
			
			this.instmenu = new GUIBitmap();
			this.instmenu.Style = bitmap_style;
            this.instmenu.Position = new Vector2(-122, 0);
			this.instmenu.Bitmap = "data/images/startmenu.png";
			this.instmenu.Folder = this;
			this.instmenu.Visible = false;
            this.instmenu.Size = new Vector2(1280, 720);

			// Placeholder names stay until the loop finds the wrestler controlled by player one.
			// If several wrestlers have pcontrol "one", the last in the array wins. Only the left
			// slot is filled here; OnRender fills the right slot.
			this.cawName.Text = "  ";
			this.cawdsName.Text = "  ";
			this.cawName2.Text = "";
			this.cawdsName2.Text = "";
			for (int i = 0; i < Game.wrestlers.Length; ++i)
			{
				if(Game.wrestlers[i].pcontrol == "one"){
					this.cawName.Text = Game.wrestlers[i].myName;
					this.cawdsName.Text = Game.wrestlers[i].myName;
				}
			}
        }
		public override void OnRender(Vector2 offset, RectangleF updateRect)
		{
			// Debug text is refreshed before the base render; every other update below comes after
			// it.
			this.debugText.Text = Game.DebugText;
		base.OnRender(offset, updateRect);
		

		// In a match this branch handles the instructions overlay, pause menu, banner and player
		// slots. Any other state goes to the final else, which shows the result screen.
		if(Game.state == "match"){
			if(Game.instructions){
				// Starts with the general gameplay sheet. The checks below replace it for tag,
				// cage, royal and rumble, and any unlisted match name keeps the default.
				this.instmenu.Visible = true;
				this.instmenu.Bitmap = "data/images/inst-gameplay.png";
				if(Game.Match.name == "single" || Game.Match.name == "survival" || Game.Match.name == "steel-men" || Game.Match.name == "steel-man"){
					this.instmenu.Bitmap = "data/images/inst-gameplay.png";
				}
				if(Game.Match.name == "tag"){
					this.instmenu.Bitmap = "data/images/inst-tag.png";
				}
				if(Game.Match.name == "cage"){
					this.instmenu.Bitmap = "data/images/inst-cage.png";
				}
				if(Game.Match.name == "royal" || Game.Match.name == "rumble"){
					this.instmenu.Bitmap = "data/images/inst-over.png";
				}
			}else{
				this.instmenu.Visible = false;
			}
			// Victory text is hidden for the whole match; only the non-match branch shows it.
			this.vicText.Visible = false;
			if(Game.paused){
				this.startmenu.Visible = true;
				this.arenaNum.Visible = true;
				this.grapText.Visible = true;
				// theArenaToDisplay is zero-based, so index 0 is shown as 1.
				int num = Game.theArenaToDisplay+1;
				this.arenaNum.Text = num.ToString();
				// A grapple style matching none of the three names leaves the previous hint text
				// in place.
				if(Game.grapplestyle == "original"){
					this.grapText.Text = "Get near your opponent and \nquickly press the displayed button.";
				}
				if(Game.grapplestyle == "japan"){
					this.grapText.Text = "Get near your opponent and \npress 'A' exactly when you lock-up.";
				}
				if(Game.grapplestyle == "american"){
					this.grapText.Text = "Press 'B' to grapple opponent. \nPress 'A' to dodge a grapple."; 
				}
			}else{
				this.startmenu.Visible = false;
				this.arenaNum.Visible = false;
				this.grapText.Visible = false;
			}
			
			this.debugText.Visible = true;
			
			this.message.Visible = true;
			this.message.Bitmap = Game.Match.message;
			
			// These flags record whether the left and right slots received a wrestler on this
			// call. Any slot still unfilled is hidden after the loop.
			bool one = false;
			bool two = false;
		// Steel-man matches show a timer in place of energy bars. All other matches go through the
		// slot assignment below.
		if(Game.Match.name != "steel-man" && Game.Match.name != "steel-men"){
			// Skips inactive wrestlers. "one" goes left and "two" goes right; "three" and "four"
			// go right if the left slot was already filled earlier in this loop, otherwise left. A
			// later wrestler overwrites the same slot, so array order decides who is shown. For
			// example, wrestlers ordered one, three, four show one on the left and four on the
			// right.
			for (int i = 0; i < Game.wrestlers.Length; ++i)
			{
				if(Game.wrestlers[i].pcontrol == "one" && Game.wrestlers[i].pactive){
					this.energybgBMAP.Visible = true;
					this.cawdsName.Visible = true;
					this.cawName.Visible = true;
					one = true;
					this.cawName.Text = Game.wrestlers[i].myName;
					this.cawdsName.Text = Game.wrestlers[i].myName;
					// Energy is clamped to 230 in the wrestler object itself, so this also changes
					// game state. The bar width equals the energy in pixels, so 115 draws half the
					// bar. At zero or below the bar is hidden, although its size is still set to
					// that value.
					if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
						this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
						this.energyBMAP.Visible = true;
					}else{
						this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
						this.energyBMAP.Visible = false;
					}
				}
				if(Game.wrestlers[i].pcontrol == "two" && Game.wrestlers[i].pactive){
					this.energybgBMAP2.Visible = true;
					this.cawdsName2.Visible = true;
					this.cawName2.Visible = true;
					two = true;
					this.cawName2.Text = Game.wrestlers[i].myName;
					this.cawdsName2.Text = Game.wrestlers[i].myName;
					if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
						this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
						this.energyBMAP2.Visible = true;
					}else{
						this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
						this.energyBMAP2.Visible = false;
					}
				}
				if(Game.wrestlers[i].pcontrol == "three" && Game.wrestlers[i].pactive){
					// The left slot is already taken, so this wrestler goes to the right slot.
					if(one){
						this.energybgBMAP2.Visible = true;
					this.cawdsName2.Visible = true;
					this.cawName2.Visible = true;
						one = true;
						two = true;
						this.cawName2.Text = Game.wrestlers[i].myName;
					this.cawdsName2.Text = Game.wrestlers[i].myName;
						if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
							this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP2.Visible = true;
						}else{
							this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP2.Visible = false;
						}
					}else{
						// The left slot is free, so this wrestler takes it, and the two flag keeps
						// its value.
						this.energybgBMAP.Visible = true;
					this.cawdsName.Visible = true;
					this.cawName.Visible = true;
						one = true;
						this.cawName.Text = Game.wrestlers[i].myName;
					this.cawdsName.Text = Game.wrestlers[i].myName;
						if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
							this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP.Visible = true;
						}else{
							this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP.Visible = false;
						}
					}
				}
				// Same placement rule as "three".
				if(Game.wrestlers[i].pcontrol == "four" && Game.wrestlers[i].pactive){
					if(one){
						this.energybgBMAP2.Visible = true;
					this.cawdsName2.Visible = true;
					this.cawName2.Visible = true;
						one = true;
						two = true;
						this.cawName2.Text = Game.wrestlers[i].myName;
					this.cawdsName2.Text = Game.wrestlers[i].myName;
						if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
							this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP2.Visible = true;
						}else{
							this.energyBMAP2.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP2.Visible = false;
						}
					}else{
						this.energybgBMAP.Visible = true;
					this.cawdsName.Visible = true;
					this.cawName.Visible = true;
						one = true;
						this.cawName.Text = Game.wrestlers[i].myName;
					this.cawdsName.Text = Game.wrestlers[i].myName;
						if(Game.wrestlers[i].penergy > 0){
					if(Game.wrestlers[i].penergy > 230){
						Game.wrestlers[i].penergy = 230;
					}
							this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP.Visible = true;
						}else{
							this.energyBMAP.Size = new Vector2(Game.wrestlers[i].penergy, 28);
							this.energyBMAP.Visible = false;
						}
					}
				}
			}
			
			// No wrestler filled this slot on this call, so its bar, frame and names are hidden
			// and their text cleared.
			if(!one){
				this.energyBMAP.Visible = false;
				this.energybgBMAP.Visible = false;
				this.cawdsName.Visible = false;
					this.cawName.Visible = false;
				this.cawName.Text = "";
				this.cawdsName.Text = "";
			}
			if(!two){
				this.energyBMAP2.Visible = false;
				this.energybgBMAP2.Visible = false;
				this.cawdsName2.Visible = false;
					this.cawName2.Visible = false;
				this.cawName2.Text = "";
				this.cawdsName2.Text = "";
			}
	}else{
		// Hides the left energy bar and puts Game.steelTime in the left name pair; the right slot
		// is not changed in this branch.
		this.energyBMAP.Visible = false;
				this.energybgBMAP.Visible = false;
				this.cawdsName.Visible = true;
					this.cawName.Visible = true;
				this.cawName.Text = Game.steelTime;
				this.cawdsName.Text = Game.steelTime;
	}
		}else{
			// Outside a match the HUD is hidden, and only the banner and victory text can show.
			this.debugText.Visible = false;
			this.energybgBMAP.Visible = false;
				this.energyBMAP.Visible = false;
				this.arenaNum.Visible = false;
				this.grapText.Visible = false;
			// With no victory message the banner stays hidden unless the match message is the
			// champion image.
			if(Game.victorymessage == ""){
				this.message.Visible = false;
				this.vicText.Visible = false;
				if(Game.Match.message == "data/images/champ.png"){
					this.message.Bitmap = Game.Match.message;
				this.message.Visible = true;
				}
			}else{
				// Shows the victory text over the current match banner.
				this.vicText.Visible = true;
				this.message.Visible = true;
				this.message.Bitmap = Game.Match.message;
				this.vicText.Text = Game.victorymessage;
			}
			// Names, pause menu and right bar are hidden in every non-match state, whatever the
			// message.
			this.cawdsName.Visible = false;
			this.cawName.Visible = false;
            this.startmenu.Visible = false;
			this.energyBMAP2.Visible = false;
				this.energybgBMAP2.Visible = false;
				this.cawdsName2.Visible = false;
					this.cawName2.Visible = false;
		}
	}
   }
}
