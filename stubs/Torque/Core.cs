// Stand-in for the core of the Torque X engine (RenveBex.Torque.Core): assertions, game objects, their components
// and the interfaces components provide to each other, the object database, object types, device resources,
// events and the attributes the code marks members with, with only the members this code base calls. It registers
// and finds objects and runs the component lifecycle; a name looked up that nothing registered is handed to
// MissingObject (the scene loader sets it: see GameUtil.cs).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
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
        private Dictionary<string, Model> _models = new Dictionary<string, Model>();
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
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

        /// <summary>
        /// A texture by its file name, loaded once; the art here is blank, so a found file loads as an empty texture.
        /// </summary>
        public Resource<Texture> LoadTexture(string name)
        {
            string file = name.Replace('\\', '/');
            if (!System.IO.File.Exists(file))
                return new Resource<Texture>(null);
            if (!_textures.ContainsKey(file))
                _textures[file] = new Texture2D();
            return new Resource<Texture>(_textures[file]);
        }

        /// <summary>
        /// Makes a model loadable under the name, as the content build would.
        /// </summary>
        public void AddModel(string name, Model model)
        {
            _models[name] = model;
        }

        /// <summary>
        /// The model of that name, or a null resource.
        /// </summary>
        public Resource<Model> LoadModel(string name)
        {
            Model model;
            _models.TryGetValue(name, out model);
            return new Resource<Model>(model);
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

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TorqueCloneIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TorqueXmlDeserializeIncludeAttribute : Attribute
    {
    }

    /// <summary>
    /// Mask of object types; types are named and allocated by the object database.
    /// </summary>
    public struct TorqueObjectType
    {
        private ulong _bits;

        internal TorqueObjectType(ulong bits)
        {
            _bits = bits;
        }

        public static TorqueObjectType NoObjects
        {
            get { return new TorqueObjectType(0); }
        }

        public bool Test(TorqueObjectType types)
        {
            return (_bits & types._bits) != 0;
        }

        public static TorqueObjectType operator +(TorqueObjectType a, TorqueObjectType b)
        {
            return new TorqueObjectType(a._bits | b._bits);
        }
    }

    /// <summary>
    /// Matches names against a pattern with the wildcards * and ?, ignoring case.
    /// </summary>
    public class PatternMatch
    {
        private string _pattern;
        private Regex _regex;

        public PatternMatch(string pattern)
        {
            _pattern = pattern ?? string.Empty;
            _regex = new Regex("^" + Regex.Escape(_pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
        }

        public string Pattern
        {
            get { return _pattern; }
        }

        public bool HasWildcard
        {
            get { return _pattern.IndexOfAny(new char[] { '*', '?' }) >= 0; }
        }

        public bool TestMatch(string text)
        {
            return _regex.IsMatch(text ?? string.Empty);
        }
    }

    /// <summary>
    /// An interface a component provides to the other components of its object.
    /// </summary>
    public class TorqueInterface
    {
        private TorqueComponent _owner;

        public TorqueComponent Owner
        {
            get { return _owner; }
            internal set { _owner = value; }
        }
    }

    /// <summary>
    /// Interface that hands out the component providing it.
    /// </summary>
    public class TorqueInterfaceWrap<T> : TorqueInterface
    {
        public T Wrap
        {
            get { return (T)(object)Owner; }
        }
    }

    public abstract class ValueInterface<T> : TorqueInterface
    {
        public abstract T Value { get; set; }
    }

    /// <summary>
    /// Value interface holding its value in place: Value and _value are the same storage.
    /// </summary>
    public class ValueInPlaceInterface<T> : ValueInterface<T>
    {
        public T _value;

        public ValueInPlaceInterface()
        {
        }

        public ValueInPlaceInterface(T value)
        {
            _value = value;
        }

        public override T Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    public class TorqueComponent
    {
        private TorqueObject _owner;

        public TorqueObject Owner
        {
            get { return _owner; }
        }

        internal void _SetOwner(TorqueObject owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Copies the settings of this component into a clone of it.
        /// </summary>
        public virtual void CopyTo(TorqueComponent obj)
        {
        }

        /// <summary>
        /// Called with the owner being registered; false vetoes the registration.
        /// </summary>
        protected internal virtual bool _OnRegister(TorqueObject owner)
        {
            return true;
        }

        protected internal virtual void _PostRegister()
        {
        }

        protected internal virtual void _OnUnregister()
        {
        }

        protected internal virtual void _RegisterInterfaces(TorqueObject owner)
        {
        }

        protected internal virtual void _GetInterfaces(PatternMatch typeMatch, PatternMatch nameMatch, List<TorqueInterface> list)
        {
        }
    }

    /// <summary>
    /// The components of an object and the interfaces they provide.
    /// </summary>
    public class TorqueComponentContainer : List<TorqueComponent>
    {
        private class _CachedInterface
        {
            public string Type;
            public string Name;
            public TorqueComponent Component;
            public TorqueInterface Interface;
        }

        private TorqueObject _owner;
        private List<_CachedInterface> _interfaces = new List<_CachedInterface>();

        internal TorqueComponentContainer(TorqueObject owner)
        {
            _owner = owner;
        }

        public void AddComponent(TorqueComponent component)
        {
            Add(component);
        }

        public T FindComponent<T>() where T : class
        {
            for (int i = 0; i < Count; i++)
            {
                T component = this[i] as T;
                if (component != null)
                    return component;
            }
            return null;
        }

        /// <summary>
        /// First interface of runtime type T whose type and name match the patterns. Interfaces cached
        /// without an instance are asked of their component; those it leaves unbound are bound to it.
        /// </summary>
        public T GetInterface<T>(string type, string name) where T : TorqueInterface
        {
            PatternMatch typeMatch = new PatternMatch(type);
            PatternMatch nameMatch = new PatternMatch(name);
            List<TorqueInterface> list = new List<TorqueInterface>();
            for (int i = 0; i < _interfaces.Count; i++)
            {
                _CachedInterface cached = _interfaces[i];
                if (!typeMatch.TestMatch(cached.Type))
                    continue;

                list.Clear();
                if (cached.Interface == null)
                    cached.Component._GetInterfaces(typeMatch, nameMatch, list);
                else if (cached.Name == null || nameMatch.TestMatch(cached.Name))
                    list.Add(cached.Interface);

                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j] == null)
                        continue;
                    if (list[j].Owner == null)
                        list[j].Owner = cached.Component;
                    T found = list[j] as T;
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        internal void _RegisterCachedInterface(string type, string name, TorqueComponent component, TorqueInterface iface)
        {
            _CachedInterface cached = new _CachedInterface();
            cached.Type = type;
            cached.Name = name;
            cached.Component = component;
            cached.Interface = iface;
            if (iface != null && iface.Owner == null)
                iface.Owner = component;
            _interfaces.Add(cached);
        }

        internal bool _Register()
        {
            for (int i = 0; i < Count; i++)
                this[i]._SetOwner(_owner);
            for (int i = 0; i < Count; i++)
                this[i]._RegisterInterfaces(_owner);
            for (int i = 0; i < Count; i++)
            {
                if (!this[i]._OnRegister(_owner))
                    return false;
            }
            return true;
        }

        internal void _PostRegister()
        {
            for (int i = 0; i < Count; i++)
                this[i]._PostRegister();
        }

        internal void _Unregister()
        {
            for (int i = 0; i < Count; i++)
                this[i]._OnUnregister();
            _interfaces.Clear();
        }
    }

    public class TorqueObject
    {
        private string _name;
        private TorqueObjectType _objectType;
        private bool _isRegistered;
        private bool _isDisposed;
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

        public TorqueObjectType ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
        }

        public bool IsDisposed
        {
            get { return _isDisposed; }
        }

        public TorqueComponentContainer Components
        {
            get { return _components; }
        }

        /// <summary>
        /// Set to take the object out of the database.
        /// </summary>
        public bool MarkForDelete
        {
            get { return _isDisposed; }
            // Setting true unregisters the object at once in this stub, unlike Torque X, which
            // only marks it and deletes it later.
            set
            {
                if (value && _isRegistered)
                    TorqueObjectDatabase.Instance.Unregister(this);
            }
        }

        /// <summary>
        /// Registers the components: interfaces first, then each component's _OnRegister.
        /// </summary>
        public virtual bool OnRegister()
        {
            return _components._Register();
        }

        public virtual void OnUnregister()
        {
            _components._Unregister();
        }

        /// <summary>
        /// A new unregistered object of the same type and object type, with a copy of each component.
        /// </summary>
        public virtual TorqueObject Clone()
        {
            TorqueObject obj = (TorqueObject)Activator.CreateInstance(GetType());
            obj._objectType = _objectType;
            for (int i = 0; i < _components.Count; i++)
            {
                TorqueComponent component = (TorqueComponent)Activator.CreateInstance(_components[i].GetType());
                _components[i].CopyTo(component);
                obj.Components.AddComponent(component);
            }
            return obj;
        }

        public void RegisterCachedInterface(string type, string name, TorqueComponent component, TorqueInterface iface)
        {
            _components._RegisterCachedInterface(type, name, component, iface);
        }

        public TorqueInterface RegisterInterface(TorqueComponent component, TorqueInterface iface)
        {
            iface.Owner = component;
            return iface;
        }

        internal void _SetRegistered(bool registered)
        {
            _isRegistered = registered;
            if (!registered)
                _isDisposed = true;
        }
    }

    public class TorqueObjectDatabase
    {
        private static TorqueObjectDatabase _instance = new TorqueObjectDatabase();
        private List<TorqueObject> _objects = new List<TorqueObject>();
        private Dictionary<string, TorqueObjectType> _objectTypes = new Dictionary<string, TorqueObjectType>();

        /// <summary>
        /// Gives an object for a name nothing registered (or null); what it gives is registered under that name.
        /// </summary>
        public Func<string, TorqueObject> MissingObject;

        public static TorqueObjectDatabase Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Starts afresh (tests start from here).
        /// </summary>
        public static void Reset()
        {
            _instance = new TorqueObjectDatabase();
        }

        public bool Register(TorqueObject obj)
        {
            if (obj.IsRegistered)
                return true;

            obj._SetRegistered(true);
            _objects.Add(obj);
            if (!obj.OnRegister())
            {
                _objects.Remove(obj);
                obj._SetRegistered(false);
                return false;
            }
            obj.Components._PostRegister();
            return true;
        }

        public void Unregister(TorqueObject obj)
        {
            if (!_objects.Remove(obj))
                return;
            obj.OnUnregister();
            obj._SetRegistered(false);
        }

        public T FindObject<T>() where T : class
        {
            for (int i = 0; i < _objects.Count; i++)
            {
                T obj = _objects[i] as T;
                if (obj != null)
                    return obj;
            }
            return null;
        }

        public T FindObject<T>(string name) where T : class
        {
            for (int i = 0; i < _objects.Count; i++)
            {
                if (_objects[i].Name == name && _objects[i] is T)
                    return _objects[i] as T;
            }
            return _Missing(name) as T;
        }

        public object FindObject(string name)
        {
            return FindObject<TorqueObject>(name);
        }

        public IEnumerable<TorqueObject> Objects
        {
            get { return _objects; }
        }

        private TorqueObject _Missing(string name)
        {
            if (name == null || MissingObject == null)
                return null;
            for (int i = 0; i < _objects.Count; i++)
            {
                if (_objects[i].Name == name)
                    return null;
            }
            TorqueObject obj = MissingObject(name);
            if (obj != null)
            {
                obj.Name = name;
                Register(obj);
            }
            return obj;
        }

        /// <summary>
        /// The object type of that name, allocated on first use.
        /// </summary>
        public TorqueObjectType GetObjectType(string name)
        {
            TorqueObjectType type;
            if (!_objectTypes.TryGetValue(name, out type))
            {
                type = new TorqueObjectType(1UL << _objectTypes.Count);
                _objectTypes.Add(name, type);
            }
            return type;
        }
    }

    public delegate void TorqueEventDelegate<T>(string eventName, T data);

    public static class TorqueEventManager
    {
        private static Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

        /// <summary>
        /// This stub only stores listeners and nothing in it ever calls them, unlike Torque X,
        /// which calls them when the event is posted.
        /// </summary>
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

// Namespaces the code imports without using any of their types.
namespace RenveBex.Torque.Core.MMath
{
    internal class NamespacePlaceholder
    {
    }
}

namespace RenveBex.Torque.Scripting
{
    internal class NamespacePlaceholder
    {
    }
}

namespace RenveBex.Torque.Platform
{
    internal class NamespacePlaceholder
    {
    }
}

namespace RenveBex.Torque.Particle
{
    internal class NamespacePlaceholder
    {
    }
}

namespace RenveBex.Torque.Serialization
{
    internal class NamespacePlaceholder
    {
    }
}
