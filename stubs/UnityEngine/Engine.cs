// A stand-in for the Unity engine: the world, the frame loop, coroutines, scenes and input, and the
// small host API (Engine) through which a host or a test does what the editor and player do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        static List<GameObject> world = new List<GameObject>();
        static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        internal static string activeScene = "";
        internal static long frame;
        internal static int version;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<string> buttonsDown = new HashSet<string>();
        static HashSet<string> buttonsPressed = new HashSet<string>();
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static bool QuitRequested { get; internal set; }
        internal static float Now => (float)(frame * (double)FixedStep);

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double resumeAt;
            public long startedFrame;
        }

        public static void Reset()
        {
            foreach (GameObject go in world.ToArray()) if (!go.destroyedFlag) Kill(go);
            world = new List<GameObject>();
            toAwake = new List<MonoBehaviour>();
            routines = new List<Routine>();
            toDestroy = new List<Object>();
            scenes.Clear();
            pendingScene = null;
            activeScene = "";
            frame = 0;
            axes.Clear();
            keys.Clear();
            buttonsDown.Clear();
            buttonsPressed.Clear();
            prefs.Clear();
            QuitRequested = false;
            Physics2D.Reset();
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null);
            go.prefab = true;
            version++;
            return go;
        }

        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void PressButton(string name) => buttonsPressed.Add(name);

        public static void Run(float seconds)
        {
            long n = (long)Math.Round(seconds / FixedStep);
            for (long i = 0; i < n && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            buttonsDown = buttonsPressed;
            buttonsPressed = new HashSet<string>();
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour mb in scripts)
                if (!mb.started && Enabled(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame here because each frame is one fixed step;
            // Unity may run it zero, one or several times in a frame.
            foreach (MonoBehaviour mb in scripts) if (Runs(mb)) Send(mb, "FixedUpdate");
            Physics2D.Simulate();
            foreach (MonoBehaviour mb in scripts) if (Runs(mb)) Send(mb, "Update");
            RunRoutines();
            foreach (MonoBehaviour mb in scripts) if (Runs(mb)) Send(mb, "LateUpdate");
            // OnGUI is called once per frame here; Unity calls it once for each GUI event, such as
            // layout and repaint, so often several times a frame.
            foreach (MonoBehaviour mb in scripts) if (Runs(mb)) Send(mb, "OnGUI");
            FlushDestroys();
            if (pendingScene != null) LoadPending();
            frame++;
        }

        static bool Enabled(MonoBehaviour mb) => mb.enabled && !mb.IsDestroyed && mb.gameObject.activeInHierarchy;
        static bool Runs(MonoBehaviour mb) => mb.started && Enabled(mb);

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            return list;
        }

        // Live objects of the world: not destroyed and not prefabs.
        internal static IEnumerable<GameObject> Live()
        {
            for (int i = 0; i < world.Count; i++)
            {
                GameObject go = world[i];
                if (!go.destroyedFlag && !go.IsPrefab) yield return go;
            }
        }

        internal static void Register(GameObject go) { world.Add(go); version++; }

        internal static void Added(MonoBehaviour mb)
        {
            if (building) toAwake.Add(mb);
            else TryAwake(mb);
        }

        static void TryAwake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.IsDestroyed || mb.gameObject.IsPrefab || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) TryAwake(mb);
            foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, args.Length == 0 ? null : args);
                if (result is IEnumerator routine) StartRoutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{e.InnerException} (in {mb.GetType().Name}.{message} on {mb.name})");
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, it = it, startedFrame = frame };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError($"{e} (in a coroutine of {r.owner.GetType().Name} on {r.owner.name})");
                return false;
            }
            if (!more) return false;
            // Any yielded value but WaitForSeconds, a yielded coroutine among them, resumes on the
            // next frame here; Unity waits for a yielded coroutine to finish first.
            r.resumeAt = r.it.Current is WaitForSeconds w ? Now + w.seconds : 0;
            r.startedFrame = frame;
            return true;
        }

        static void RunRoutines()
        {
            List<Routine> current = routines;
            routines = new List<Routine>();
            foreach (Routine r in current)
            {
                if (r.owner.IsDestroyed || !r.owner.gameObject.activeInHierarchy) continue;
                if (r.startedFrame == frame || Now + 1e-4 < r.resumeAt || Advance(r)) routines.Add(r);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            List<Object> list = toDestroy;
            toDestroy = new List<Object>();
            foreach (Object o in list)
            {
                // A destroyed component other than Transform is removed here without OnDestroy,
                // which Unity sends to a script being destroyed; a destroyed Transform only gets a
                // flag and stays in place, where Unity refuses and logs an error.
                if (o is GameObject go) { if (!go.destroyedFlag) Kill(go); }
                else if (o is Component c && !(c is Transform)) { c.removed = true; c.gameObject.components.Remove(c); version++; }
                else o.destroyedFlag = true;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
            go.destroyedFlag = true;
            if (go.transform.parent != null && !go.transform.parent.gameObject.destroyedFlag) go.transform.parent.children.Remove(go.transform);
            world.Remove(go);
            version++;
        }

        internal static void LoadScene(string name) => pendingScene = name;

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded: the host registered no such scene.");
                return;
            }
            foreach (GameObject go in world.ToArray())
                if (!go.destroyedFlag && !go.keep && !go.prefab && go.transform.parent == null) Kill(go);
            activeScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            List<MonoBehaviour> list = toAwake;
            toAwake = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in list) TryAwake(mb);
            FlushDestroys();
        }

        // Instantiate: copies the object tree with every component and points references into the
        // original tree at the matching objects of the copy.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            if (!building) AwakeTree(copy);
            else foreach (Object o in map.Values) if (o is MonoBehaviour mb) toAwake.Add(mb);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            map[source.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // A script copies its public (serialized) fields; the engine's own components copy all.
            bool script = from is MonoBehaviour;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (script && !f.IsPublic)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && !a.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value is Array arr ? arr.Clone() : value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed step of 0.02 seconds here, so every frame counts as exactly that long;
        /// outside FixedUpdate, Unity gives the real time since the last frame.
        /// </summary>
        public static float deltaTime => Engine.FixedStep;
        public static float fixedDeltaTime => Engine.FixedStep;
        public static float time => Engine.Now;
    }

    public static class Input
    {
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws for an axis name that is not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => Engine.buttonsDown.Contains(buttonName);
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Engine.prefs[key] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
