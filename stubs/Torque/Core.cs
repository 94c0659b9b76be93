// Stand-in for the Torque X core (RenveBex.Torque.Core): assertions, objects and their components, the object
// database, resources and events. The database registers and finds objects by name; a name looked up
// that nothing registered is handed to MissingObject (the scene loader sets it: see GameUtil.cs).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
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

    public class TorqueObject
    {
        private string _name;
        private bool _isRegistered;
        private bool _markForDelete;
        private TorqueComponentContainer _components;

        public TorqueObject()
        {
            _components = new TorqueComponentContainer(this);
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
            internal set { _isRegistered = value; }
        }

        /// <summary>Set to take the object out of the database.</summary>
        public bool MarkForDelete
        {
            get { return _markForDelete; }
            set
            {
                _markForDelete = value;
                if (value && _isRegistered)
                    TorqueObjectDatabase.Instance.Unregister(this);
            }
        }

        public TorqueComponentContainer Components
        {
            get { return _components; }
        }

        /// <summary>A copy, not registered, with copies of the components.</summary>
        public virtual TorqueObject Clone()
        {
            TorqueObject clone = (TorqueObject)MemberwiseClone();
            clone._isRegistered = false;
            clone._markForDelete = false;
            clone._components = new TorqueComponentContainer(clone);
            foreach (TorqueComponent component in _components)
                clone._components.AddComponent(component.CloneComponent());
            return clone;
        }

        protected internal virtual bool _OnRegister()
        {
            foreach (TorqueComponent component in _components)
                component._Register(this);
            return true;
        }

        protected internal virtual void _OnUnregister()
        {
            foreach (TorqueComponent component in _components)
                component._Unregister();
        }
    }

    public class TorqueComponent
    {
        private TorqueObject _owner;

        public TorqueObject Owner
        {
            get { return _owner; }
        }

        internal TorqueComponent CloneComponent()
        {
            TorqueComponent clone = (TorqueComponent)MemberwiseClone();
            clone._owner = null;
            return clone;
        }

        internal void _Register(TorqueObject owner)
        {
            _owner = owner;
            _OnRegister(owner);
        }

        internal void _Unregister()
        {
            _OnUnregister();
        }

        protected virtual bool _OnRegister(TorqueObject owner)
        {
            return true;
        }

        protected virtual void _OnUnregister()
        {
        }
    }

    public class TorqueComponentContainer : List<TorqueComponent>
    {
        private TorqueObject _owner;

        internal TorqueComponentContainer(TorqueObject owner)
        {
            _owner = owner;
        }

        public void AddComponent(TorqueComponent component)
        {
            Add(component);
            if (_owner.IsRegistered)
                component._Register(_owner);
        }
    }

    public class TorqueObjectDatabase
    {
        private static TorqueObjectDatabase _instance = new TorqueObjectDatabase();

        private List<TorqueObject> _objects = new List<TorqueObject>();
        private Dictionary<string, TorqueObject> _named = new Dictionary<string, TorqueObject>();

        /// <summary>Gives an object for a name nothing registered (or null); what it gives is registered.</summary>
        public Func<string, TorqueObject> MissingObject;

        public static TorqueObjectDatabase Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts an empty database (tests start from here).</summary>
        public static void Reset()
        {
            _instance = new TorqueObjectDatabase();
        }

        public IEnumerable<TorqueObject> Objects
        {
            get { return _objects; }
        }

        public bool Register(TorqueObject obj)
        {
            if (obj.IsRegistered)
                return true;
            obj.IsRegistered = true;
            _objects.Add(obj);
            if (!string.IsNullOrEmpty(obj.Name))
                _named[obj.Name] = obj;
            return obj._OnRegister();
        }

        public void Unregister(TorqueObject obj)
        {
            if (!obj.IsRegistered)
                return;
            obj.IsRegistered = false;
            _objects.Remove(obj);
            TorqueObject named;
            if (obj.Name != null && _named.TryGetValue(obj.Name, out named) && named == obj)
            {
                _named.Remove(obj.Name);
                TorqueObject earlier = _objects.FindLast(delegate(TorqueObject o) { return o.Name == obj.Name; });
                if (earlier != null)
                    _named[obj.Name] = earlier;
            }
            obj._OnUnregister();
        }

        public object FindObject(string name)
        {
            TorqueObject obj;
            if (name != null && _named.TryGetValue(name, out obj))
                return obj;
            if (name == null || MissingObject == null)
                return null;
            obj = MissingObject(name);
            if (obj != null)
            {
                obj.Name = name;
                Register(obj);
            }
            return obj;
        }

        public T FindObject<T>(string name) where T : class
        {
            return FindObject(name) as T;
        }
    }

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

    public class ResourceManager
    {
        private static ResourceManager _instance = new ResourceManager();

        private Stack<ContentManager> _contentManagers = new Stack<ContentManager>();

        public static ResourceManager Instance
        {
            get { return _instance; }
        }

        public ContentManager CurrentContentManager
        {
            get { return _contentManagers.Count > 0 ? _contentManagers.Peek() : null; }
        }

        public void PushContentManager(ContentManager contentManager)
        {
            _contentManagers.Push(contentManager);
        }

        public Resource<DynamicIndexBuffer> CreateDynamicIndexBuffer(object profile, int sizeInBytes, IndexElementSize elementSize)
        {
            return new Resource<DynamicIndexBuffer>(new DynamicIndexBuffer(sizeInBytes, elementSize));
        }

        public Resource<DynamicVertexBuffer> CreateDynamicVertexBuffer(object profile, int sizeInBytes)
        {
            return new Resource<DynamicVertexBuffer>(new DynamicVertexBuffer(sizeInBytes));
        }

        /// <summary>A texture by its file name; the art here is blank, so a found file loads as an empty texture.</summary>
        public Resource<Texture> LoadTexture(string name)
        {
            if (!System.IO.File.Exists(name.Replace('\\', '/')))
                return new Resource<Texture>(null);
            return new Resource<Texture>(new Texture2D());
        }
    }

    public delegate void TorqueEventDelegate<T>(string eventName, T data);

    public static class TorqueEventManager
    {
        private static Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

        public static void ListenEvents<T>(string eventName, TorqueEventDelegate<T> handler)
        {
            List<Delegate> listeners;
            if (!_listeners.TryGetValue(eventName, out listeners))
            {
                listeners = new List<Delegate>();
                _listeners[eventName] = listeners;
            }
            listeners.Add(handler);
        }
    }
}
