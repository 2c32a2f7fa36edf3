// Stand-in for the Unity engine (not available on these machines): the player loop on a simulated
// clock. Each frame runs, in Unity's order, Start, Update, due Invokes, coroutines, tweens and the
// destroys that wait for the end of the frame. Nothing waits in real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class EngineLoop
    {
        /// <summary>
        /// Every frame moves the clock on by this fixed step unless Frame is given another one; in
        /// Unity, deltaTime follows the real time that each frame took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> _invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> _destroys = new List<(Object, float)>();
        static readonly List<Action> _nextFrame = new List<Action>();

        /// <summary>Called each frame after the coroutines (LeanTween hooks in here).</summary>
        public static event Action<float> OnFrame;

        /// <summary>Called when the player starts anew (LeanTween forgets its tweens).</summary>
        public static event Action OnReset;

        public static IEnumerable<GameObject> Roots => _roots.ToArray();

        internal static void AddRoot(GameObject g)
        {
            if (!_roots.Exists(r => ReferenceEquals(r, g))) _roots.Add(g);
        }

        internal static void RemoveRoot(GameObject g) => _roots.RemoveAll(r => ReferenceEquals(r, g));

        public static IEnumerable<GameObject> AllGameObjects()
        {
            var stack = new Stack<Transform>(_roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t._children.Count - 1; i >= 0; i--) stack.Push(t._children[i]);
            }
        }

        /// <summary>Finds an object by its path from a root ("MainCanvas/WithdrawUI/closeBtn").</summary>
        public static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var root in _roots.ToArray())
            {
                if (root.name != parts[0]) continue;
                var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Runs an action at the start of the next frame (as a device's message arrives).</summary>
        public static void NextFrame(Action action) => _nextFrame.Add(action);

        /// <summary>Forgets every object and resets the clock (a new start of the player).</summary>
        public static void Reset()
        {
            foreach (var r in _roots.ToArray()) DestroyNow(r);
            _roots.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _nextFrame.Clear();
            OnReset?.Invoke();
            Time.time = 0;
            Time.frameCount = 0;
        }

        internal static void Register(MonoBehaviour m) => _behaviours.Add(m);

        internal static void Propagate(GameObject g, bool active)
        {
            foreach (var m in g._components.OfType<MonoBehaviour>().ToArray())
            {
                // A script may switch its own object off or on while this runs.
                if (!m.IsAlive || g.activeInHierarchy != active) return;
                if (active) Activate(m);
                else if (m._awoken && m._enabled) Deactivate(m);
            }
            if (g.activeInHierarchy != active) return;
            foreach (var child in g.transform._children.ToArray())
                if (child.gameObject._activeSelf) Propagate(child.gameObject, active);
        }

        internal static void Activate(MonoBehaviour m)
        {
            if (!m._awoken)
            {
                m._awoken = true;
                Call(m, "Awake");
            }
            if (m._enabled && m.IsAlive && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        static void Deactivate(MonoBehaviour m)
        {
            _coroutines.RemoveAll(c => ReferenceEquals(c.owner, m));
            Call(m, "OnDisable");
        }

        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, object arg = null)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 && arg == null) return m;
                    if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
                }
            }
            return null;
        }

        internal static void Call(MonoBehaviour m, string name, object arg = null)
        {
            var key = (m.GetType(), name + (arg == null ? "" : "/" + arg.GetType().Name));
            if (!_methods.TryGetValue(key, out var method))
                _methods[key] = method = FindMethod(m.GetType(), name, arg);
            if (method == null) return;
            try
            {
                var result = method.Invoke(m, arg == null ? null : new[] { arg });
                if (result is IEnumerator e && name == "Start") m.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends OnApplicationFocus to every live script, as when the player returns to the game.</summary>
        public static void ApplicationFocus(bool focus)
        {
            foreach (var m in _behaviours.ToArray())
                if (m.isActiveAndEnabled) Call(m, "OnApplicationFocus", focus);
        }

        /// <summary>Runs frames until the simulated clock has moved on by the given seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end - 1e-4f);
        }

        public static void Frame(float dt = FrameTime) => Frame(null, dt);

        /// <summary>
        /// One frame; the player's input (a touch) is handled after the Start pass, as Unity's event
        /// system handles it in its Update, so a panel shown last frame has started.
        /// </summary>
        public static void Frame(Action input, float dt = FrameTime)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            // What arrived before this frame; answers to this frame's requests come next frame.
            var messages = _nextFrame.ToArray();
            _nextFrame.Clear();

            foreach (var m in _behaviours.ToArray())
            {
                if (m._started || !m.isActiveAndEnabled) continue;
                m._started = true;
                Call(m, "Start");
            }
            if (input != null) Guard(input);
            foreach (var a in messages) Guard(a);
            foreach (var m in _behaviours.ToArray())
                if (m._started && m.isActiveAndEnabled) Call(m, "Update");

            foreach (var inv in _invokes.ToArray())
            {
                if (inv.at > Time.time + 1e-4f || !_invokes.Remove(inv) || !inv.owner.IsAlive) continue;
                Call(inv.owner, inv.method);
            }

            foreach (var c in _coroutines.ToArray())
                if (_coroutines.Contains(c)) Guard(() => Step(c));

            OnFrame?.Invoke(dt);

            foreach (var d in _destroys.ToArray())
            {
                if (d.at > Time.time + 1e-4f) continue;
                _destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static void ScheduleDestroy(Object obj, float at) => _destroys.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy)
                {
                    g._activeSelf = false;
                    Propagate(g, false);
                }
                MarkDestroyed(g);
                g.transform.Detach();
            }
            else if (obj is Transform t)
            {
                // Destroying a Transform here destroys its whole object; Unity refuses to destroy
                // a Transform and only logs an error.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m && m._awoken)
                {
                    if (m.isActiveAndEnabled) Deactivate(m);
                    Call(m, "OnDestroy");
                }
                c._destroyed = true;
                c.gameObject._components.RemoveAll(x => ReferenceEquals(x, c));
                Forget(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (var child in g.transform._children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (var c in g._components.ToArray())
            {
                if (c is MonoBehaviour m && m._awoken) Call(m, "OnDestroy");
                c._destroyed = true;
                Forget(c);
            }
            g._destroyed = true;
        }

        static void Forget(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            // Destroyed objects all compare equal to null, so these match by reference.
            _behaviours.RemoveAll(x => ReferenceEquals(x, m));
            _coroutines.RemoveAll(x => ReferenceEquals(x.owner, m));
            _invokes.RemoveAll(x => ReferenceEquals(x.owner, m));
        }

        internal static void Invoke(MonoBehaviour m, string method, float time) => _invokes.Add((m, method, Time.time + time));

        internal static void CancelInvoke(MonoBehaviour m, string method) =>
            _invokes.RemoveAll(x => x.owner == m && (method == null || x.method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Moves a coroutine on when what it waits for is over.</summary>
        static void Step(Coroutine c)
        {
            if (!c.Ready()) return;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                c.SetWait(top.Current);
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                return;
            }
            c.done = true;
            _coroutines.Remove(c);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object _wait;
        float _until;

        internal void SetWait(object wait)
        {
            _wait = wait;
            if (wait is WaitForSeconds w) _until = Time.time + w.seconds;
        }

        internal bool Ready()
        {
            switch (_wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= _until - 1e-4f;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // WaitForEndOfFrame falls to this case, so the coroutine resumes in the next
                // frame's coroutine pass; Unity resumes it at the end of the same frame, after
                // rendering.
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }
}
