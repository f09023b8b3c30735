// Stand-in for the Unity 4 engine (UnityEngine): the game object with its components, activation
// (OnEnable/OnDisable through the active hierarchy) and messages by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A node of the scene: a Transform and a list of components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;
        private int _layer;
        private string _tag = "Untagged";
        /// <summary>False for prefabs loaded as resources: they are assets, not part of the scene.</summary>
        internal bool inScene;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            inScene = !Player.creatingAssets;
            _transform = new Transform();
            _transform.Attach(this);
            this.components.Add(_transform);
            if (inScene)
            {
                Player.AddRoot(this);
            }
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public int layer
        {
            get { return _layer; }
            // This stub stores any int. Unity accepts only layers 0 to 31 and logs an error for
            // any other value.
            set { _layer = value; }
        }

        public string tag
        {
            get { return _tag; }
            // This stub stores any string. Unity throws a UnityException when the tag is not
            // defined in the project's tag list.
            set { _tag = value; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || destroyed)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return parent == null ? true : parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// True while the object takes part in the scene's life cycle.
        /// </summary>
        internal bool live
        {
            get { return inScene && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasLive = live;
            _activeSelf = value;
            bool isLive = live;
            if (wasLive != isLive)
            {
                Player.HierarchyActivationChanged(this, isLive);
            }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component (and first what its [RequireComponent] asks for). On an active object
        /// of the scene its Awake and OnEnable run at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.Type) == null)
                {
                    AddComponent(req.Type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            components.Add(component);
            if (live)
            {
                Player.Awaken(component);
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component own = GetComponent(type);
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in _transform.children)
            {
                Component found = child.gameObject.GetComponentInChildren(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in _transform.children)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
            }
        }

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object and its active children.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!", this);
            }
        }

        private bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy)
            {
                return false;
            }
            bool received = Messages.Send(this, methodName, parameter);
            foreach (Transform child in _transform.children.ToArray())
            {
                received |= child.gameObject.Broadcast(methodName, parameter);
            }
            return received;
        }
    }
}
