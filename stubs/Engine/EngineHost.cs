// Stand-in for the engine itself: the world of objects, scene loading, prefabs, the frame loop and
// message dispatch, with the calls the host (example/, tests/) makes to register scenes and prefabs,
// run frames, give the player's input and read what the GUI drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pending_destroy = new List<Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending_scene;
        internal static int frame;
        internal static int inert_depth;
        internal static string typed;
        static Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static List<List<MonoBehaviour>> builds = new List<List<MonoBehaviour>>();
        static Vector2? pending_tap, active_tap;
        static string pending_typed;
        static List<(string text, Rect rect, bool button)> drawing = new List<(string, Rect, bool)>(), drawn = new List<(string, Rect, bool)>();
        static List<(FieldInfo field, object value)> initial_statics;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A fresh start: no objects, scenes or prefabs, time and input at rest, the preferences read
        /// from prefs_path, and the static fields of the scripts and of the other stand-ins as they started.</summary>
        public static void Reset(string prefs_path, params Assembly[] scripts)
        {
            var types = scripts.SelectMany(a => a.GetTypes()).Concat(typeof(EngineHost).Assembly.GetTypes().Where(t => t.Namespace == null));
            initial_statics ??= types.Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
            foreach (var (field, value) in initial_statics) field.SetValue(null, value);
            clear_world();
            scenes = new Dictionary<string, Action>();
            factories = new Dictionary<string, Func<GameObject>>();
            loaded = new Dictionary<string, Object>();
            builds = new List<List<MonoBehaviour>>();
            pending_scene = typed = pending_typed = null;
            pending_tap = active_tap = null;
            drawing = new List<(string, Rect, bool)>();
            drawn = new List<(string, Rect, bool)>();
            frame = inert_depth = 0;
            Input.tilt = Vector3.zero;
            Input.axes = new Dictionary<string, float>();
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Random.InitState(1);
            QualitySettings.level = 0;
            Application.loadedLevelName = string.Empty;
            GUI.skin = new GUISkin();
            PlayerPrefs.Open(prefs_path);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        /// <summary>Resources.Load(name) gives a prefab built by the factory; each Instantiate of it runs the factory again.</summary>
        public static void RegisterPrefab(string name, Func<GameObject> factory) => factories[name] = factory;
        public static void RegisterAsset(string name, Object asset) => loaded[name] = asset;

        internal static Object Load(string name)
        {
            if (loaded.TryGetValue(name, out Object found)) return found;
            if (!factories.TryGetValue(name, out Func<GameObject> factory)) return null;
            inert_depth++;
            try
            {
                GameObject prefab = factory();
                prefab.name = name;
                prefab.factory = factory;
                return loaded[name] = prefab;
            }
            finally { inert_depth--; }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // In this stub only objects built by a registered prefab factory can be instantiated,
            // and anything else throws. Unity's Instantiate copies any object or component.
            if (source?.factory == null) throw new NotSupportedException("Only prefabs can be instantiated here.");
            GameObject clone = null;
            Build(() =>
            {
                // This stub builds the clone fresh from the factory, so changes made to the loaded
                // prefab are not carried over. Unity copies the original in its current state.
                clone = source.factory();
                clone.name = source.name + "(Clone)";
                if (position != null) clone.transform.position = position.Value;
                if (rotation != null) clone.transform.rotation = rotation.Value;
            });
            return original is Component c ? clone.GetComponent(c.GetType().Name) : clone;
        }

        /// <summary>Loads a scene at once: the old objects go, the scene's builder runs, then Awake.</summary>
        public static void LoadScene(string name)
        {
            clear_world();
            Application.loadedLevelName = name;
            Build(scenes[name]);
        }

        /// <summary>No objects, nothing waiting to be destroyed, nothing touching, no finger down.</summary>
        static void clear_world()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects = new List<GameObject>();
            pending_destroy = new List<Object>();
            Physics.Reset();
            Input.touch_list = new List<Touch>();
        }

        /// <summary>Runs build; the components it adds wake once it is complete.</summary>
        static void Build(Action build)
        {
            var added = new List<MonoBehaviour>();
            builds.Add(added);
            try { build(); }
            finally { builds.Remove(added); }
            foreach (MonoBehaviour mb in added)
                if (mb && !mb.awoken && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Added(MonoBehaviour mb)
        {
            if (builds.Count > 0) builds[builds.Count - 1].Add(mb);
            else if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void AwakeHierarchy(GameObject o)
        {
            if (builds.Count > 0 || o.is_prefab || !o.activeInHierarchy) return;
            foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && mb) Awake(mb);
            foreach (Transform child in o.transform.children.ToList()) AwakeHierarchy(child.gameObject);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake", null);
        }

        /// <summary>Public fields as the engine's serializer leaves them: styles and serializable classes
        /// created, arrays empty, strings empty.</summary>
        internal static void FillSerializedFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(GUIStyle) || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>One frame: scene load, Start, FixedUpdate and physics (while time runs), Update, LateUpdate,
        /// OnGUI, then the deferred destroys.</summary>
        public static void Frame()
        {
            if (pending_scene != null)
            {
                string name = pending_scene;
                pending_scene = null;
                LoadScene(name);
            }
            foreach (MonoBehaviour mb in behaviours()) if (!mb.started) Start(mb);
            if (Time.timeScale > 0f)
            {
                // In this stub FixedUpdate and the physics step run exactly once per frame, using
                // the frame's deltaTime. Unity runs them zero or more times per frame at a fixed
                // timestep.
                Dispatch("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Dispatch("Update");
            Dispatch("LateUpdate");
            active_tap = pending_tap;
            typed = pending_typed;
            pending_tap = null;
            pending_typed = null;
            drawing = new List<(string, Rect, bool)>();
            GUI.BeginPass();
            // In this stub OnGUI runs once per frame. Unity calls it several times a frame, once
            // for each GUI event such as layout and repaint.
            Dispatch("OnGUI");
            drawn = drawing;
            active_tap = null;
            typed = null;
            foreach (Object o in pending_destroy.ToList()) destroy(o);
            pending_destroy.Clear();
            Input.EndFrame();
            frame++;
        }

        static IEnumerable<MonoBehaviour> behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
            .Where(mb => mb && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy);

        static void Start(MonoBehaviour mb)
        {
            mb.started = true;
            Send(mb, "Start", null);
        }

        static void Dispatch(string message)
        {
            foreach (MonoBehaviour mb in behaviours())
            {
                if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (!mb.started) Start(mb);
                Send(mb, message, null);
            }
        }

        /// <summary>A trigger or collision message goes to every script on the object, enabled or not.</summary>
        internal static void SendToAll(GameObject o, string message, object argument)
        {
            if (!o || !o.activeInHierarchy) return;
            foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                if (mb) Send(mb, message, argument);
        }

        /// <summary>Calls the message by name, private ones included, the most derived declaration first; an
        /// exception is logged and the frame goes on.</summary>
        static void Send(MonoBehaviour mb, string message, object argument)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                messages[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, argument == null ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Debug.Log(mb.GetType().Name + "." + message + ": " + e.InnerException); }
        }

        static void destroy(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) destroy(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                foreach (Component c in go.components) c.destroyed = true;
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static void Record(string text, Rect rect, bool button)
        {
            if (!string.IsNullOrEmpty(text)) drawing.Add((text, rect, button));
        }

        internal static Vector2? TakeTap(Rect rect)
        {
            if (active_tap == null || !rect.Contains(active_tap.Value)) return null;
            Vector2? tap = active_tap;
            active_tap = null;
            return tap;
        }

        /// <summary>A tap at a GUI point (pixels from the top-left), for the next OnGUI pass.</summary>
        public static void Tap(Vector2 point) => pending_tap = point;
        /// <summary>Text typed into the next text field drawn.</summary>
        public static void TypeText(string text) => pending_typed = text;
        /// <summary>The texts the GUI drew in the last frame, with their screen rectangles.</summary>
        public static IReadOnlyList<(string text, Rect rect, bool button)> Drawn => drawn;
        public static IReadOnlyList<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        /// <summary>Finger down at a touch point (pixels from the bottom-left).</summary>
        public static void TouchDown(int finger, Vector2 position)
        {
            Input.touch_list.RemoveAll(t => t.fingerId == finger);
            Input.touch_list.Add(new Touch { fingerId = finger, position = position, phase = TouchPhase.Began });
        }
        public static void TouchMove(int finger, Vector2 position) => change_touch(finger, position, TouchPhase.Moved);
        public static void TouchUp(int finger) => change_touch(finger, null, TouchPhase.Ended);
        static void change_touch(int finger, Vector2? position, TouchPhase phase)
        {
            int i = Input.touch_list.FindIndex(t => t.fingerId == finger);
            if (i >= 0) Input.touch_list[i] = new Touch { fingerId = finger, position = position ?? Input.touch_list[i].position, phase = phase };
        }
        public static void Tilt(float x) => Input.tilt = new Vector3(x, 0f, 0f);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
    }
}
