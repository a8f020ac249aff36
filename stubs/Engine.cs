// Stand-in for Unity's player loop: what the engine does each frame for the scripts in src/
// (Start, Update, coroutines, trigger enter, deferred Destroy, level loading), run by host/ or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The method that builds scene N, handed in by the host.</summary>
        public static Action<int> build;
        public static int scene;
        public static bool quit;
        /// <summary>The lines that the ad and Play Games stand-ins write.</summary>
        public static List<string> lines = new List<string>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static int? next;
        static int frame;
        static List<(MonoBehaviour owner, IEnumerator routine, int until)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Load(int level)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            scene = level;
            build(level);
        }

        /// <summary>
        /// Runs one frame; click, if any, runs between the scripts' Start and Update, as a UI event.
        /// </summary>
        public static void Frame(Action click = null)
        {
            frame++;
            var scripts = Running().ToList();
            foreach (var script in scripts.Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            click?.Invoke();
            foreach (var script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy).ToList())
            {
                Call(script, "Update");
            }
            foreach (var waiting in routines.Where(r => r.until <= frame).ToList())
            {
                routines.Remove(waiting);
                Resume(waiting.owner, waiting.routine);
            }
            Triggers();
            foreach (var obj in doomed)
            {
                obj.destroyed = true;
                objects.Remove(obj as GameObject);
            }
            doomed.Clear();
            if (next != null)
            {
                int level = next.Value;
                next = null;
                Load(level);
            }
            Input.keys.Clear();
            Input.touches = new Touch[0];
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                // Waits are counted in frames at a fixed 60 per second, unlike Unity, which waits
                // on scaled game time. WaitForSeconds(3) resumes 3 × 60 − 1 = 179 frames on, and
                // any other yield resumes on the next frame.
                routines.Add((owner, routine, frame + (wait == null ? 1 : (int)Math.Round(wait.seconds * 60) - 1)));
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled);
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        static void Call(Component script, string method, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(method, Any)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(script.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        static void Triggers()
        {
            var boxes = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two active boxes that overlap fire OnTriggerEnter2D here, unlike Unity,
                    // which needs a Rigidbody2D and a trigger collider in the pair. A pair fires
                    // again only after it has stopped overlapping for a frame.
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(script, "OnTriggerEnter2D", b);
                }
                foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(script, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            float dx = a.transform.position.x + a.offset.x - b.transform.position.x - b.offset.x;
            float dy = a.transform.position.y + a.offset.y - b.transform.position.y - b.offset.y;
            return Math.Abs(dx) < (a.size.x + b.size.x) / 2 && Math.Abs(dy) < (a.size.y + b.size.y) / 2;
        }
    }
}
