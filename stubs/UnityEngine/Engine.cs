// Stand-in for the game engine (UnityEngine): the frame loop, the scenes and the lifecycle calls.
// The host registers a builder for each scene index, starts one, feeds input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static int pendingLevel = -1;
        internal static bool building;
        public static int levelsLoaded;

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>Clears every object, persistent ones too, resets time and builds the scene.</summary>
        public static void Start(int level)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            destroys.Clear();
            touching.Clear();
            pendingLevel = -1;
            Time.timeScale = 1f;
            Input.Clear();
            LoadLevel(level);
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            Triggers();
            foreach (Behaviour b in Behaviours(true).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Each("Update");
            foreach (MonoBehaviour b in Behaviours(false).OfType<MonoBehaviour>())
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (b.coroutines.Contains(c) && Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime && b.gameObject.activeInHierarchy && b.Alive)
                    {
                        Guard(b.GetType().Name + " coroutine", c.Step);
                    }
                }
            }
            Each("LateUpdate");
            Visibility();
            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].Value <= Time.time)
                {
                    Remove(destroys[i].Key);
                    destroys.RemoveAt(i--);
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.keep).ToArray())
                {
                    Remove(go);
                }
                touching.Clear();
                LoadLevel(level);
            }
            Input.Clear();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt)
            {
                Frame(dt);
            }
        }

        /// <summary>The end of the application: OnApplicationQuit goes to every behaviour and the preferences are written.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in Behaviours(false))
            {
                Call(b, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        /// <summary>A tap on the button whose object has this name; false when there is no such active button.</summary>
        public static bool Click(string name)
        {
            UI.Button button = Find<UI.Button>().FirstOrDefault(b => b.name == name);
            bool clicked = false;
            Guard("click " + name, () => clicked = button != null && button.Click());
            return clicked;
        }

        /// <summary>Every live component of type T on the active objects of the scene.</summary>
        public static IEnumerable<T> Find<T>() where T : class
        {
            return objects.Where(o => o.Alive && o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.Alive).OfType<T>().ToList();
        }

        /// <summary>The scene object of that name, active or not.</summary>
        public static GameObject FindObject(string name)
        {
            return objects.FirstOrDefault(o => o.Alive && o.name == name);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.inScene = false;
            objects.Remove(root);
            foreach (Transform child in root.transform.children)
            {
                Prefab(child.gameObject);
            }
            return root;
        }

        internal static void RequestLevel(int level)
        {
            pendingLevel = level;
        }

        private static void LoadLevel(int level)
        {
            Application.loadedLevel = level;
            levelsLoaded++;
            int kept = objects.Count;
            building = true;
            scenes[level]();
            building = false;
            foreach (GameObject go in objects.Skip(kept).Where(o => o.transform.parent == null && o.activeSelf).ToArray())
            {
                WakeObject(go);
            }
        }

        internal static void Add(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        /// <summary>
        /// Unlike Unity, removing a destroyed object or component here sends neither OnDisable nor
        /// OnDestroy to its behaviours. Their coroutines stop only because the frame loop skips
        /// behaviours that are no longer alive.
        /// </summary>
        private static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null && go.transform.parent.gameObject.Alive)
                {
                    go.transform.parent = null;
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (Object copy in map.Values)
            {
                if (copy is Component c)
                {
                    Remap(c, map);
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeSelf)
            {
                WakeObject(clone);
            }
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source);
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = c.Copy();
                copy.gameObject = go;
                if (copy is Behaviour b)
                {
                    b.awoken = b.started = false;
                }
                if (copy is MonoBehaviour mb)
                {
                    mb.coroutines = new List<Coroutine>();
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[source.transform];
            go.transform.children = new List<Transform>();
            go.transform.parent = parent;
            Add(go);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>Points every field that referred inside the original at the clone's counterpart.</summary>
        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.Contains("parentTransform") || f.Name == "children")
                    {
                        continue;
                    }
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object counterpart))
                    {
                        f.SetValue(c, counterpart);
                    }
                    else if (value is Object[] array && array.Any(e => e is object && map.ContainsKey(e)))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] is object && map.TryGetValue(array[i], out Object e))
                            {
                                copy.SetValue(e, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    WakeObject(child.gameObject);
                }
            }
        }

        /// <summary>Awake once, then OnEnable while enabled.</summary>
        internal static void Wake(Component c)
        {
            if (c is Behaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && b.Alive)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void ChangeActive(GameObject go, bool active)
        {
            if (active)
            {
                WakeObject(go);
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                }
                if (c is Behaviour b && b.awoken && b.enabled)
                {
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ChangeActive(child.gameObject, false);
                }
            }
        }

        /// <summary>The awoken behaviours of the active objects, less those whose object is destroyed this frame.</summary>
        private static List<Behaviour> Behaviours(bool enabledOnly)
        {
            return objects.Where(go => go.activeInHierarchy && !destroys.Any(d => d.Value <= Time.time && ReferenceEquals(d.Key, go)))
                .SelectMany(go => go.components.OfType<Behaviour>())
                .Where(b => b.awoken && b.Alive && (b.enabled || !enabledOnly))
                .ToList();
        }

        /// <summary>
        /// Unlike Unity, a pair needs no Rigidbody2D here: any two enabled, overlapping colliders
        /// on different objects, at least one of them a trigger, get OnTriggerEnter2D once when
        /// they first overlap. OnTriggerStay2D and OnTriggerExit2D are never sent.
        /// </summary>
        private static void Triggers()
        {
            List<Collider2D> colliders = Find<Collider2D>().Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            Message(a.gameObject, "OnTriggerEnter2D", b);
                            Message(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            touching = now;
        }

        /// <summary>OnBecameInvisible, once, to a rendered object that leaves the camera's view.</summary>
        private static void Visibility()
        {
            // Unlike Unity, which checks a renderer's bounds against every camera, this stub
            // checks only the renderer's position against the orthographic box of the first active
            // camera. That box is orthographicSize high on each side of the camera and scaled by
            // Screen.width / Screen.height across.
            Camera view = Find<Camera>().FirstOrDefault();
            foreach (Renderer r in view == null ? new List<Renderer>() : Find<Renderer>())
            {
                Vector3 d = r.transform.position - view.transform.position;
                bool visible = Math.Abs(d.x) <= view.orthographicSize * Screen.width / Screen.height && Math.Abs(d.y) <= view.orthographicSize;
                if (r.isVisible && !visible)
                {
                    Message(r.gameObject, "OnBecameInvisible", null);
                }
                r.isVisible = visible;
            }
        }

        private static void Message(GameObject go, string method, object arg)
        {
            // Unlike Unity, which also sends trigger messages to disabled MonoBehaviours, this
            // stub skips disabled behaviours.
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (b.Alive && b.enabled && b.awoken && go.activeInHierarchy)
                {
                    Call(b, method, arg);
                }
            }
        }

        private static void Call(Behaviour b, string method, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), method, arg, true);
            if (m == null || !b.Alive)
            {
                return;
            }
            Guard(b.GetType().Name + "." + method, () => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        /// <summary>Update or LateUpdate on each behaviour still active and enabled when its turn comes.</summary>
        private static void Each(string method)
        {
            foreach (Behaviour b in Behaviours(true))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, method);
                }
            }
        }

        /// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
        private static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log("Exception in " + where + ": " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        /// <summary>The most derived method of that name taking the value, or taking nothing.</summary>
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            return FindMethod(type, name, value, false);
        }

        private static MethodInfo FindMethod(Type type, string name, object value, bool exact)
        {
            string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName) + exact;
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0 && (!exact || value == null));
            }
            methods[key] = found;
            return found;
        }
    }
}
