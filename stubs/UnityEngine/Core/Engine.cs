// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives. It keeps the
// live objects, calls the lifecycle messages as Unity does (Awake and OnEnable when a component
// comes alive on an active object, Start before its first Update, FixedUpdate / Update /
// LateUpdate each frame, OnDisable, OnDestroy), runs coroutines and Invoke, destroys at the end of
// the frame and loads the scenes the host registered. An exception in a callback is logged and the
// loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every live GameObject and MonoBehaviour in static lists and drives them from Frame,
    /// which the host calls with a time step. Each frame runs pending Starts, then fixed steps
    /// (FixedUpdate, physics, WaitForFixedUpdate coroutines), then Update, Invoke, ordinary
    /// coroutines, LateUpdate, end-of-frame coroutines, due destroys, async loads and finally a
    /// pending scene. GameObject and Behaviour report changes through Added, ActiveChanged and
    /// EnabledChanged, which call Awake, OnEnable and OnDisable unless a deferral is open. A scene
    /// load, or anything built between BeginDefer and EndDefer, is woken in one pass once it is
    /// complete. Message methods are found by reflection and cached per type and name. Loops run on
    /// array copies, so callbacks may add or destroy objects while a loop runs.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> AllGameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static bool inFrame;
        static string pendingScene;
        static float fixedAccumulator;
        static GameObject prefabs;
        internal static string activeScene = "";

        class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }

        // Host side: scenes, prefab templates and the frame loop.
        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;

        public static GameObject NewPrefab(string name)
        {
            if (prefabs == null)
            {
                prefabs = new GameObject("Prefabs");
                prefabs.SetActive(false);
                prefabs.dontDestroyOnLoad = true;
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(prefabs.transform, false);
            return go;
        }

        // Host side: ends every object, DontDestroyOnLoad ones and prefabs too, for a fresh start.
        public static void Reset()
        {
            foreach (GameObject go in AllGameObjects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            destroyQueue.Clear();
            invokes.Clear();
            loads.Clear();
            pendingScene = null;
            Time.timeScale = 1f;
            Input.Reset();
            fixedAccumulator = 0f;
        }

        // Host side: the player leaves the game, as on a phone: every active behaviour loses focus.
        public static void LoseFocus()
        {
            // Only OnApplicationFocus(false) is sent. Unity on a phone also sends
            // OnApplicationPause(true) when the app goes to the background.
            foreach (MonoBehaviour mb in Snapshot()) if (mb.onEnableCalled && !mb.destroyed) Message(mb, "OnApplicationFocus", false);
        }

        internal static bool IsPrefab(GameObject go) => prefabs != null && go.transform.root == prefabs.transform;

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += 1f / 60f) Frame(1f / 60f);
        }

        public static void Frame(float dt)
        {
            inFrame = true;
            Time.Advance(dt);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in Snapshot()) if (Runs(mb)) Guard(mb.fixedUpdate);
                Physics.Simulate();
                ResumeCoroutines(typeof(WaitForFixedUpdate));
                Time.inFixedStep = false;
            }
            RunStarts();
            foreach (MonoBehaviour mb in Snapshot()) if (Runs(mb)) Guard(mb.update);
            RunInvokes();
            ResumeCoroutines(null);
            foreach (MonoBehaviour mb in Snapshot()) if (Runs(mb)) Guard(mb.lateUpdate);
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            inFrame = false;
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress rises by a fixed 0.3 per frame, capped at 0.9. A load with activation
                // allowed therefore finishes on its third frame (0.3, 0.6, 0.9). In Unity,
                // progress follows the real load instead.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadNow(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        static MonoBehaviour[] Snapshot() => behaviours.ToArray();
        static bool Runs(MonoBehaviour mb) => mb.started && mb.onEnableCalled && !mb.destroyed;

        static void Guard(Action a)
        {
            if (a == null) return;
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Snapshot())
                if (!mb.started && mb.onEnableCalled && !mb.destroyed)
                {
                    mb.started = true;
                    Message(mb, "Start", null);
                }
        }

        // Scenes.
        internal static void LoadScene(string name)
        {
            if (inFrame) pendingScene = name;
            else LoadNow(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            loads.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            if (!sceneBuilders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in AllGameObjects.ToArray())
                if (go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => !d.obj);
            activeScene = name;
            deferDepth++;
            try { builder(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { deferDepth--; }
            foreach (GameObject go in AllGameObjects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        // Building a hierarchy (scene load, Instantiate) without lifecycle calls until it is complete.
        internal static void BeginDefer() => deferDepth++;
        internal static void EndDefer(GameObject root)
        {
            deferDepth--;
            if (deferDepth == 0 && root != null && root.activeInHierarchy) Activate(root);
        }

        // Lifecycle.
        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            mb.update = Delegate(mb, "Update");
            mb.fixedUpdate = Delegate(mb, "FixedUpdate");
            mb.lateUpdate = Delegate(mb, "LateUpdate");
            if (deferDepth == 0 && mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Message(mb, "OnEnable", null);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Awaken(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.onEnableCalled)
                    {
                        mb.onEnableCalled = false;
                        Message(mb, "OnDisable", null);
                    }
                }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || deferDepth > 0) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (deferDepth > 0 || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Awaken(mb);
            else if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Message(mb, "OnDisable", null);
            }
        }

        // Destroy.
        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Can't remove Transform component.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) EndBehaviour(mb);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) EndBehaviour(mb);
                c.destroyed = true;
            }
            AllGameObjects.Remove(go);
            go.destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            mb.StopAllCoroutines();
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Message(mb, "OnDisable", null);
            }
            if (mb.awoken) Message(mb, "OnDestroy", null);
            behaviours.Remove(mb);
            invokes.RemoveAll(i => i.target == mb);
            mb.destroyed = true;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool all)
        {
            foreach (GameObject go in AllGameObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed) continue;
                if (type.IsInstanceOfType(go)) { yield return go; if (!all) yield break; }
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) { yield return c; if (!all) yield break; }
            }
        }

        // Messages.
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        static Action Delegate(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0 || m.ReturnType != typeof(void)) return null;
            return (Action)System.Delegate.CreateDelegate(typeof(Action), mb, m);
        }

        internal static object Call(MonoBehaviour mb, string name, object arg, bool logMissing)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
            {
                if (logMissing) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static void Message(MonoBehaviour mb, string name, object arg)
        {
            if (Call(mb, name, arg, false) is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Message(mb, name, arg);
        }

        // Invoke.
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new Invocation { target = mb, method = method, time = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.target == mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.time > Time.time) continue;
                if (i.repeat > 0f) i.time += i.repeat;
                else invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method, null, true);
            }
        }

        // Coroutines.
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine);
            mb.coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            while (!c.finished)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.finished = true; break; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.finished = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.waitTime;
                return;
            }
            c.owner.coroutines.Remove(c);
        }

        static void ResumeCoroutines(Type phase)
        {
            foreach (MonoBehaviour mb in Snapshot())
                foreach (Coroutine c in mb.coroutines.ToArray())
                {
                    if (c.finished) { mb.coroutines.Remove(c); continue; }
                    object w = c.wait;
                    bool ready;
                    if (phase != null) ready = w != null && w.GetType() == phase;
                    else if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) ready = false;
                    else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
                    else if (w is WaitForSecondsRealtime) ready = Time.realtimeSinceStartup >= c.resumeAt;
                    else if (w is Coroutine other) ready = other.finished;
                    else if (w is AsyncOperation op) ready = op.isDone;
                    else if (w is CustomYieldInstruction cy) ready = !cy.keepWaiting;
                    else ready = c.lastFrame != Time.frameCount;
                    if (ready) Step(c);
                }
        }
    }
}
