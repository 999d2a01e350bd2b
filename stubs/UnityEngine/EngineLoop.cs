// Stands in for the Unity engine: the frame loop that a host calls, with time, keys, 2D physics and
// quitting.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene frame by frame, as the host calls it; nothing waits on the clock.
    /// </summary>
    public static class EngineLoop
    {
        public const int Seed = 1;
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static double time;
        internal static bool endOfFrame;

        /// <summary>
        /// The frames begun: during a frame its number from 1, between frames the last one's.
        /// </summary>
        public static int frameCount { get; private set; }

        /// <summary>
        /// Set by Application.Quit: the loop runs no more frames.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// Empties the world for a new scene: no objects, time 0, the generator seeded again.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            contacts.Clear();
            keys.Clear();
            previousKeys.Clear();
            frameCount = 0;
            time = 0;
            quit = false;
            Random.generator = new System.Random(Seed);
        }

        /// <summary>
        /// Runs one frame with these keys held: Start for new behaviours, FixedUpdate and the physics
        /// step, Update, the coroutines, the destroys, then the coroutines waiting for the frame's end,
        /// after it is rendered. False once the game has quit.
        /// </summary>
        public static bool Frame(params KeyCode[] held)
        {
            if (quit) return false;
            previousKeys = keys;
            keys = new HashSet<KeyCode>(held);
            time = frameCount++ * (double)FrameTime;

            Send("FixedUpdate");
            Physics();
            Send("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && coroutine.Due) coroutine.Step();
            }
            foreach (GameObject gameObject in destroyQueue.ToArray())
            {
                DestroyNow(gameObject);
            }
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            endOfFrame = true;
            foreach (Coroutine coroutine in coroutines.Where(c => c.atEndOfFrame).ToList())
            {
                if (!coroutine.stopped) coroutine.Step();
            }
            endOfFrame = false;
            coroutines.RemoveAll(c => c.stopped);
            return !quit;
        }

        /// <summary>
        /// Starts the behaviours not yet started, then sends the message to every started behaviour
        /// still active in the hierarchy when its turn comes.
        /// </summary>
        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                if (!behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) behaviour.Send(message);
            }
        }

        static IEnumerable<T> Active<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        /// <summary>
        /// Moves each body by its velocity, then sends OnTriggerEnter2D to both objects of every
        /// pair of colliders that began to overlap, looking only at pairs where one side listens.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>().ToList())
            {
                body.transform.position += (Vector3)(body.velocity * FrameTime);
            }
            List<CircleCollider2D> colliders = Active<CircleCollider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            foreach (CircleCollider2D listener in colliders.Where(c => Listens(c.gameObject)))
            {
                Vector3 centre = listener.transform.position;
                foreach (CircleCollider2D other in colliders)
                {
                    if (other.gameObject == listener.gameObject || touching.Contains((other, listener))) continue;
                    if (Vector3.Distance(centre, other.transform.position) >= listener.radius + other.radius) continue;
                    touching.Add((listener, other));
                    if (!contacts.Contains((listener, other))) entered.Add((listener, other));
                }
            }
            contacts = touching;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Trigger(a.gameObject, b);
                Trigger(b.gameObject, a);
            }
        }

        static bool Listens(GameObject gameObject) =>
            gameObject.components.Any(c => c is MonoBehaviour && MonoBehaviour.Message(c.GetType(), "OnTriggerEnter2D") != null);

        static void Trigger(GameObject gameObject, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (gameObject.activeInHierarchy) behaviour.Send("OnTriggerEnter2D", other);
            }
        }

        internal static void StopCoroutinesBelow(GameObject root)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                for (Transform t = coroutine.owner.transform; t != null; t = t.parent)
                {
                    if (t == root.transform) coroutine.stopped = true;
                }
            }
        }

        static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            StopCoroutinesBelow(gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
        }
    }

    public static class Time
    {
        public static float time => (float)EngineLoop.time;
        public static float deltaTime => EngineLoop.FrameTime;
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        LeftShift,
        Z,
        X,
        G,
        Escape,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineLoop.keys.Contains(key);

        /// <summary>
        /// True only on the first frame that the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !EngineLoop.previousKeys.Contains(key);

        /// <summary>
        /// -1, 0 or 1 from the arrow keys.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
            throw new ArgumentException($"No input axis named '{axisName}': only Horizontal and Vertical are read.");
        }
    }

    public static class Application
    {
        public static void Quit() => EngineLoop.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
