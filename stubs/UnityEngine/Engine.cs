// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Engine, the host's handle on the player loop (Step, Reset, PressKey) and the lifecycle it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static double fixedTimeLeft;
        static string assetsPath;

        // raised once a frame after coroutines, before WaitForEndOfFrame (tweens, UI transitions)
        public static event Action OnFrame;

        // raised by Reset so that other stand-ins clear their own state
        public static event Action OnReset;

        // the repository's Assets folder: the first folder up from the current directory, then from the
        // program's directory, that holds Assets/StreamingAssets
        public static string AssetsPath
        {
            get
            {
                if (assetsPath == null)
                {
                    assetsPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
                        ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
                }
                return assetsPath;
            }
            set { assetsPath = value; }
        }

        static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets")))
                {
                    return Path.Combine(d.FullName, "Assets");
                }
            }
            return null;
        }

        // Input.GetKeyDown(key) is true on the next Step, Input.GetKeyUp(key) on the one after
        public static void PressKey(KeyCode key)
        {
            Input.queued.Add(key);
        }

        // one frame: input, time, scene loads, Start, Update, FixedUpdate steps (with triggers and
        // WaitForFixedUpdate), coroutines, OnFrame, WaitForEndOfFrame, then the objects given to Destroy
        public static void Step(float dt = 0.02f)
        {
            // what the host destroyed between two frames goes before this one runs
            DestroyPending();
            Time.frameCount++;
            Input.Advance();
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            Time.unscaledTimeD += dt;

            foreach (AsyncOperation op in operations.ToArray())
            {
                try
                {
                    op.Tick();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (op.isDone)
                {
                    operations.Remove(op);
                }
            }

            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (b.enabledState && !b.started && b.IsAlive)
                {
                    b.started = true;
                    CallMessage(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.enabledState && b.started && b.IsAlive)
                {
                    CallMessage(b, "Update", null);
                }
            }

            // Here Update runs before the frame's fixed steps, and no LateUpdate is ever sent.
            // Unity runs FixedUpdate before Update and sends LateUpdate after it.
            float frameDelta = Time.deltaTime;
            fixedTimeLeft += frameDelta;
            // Nothing caps the fixed steps, unlike Unity's Time.maximumDeltaTime. For example,
            // Step(1f) with a fixedDeltaTime of 0.02 and timeScale 1 runs 50 FixedUpdate rounds,
            // each followed by trigger checks and WaitForFixedUpdate resumes.
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.enabledState && b.started && b.IsAlive)
                    {
                        CallMessage(b, "FixedUpdate", null);
                    }
                }
                Collider2D.SendTriggers();
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (!c.done && c.wait == Coroutine.Wait.FixedUpdate)
                    {
                        c.Advance();
                    }
                }
            }
            Time.deltaTime = frameDelta;

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.ReadyInFrame())
                {
                    c.Advance();
                }
            }

            if (OnFrame != null)
            {
                foreach (Action a in OnFrame.GetInvocationList())
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.wait == Coroutine.Wait.EndOfFrame)
                {
                    c.Advance();
                }
            }

            DestroyPending();
            coroutines.RemoveAll(c => c.done);
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] doomed = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in doomed)
                {
                    DestroyNow(o);
                }
            }
        }

        // destroys every object, unloads the scenes, timeScale 1, no keys; time goes on (not reset)
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            operations.Clear();
            Collider2D.Clear();
            Resources.Clear();
            SceneManager.Clear();
            Time.timeScale = 1f;
            fixedTimeLeft = 0;
            Input.Clear();
            Application.quitRequested = false;
            OnReset?.Invoke();
        }

        // puts a new object tree in the scene: Awake and OnEnable for what is active
        internal static void AddToScene(GameObject go)
        {
            Place(go);
            RefreshActive(go);
        }

        static void Place(GameObject go)
        {
            go.inScene = true;
            sceneObjects.Add(go);
            foreach (Component c in go.components)
            {
                Register(c);
            }
            foreach (Transform child in go.transform.children)
            {
                Place(child.gameObject);
            }
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            else if (c is Collider2D col)
            {
                Collider2D.all.Add(col);
            }
        }

        // sends Awake/OnEnable or OnDisable where activeInHierarchy has changed under go
        internal static void RefreshActive(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now != go.activeState)
            {
                go.activeState = now;
                foreach (Component c in go.components.ToArray())
                {
                    if (now)
                    {
                        Activate(c);
                    }
                    else if (c is MonoBehaviour b)
                    {
                        Disable(b, true);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshActive(child.gameObject);
            }
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                CallMessage(b, "Awake", null);
            }
            if (b.enabled && !b.enabledState && b.IsAlive && b.gameObject.activeState)
            {
                Enable(b);
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            b.enabledState = true;
            CallMessage(b, "OnEnable", null);
        }

        // OnDisable; an object turned inactive also loses its coroutines
        internal static void Disable(MonoBehaviour b, bool stopCoroutines)
        {
            if (b.enabledState)
            {
                b.enabledState = false;
                CallMessage(b, "OnDisable", null);
            }
            if (stopCoroutines)
            {
                StopCoroutines(b);
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == b)
                {
                    c.Stop();
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go != null)
            {
                DestroyTree(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                return;
            }
            Component c = o as Component;
            // Destroy on a Transform only marks it destroyed here. Unity refuses with an error and
            // leaves it in place.
            if (c == null || c is Transform)
            {
                o.destroyed = true;
                return;
            }
            DestroyComponent(c);
            c.gameObject.components.Remove(c);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            sceneObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Disable(b, true);
                if (b.awoken)
                {
                    CallMessage(b, "OnDestroy", null);
                }
                behaviours.Remove(b);
            }
            else if (c is Collider2D col)
            {
                Collider2D.all.Remove(col);
            }
            c.destroyed = true;
        }

        // calls the named method (any access level, zero or one parameter) if the behaviour has one;
        // a returned IEnumerator runs as a coroutine; an exception is logged, as Unity does
        internal static bool CallMessage(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            if (m == null)
            {
                return false;
            }
            try
            {
                object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : Array.Empty<object>();
                // A returned IEnumerator from any message starts a coroutine, Awake and Update
                // included. Unity runs only some messages, such as Start, as coroutines.
                if (m.Invoke(b, args) is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo found;
            if (messageCache.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messageCache[(type, name)] = found;
            return found;
        }
    }
}
