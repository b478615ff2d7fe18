// Stand-in for the Unity engine's player loop and scene loading. The host registers the scenes,
// loads the first one, sets the screen and input, and advances the game one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Builders of the scenes that SceneManager.LoadScene knows, by name.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        static readonly List<Timer> timers = new List<Timer>();
        static double clock;

        // A coroutine waiting to go on, or a method invoked at a repeating rate.
        class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public float repeat;
            public double at;
        }

        /// <summary>
        /// The active objects of the current scene in the order they were made; prefabs are left out.
        /// </summary>
        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.activeInHierarchy && !o.root.prefab);
        }

        /// <summary>
        /// An object to copy with Instantiate. It and its children stay out of the scene.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        /// <summary>
        /// The program's start: the named scene replaces the current one now, with time running.
        /// </summary>
        public static void Load(string name)
        {
            Time.timeScale = 1;
            Switch(name);
        }

        static void Switch(string name)
        {
            objects.Clear();
            timers.Clear();
            pendingScene = null;
            sceneName = name;
            scenes[name]();
        }

        /// <summary>
        /// Awake, Start and Update of the active behaviours, then coroutines and invokes, then the
        /// physics pass, then the destroyed objects go and a scene asked for is loaded.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (Timer timer in timers.ToList().Where(t => clock + 1e-4 >= t.at))
            {
                if (timer.routine == null)
                {
                    Call(timer.owner, timer.method);
                    timer.at += timer.repeat;
                }
                else if (!Resume(timer))
                {
                    timers.Remove(timer);
                }
            }
            Physics2D.Step();
            var gone = new HashSet<GameObject>(objects.Where(o => o.gone));
            foreach (GameObject gameObject in gone)
            {
                objects.Remove(gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
            timers.RemoveAll(t => gone.Contains(t.owner.gameObject));
            Input.Clear();
            if (pendingScene != null)
            {
                Switch(pendingScene);
            }
        }

        // The behaviours on active objects, checked again as each is called.
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => b.gameObject.activeInHierarchy);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            var timer = new Timer { owner = owner, routine = (IEnumerator)Call(owner, method) };
            if (Resume(timer))
            {
                timers.Add(timer);
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            timers.Add(new Timer { owner = owner, method = method, repeat = repeatRate, at = clock + time });
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Resume(Timer timer)
        {
            if (!timer.routine.MoveNext())
            {
                return false;
            }
            timer.at = clock + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        /// <summary>
        /// Sends a message to every behaviour on the object that has a method of that name.
        /// </summary>
        internal static void Send(GameObject target, string method, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, argument);
            }
        }

        // Messages are found by name whatever their access, as in Unity.
        static object Call(object target, string method, params object[] arguments)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(target, arguments);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene registered under sceneName replaces the current one at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.pendingScene = sceneName;
            }
            else
            {
                Console.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            }
        }
    }
}
