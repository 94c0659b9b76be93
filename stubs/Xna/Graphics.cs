// Stand-in for the graphics types of the XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): device, buffers,
// vertex declaration, Color and the enums, with only the members this code base calls. It draws nothing; buffers
// keep the data given to them.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum IndexElementSize
    {
        SixteenBits,
        ThirtyTwoBits,
    }

    public enum PrimitiveType
    {
        PointList = 1,
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5,
        TriangleFan = 6,
    }

    public enum TextureAddressMode
    {
        Wrap = 1,
        Mirror = 2,
        Clamp = 3,
        Border = 4,
        MirrorOnce = 5,
    }

    public class GraphicsDevice
    {
    }

    public class VertexDeclaration
    {
        private GraphicsDevice _device;

        public VertexDeclaration(GraphicsDevice device)
        {
            _device = device;
        }
    }

    public struct Color
    {
        public byte R, G, B, A;

        public Color(Vector4 color)
        {
            R = (byte)(MathHelper.Clamp(color.X, 0, 1) * 255);
            G = (byte)(MathHelper.Clamp(color.Y, 0, 1) * 255);
            B = (byte)(MathHelper.Clamp(color.Z, 0, 1) * 255);
            A = (byte)(MathHelper.Clamp(color.W, 0, 1) * 255);
        }
    }

    /// <summary>
    /// Base of the buffers here; a buffer keeps a copy of the elements set into it.
    /// </summary>
    public class GraphicsResource
    {
        private Array _data;

        public void SetData<T>(T[] data, int startIndex, int elementCount)
        {
            T[] copy = new T[elementCount];
            System.Array.Copy(data, startIndex, copy, 0, elementCount);
            _data = copy;
        }
    }

    public class VertexBuffer : GraphicsResource
    {
    }

    public class IndexBuffer : GraphicsResource
    {
    }

    public class DynamicVertexBuffer : VertexBuffer
    {
        private int _sizeInBytes;

        public DynamicVertexBuffer(int sizeInBytes)
        {
            _sizeInBytes = sizeInBytes;
        }

        public event EventHandler ContentLost;
    }

    public class DynamicIndexBuffer : IndexBuffer
    {
        private int _sizeInBytes;
        private IndexElementSize _elementSize;

        public DynamicIndexBuffer(int sizeInBytes, IndexElementSize elementSize)
        {
            _sizeInBytes = sizeInBytes;
            _elementSize = elementSize;
        }

        public event EventHandler ContentLost;
    }
}
