// Stand-in for the utilities of the Torque X engine (RenveBex.Torque.Util): swapping, scratch arrays and
// object construction, with only the members this code base calls.
using System;

namespace RenveBex.Torque.Util
{
    public static class TorqueUtil
    {
        private static class _Scratch<T>
        {
            public static T[] Array = new T[0];
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// A reusable array of at least the given length.
        /// </summary>
        public static T[] GetScratchArray<T>(int size)
        {
            if (_Scratch<T>.Array.Length < size)
                _Scratch<T>.Array = new T[size];
            return _Scratch<T>.Array;
        }
    }

    public static class ObjectPooler
    {
        /// <summary>
        /// A new instance of the template's runtime type; the caller copies what it needs into it.
        /// </summary>
        public static object Construct(object template)
        {
            return Activator.CreateInstance(template.GetType());
        }
    }
}
