// Stand-in for the Unity engine (not Unity's code): the scene, the frame loop with its
// lifecycle messages by reflection, SendMessage, coroutines and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedTime;
        static int frameCount;

        internal static void Register(GameObject g) => scene.Add(g);
        internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed).ToArray();
        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => !b.destroyed && b.enabled).ToArray();

        // Unity compiles a game's scripts into Assembly-CSharp; script types are found there by name.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            try { Assembly.Load("Assembly-CSharp"); } catch (System.IO.FileNotFoundException) { }
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t == null) throw new ArgumentException("no component type named " + name);
            return types[name] = t;
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name, argc)] = m;
        }

        // Calls a method by name; an IEnumerator result runs as a coroutine, an exception is logged.
        internal static bool Invoke(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator e && c is MonoBehaviour b) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static void Send(GameObject g, string name, object value, bool hasValue)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo one = hasValue ? FindMethod(c.GetType(), name, 1) : null;
                if (one != null && (value == null || one.GetParameters()[0].ParameterType.IsInstanceOfType(value))) Invoke(c, name, new[] { value });
                else Invoke(c, name, new object[0]);
            }
        }

        internal static void Awaken(GameObject root)
        {
            if (root.isAsset || !root.activeInHierarchy) return;
            foreach (Transform t in root.transform.Hierarchy())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken && !b.destroyed) { b.awoken = true; Invoke(b, "Awake", new object[0]); }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                object cur = c.routine.Current;
                if (cur is IEnumerator nested) cur = StartCoroutine(c.owner, nested);
                c.waitingFor = cur;
                c.steppedFrame = frameCount;
                if (cur is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (c.done) { coroutines.Remove(c); continue; }
                bool ready = c.waitingFor switch
                {
                    WaitForSeconds _ => Time.time >= c.resumeAt - 1e-4f,
                    Coroutine inner => inner.done,
                    _ => frameCount > c.steppedFrame,
                };
                if (ready) Step(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroyQueue.Add((obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            foreach (var item in destroyQueue.ToArray())
            {
                if (item.due > Time.time + 1e-4f) continue;
                destroyQueue.Remove(item);
                if (item.obj is GameObject g) DestroyNow(g);
                else if (item.obj is Component c && !(c is Transform)) { c.destroyed = true; c.go.components.Remove(c); }
                else item.obj.destroyed = true;
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the behaviours destroyed here, unlike
        /// Unity, which sends OnDisable and OnDestroy to the behaviours of an active object it
        /// destroys.
        /// </summary>
        static void DestroyNow(GameObject g)
        {
            g.transform.SetParentKeepLocal(null);
            foreach (Transform t in g.transform.Hierarchy())
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
            scene.RemoveAll(x => x.destroyed);
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Invoke(b, message, new object[0]);
        }

        internal static void Frame()
        {
            frameCount++;
            if (frameCount > 1) Time.time += Time.deltaTime;
            foreach (GameObject g in SceneObjects()) if (g.transform.parent == null) Awaken(g);
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.started && !b.destroyed) { b.started = true; Invoke(b, "Start", new object[0]); }
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f)
            {
                fixedTime += Time.fixedDeltaTime;
                Call("FixedUpdate");
            }
            // No LateUpdate follows Update here, unlike Unity, which calls LateUpdate on every
            // enabled behaviour after all the Update calls of the frame.
            Call("Update");
            ResumeCoroutines();
            ProcessDestroys();
            GUI.BeginFrame();
            // OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI
            // event, at least a layout pass and a repaint pass per frame.
            Call("OnGUI");
            GUI.EndFrame();
            ProcessDestroys();
            Input.EndFrame();
        }

        internal static void Reset()
        {
            foreach (GameObject g in scene.ToArray()) DestroyNow(g);
            scene.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Resources.cache.Clear();
            frameCount = 0;
            fixedTime = 0;
            Time.time = 0;
            Application.targetFrameRate = -1;
            Application.quitRequested = false;
            AudioListener.volume = 1;
            GUI.Reset();
            Input.EndFrame();
            Physics.nextHit = null;
        }
    }
}
