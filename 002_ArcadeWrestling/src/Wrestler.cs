/*
 * Holds the state of one wrestler as public fields: names, shown models and shadow, control and
 * button flags, ring bounds, energy, move list, team and minigame markers. Field initializers
 * supply the starting values. Every other field starts at its type's default (null, false or zero)
 * until other code sets it.
 */
using System;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.MathUtil;
namespace ArcadeWrestling{
    public partial class Wrestler{
        public string myName;
        public string pname;
        public bool pactive;
        public T2DShape3D pmodel;
        public T2DShape3D phead;
        public string pcontrol;
        public string pstate;
        public T2DSceneObject pshadow;
        public string pcondition;
        public PlayerIndex pi;
        public bool stickY;
        public bool stickX;
        public bool buttonA;
        public bool buttonB;
        public bool buttonX;
        public bool buttonY;
        public bool buttonR;
        /// <summary>
        /// The right and left vectors differ only in the first component, by π (a half turn), and
        /// share π/2 in the other two.
        /// </summary>
        private Vector3 right = new Vector3((float)Math.PI,(float)Math.PI*.5f,(float)Math.PI*.5f);
        private Vector3 left = new Vector3(0,(float)Math.PI*.5f, (float)Math.PI*0.5f);
        public bool pswitch;
        public bool correctingXBoarder;
        public bool correctingYBoarder;
        public bool phittableStanding;
        public string pwhere;
        public Wrestler pfocus;
        public Wrestler ppartner;
        public double pboundsXLeft;
        public double pboundsXRight;
        public double poutboundsXRight;
        public double poutboundsXLeft;
        public int phitCount;
        /// <summary>
        /// Thirteen slots, all zero until filled.
        /// </summary>
        public int[] myAppearanceAttributes = new int[13];
        /// <summary>
        /// Read once when each Wrestler is built, so it takes whatever Game.currentCAWColors holds
        /// at that moment.
        /// </summary>
        public int[] myColors = Game.currentCAWColors;
        /// <summary>
        /// Eighteen name pairs: the first entry is a move, the second its paired entry. Six moves
        /// (stomp, elbow, runningsplash, runninglegdrop, trelbow, trsplash) pair with an empty
        /// string, and dropkick and flyingclothesline both pair with "hitdown".
        /// </summary>
        public string[][] myMoves = {new string[] { "bodyslam", "bodyslamrec"},
        new string[] { "grapplechop", "grapplehit"}, new string[] { "suplex", "suplexrec"}, 
        new string[] { "backbreaker", "backbreakerrec"},new string[] { "piledriver", "piledriverrec"},
        new string[] {"powerbomb", "powerbombrec"}, new string[] {"stomp", ""}, 
        new string[] {"elbow", ""}, new string[] {"halfcrab", "halfcrabrec"},
        new string[] {"tombstone", "tombstonerec"}, new string[] {"dropkick", "hitdown"},
        new string[] {"flyingclothesline", "hitdown"}, new string[] {"runningsplash", ""},
        new string[] {"runninglegdrop", ""}, new string[]{"backdrop", "backdroprec"}, new string[]{ "bigboot", "bigbootrec"}, 
        new string[]{ "trelbow", ""}, new string[]{ "trsplash", ""}};
        public string firepro;
        public string pmini;
        public string pminigoal;
        public bool pminigamewinner;
        public T2DSceneObject pmyQT;
        public int plevel;

        /// <summary>
        /// Starting energy is 230 and starting scale 3.5 for every wrestler.
        /// </summary>
        public float penergy = 230;
        public float pscale = 3.5f;
        public bool ptimeToGetUp;
        /// <summary>
        /// Both string states begin set, unlike most string fields here, which start null.
        /// </summary>
        public string pAICondition = "fine";
        public string pdecision = "notyet";
        public bool pabm;
        public int pnumberOfDowns;
        public int pDirection;
        public int pmyPinCount;
        public bool pDizzyBeforeIWasGrappled;
        public int pBounceCount;
        public int pteam;
        public bool phottag = true;
        /// <summary>
        /// Each Wrestler creates its own five scene objects up front.
        /// </summary>
        public T2DSceneObject miniblue = new T2DSceneObject(); 
        public T2DSceneObject minigreen = new T2DSceneObject();
        public T2DSceneObject minired = new T2DSceneObject();
        public T2DSceneObject miniyellow = new T2DSceneObject();
        public T2DSceneObject miniwhite = new T2DSceneObject();
        public int psteelCount;
        public bool ptopropemove;
        public bool pcurrentlyhot;
        public bool pminigame2Winner;
        public bool pMinigame2;
        /// <summary>
        /// Each instance gets a separate Random.
        /// </summary>
        public Random prandom = new Random();
        public bool pchair;
        public int pnum;
        public int pairan;
        /// <summary>
        /// Only the condition is set here, so a new wrestler starts as "waitingformatch".
        /// </summary>
        public Wrestler(){
            pcondition = "waitingformatch";
        
        }
    }
}
