// Stand-in for the Unity engine's player loop: the live objects, scene loads, frames and coroutines.
// The player (stubs/UnityPlayer) gives it the build's scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public static class Time
    {
        public static float time
        {
            get { return Engine.time; }
        }
    }

    public static class Engine
    {
        /// <summary>
        /// Each Frame adds this fixed step to Time.time, while in Unity the step is the real length
        /// of the frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>Every live object of the loaded scenes and of DontDestroyOnLoad, children included.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();

        /// <summary>Builds the objects of one scene of the build; set by the player.</summary>
        public static Action<int> BuildScene;

        public static int SceneCount;

        internal static float time;
        internal static int activeScene = -1;

        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static int? _pendingScene;
        static bool _loading;
        static int _frame;

        public static void Reset()
        {
            Objects.Clear();
            _coroutines.Clear();
            _pendingScene = null;
            activeScene = -1;
            time = 0;
            SceneManager.ClearEvents();
        }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= SceneCount)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build.");
                return;
            }
            _pendingScene = index;
        }

        /// <summary>Unloads the current scene and builds the given one: Awake on each new object.</summary>
        public static void LoadScene(int index)
        {
            // Objects are dropped without OnDisable or OnDestroy here, while Unity calls them on
            // each unloaded behaviour.
            foreach (var root in Objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList())
            {
                root.DestroyTree();
            }
            if (activeScene >= 0)
            {
                SceneManager.RaiseUnloaded(new Scene(activeScene));
            }
            activeScene = index;
            var before = new HashSet<GameObject>(Objects);
            _loading = true;
            try
            {
                BuildScene(index);
            }
            finally
            {
                _loading = false;
            }
            foreach (var root in Objects.Where(o => !before.Contains(o) && o.transform.parent == null).ToList())
            {
                Wake(root);
            }
        }

        /// <summary>Awake on each behaviour of the object and its children that is active and not yet awake.</summary>
        internal static void Wake(GameObject gameObject)
        {
            if (_loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            // Only Awake is called here, while Unity also calls OnEnable right after it for each
            // enabled behaviour.
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        /// <summary>One frame: a pending scene load, Start where due, Update, then the coroutines.</summary>
        public static void Frame()
        {
            _frame++;
            time += FrameTime;
            if (_pendingScene != null)
            {
                int index = _pendingScene.Value;
                _pendingScene = null;
                LoadScene(index);
            }
            foreach (var behaviour in Behaviours().Where(b => b.awoken && !b.started))
            {
                if (!behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                if (!behaviour.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var coroutine in _coroutines.ToList())
            {
                if (!coroutine.done && coroutine.steppedFrame != _frame && IsReady(coroutine))
                {
                    Step(coroutine);
                }
            }
            _coroutines.RemoveAll(c => c.done);
        }

        /// <summary>True while a scene load, a Start, or a coroutine waiting on time or ready to go on is due.</summary>
        public static bool Busy
        {
            get
            {
                return _pendingScene != null
                    || Behaviours().Any(b => b.awoken && !b.started)
                    || _coroutines.ToList().Any(c => !c.done && (c.wait is WaitForSeconds || IsReady(c)));
            }
        }

        /// <summary>Runs frames until nothing is due, at most 60 s of game time.</summary>
        public static void Run()
        {
            float end = time + 60f;
            do
            {
                Frame();
            }
            while (Busy && time < end);
        }

        public static void Quit()
        {
            foreach (var behaviour in Behaviours())
            {
                Call(behaviour, "OnApplicationQuit");
            }
        }

        /// <summary>
        /// Nothing checks that the owner's object is active, while Unity refuses to start a
        /// coroutine on an inactive object.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static bool IsReady(Coroutine coroutine)
        {
            // Only destruction stops a coroutine here, while Unity also stops it when the owner's
            // object is deactivated.
            if (coroutine.owner.destroyed)
            {
                coroutine.done = true;
                return false;
            }
            switch (coroutine.wait)
            {
                case WaitForSeconds _:
                    return time >= coroutine.resumeAt - 0.0001f;
                case WaitUntil until:
                    return until.predicate();
                case Coroutine inner:
                    return inner.done;
                default:
                    return true;
            }
        }

        static void Step(Coroutine coroutine)
        {
            coroutine.steppedFrame = _frame;
            bool hasNext = false;
            try
            {
                hasNext = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!hasNext)
            {
                coroutine.done = true;
                return;
            }
            object yielded = coroutine.routine.Current;
            if (yielded is IEnumerator nested)
            {
                yielded = StartCoroutine(coroutine.owner, nested);
            }
            coroutine.wait = yielded;
            if (yielded is WaitForSeconds wait)
            {
                coroutine.resumeAt = time + wait.seconds;
            }
        }

        /// <summary>Calls a lifecycle method found by name, private ones included, as Unity does.</summary>
        static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        // The return value is dropped, so a Start written as an IEnumerator never
                        // runs its body here, while Unity runs it as a coroutine.
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException);
                    }
                    return;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene> sceneUnloaded;

        /// <summary>The load happens at the start of the next frame, as in Unity.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeScene);
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        internal static void ClearEvents()
        {
            sceneUnloaded = null;
        }
    }
}
