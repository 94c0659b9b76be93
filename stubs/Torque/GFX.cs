// Stand-in for Torque X's graphics device layer (RenveBex.Torque.GFX), and the screen: nothing is drawn;
// Screen prints one line for each thing the game puts on it (scene loaded, control on the canvas, cue played,
// named scene object shown or hidden, GUI text changed).
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.XNA;

namespace RenveBex.Torque.GFX
{
    public static class Screen
    {
        /// <summary>Where the lines go (standard output unless a test takes them).</summary>
        public static TextWriter Out = Console.Out;

        public static void Print(string line)
        {
            Out.WriteLine(line);
            Out.Flush();
        }
    }

    public class GFXVideoMode
    {
        public int VirtualWidth = 800;
        public int VirtualHeight = 600;
    }

    public class GFXDevice
    {
        private static GFXDevice _instance = new GFXDevice();

        private GFXVideoMode _currentVideoMode = new GFXVideoMode();

        /// <summary>Name of the event posted when the device is reset.</summary>
        public readonly string DeviceReset = "GFXDeviceReset";

        public static GFXDevice Instance
        {
            get { return _instance; }
        }

        public GFXVideoMode CurrentVideoMode
        {
            get { return _currentVideoMode; }
        }

        public GraphicsDevice Device
        {
            get { return TorqueEngineComponent.Instance.Game.GraphicsDevice; }
        }
    }
}
