// Host hooks of the Unity engine stand-in, not Unity API: register the build list and Resources, set the
// prefs file, load a scene, step one frame, press a key for a frame, reset everything. It runs the
// life cycle as Unity does: Awake/OnEnable after a scene or prefab copy is built, Start before the first
// Update, FixedUpdate, Update, coroutines, Invoke and delayed Destroy in scaled time, loads after the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.02f;
        public static bool QuitRequested;
        internal static float now;
        internal static int frame, active = -1;
        static int next = -1;
        internal static List<Component> pending = new List<Component>();
        internal static List<Timer> timers = new List<Timer>();
        static List<Routine> routines = new List<Routine>();
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal class Timer { internal Object target; internal string method; internal float at, repeat; }
        class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal float at; internal int frame; }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static void AddPrefab(string path, Func<GameObject> make) => prefabs[path] = make;
        public static void SetPrefsFile(string path) => PlayerPrefs.Open(path);

        internal static Object LoadResource(string path) =>
            prefabs.TryGetValue(path, out Func<GameObject> make) ? new Prefab { name = path, make = make } : null;

        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) Console.WriteLine("Error: scene '" + name + "' is not in the build list");
            return i;
        }
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;
        internal static void RequestLoad(int index) { if (SceneName(index) != null) next = index; }

        // Loads at once: every root object not kept is destroyed, the scene is built, then woken.
        public static void LoadScene(string name)
        {
            int i = SceneIndex(name);
            if (i >= 0) Load(i);
        }

        static void Load(int index)
        {
            next = -1;
            foreach (GameObject g in GameObject.all.ToList()) if (g.transform.parent == null && !g.kept) Kill(g);
            active = index;
            scenes[index].build();
            Wake();
        }

        internal static void Wake()
        {
            List<Component> built = pending.ToList();
            pending.Clear();
            foreach (Component c in built) c.state = 1;
            foreach (Component c in built) if (c && c.state == 1 && c.gameObject.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            c.state = 2;
            if (!(c is MonoBehaviour b)) return;
            Call(b, "Awake");
            if (b && b.enabled) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToList())
            {
                if (c.state == 1) Awaken(c);
                else if (c.state == 2 && c is MonoBehaviour b && b.enabled) Call(b, "OnEnable");
            }
            foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.self) Activate(t.gameObject);
        }

        public static void Step()
        {
            frame++;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                if (b && !b.started && b.enabled && b.state == 2 && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Unity runs FixedUpdate on its own fixed timestep, zero or several times in a frame;
            // this host runs it exactly once per stepped frame, and only while timeScale is above
            // zero.
            if (Time.timeScale > 0) foreach (MonoBehaviour b in Live()) Run(b, "FixedUpdate");
            foreach (MonoBehaviour b in Live()) Run(b, "Update");
            foreach (Routine r in routines.ToList()) if (routines.Contains(r) && frame > r.frame && now >= r.at) Advance(r);
            foreach (Timer t in timers.ToList()) if (timers.Contains(t) && now >= t.at) Fire(t);
            if (next >= 0) Load(next);
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
            Step();
            keys.Remove(key);
        }

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToList()) Kill(g);
            pending.Clear(); timers.Clear(); routines.Clear(); scenes.Clear(); prefabs.Clear(); keys.Clear();
            now = 0; frame = 0; active = -1; next = -1;
            QuitRequested = false;
            Time.timeScale = 1;
            PlayerPrefs.Open(null);
        }

        static IEnumerable<MonoBehaviour> Live() => GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void Run(MonoBehaviour b, string method)
        {
            if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        // Unity's message call: private methods too; an exception is printed and the game goes on.
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frame;
            // Only WaitForSeconds delays a coroutine here; any other yielded value resumes it on
            // the next frame, whereas Unity keeps a coroutine that yields a nested coroutine
            // waiting until that one finishes.
            r.at = r.body.Current is WaitForSeconds w ? now + w.seconds : now;
        }

        // Coroutines stop when their object is destroyed or deactivated.
        internal static void StopRoutines() => routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);

        internal static void AddTimer(Object target, string method, float time, float repeat) =>
            timers.Add(new Timer { target = target, method = method, at = now + time, repeat = repeat });

        static void Fire(Timer t)
        {
            if (t.repeat < 0 || !t.target) timers.Remove(t);
            else t.at += t.repeat;
            if (t.method == null) Kill(t.target);
            else if (t.target) Call((Behaviour)t.target, t.method);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0) AddTimer(obj, null, t, -1f);
            else Kill(obj);
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            // Destruction takes effect at once here and sends neither OnDisable nor OnDestroy;
            // Unity delays destruction to the end of the current frame and sends both messages.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList()) Kill(c.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                GameObject.all.Remove(g);
            }
            StopRoutines();
        }
    }
}
