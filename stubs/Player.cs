// Stand-in for the Unity player's loop, which only the host part calls: Frame runs one frame, and
// Awake, OnEnable, Start, Update, coroutines, Invoke and timed Destroy run as the player runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float until;
            public int frame;
        }

        class Timer
        {
            public float time;
            public Action action;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static int frameCount;

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.time += seconds;
            Input.keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();

            List<MonoBehaviour> behaviours = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(Live).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Live))
            {
                Call(behaviour, "Update");
            }

            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frameCount && Time.time >= routine.until && !(routine.wait is WWW www && !www.isDone))
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }

            foreach (Timer timer in timers.Where(t => t.time <= Time.time).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
        }

        // A key pressed for the next frame.
        public static void PressKey(KeyCode key)
        {
            nextKeys.Add(key);
        }

        // A message to every active object, as the player sends OnApplicationPause and OnApplicationQuit.
        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
            {
                Call(behaviour, message, args);
            }
        }

        // Empties the scene, as between tests.
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList())
            {
                Destroy(go, 0);
            }
            routines.Clear();
            timers.Clear();
            nextKeys.Clear();
            Input.keys.Clear();
            Time.time = 0;
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Unity messages are found by name, private ones too; the arguments a method doesn't take are left out.
        internal static void Call(object target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= args.Length);
            if (method != null)
            {
                method.Invoke(target, args.Take(method.GetParameters().Length).ToArray());
            }
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour && behaviour.enabled)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component component in go.GetComponents<Component>())
            {
                if (active)
                {
                    Wake(component);
                }
                else if (component is MonoBehaviour behaviour && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0)
            {
                timers.Add(new Timer { time = Time.time + t, action = () => Destroy(obj, 0) });
                return;
            }
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    Destroy(child.gameObject, 0);
                }
                foreach (Component component in go.GetComponents<Component>().Where(c => c != go.transform))
                {
                    Destroy(component, 0);
                }
                go.transform.parent = null;
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                // Only OnDestroy runs in this stub; Unity first calls OnDisable on an enabled
                // behaviour of an active object being destroyed.
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        // Runs a coroutine to its next yield; null and WaitForEndOfFrame resume the next frame.
        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frameCount;
            routine.until = routine.wait is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            timers.Add(new Timer { time = Time.time + time, action = () => { if (owner) Call(owner, methodName); } });
        }
    }
}
