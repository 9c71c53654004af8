// Stand-in for the Unity engine: the frame loop, messages sent by name, coroutines and destroys,
// with the calls the host (example/) uses to run frames and to start over.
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
        const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>Runs one frame: Starts, FixedUpdate (not while time stands), Update, coroutines,
        /// destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame advances time by a fixed 1/60 s times timeScale, whereas Unity uses the
            // real time elapsed since the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in LiveScripts().Where(s => !s.started).ToList()) {
                if (IsLive(script)) {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            if (Time.timeScale > 0) {
                // Here FixedUpdate runs once per frame whenever timeScale is above 0, whereas
                // Unity runs it on its own fixed timestep, which can mean zero, one or several
                // times in a frame.
                SendToAll("FixedUpdate");
            }
            SendToAll("Update");
            foreach (Coroutine c in coroutines.ToList()) {
                if (!IsRunning(c)) {
                    coroutines.Remove(c);
                } else if (frame > c.yieldedFrame && Time.time >= c.resumeAt) {
                    Step(c);
                }
            }
            foreach (Object o in destroyQueue.ToList()) {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>Removes every object, kept ones too, and sets time and input back, so that a
        /// run can start again from scene 0.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            coroutines.Clear();
            SceneManager.Reset();
            Time.timeScale = 1f;
            Time.time = 0f;
            Input.Reset();
            Cursor.lockState = CursorLockMode.None;
#pragma warning disable CS0618
            Screen.lockCursor = false;
#pragma warning restore CS0618
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) {
                e = e.InnerException;
            }
            Console.Error.WriteLine("exception " + e.GetType().Name + ": " + e.Message);
        }

        static IEnumerable<MonoBehaviour> LiveScripts() =>
            objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(s => s.enabled && !s.destroyed);

        static bool IsLive(MonoBehaviour script) => script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour script in LiveScripts().ToList()) {
                if (IsLive(script) && script.started) {
                    Send(script, message);
                }
            }
        }

        /// <summary>Sends a message by name, public or private, to an enabled script on an active
        /// object; an exception is printed and the frame goes on, as in Unity.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour script) || !IsLive(script)) {
                return;
            }
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method)) {
                for (Type t = type; t != null && method == null; t = t.BaseType) {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            try {
                method?.Invoke(target, args);
            } catch (Exception e) {
                LogException(e);
            }
        }

        internal static void SendToObject(GameObject target, string message, params object[] args)
        {
            if (target.activeInHierarchy) {
                foreach (Component c in target.components.ToList()) {
                    Send(c, message, args);
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour script && !script.awoken) {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void AwakeTree(GameObject root)
        {
            if (!root.activeInHierarchy) {
                return;
            }
            foreach (Component c in root.components.ToList()) {
                Awake(c);
            }
            foreach (Transform child in root.transform.children.ToList()) {
                AwakeTree(child.gameObject);
            }
        }

        internal static T InChildren<T>(GameObject root)
        {
            if (!root.activeInHierarchy) {
                return default;
            }
            T found = root.GetComponent<T>();
            foreach (Transform child in root.transform.children) {
                if (found != null) {
                    break;
                }
                found = InChildren<T>(child.gameObject);
            }
            return found;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go) {
                foreach (Transform child in go.transform.children.ToList()) {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components) {
                    c.destroyed = true;
                }
                go.transform.parent = null;
                objects.Remove(go);
            } else if (obj is Transform t) {
                DestroyNow(t.gameObject);
            } else if (obj is Component c) {
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform))) {
                var made = (Component)c.ShallowCopy();
                made.gameObject = copy;
                if (made is MonoBehaviour script) {
                    script.awoken = script.started = false;
                }
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>Points a copy's references into the original at the matching parts of the copy.</summary>
        internal static void Remap(Object made, Dictionary<Object, Object> map)
        {
            if (!(made is Component) || made is Transform) {
                return;
            }
            for (Type t = made.GetType(); t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(made);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) {
                        f.SetValue(made, mapped);
                    } else if (value is Object[] array) {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++) {
                            if (copied[i] is Object item && map.TryGetValue(item, out Object m)) {
                                copied[i] = m;
                            }
                        }
                        f.SetValue(made, copied);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool IsRunning(Coroutine c) => coroutines.Contains(c) && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy;

        // Runs to the next yield; a wait of 0 s or a null yield resumes on the next frame.
        static void Step(Coroutine c)
        {
            bool more;
            try {
                more = c.routine.MoveNext();
            } catch (Exception e) {
                LogException(e);
                more = false;
            }
            if (!more) {
                coroutines.Remove(c);
                return;
            }
            c.yieldedFrame = frame;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
            // WaitUntil or another coroutine, resumes it on the next frame, whereas Unity waits
            // for the condition or for that coroutine to finish.
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal static void Unload()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) {
                DestroyNow(o);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>
        /// Objects kept across loads are still roots here and are returned with the rest, whereas
        /// Unity keeps objects marked DontDestroyOnLoad in a separate scene of their own.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildOrder = new List<(string, Action)>();
        static string active = "";
        static string pending;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>For the host: adds a scene to the build order, made by code instead of a file;
        /// a name given again replaces its maker.</summary>
        public static void Register(string name, Action build)
        {
            int index = buildOrder.FindIndex(s => s.name == name);
            if (index >= 0) {
                buildOrder[index] = (name, build);
            } else {
                buildOrder.Add((name, build));
            }
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void LoadScene(int sceneBuildIndex) => pending = buildOrder[sceneBuildIndex].name;

        internal static void Reset()
        {
            active = "";
            pending = null;
        }

        internal static void LoadPending()
        {
            if (pending == null) {
                return;
            }
            string name = pending;
            pending = null;
            int index = buildOrder.FindIndex(s => s.name == name);
            if (index < 0) {
                Console.Error.WriteLine("scene '" + name + "' is not in the build order");
                return;
            }
            Engine.Unload();
            active = name;
            buildOrder[index].build();
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
