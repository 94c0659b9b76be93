/*
 * Holds up to MaxContacts collision contacts in a fixed array with a separate count. Clear only
 * resets the count, so the array is reused between passes.
 */
using RenveBex.Torque.Core;
using RenveBex.Torque.MathUtil;
using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// A list of collision contacts
    /// </summary>
    public class CollisionContactList
    {
        #region Constants
        /// <summary>
        /// This sets the potential maximum number of contact points
        /// the narrow phase can return.
        /// </summary>
        public const int MaxContacts = 60;
        #endregion

        #region Private member variables

        private int _count = 0;
        internal CollisionContact[] _contacts = new CollisionContact[MaxContacts];
        #endregion
        #region public methods

        /// <summary>
        /// Default ctor
        /// </summary>
        public CollisionContactList() { }
        #endregion

        #region public access

        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// The index is not checked against Count, only against the array bounds.
        /// </summary>
        public CollisionContact this[int idx]
        {
            get { return _contacts[idx]; }
            set { _contacts[idx] = value; }
        }

        public void Add(ref CollisionContact contact)
        {
            Assert.Fatal(_count < MaxContacts, "Exceeded max contacts");
            // When the list is full, the count stays at MaxContacts and the new contact overwrites
            // the last slot.
            if (_count < MaxContacts) _count++;
            _contacts[_count - 1] = contact;
        }

        public int Find(Vector3 pos)
        {
            // The tolerance is compared against a squared length, so positions closer than about
            // 0.0316 match. The first match is returned, and -1 is returned when there is none.
            float tolerance = .001f;
            for (int i = 0; i < _count; i++)
            {
                if ((pos - _contacts[i].Position).LengthSquared() < tolerance) return i;
            }
            return -1;
        }

        public void Clear()
        {
            _count = 0;
        }
        #endregion
    }
}
