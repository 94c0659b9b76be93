// Stand-in for the graphics layer of the Torque X engine (RenveBex.Torque.GFX): the device, the vertex format and
// the resource profiles, with only the members this code base calls. It draws nothing; Screen prints one line
// for each thing the game puts on the screen (scene loaded, control on the canvas, cue played, named scene
// object shown or hidden, GUI text changed).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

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
        private GraphicsDevice _device = new GraphicsDevice();
        private GFXVideoMode _currentVideoMode = new GFXVideoMode();

        /// <summary>Name of the event posted when the device is reset.</summary>
        public readonly string DeviceReset = "GFXDeviceReset";

        public static GFXDevice Instance
        {
            get { return _instance; }
        }

        public GraphicsDevice Device
        {
            get { return _device; }
        }

        public GFXVideoMode CurrentVideoMode
        {
            get { return _currentVideoMode; }
        }

        /// <summary>
        /// The projection matrix of the field of view, aspect ratio and near and far distances.
        /// </summary>
        public Matrix SetFrustum(float fov, float aspectRatio, float nearDist, float farDist)
        {
            return Matrix.CreatePerspectiveFieldOfView(fov, aspectRatio, nearDist, farDist);
        }
    }

    /// <summary>
    /// The engine's vertex format: position, color, two texture coordinates, tangent and normal.
    /// </summary>
    public static class GFXVertexFormat
    {
        public struct PCTTBN
        {
            public PCTTBN(Vector3 position, Color color, Vector2 uv0, Vector2 uv1, Vector4 tangent, Vector4 normal)
            {
            }
        }

        private static Dictionary<GraphicsDevice, VertexDeclaration> _declarations = new Dictionary<GraphicsDevice, VertexDeclaration>();

        /// <summary>
        /// Bytes in one PCTTBN vertex.
        /// </summary>
        public static int VertexSize = 12 + 4 + 8 + 8 + 16 + 16;

        public static VertexDeclaration GetVertexDeclaration(GraphicsDevice device)
        {
            VertexDeclaration declaration;
            if (!_declarations.TryGetValue(device, out declaration))
            {
                declaration = new VertexDeclaration(device);
                _declarations[device] = declaration;
            }
            return declaration;
        }
    }

    public static class ResourceProfiles
    {
        public static readonly object ManualStaticIBProfile = new object();
        public static readonly object ManualStaticVBProfile = new object();
    }
}
