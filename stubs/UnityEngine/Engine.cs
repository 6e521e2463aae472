// Stand-in for the Unity engine: the player loop. Not part of Unity's API: the player and the tests
// use Engine to register scenes, make prefabs and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> startPending = new List<MonoBehaviour>();
        internal static List<Object> destroyLater = new List<Object>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1;
        internal static int loadRequest = -1;
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static double time;
        internal static int frame;
        static GameObject hovered;

        /// <summary>Exceptions thrown by the game's messages and coroutines, logged as Unity logs them.</summary>
        public static List<Exception> exceptions = new List<Exception>();
        public static bool quit;

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Marks a hierarchy as a prefab: outside every scene, never found, updated or unloaded.</summary>
        public static T Prefab<T>(T root) where T : Object
        {
            GameObject g = root as GameObject ?? ((Component)(object)root).gameObject;
            g.prefab = true;
            return root;
        }

        /// <summary>Destroys everything, prefabs included, and forgets the scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) destroyNow(g);
            objects.Clear();
            startPending.Clear();
            destroyLater.Clear();
            scenes.Clear();
            loading.Clear();
            exceptions.Clear();
            activeScene = loadRequest = -1;
            time = 0;
            frame = 0;
            hovered = null;
            quit = false;
            Input.clear();
        }

        /// <summary>A scene not in the build is logged as Unity logs it, and the current one stays.</summary>
        public static void Load(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in liveObjects().Where(g => !g.transform.root.gameObject.keep).ToList()) destroyNow(g);
            activeScene = index;
            loading.Clear();
            scenes[index].build();
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;

            startPending.RemoveAll(m => m.destroyed || m.gameObject.isPrefab);
            List<MonoBehaviour> starts;
            while ((starts = startPending.Where(m => !m.destroyed && !m.gameObject.isPrefab && m.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour m in starts)
                {
                    startPending.Remove(m);
                    m.started = true;
                    send(m, "Start");
                }
            }
            foreach (MonoBehaviour m in behaviours().Where(m => m.started && m.enabled).ToList())
                if (!m.destroyed) send(m, "Update");
            foreach (Coroutine c in behaviours().SelectMany(m => m.routines).ToList())
                if (!c.done && !c.owner.destroyed && c.lastFrame < frame && time + 1e-6 >= c.wakeAt) step(c);
            // Animators advance by seconds times speed, disabled ones too. Unity's normalizedTime
            // counts in lengths of the current clip and stops while the Animator is disabled.
            foreach (Animator a in find(typeof(Animator)).Cast<Animator>()) a.normalizedTime += Time.deltaTime * a.speed;
            mouse();
            foreach (Camera cam in find(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList())
                foreach (MonoBehaviour m in cam.GetComponents<MonoBehaviour>()) send(m, "OnPreRender");
            GUILayout.shown.Clear();
            foreach (MonoBehaviour m in behaviours().Where(m => m.started && m.enabled).ToList())
                if (!m.destroyed) send(m, "OnGUI");
            GUILayout.pressed = null;

            // Objects destroyed during the frame still receive that frame's OnPreRender and OnGUI;
            // Unity destroys them before rendering.
            while (destroyLater.Count > 0)
            {
                Object o = destroyLater[0];
                destroyLater.RemoveAt(0);
                destroyNow(o);
            }
            foreach (AsyncOperation operation in loading.Where(o => o.allowSceneActivation).ToList())
            {
                operation.isDone = true;
                loadRequest = operation.scene;
            }
            if (loadRequest >= 0)
            {
                int index = loadRequest;
                loadRequest = -1;
                Load(index);
            }
            Input.endFrame();
        }

        static void mouse()
        {
            Camera cam = Camera.main;
            GameObject hit = null;
            if (cam)
            {
                Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
                hit = colliderAt(p, false);
            }
            if (hovered != hit && hovered) sendAll(hovered, "OnMouseExit");
            if (hit && hovered != hit) sendAll(hit, "OnMouseEnter");
            hovered = hit;
            if (hit) sendAll(hit, "OnMouseOver");
            // Only OnMouseEnter, OnMouseExit, OnMouseOver and OnMouseDown are sent. Unity also
            // sends OnMouseUp, OnMouseDrag and OnMouseUpAsButton.
            if (hit && Input.GetMouseButtonDown(0)) sendAll(hit, "OnMouseDown");
        }

        /// <summary>The object of the enabled collider whose box holds the point, nearest the camera first.</summary>
        internal static GameObject colliderAt(Vector3 p, bool only2D)
        {
            GameObject best = null;
            foreach (Behaviour c in find(typeof(Behaviour)).Cast<Behaviour>())
            {
                Vector2 size;
                if (c is Collider2D c2) size = c2.size;
                else if (c is Collider c3 && !only2D) size = c3.size;
                else continue;
                Vector3 at = c.transform.position;
                if (!c.enabled || Mathf.Abs(p.x - at.x) > size.x / 2 || Mathf.Abs(p.y - at.y) > size.y / 2) continue;
                // Colliders are matched as axis-aligned boxes of their size, whatever their shape
                // or rotation, and the lowest z wins. Unity tests the real shapes.
                if (best == null || at.z < best.transform.position.z) best = c.gameObject;
            }
            return best;
        }

        internal static IEnumerable<GameObject> liveObjects() { return objects.Where(g => !g.destroyed && !g.isPrefab); }
        internal static IEnumerable<MonoBehaviour> behaviours() { return find(typeof(MonoBehaviour)).Cast<MonoBehaviour>(); }
        internal static IEnumerable<object> find(Type type)
        {
            return liveObjects().ToList().SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
        }

        static void sendAll(GameObject g, string message)
        {
            foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) send(m, message);
        }

        internal static void send(MonoBehaviour m, string message)
        {
            for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                try { method.Invoke(m, null); }
                catch (TargetInvocationException e) { fail(e.InnerException); }
                return;
            }
        }

        static void fail(Exception e)
        {
            exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void step(Coroutine c)
        {
            c.lastFrame = frame;
            bool more;
            try { more = c.body.MoveNext(); }
            catch (Exception e) { fail(e); more = false; }
            if (!more)
            {
                c.done = true;
                c.owner.routines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.body.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine. Any other yielded value resumes it on the
            // next frame, a nested Coroutine, WaitForEndOfFrame or WaitUntil among them, where
            // Unity honours what each of them waits for.
            c.wakeAt = wait == null ? 0 : time + wait.seconds;
        }

        internal static void destroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.tree().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.Skip(1).ToList()) destroyNow(c);
                    t.destroyed = t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
                return;
            }
            Component component = (Component)o;
            if (component is MonoBehaviour m)
            {
                m.StopAllCoroutines();
                if (!m.gameObject.isPrefab) send(m, "OnDestroy");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>Unity's serialiser gives null public strings, lists and arrays an empty value.</summary>
        internal static void serialiserDefaults(Component c)
        {
            foreach (FieldInfo f in serialised(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>The stand-in's own fields are all copied; the game's public and [SerializeField] ones.</summary>
        static IEnumerable<FieldInfo> serialised(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(IDictionary).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(ArrayList)) continue;
                    if (own || f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        internal static T copy<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = clone(source.transform, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (!(pair.Key is Component from)) continue;
                foreach (FieldInfo f in serialised(from.GetType())) f.SetValue(pair.Value, remap(f.GetValue(from), map));
                serialiserDefaults((Component)pair.Value);
            }
            root.transform.position = source.transform.position;
            foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>())
            {
                startPending.Add(m);
                // Copies get Awake only. Unity also sends OnEnable to the enabled behaviours of an
                // active copy right after Awake.
                send(m, "Awake");
            }
            return (T)map[original];
        }

        static GameObject clone(Transform from, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(from.gameObject.name + (parent == null ? "(Clone)" : ""), from is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.layer = from.gameObject.layer;
            g.tag = from.gameObject.tag;
            map[from.gameObject] = g;
            map[from] = g.transform;
            foreach (Component c in from.gameObject.components.Skip(1).Where(c => !c.destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            g.transform.parent = parent;
            foreach (Transform child in from.children.ToList()) clone(child, g.transform, map);
            return g;
        }

        static object remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(remap(item, map));
                return result;
            }
            return value;
        }
    }
}
