// Stand-in for the Unity engine: the host's part (Engine: launch, frame loop, lifecycle calls,
// coroutines, scene loading, the screen dump with colours, clicks), SceneManager and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Errors = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();   // creation order
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> pending = new List<GameObject>();            // built, not yet woken
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static IDictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool building;
        static string sceneToLoad;
        internal static string activeScene = "";

        public static void Launch(IDictionary<string, Action> sceneList, string firstScene)
        {
            foreach (GameObject go in objects) {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pending.Clear();
            Errors.Clear();
            sceneToLoad = null;
            Time.Reset();
            Input.Release();
            DG.Tweening.DOTween.KillAll();
            scenes = sceneList;
            Build(firstScene);
        }

        // Builds a scene with no lifecycle calls, then wakes its objects in creation order.
        static void Build(string scene)
        {
            activeScene = scene;
            building = true;
            try { scenes[scene](); }
            catch (Exception e) { Report(e); }
            finally { building = false; }
            GameObject[] built = pending.ToArray();
            pending.Clear();
            foreach (GameObject go in built) Sync(go, false);
        }

        public static void Frame()
        {
            Time.Advance();
            Input.Latch();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once a frame and LateUpdate is never called, while in Unity
            // FixedUpdate runs as often as the fixed timestep needs, which can be zero or several
            // times a frame.
            foreach (MonoBehaviour b in behaviours.ToArray()) Tick(b, "FixedUpdate");
            foreach (MonoBehaviour b in behaviours.ToArray()) Tick(b, "Update");
            StepCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            if (sceneToLoad != null) {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null && !go.keep) Destroy(go);
                Build(scene);
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Tick(MonoBehaviour b, string method)
        {
            if (!b.live || b.destroyed) return;
            if (!b.started) {
                b.started = true;
                Call(b, "Start");
                if (!b.live || b.destroyed) return;
            }
            Call(b, method);
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.destroyed) Call(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            // Only OnApplicationQuit runs here, while Unity goes on to disable and destroy every
            // object when the player quits.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.destroyed) Call(b, "OnApplicationQuit");
        }

        // The active GameObject named name with an enabled Button: runs its onClick.
        public static bool Click(string name)
        {
            foreach (GameObject go in objects.ToArray()) {
                if (go.name != name || !go.activeInHierarchy) continue;
                Button button = go.GetComponent<Button>();
                if (button == null || !button.enabled) continue;
                try { button.onClick.Invoke(); }
                catch (Exception e) { Report(e); }
                return true;
            }
            return false;
        }

        internal static void Report(Exception e)
        {
            string s = e.ToString();
            Debug.LogError(s);
            Errors.Add(s);
        }

        // ---- lifecycle ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building) pending.Add(go);
        }

        internal static void Track(MonoBehaviour b) { behaviours.Add(b); }

        internal static void Added(MonoBehaviour b)
        {
            Track(b);
            Sync(b.gameObject, false);
        }

        // Brings the behaviours of go (and its children if deep) in line with their state:
        // Awake once when first active in the hierarchy, then OnEnable/OnDisable on each change.
        internal static void Sync(GameObject go, bool deep)
        {
            if (building || go.destroyed || go.dying) return;
            foreach (Component c in go.components.ToArray()) {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                if (!b.awoken && go.activeInHierarchy) {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool want = b.awoken && b.enabled && !b.destroyed && !go.dying && go.activeInHierarchy;
                if (want && !b.live) {
                    b.live = true;
                    Call(b, "OnEnable");
                } else if (!want && b.live) {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            }
            if (deep)
                foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject, true);
        }

        /// <summary>
        /// The removal, with its OnDisable and OnDestroy calls, happens within this call, while
        /// Unity delays a destruction asked for with Object.Destroy until the current frame's
        /// update has ended.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform t) obj = t.gameObject;
            if (obj is GameObject go) DestroyTree(go);
            else if (obj is Component c) {
                if (c is MonoBehaviour b) {
                    if (b.live) { b.live = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            } else obj.destroyed = true;
        }

        // OnDisable, then OnDestroy, over the whole tree; then every object in it is gone.
        static void DestroyTree(GameObject root)
        {
            if (root.dying) return;
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree) go.dying = true;
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            root.transform.Unlink();
            foreach (GameObject go in tree) {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
                pending.Remove(go);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        // Calls a lifecycle method by name (public or private, inherited too); an exception is
        // logged and kept in Errors. An IEnumerator result (IEnumerator Start) runs as a coroutine.
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args);
            if (m == null) return;
            try {
                if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine(b, routine);
            } catch (TargetInvocationException e) {
                Report(e.InnerException ?? e);
            }
        }

        static MethodInfo Find(Type type, string name, object[] args)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                Type[] types = Type.GetTypeArray(args);
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                methods[key] = m;
            }
            return m;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Resume(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        // Runs to the next yield; a yielded IEnumerator runs nested.
        static void Resume(Coroutine c)
        {
            while (c.stack.Count > 0) {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.yieldFrame = Time.frameCount;
                return;
            }
            c.done = true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.done) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                // Every yielded value but an AsyncOperation, a yielded Coroutine or null included,
                // waits exactly one frame here, while Unity waits for a yielded Coroutine to run
                // to its end.
                bool ready = c.wait is AsyncOperation op ? op.isDone
                    : Time.frameCount > c.yieldFrame;
                if (ready) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes ----

        internal static void RequestLoad(string scene)
        {
            if (scenes.ContainsKey(scene)) sceneToLoad = scene;
            else Report(new ArgumentException("Scene '" + scene + "' is not in the scene list"));
        }

        // ---- the screen ----

        // One line per active, visible text or sprite, in hierarchy order: the object's name, the
        // text in quotes or the sprite's name in brackets, the world position and the z rotation.
        public static string Dump()
        {
            var sb = new StringBuilder();
            if (Camera.main != null) sb.Append("Camera ").Append(Hex(Camera.main.backgroundColor)).Append('\n');
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Dump(go, sb);
            return sb.ToString();
        }

        static void Dump(GameObject go, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components) {
                string what = null;
                Color color = Color.white;
                bool on = true;
                if (c is Text t) { what = Quote(t.text); color = t.color; on = t.enabled; }
                else if (c is TextMesh tm) { what = Quote(tm.text); color = tm.color; }
                else if (c is TMPro.TextMeshPro tp) what = Quote(tp.text);
                else if (c is Image im) { what = SpriteName(im.sprite); color = im.color; on = im.enabled; }
                else if (c is SpriteRenderer sr) { what = SpriteName(sr.sprite); color = sr.color; on = sr.enabled; }
                if (what == null || !on || color.a <= 0 || Hidden(go.transform)) continue;
                Vector3 p = go.transform.position;
                int rot = (int)Math.Round(go.transform.rotation.eulerAngles.z) % 360;
                sb.Append(go.name).Append(' ').Append(what).Append(" (").Append(Round(p.x)).Append(", ").Append(Round(p.y)).Append(')');
                if (rot != 0) sb.Append(" rot ").Append(rot);
                if (Hex(color) != "#FFFFFF") sb.Append(' ').Append(Hex(color));
                sb.Append('\n');
            }
            foreach (Transform child in go.transform.children.ToArray()) Dump(child.gameObject, sb);
        }

        static string Quote(string text) { return string.IsNullOrEmpty(text) ? null : "\"" + text.Replace("\n", "\\n") + "\""; }
        static string SpriteName(Sprite s) { return s == null ? null : "[" + s.name + "]"; }
        static string Hex(Color c) { return "#" + Byte(c.r).ToString("X2") + Byte(c.g).ToString("X2") + Byte(c.b).ToString("X2"); }
        static int Byte(float f) { return (int)Math.Round(Mathf.Clamp01(f) * 255); }
        static string Round(float f) { return ((int)Math.Round(f, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture); }

        // A zero world scale, a disabled Canvas or a CanvasGroup at alpha 0 on the way up hides it.
        static bool Hidden(Transform t)
        {
            Vector3 s = t.lossyScale;
            if (Math.Abs(s.x) < 1e-6f || Math.Abs(s.y) < 1e-6f) return true;
            for (; t != null; t = t.parent) {
                Canvas canvas = t.GetComponent<Canvas>();
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if ((canvas != null && !canvas.enabled) || (group != null && group.enabled && group.alpha <= 0)) return true;
            }
            return false;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int yieldFrame;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // LoadScene takes effect at the end of the frame: every root not kept by DontDestroyOnLoad is
    // destroyed and the named scene of the host's list is built and woken.
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
