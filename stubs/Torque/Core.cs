// Stand-in for the core of the Torque X engine (RenveBex.Torque.Core): assertions, the base game object and
// device resources, with only the members this code base calls.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace RenveBex.Torque.Core
{
    /// <summary>
    /// Engine assertions: a failed Fatal stops the caller with an exception.
    /// </summary>
    public static class Assert
    {
        public static void Fatal(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }

    /// <summary>
    /// Base game object.
    /// </summary>
    public class TorqueObject
    {
    }

    /// <summary>
    /// Handle to a device resource; a value type, null until it holds an instance.
    /// </summary>
    public struct Resource<T> where T : class
    {
        private T _instance;

        public Resource(T instance)
        {
            _instance = instance;
        }

        public bool IsNull
        {
            get { return _instance == null; }
        }

        public T Instance
        {
            get { return _instance; }
        }

        public void Invalidate()
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Creates device resources.
    /// </summary>
    public class ResourceManager
    {
        private static ResourceManager _instance = new ResourceManager();

        public static ResourceManager Instance
        {
            get { return _instance; }
        }

        public Resource<DynamicIndexBuffer> CreateDynamicIndexBuffer(object profile, int sizeInBytes, IndexElementSize elementSize)
        {
            return new Resource<DynamicIndexBuffer>(new DynamicIndexBuffer(sizeInBytes, elementSize));
        }

        public Resource<DynamicVertexBuffer> CreateDynamicVertexBuffer(object profile, int sizeInBytes)
        {
            return new Resource<DynamicVertexBuffer>(new DynamicVertexBuffer(sizeInBytes));
        }
    }
}
