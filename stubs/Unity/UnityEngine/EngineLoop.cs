// Stand-in for the Unity engine: EngineLoop, the stand-in's own frame loop (the only API that Unity lacks).
// Step() runs one frame in Unity's order: Start, Update, coroutines, Invoke timers, LateUpdate, end-of-frame coroutines, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Invocation { public MonoBehaviour attachedTo; public string method; public double at; }

        internal static bool buildingTemplate;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static readonly List<System.Threading.Tasks.Task> downloads = new List<System.Threading.Tasks.Task>();

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            // Blocks before each frame, up to 60 seconds per download, until the pending downloads
            // end; Unity never blocks its loop, and a download there spans as many frames as it
            // takes.
            WaitForDownloads();
            Time.Advance();
            MonoBehaviour[] live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.engineStarted && Alive(mb)) { mb.engineStarted = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live) if (mb.engineStarted && Alive(mb)) Call(mb, "Update");
            RunCoroutines(false);
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.now + 1e-9).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.attachedTo.destroyed) Call(inv.attachedTo, inv.method);
            }
            foreach (MonoBehaviour mb in live) if (mb.engineStarted && Alive(mb)) Call(mb, "LateUpdate");
            RunCoroutines(true);
            Application.EndOfFrame();
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
        }

        /// <summary>Steps until done() holds (checked before each frame); false if maxFrames ran out first.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Step();
            }
            return done();
        }

        /// <summary>Destroys every object, stops all coroutines and timers and resets time (between tests).</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            Resources.cache.Clear();
            Application.ResetLevel();
            Time.Reset();
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static MonoBehaviour[] LiveBehaviours()
        {
            return AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled && mb.awoken).ToArray();
        }

        static void WaitForDownloads()
        {
            System.Threading.Tasks.Task[] pending;
            lock (downloads) { pending = downloads.ToArray(); downloads.Clear(); }
            foreach (var t in pending)
                try { t.Wait(TimeSpan.FromSeconds(60)); } catch (Exception) { }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static GameObject[] AllObjects() { return objects.Where(go => go.inScene && !go.destroyed).ToArray(); }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            foreach (Transform t in Tree(go.transform)) t.gameObject.inScene = inScene;
            Refresh(go);
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray())
                foreach (Transform d in Tree(c)) yield return d;
        }

        /// <summary>After an activation or parent change: Awake/OnEnable what became active, OnDisable what did not stay.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (Transform t in Tree(root.transform).ToArray())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (mb.gameObject.activeInHierarchy) Awaken(mb);
                    else
                    {
                        StopCoroutines(mb, null);
                        if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                    }
                }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.attachedTo == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Awaken(mb);
            else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, name)] = m;
        }

        /// <summary>Calls a message method by name; an exception is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return;
            object result = Invoke(m, mb, null);
            if (result is IEnumerator e && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return null;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = null;
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == 0 || x.GetParameters().Length == 1
                            && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value))));
                if (m == null) continue;
                any = true;
                Invoke(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return any;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(t => t != null).ToArray(); }
                found = all.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            return types[name] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { attachedTo = mb, routine = routine };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.attachedTo == (object)mb && (routine == null || c.routine == routine)) { c.done = true; routines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.stack.Clear(); break; }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = current;
                if (current is WaitForSeconds w) c.resumeAt = Time.now + w.seconds - 1e-6;
                return;
            }
            c.done = true;
            routines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now >= c.resumeAt;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine k: return k.done;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.attachedTo.destroyed || !c.attachedTo.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
                if (endOfFrame ? c.wait is WaitForEndOfFrame : !(c.wait is WaitForEndOfFrame) && c.frame != Time.frameCount && Ready(c)) Advance(c);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new Invocation { attachedTo = mb, method = method, at = Time.now + time });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.attachedTo == (object)mb && i.method == method);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !doomed.Contains(obj)) doomed.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform[] tree = Tree(go.transform).ToArray();
                foreach (Transform t in tree)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) Dispose(mb);
                foreach (Transform t in tree)
                {
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.Attach(null);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb) Dispose(mb);
                comp.destroyed = true;
                comp.attachedTo?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Dispose(MonoBehaviour mb)
        {
            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
            if (mb.awoken) Call(mb, "OnDestroy");
            StopCoroutines(mb, null);
            invokes.RemoveAll(i => i.attachedTo == (object)mb);
        }

        /// <summary>Level load: destroys every root object that is not kept (DontDestroyOnLoad).</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject go in AllObjects()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
        }
    }
}
