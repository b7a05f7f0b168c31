// Stand-in for the Unity engine's player loop and 2D physics: the host runs one frame per call to
// Engine.Frame, in Unity's order, and calls the scripts' messages by name as the engine does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float gravity = -9.81f;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            float resumeAt;

            internal bool Due => Time.time >= resumeAt;

            internal void Step()
            {
                if (!steps.MoveNext()) routines.Remove(this);
                else resumeAt = Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }

        internal static IEnumerable<T> Components<T>(bool activeOnly) =>
            objects.Where(g => !activeOnly || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        /// <summary>
        /// Runs one frame: Awake, Start, the physics step with its contact messages, Update,
        /// coroutines, then a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            // Awake runs here, at the start of the first frame after an object is made, not at
            // once on creation or AddComponent as it does in Unity.
            Run("Awake", awake);
            Run("Start", started);
            Physics(deltaTime);
            Run("Update", null);
            foreach (Routine routine in routines.ToList())
                if (routines.Contains(routine) && routine.Due) routine.Step();
            SceneManager.LoadPending();
        }

        static void Run(string message, HashSet<MonoBehaviour> once)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>(true).ToList())
                if (behaviour.gameObject.activeInHierarchy && (once == null || once.Add(behaviour))) Send(behaviour, message, null);
        }

        static void Send(MonoBehaviour behaviour, string message, object argument) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, argument == null ? null : new[] { argument });

        /// <summary>
        /// Uses each frame's deltaTime rather than Unity's fixed timestep, stops only a downward
        /// fall onto the top of a collider, and sends no Stay or Exit messages.
        /// </summary>
        static void Physics(float deltaTime)
        {
            List<Collider2D> colliders = Components<Collider2D>(true).Where(c => c.enabled).ToList();
            foreach (Rigidbody2D body in Components<Rigidbody2D>(true))
            {
                Collider2D own = body.GetComponent<Collider2D>();
                Transform t = body.transform;
                float bottom = t.position.y - own.size.y / 2;
                body.velocity.y += gravity * deltaTime;
                t.position += new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
                // A body moving down onto a solid collider comes to rest on top of it.
                foreach (Collider2D c in colliders)
                    if (c != own && !c.isTrigger && body.velocity.y <= 0 && bottom >= Top(c) - 0.01f && Overlap(own, c))
                    {
                        t.position.y = Top(c) + own.size.y / 2;
                        body.velocity.y = 0;
                    }
            }

            // Messages go once per contact, to both sides, even when the first handler deactivates its object.
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Live(a) || !Live(b) || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Any two overlapping colliders get these messages here, even with no
                    // Rigidbody2D on either; Unity sends 2D contact messages only when one of them
                    // has a body.
                    Contact(a, b, a.isTrigger || b.isTrigger);
                    Contact(b, a, a.isTrigger || b.isTrigger);
                }
            contacts = touching;
        }

        static void Contact(Collider2D self, Collider2D other, bool trigger)
        {
            object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", argument);
        }

        static bool Live(Collider2D c) => c.enabled && c.gameObject.activeInHierarchy;

        static float Top(Collider2D c) => c.transform.position.y + c.size.y / 2;

        static bool Overlap(Collider2D a, Collider2D b) =>
            System.Math.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2
            && System.Math.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2;

        /// <summary>
        /// Destroys the loaded scene's objects before the next one is built.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            awake.Clear();
            started.Clear();
        }
    }
}
