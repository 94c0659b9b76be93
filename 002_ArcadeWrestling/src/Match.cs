/*
 * Holds the settings for one match: game speed, name, number of wrestlers, damage factor, and
 * whether there is a referee and whether pins count. Constructing a match also sets the shared
 * static Game.currentWrestlerSelect back to 1.
 */
using RenveBex.Torque.XNA;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T2D;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Scripting;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using RenveBex.Torque.MathUtil;

using RenveBex.Torque.Platform;
using RenveBex.Torque.GFX;

namespace ArcadeWrestling
{
    public class Match
    {
        // global game speed
       public double globalspeed;
        public string message = "data/images/nothing.png";

        public string name;
        public int numberOfWrestlers;
        public int damagefactor;
        public bool referee;
        public bool pin;

        public Match(string theName, double gspeed, int wrestlerNum, int damfactor, bool hasRef, bool doTheyPin)
        {
            globalspeed = gspeed;
            name = theName;
            numberOfWrestlers = wrestlerNum;
            damagefactor = damfactor;
            referee = hasRef;
            pin = doTheyPin;
            // Every new Match resets this shared selection to 1, whatever earlier screens had set
            // it to.
            Game.currentWrestlerSelect = 1;

        }
    }
}
