// Stand-in for Unity's engine: the player loop, scenes, lifecycle, coroutines, Invoke timers and input feed.
// EngineHost is not Unity's API: the host program and the tests drive the engine through it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs the program's Unity-style objects for a host or tests. It keeps the engine's state in
    /// static fields: the clock, the root objects, the live behaviours, coroutines, Invoke timers
    /// and the destroy queues. Frame drives one frame in order: it runs posted actions and Start,
    /// then Update, coroutines, Invoke timers, LateUpdate, FixedUpdate and end-of-frame coroutines.
    /// After that, EndOfFrame destroys what is queued and loads any pending scene. Reset clears
    /// everything between runs, and Click, TypeText, Slide and the touch helpers feed outside input
    /// into the same flow.
    /// </summary>
    public static class EngineHost
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";

        // clock
        internal static double time, realTime;
        internal static float deltaTime;
        internal static int frameCount;
        internal static bool inFrame;

        // objects and scenes
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static int buildDepth;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "";
        static string pendingScene;
        static AsyncOperation pendingOp;

        // timers
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class InvokeEntry { public MonoBehaviour target; public string method; public double at; public float rate; public bool removed; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(double at, Object obj)> delayedDestroys = new List<(double, Object)>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        // input feed
        internal static readonly Queue<Action> inputSteps = new Queue<Action>();
        internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

        /// <summary>Set once the game quit (Application.Quit, at the end of that frame) or the host called Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        internal static bool QuitAsked;
        static bool quitHandled;

        // ---------------- scenes ----------------
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>SceneManager's loads: at the end of the current frame, or at once between frames unless async.</summary>
        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            // Outside a frame, a synchronous load here happens at once, inside the call. Unity's
            // SceneManager.LoadScene never loads immediately; the scene is loaded in the next
            // frame.
            if (!inFrame && !async) { LoadNow(name); op.Complete(); return op; }
            pendingScene = name; pendingOp = op;
            op.progressField = 0.9f;
            return op;
        }

        /// <summary>Destroys the old scene's roots (DontDestroyOnLoad ones stay), runs the builder, then Awake on what it made.</summary>
        static void LoadNow(string name)
        {
            foreach (var r in roots.ToArray())
                if (r.sceneField != DontDestroyScene) DestroyNow(r);
            activeScene = name;
            BeginBuild();
            try { scenes[name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndBuild(); }
        }

        internal static void BeginBuild() => buildDepth++;
        internal static void EndBuild()
        {
            if (--buildDepth > 0) return;
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var b in list) if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Awaken(b);
        }

        // ---------------- object registry ----------------
        internal static void AddRoot(GameObject go)
        {
            if (go.isAsset || roots.Contains(go)) return;
            if (go.sceneField != DontDestroyScene) go.sceneField = activeScene;
            roots.Add(go);
        }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static int RootIndex(GameObject go) => roots.Where(r => r.sceneField == go.sceneField).ToList().IndexOf(go);
        internal static IEnumerable<GameObject> SceneRoots() => roots.Where(r => !r.destroyed).ToArray();

        public static IEnumerable<GameObject> Roots => SceneRoots();

        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var r in SceneRoots())
            {
                if (r.name != parts[0]) continue;
                if (parts.Length == 1) return r;
                var t = r.transform.Find(parts[1]);
                if (!(t is null)) return t.gameObject;
            }
            return null;
        }

        /// <summary>Components of a type (or GameObjects) on active objects of the loaded scenes.</summary>
        internal static IEnumerable<Object> FindObjects(Type type) =>
            SceneRoots().SelectMany(r => r.Hierarchy(false))
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.GetComponents(type));

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.isAsset) return;
            if (buildDepth > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (var g in Subtree(go))
            {
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (active)
                    {
                        if (buildDepth > 0 && !mb.awoken) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); continue; }
                        if (!mb.awoken) Awaken(mb);
                        else if (mb.enabledField) Call(mb, "OnEnable");
                    }
                    else
                    {
                        if (mb.awoken && mb.enabledField) Call(mb, "OnDisable");
                        StopCoroutines(mb, c => true);
                    }
                }
            }
        }

        /// <summary>go and its descendants whose own activeSelf is on (those below an inactive child keep their state).</summary>
        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToArray())
                if (c.gameObject.activeSelfField)
                    foreach (var g in Subtree(c.gameObject)) yield return g;
        }

        // ---------------- destruction ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            // always deferred (also outside a frame): callers count on children staying until the frame's end
            if (t > 0f) delayedDestroys.Add((time + t, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    var all = AllBelow(go).ToList();
                    foreach (var g in all)
                        foreach (var mb in g.components.OfType<MonoBehaviour>())
                            if (mb.awoken && mb.enabledField && g.activeInHierarchy && !mb.destroyed) Call(mb, "OnDisable");
                    foreach (var g in all)
                        foreach (var mb in g.components.OfType<MonoBehaviour>())
                            if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                    if (go.transform.parentField is null) roots.Remove(go); else go.transform.parentField.children.Remove(go.transform);
                    foreach (var g in all)
                    {
                        foreach (var c in g.components) Forget(c);
                        g.destroyed = true;
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb2 && mb2.awoken)
                    {
                        if (mb2.enabledField && c.gameObject.activeInHierarchy) Call(mb2, "OnDisable");
                        Call(mb2, "OnDestroy");
                    }
                    c.gameObject.components.Remove(c);
                    Forget(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static IEnumerable<GameObject> AllBelow(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToArray())
                foreach (var g in AllBelow(c.gameObject)) yield return g;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                pendingAwake.Remove(mb);
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
        }

        // ---------------- reflection calls ----------------
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
            return methods[key] = m;
        }

        /// <summary>Calls a message method (Awake, Update, ...) if the behaviour has it; an exception is logged as Unity does.</summary>
        internal static void Call(Behaviour b, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(b.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, hasArg ? new[] { arg } : null);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
        {
            if (FindMethod(mb.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { target = mb, method = name, at = time + Math.Max(0f, delay), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes) if (e.target == (object)mb && (name == null || e.method == name)) e.removed = true;
            invokes.RemoveAll(e => e.removed);
        }
        internal static bool IsInvoking(MonoBehaviour mb, string name) =>
            invokes.Any(e => !e.removed && e.target == (object)mb && (name == null || e.method == name));

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                int guard = 0;
                while (!e.removed && e.at <= time && guard++ < 1000)
                {
                    if (e.target.destroyed) { e.removed = true; break; }
                    if (e.rate > 0f) e.at += e.rate; else if (e.rate == 0f) e.at = time + 1e-9; else e.removed = true;
                    Call(e.target, e.method);
                    if (e.rate == 0f) break;
                }
            }
            invokes.RemoveAll(e => e.removed);
        }

        // ---------------- coroutines ----------------
        static readonly object NextFrame = new object();
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines) if (c.owner == (object)owner && !c.done && match(c)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; break; }
                if (c.done) break;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; break; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                if (y is CustomYieldInstruction cy && !cy.keepWaiting) continue;
                c.wait = y ?? NextFrame;
                c.waitFrame = frameCount;
                if (y is WaitForSeconds ws) c.waitUntil = time + ws.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame || c.waitFrame < frameCount;
                case WaitForSeconds _: return time >= c.waitUntil;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return c.waitFrame < frameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (endOfFrame != c.wait is WaitForEndOfFrame) continue;
                if (Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------------- the frame ----------------
        public static void Post(Action a) { if (a != null) posted.Enqueue(a); }

        public static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Frame called inside a frame");
            inFrame = true;
            try
            {
                frameCount++;
                deltaTime = dt * Time.timeScale;
                time += deltaTime;
                realTime += dt;

                while (posted.TryDequeue(out var a))
                {
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.awoken && b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy && !Doomed(b))
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                Input.BeginFrame();
                ForEachLive("Update");
                RunCoroutines(false);
                RunInvokes();
                ForEachLive("LateUpdate");
                // FixedUpdate runs exactly once per frame here, after LateUpdate, whatever dt is.
                // In Unity it runs zero or more times per frame on a fixed timestep, before
                // Update.
                ForEachLive("FixedUpdate");
                RunCoroutines(true);
                EndOfFrame();
            }
            finally { inFrame = false; }
        }

        /// <summary>Queued for destruction (itself, its object or a parent): such a behaviour gets no Start.</summary>
        static bool Doomed(Component c)
        {
            if (destroyQueue.Count == 0) return false;
            if (destroyQueue.Contains(c)) return true;
            for (var t = c.transform; !(t is null); t = t.parentField) if (destroyQueue.Contains(t.gameObject)) return true;
            return false;
        }

        static void ForEachLive(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        /// <summary>Destroy queue, timed destroys, quit handlers and the pending scene load.</summary>
        static void EndOfFrame()
        {
            for (int i = 0; i < delayedDestroys.Count; i++)
                if (delayedDestroys[i].at <= time) { destroyQueue.Add(delayedDestroys[i].obj); delayedDestroys.RemoveAt(i--); }
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (QuitAsked && !quitHandled) Quit();
            if (pendingScene != null && pendingOp.allowSceneActivation)
            {
                var (name, op) = (pendingScene, pendingOp);
                pendingScene = null; pendingOp = null;
                inFrame = false;
                LoadNow(name);
                op.Complete();
            }
        }

        /// <summary>Runs an outside event (a click, typed text) as Unity's event system does inside a frame, then the frame's end work.</summary>
        static void AsEvent(Action a)
        {
            bool outer = inFrame;
            inFrame = true;
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
            finally
            {
                if (!outer) { try { EndOfFrame(); } finally { inFrame = false; } }
            }
        }

        public static void Advance(float seconds, float step = 0.05f)
        {
            double moved = 0;
            while (moved < seconds - 1e-6)
            {
                float dt = (float)Math.Min(step, seconds - moved);
                Frame(dt);
                moved += dt;
            }
        }

        public static bool RunUntil(Func<bool> condition, float maxWallSeconds = 15f)
        {
            var sw = Stopwatch.StartNew();
            double last = 0;
            while (true)
            {
                if (condition()) return true;
                if (sw.Elapsed.TotalSeconds > maxWallSeconds) return false;
                Thread.Sleep(5);
                double now = sw.Elapsed.TotalSeconds;
                Frame((float)(now - last));
                last = now;
            }
        }

        public static void Reset()
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Reset called inside a frame");
            foreach (var r in roots.ToArray()) { try { DestroyNow(r); } catch (Exception e) { Debug.LogException(e); } }
            roots.Clear(); behaviours.Clear(); pendingAwake.Clear(); buildDepth = 0;
            coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); delayedDestroys.Clear();
            while (posted.TryDequeue(out _)) { }
            inputSteps.Clear(); keysNext.Clear(); Input.ResetState();
            time = realTime = 0; deltaTime = 0; frameCount = 0;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            activeScene = ""; pendingScene = null; pendingOp = null;
            QuitRequested = false; QuitAsked = false; quitHandled = false;
            EventSystem.currentField = null;
        }

        // ---------------- prefs ----------------
        public static string PrefsPath
        {
            get => PlayerPrefs.path;
            set { PlayerPrefs.path = value; PlayerPrefs.Reload(); }
        }

        // ---------------- input and events from outside ----------------
        static GameObject Require(string path)
        {
            var go = Find(path) ?? throw new InvalidOperationException("no object at '" + path + "'");
            if (!go.activeInHierarchy) throw new InvalidOperationException("'" + path + "' is not active");
            return go;
        }

        public static void Click(string path)
        {
            var go = Require(path);
            var button = go.GetComponent<Button>() ?? throw new InvalidOperationException("'" + path + "' has no Button");
            if (!button.enabled || !button.interactable) throw new InvalidOperationException("'" + path + "' is not interactable");
            AsEvent(() =>
            {
                EventSystem.current?.SetSelectedGameObject(go);
                button.onClick.Invoke();
            });
        }

        public static void TypeText(string path, string text)
        {
            var field = Require(path).GetComponent<InputField>() ?? throw new InvalidOperationException("'" + path + "' has no InputField");
            AsEvent(() =>
            {
                EventSystem.current?.SetSelectedGameObject(field.gameObject);
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            });
        }

        /// <summary>Moves a Slider, or a Scrollbar (a swipe letting go at that value).</summary>
        public static void Slide(string path, float value)
        {
            var go = Require(path);
            var slider = go.GetComponent<Slider>();
            var bar = go.GetComponent<Scrollbar>();
            if (slider == null && bar == null) throw new InvalidOperationException("'" + path + "' has no Slider or Scrollbar");
            AsEvent(() => { if (slider != null) slider.value = value; else bar.value = value; });
        }

        public static void Tap(Vector3 screenPoint)
        {
            inputSteps.Enqueue(() => Input.SetTouch(screenPoint, TouchPhase.Began));
            inputSteps.Enqueue(() => Input.SetTouch(screenPoint, TouchPhase.Ended));
        }

        /// <summary>Presses at `from`, moves over `frames` frames and releases at `to` (a drag; a short one is a fling).</summary>
        public static void Drag(Vector3 from, Vector3 to, int frames)
        {
            inputSteps.Enqueue(() => Input.SetTouch(from, TouchPhase.Began));
            for (int i = 1; i <= frames; i++)
            {
                var p = Vector3.Lerp(from, to, (float)i / frames);
                inputSteps.Enqueue(() => Input.SetTouch(p, TouchPhase.Moved));
            }
            inputSteps.Enqueue(() => Input.SetTouch(to, TouchPhase.Ended));
        }

        /// <summary>Taps an object at its screen point; a UI Button under it is clicked on release, as the event system does.</summary>
        public static void TapObject(GameObject go)
        {
            var p = ScreenPointOf(go);
            var button = go.GetComponent<Button>();
            inputSteps.Enqueue(() => Input.SetTouch(p, TouchPhase.Began));
            inputSteps.Enqueue(() =>
            {
                Input.SetTouch(p, TouchPhase.Ended);
                if (button && button.interactable) { EventSystem.current?.SetSelectedGameObject(go); button.onClick.Invoke(); }
            });
        }

        /// <summary>A UI object's position is already its screen point (an overlay canvas); others go through Camera.main.</summary>
        public static Vector3 ScreenPointOf(GameObject go)
        {
            if (go.GetComponent<Graphic>() != null) return go.transform.position;
            var cam = Camera.main ?? throw new InvalidOperationException("no main camera");
            return cam.WorldToScreenPoint(go.transform.position);
        }

        public static void PressKey(KeyCode k) => keysNext.Add(k);

        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnApplicationPause", paused, true);
        }

        public static void Quit()
        {
            if (quitHandled) return;
            quitHandled = true;
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnApplicationQuit");
            QuitRequested = true;
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components' serialized fields, references inside pointing at the copies.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            EngineHost.BeginBuild();
            try
            {
                var root = CopyTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, true);
                foreach (var v in map.Values) (v as Component)?.OnCloned();
                var t = root.transform;
                if (pos.HasValue)
                {
                    if (!(parent is null)) t.AttachRaw(parent); else EngineHost.AddRoot(root);
                    t.position = pos.Value; t.rotation = rot.Value;
                }
                else if (!(parent is null))
                {
                    if (worldStays) { var p = srcGo.transform.position; var r = srcGo.transform.rotation; t.AttachRaw(parent); t.position = p; t.rotation = r; }
                    else t.AttachRaw(parent);
                }
                else
                {
                    EngineHost.AddRoot(root);
                    t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation;
                }
                foreach (var v in map.Values) if (v is Component c) EngineHost.ComponentAdded(c);
                return original is GameObject ? root : (Object)map[original];
            }
            finally { EngineHost.EndBuild(); }
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false, false) { tag = src.tag, layer = src.layer };
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            if (!(parent is null)) go.transform.AttachRaw(parent);
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.CreateComponent(c.GetType());
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool top)
        {
            for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !Serialized(f)) continue;
                    if (f.IsInitOnly && !engineType) continue;
                    if (!engineType && !SerializableType(f.FieldType)) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, engineType, 0));
                }
            }
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.Assembly == engine && t.IsValueType) return true;
            return UserSerializable(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract;
        }

        /// <summary>A [Serializable] class of the game's own (not the runtime's collections and the like).</summary>
        static bool UserSerializable(Type t) => t.IsSerializable && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        static object Copy(object v, Dictionary<object, object> map, bool engineType, int depth)
        {
            switch (v)
            {
                // A null reference is copied as null here, including a custom-class field, array
                // or List. Unity's serializer has no null for these: a null custom-class field
                // comes back as a new instance, and a null array or list comes back empty.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Events.UnityEventBase ev: return ev.CloneFor(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, engineType, depth + 1), i);
                    return arr;
            }
            var t = v.GetType();
            if (t.IsValueType || t.IsPrimitive) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) list.Add(Copy(x, map, engineType, depth + 1));
                return list;
            }
            if (engineType || depth > 7 || !UserSerializable(t) || typeof(Delegate).IsAssignableFrom(t)) return v;
            // The copy is built from the value's runtime type, so a derived instance stays
            // derived. Without SerializeReference, Unity serializes a custom-class field as its
            // declared type, and any subclass data is lost on Instantiate.
            var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
