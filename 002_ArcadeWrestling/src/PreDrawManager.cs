/*
 * Keeps one shared list of objects that need work before drawing, and passes each PreDraw call,
 * with its time step, to every registered item in registration order.
 */
using System.Collections.Generic;

namespace ArcadeWrestling
{
    public interface IPreDraw
    { 
        void PreDraw(float dt);
    }

    public class PreDrawManager
    {
        static PreDrawManager _instance;
        public static PreDrawManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PreDrawManager();

                return _instance;
            }
        }

        private List<IPreDraw> _items;

        protected PreDrawManager()
        {
            _items = new List<IPreDraw>();
        }

        public void Register(IPreDraw item)
        {
            _items.Add(item);
        }

        public void UnRegister(IPreDraw item)
        {
            // Remove deletes only the first matching entry, so an item registered twice keeps one
            // registration.
            _items.Remove(item);
        }

        public void PreDraw(float dt)
        {
            // Items must not Register or UnRegister inside their own PreDraw, because List throws
            // when changed during foreach.
            foreach (var item in _items)
                item.PreDraw(dt);
        }
    }
}
