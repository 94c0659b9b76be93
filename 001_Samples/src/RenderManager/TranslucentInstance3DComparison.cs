using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.RenderManager
{
    /// <summary>
    /// Orders translucent instances far from the camera before near ones, so they are drawn back to front.
    /// </summary>
    public class TranslucentInstance3DComparison : Comparer<RenderInstance>
    {
        /// <summary>
        /// The camera position distances are measured from.
        /// </summary>
        public Vector3 CameraPosition;

        public override int Compare(RenderInstance x, RenderInstance y)
        {
            float xDistance = (x.SortPoint - CameraPosition).LengthSquared();
            float yDistance = (y.SortPoint - CameraPosition).LengthSquared();
            // The arguments are swapped relative to ascending order, so the farther instance sorts
            // first. Squared lengths keep the order and skip the square root.
            return yDistance.CompareTo(xDistance);
        }
    }
}
