// Stand-in for the Unity 4 engine (UnityEngine): the player that a host runs. It keeps the scene,
// runs the frames (Awake, OnEnable, Start, Update, coroutines, LateUpdate, OnGUI, deferred destroys,
// level loads) and the host's commands. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game's frames and the host's commands.
    /// </summary>
    public static class Player
    {
        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Object> _pendingDestroys = new List<Object>();
        private static IDictionary<string, string[]> _scenes = new Dictionary<string, string[]>();
        private static List<string> _sceneOrder = new List<string>();
        private static string _pendingLevel;
        private static TextWriter _out = Console.Out;
        private static bool _quit;
        internal static bool creatingAssets;

        /// <summary>Where the player writes what the host asked to see.</summary>
        public static TextWriter Out
        {
            get { return _out; }
            set { _out = value; }
        }

        /// <summary>
        /// Clears the scene and the engine's state and takes the host's scene table: scene name to
        /// the root prefabs (paths under Resources) that make it, the first scene first; a path
        /// followed by ">Root/Child" places that prefab under an object of one listed before it.
        /// </summary>
        public static void Init(IList<KeyValuePair<string, string[]>> sceneTable)
        {
            foreach (GameObject root in _roots.ToArray())
            {
                DestroyNow(root);
            }
            _roots.Clear();
            _pendingDestroys.Clear();
            _pendingLevel = null;
            _quit = false;
            _scenes = new Dictionary<string, string[]>();
            _sceneOrder = new List<string>();
            foreach (KeyValuePair<string, string[]> entry in sceneTable)
            {
                _scenes[entry.Key] = entry.Value;
                _sceneOrder.Add(entry.Key);
            }
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Application.Reset();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            Assembly.Load("Game");
        }

        /// <summary>
        /// The first scene of the table, or the named one, built at once.
        /// </summary>
        public static void StartScene(string sceneName)
        {
            string name = sceneName == null ? (_sceneOrder.Count > 0 ? _sceneOrder[0] : null) : sceneName;
            if (name == null || !_scenes.ContainsKey(name))
            {
                throw new ArgumentException("No scene named '" + name + "' in the scene table.");
            }
            _pendingLevel = name;
            LoadPendingLevel();
        }

        internal static void RequestLevel(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pendingLevel = name;
        }

        internal static int LevelIndex(string name)
        {
            return _sceneOrder.IndexOf(name);
        }

        internal static void RequestQuit()
        {
            _quit = true;
        }

        #region Scene

        internal static void AddRoot(GameObject go)
        {
            if (!_roots.Contains(go))
            {
                _roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            _roots.Remove(go);
        }

        /// <summary>
        /// An asset's objects moved under a scene object become part of the scene.
        /// </summary>
        internal static void MarkInScene(GameObject go)
        {
            go.inScene = true;
            foreach (Transform child in go.transform.children)
            {
                MarkInScene(child.gameObject);
            }
        }

        /// <summary>
        /// Every game object of the scene, active or not, parents before children.
        /// </summary>
        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in _roots.ToArray())
            {
                Collect(root, all);
            }
            return all;
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            if (go.destroyed)
            {
                return;
            }
            all.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, all);
            }
        }

        /// <summary>
        /// The live behaviours of the scene, in hierarchy order.
        /// </summary>
        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllSceneObjects())
            {
                if (!go.live)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A component that became live: Awake once, then OnEnable when enabled.
        /// </summary>
        internal static void Awaken(Component component)
        {
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb == null || mb.destroyed)
            {
                return;
            }
            if (!mb.awakeCalled)
            {
                mb.awakeCalled = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.live)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// <summary>
        /// The object and its children became live (Awake, OnEnable) or stopped being live
        /// (OnDisable, and their coroutines end).
        /// </summary>
        internal static void HierarchyActivationChanged(GameObject go, bool isLive)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject node in tree)
            {
                foreach (Component c in node.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed)
                    {
                        continue;
                    }
                    if (isLive)
                    {
                        if (node.live)
                        {
                            Awaken(mb);
                        }
                    }
                    else
                    {
                        mb.StopAllCoroutines();
                        if (mb.onEnableCalled)
                        {
                            mb.onEnableCalled = false;
                            Messages.Call(mb, "OnDisable");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings freshly built scene objects to life: Awake and OnEnable for every component of
        /// the active trees, after all of them exist.
        /// </summary>
        internal static void Activate(IList<GameObject> newRoots)
        {
            List<GameObject> tree = new List<GameObject>();
            foreach (GameObject root in newRoots)
            {
                Collect(root, tree);
            }
            foreach (GameObject node in tree)
            {
                if (!node.live)
                {
                    continue;
                }
                foreach (Component c in node.components.ToArray())
                {
                    if (node.live)
                    {
                        Awaken(c);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!_pendingDestroys.Contains(obj))
            {
                _pendingDestroys.Add(obj);
            }
        }

        /// <summary>
        /// Destroys at once: OnDisable and OnDestroy of the scripts, then the object is null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.destroyed = true;
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                _roots.Remove(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                mb.StopAllCoroutines();
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.awakeCalled)
                {
                    Messages.Call(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
        }

        #endregion

        #region Frames

        /// <summary>
        /// One frame: Start, Update, coroutines, LateUpdate, OnGUI, destroys, a pending level load.
        /// </summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();

            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (!mb.startCalled && mb.enabled && mb.awakeCalled && !mb.destroyed && mb.gameObject.live)
                    {
                        mb.startCalled = true;
                        any = true;
                        IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
                        if (routine != null)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                if (!any)
                {
                    break;
                }
            }

            CallOnLive("Update");

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                foreach (Coroutine c in mb.coroutines.ToArray())
                {
                    if (!c.done && c.lastFrame != Time.frameCount && mb.gameObject.live && c.Ready())
                    {
                        c.Step();
                    }
                }
            }

            CallOnLive("LateUpdate");

            GUI.BeginPass();
            // OnGUI runs once per frame here, inside one GUI pass, while Unity calls it several
            // times a frame, once for each GUI event, such as layout, repaint and input events.
            CallOnLive("OnGUI");
            GUI.EndPass();

            while (_pendingDestroys.Count > 0)
            {
                Object obj = _pendingDestroys[0];
                _pendingDestroys.RemoveAt(0);
                DestroyNow(obj);
            }

            LoadPendingLevel();
            Input.EndFrame();
        }

        private static void CallOnLive(string method)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.startCalled && mb.enabled && !mb.destroyed && mb.gameObject.live)
                {
                    Messages.Call(mb, method);
                }
            }
        }

        private static void LoadPendingLevel()
        {
            if (_pendingLevel == null)
            {
                return;
            }
            string level = _pendingLevel;
            _pendingLevel = null;
            List<GameObject> kept = new List<GameObject>();
            foreach (GameObject root in _roots.ToArray())
            {
                if (root.keepOnLoad)
                {
                    kept.Add(root);
                }
                else
                {
                    DestroyNow(root);
                }
            }
            Application.SetLoadedLevel(level);
            List<GameObject> built = new List<GameObject>();
            foreach (string entry in _scenes[level])
            {
                string[] parts = entry.Split('>');
                string path = parts[0];
                GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
                if (prefab == null)
                {
                    Debug.LogError("Scene " + level + ": no prefab at Resources/" + path);
                    continue;
                }
                GameObject clone = Cloner.CloneIntoScene(prefab, prefab.name);
                if (parts.Length > 1)
                {
                    // Activated with the tree it is put under.
                    clone.transform.SetParent(FindPath(parts[1]).transform, false);
                    continue;
                }
                built.Add(clone);
            }
            Activate(built);
            foreach (GameObject go in kept)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    // Only roots kept by DontDestroyOnLoad get OnLevelWasLoaded here; the objects
                    // just built for the new scene do not, while Unity also sends it to the active
                    // scripts of the loaded scene.
                    go.BroadcastMessage("OnLevelWasLoaded", LevelIndex(level), SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        #endregion

        #region Host

        /// <summary>
        /// The host's loop: builds the first scene (or the one after --scene), then runs one command
        /// a line from standard input (or the file after --script) until quit or the end.
        /// </summary>
        public static int Run(string[] args, IList<KeyValuePair<string, string[]>> sceneTable)
        {
            string scene = null;
            string script = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--scene")
                {
                    scene = args[++i];
                }
                else if (args[i] == "--script")
                {
                    script = args[++i];
                }
            }
            Init(sceneTable);
            StartScene(scene);
            TextReader input = script == null ? Console.In : new StreamReader(script);
            string line;
            while (!_quit && (line = input.ReadLine()) != null)
            {
                string output = Execute(line);
                if (output.Length > 0)
                {
                    _out.Write(output);
                    _out.Flush();
                }
            }
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>
        /// Runs one command of the host and gives what it printed.
        /// </summary>
        public static string Execute(string line)
        {
            return Commands.Execute(line.Trim());
        }

        internal static void RunFrames(int count)
        {
            for (int i = 0; i < count && !_quit; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// The scene object at a path of names from a root ("Root/Child/..."), active ones first.
        /// Below the root, "Name[N]" is the N-th (from 0) active child of that name, as in a list of
        /// copies of one prefab.
        /// </summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split(new char[] { '/' }, 2);
            GameObject inactiveMatch = null;
            foreach (GameObject root in _roots.ToArray())
            {
                if (root.destroyed || root.name != parts[0])
                {
                    continue;
                }
                Transform t = parts.Length == 1 ? root.transform : FindActiveFirst(root.transform, parts[1]);
                if (t == null)
                {
                    continue;
                }
                if (t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
                inactiveMatch = inactiveMatch == null ? t.gameObject : inactiveMatch;
            }
            return inactiveMatch;
        }

        private static Transform FindActiveFirst(Transform from, string path)
        {
            string[] parts = path.Split(new char[] { '/' }, 2);
            string name = parts[0];
            int index = -1;
            int open = name.LastIndexOf('[');
            if (open > 0 && name.EndsWith("]"))
            {
                index = int.Parse(name.Substring(open + 1, name.Length - open - 2));
                name = name.Substring(0, open);
            }
            Transform inactive = null;
            foreach (Transform child in from.children)
            {
                if (child.destroyed || child.name != name)
                {
                    continue;
                }
                if (index >= 0)
                {
                    if (!child.gameObject.activeInHierarchy || index-- > 0)
                    {
                        continue;
                    }
                    return parts.Length == 1 ? child : FindActiveFirst(child, parts[1]);
                }
                Transform t = parts.Length == 1 ? child : FindActiveFirst(child, parts[1]);
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t;
                }
                inactive = inactive == null ? t : inactive;
            }
            return inactive;
        }

        internal static List<GameObject> Roots()
        {
            return new List<GameObject>(_roots);
        }

        #endregion
    }
}
