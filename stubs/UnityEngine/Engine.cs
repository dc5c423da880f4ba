// Stand-in for the Unity engine, not the engine itself: the host's side of it. It keeps the running
// level's objects, runs frames (Start, trigger and collision messages, Update, invokes) and loads
// levels from the code that the host registered for them. There is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// What the host holds for each input axis; Input.GetAxis reads it.
        /// </summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Set by Application.Quit: the run ends.
        /// </summary>
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        internal static int level = -1;
        internal static int next = -1;
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static double time;

        class Invoke
        {
            public MonoBehaviour target;
            public string method;
            public double next;
            public float rate;
        }

        public static void AddLevel(string name, Action build)
        {
            levels.Add((name, build));
        }

        public static void LoadLevel(string name)
        {
            Load(levels.FindIndex(l => l.name == name));
        }

        /// <summary>
        /// An object kept out of the running level, for Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Runs one frame; true when a level was loaded at its end.
        /// </summary>
        public static bool Frame()
        {
            StartNew();
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, "Update", null);
            }
            time += Time.deltaTime;
            foreach (Invoke invoke in invokes.ToArray())
            {
                while (invokes.Contains(invoke) && invoke.next <= time + 1e-6)
                {
                    invoke.next += invoke.rate;
                    Send(invoke.target, invoke.method, null);
                }
            }
            if (next < 0)
            {
                return false;
            }
            Load(next);
            return true;
        }

        internal static void InvokeRepeating(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new Invoke { target = target, method = method, next = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        /// <summary>
        /// The running level's objects go with their invokes; statics keep their values.
        /// </summary>
        static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            contacts.Clear();
            level = index;
            next = -1;
            levels[index].build();
            StartNew();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Start once before the first Update, also for what a Start adds.
        /// </summary>
        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
        }

        /// <summary>
        /// Messages when two boxes begin or stop overlapping; nothing blocks movement.
        /// </summary>
        static void Physics()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool touching = Overlap(a, b);
                    if (touching ? !contacts.Add((a, b)) : !contacts.Remove((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                        Send(a.gameObject, message, b);
                        Send(b.gameObject, message, a);
                    }
                    else if (touching)
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.transform));
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.transform));
                    }
                }
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }

        static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, argument);
            }
        }

        /// <summary>
        /// Calls the instance method of that name, private or public, declared nearest the type.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo method = null;
            for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                method = type.GetMethod(message, declared);
            }
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }
}
