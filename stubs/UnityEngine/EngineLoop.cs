// Stand-in for the game engine's player loop (UnityEngine): each Step is one frame that calls
// Awake, Start, Update and LateUpdate on active components in [DefaultExecutionOrder] order, runs
// coroutines, tweens and the async continuations posted to the main thread, and destroys what was
// destroyed during the frame. An exception from one callback is logged and the frame goes on, as
// in the engine. The start runs it until Application.Quit; tests step it frame by frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly MainThreadContext context = new MainThreadContext();
        private static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool inFrame;

        /// <summary>Runs frames until Application.Quit, or until maxFrames when it is above 0,
        /// waiting out each frame's time when realTime is set.</summary>
        public static void Run(int maxFrames = 0, bool realTime = true)
        {
            for (int frame = 1; !Application.quitting; frame++)
            {
                Step();
                if (frame == maxFrames)
                {
                    Application.Quit();
                    Step();
                }
                if (realTime)
                {
                    Thread.Sleep((int)(Time.deltaTime * 1000));
                }
            }
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            inFrame = true;
            try
            {
                Time.time += Time.deltaTime;
                Input.BeginFrame();
                AwakePending();
                foreach (var b in Ordered().Where(x => !x.started && x.isActiveAndEnabled))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                context.Drain();
                foreach (var b in Ordered().Where(x => x.started && x.isActiveAndEnabled))
                {
                    Send(b, "Update");
                }
                RunCoroutines();
                DG.Tweening.DOTween.Advance(Time.deltaTime);
                foreach (var b in Ordered().Where(x => x.started && x.isActiveAndEnabled))
                {
                    Send(b, "LateUpdate");
                }
                if (Application.quitRequested && !Application.quitting)
                {
                    Application.quitting = true;
                    foreach (var b in Ordered().Where(x => x.awoken))
                    {
                        Send(b, "OnApplicationQuit");
                    }
                }
                DestroyPending();
            }
            finally
            {
                inFrame = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Destroys every object and clears the engine's state, for a new scene; saved
        /// preferences are read again from persistentDataPath.</summary>
        public static void Reset(string persistentDataPath)
        {
            pendingDestroy.AddRange(GameObject.all.Where(x => x.transform.parent == null));
            DestroyPending();
            coroutines.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.time = 0;
            Input.Clear();
            Application.quitRequested = Application.quitting = false;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
        }

        private static IEnumerable<MonoBehaviour> Ordered() =>
            behaviours.Where(x => !x.destroyed).OrderBy(x => Order(x.GetType())).ToList();

        private static int Order(Type type)
        {
            if (!orders.TryGetValue(type, out int order))
            {
                order = orders[type] = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
            }
            return order;
        }

        private static void AwakePending()
        {
            foreach (var b in Ordered().Where(x => !x.awoken && x.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>Within a frame the engine wakes new and newly active objects at once; outside
        /// one, while a scene is built, they wake at the start of the next frame.</summary>
        internal static void AwakeIfRunning()
        {
            if (inFrame)
            {
                AwakePending();
            }
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(behaviour.GetType(), message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(behaviour, null) is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            MoveNext(coroutine);
            return coroutine;
        }

        private static void MoveNext(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                }
                else
                {
                    // Only WaitForSeconds delays a coroutine, measured in game time. Any other
                    // yielded value, including null, a nested IEnumerator or another Coroutine,
                    // resumes it after one frame. Unity would run a nested routine and wait for it
                    // to finish.
                    coroutine.resumeTime = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Debug.LogException(e);
            }
        }

        private static void RunCoroutines()
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                }
                else if (coroutine.resumeTime <= Time.time && coroutines.Contains(coroutine))
                {
                    MoveNext(coroutine);
                }
            }
            coroutines.RemoveAll(x => x.done);
        }

        private static void DestroyPending()
        {
            var list = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (var obj in list)
            {
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var component in go.components.ToList())
                {
                    DestroyNow(component);
                }
                go.transform.SetParent(null, false);
                GameObject.all.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour b)
                {
                    if (b.awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                    behaviours.Remove(b);
                }
                if (!(component is Transform))
                {
                    component.gameObject.components.Remove(component);
                }
            }
            obj.destroyed = true;
        }

        /// <summary>Runs async continuations on the main thread, as the engine's own context does.</summary>
        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

            public void Drain()
            {
                for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>Every frame lasts a fixed 1/60 second.</summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }
}
