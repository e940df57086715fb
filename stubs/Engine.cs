// A plain stand-in for the Unity engine's frame loop: Start, Update and coroutines in the engine's
// order, engine time that advances a fixed step per frame, and mouse clicks on colliders.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace StandIn
{
    public static class Engine
    {
        private const double FrameTime = 0.02;

        private static int frame;
        private static double time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public IEnumerator enumerator;
            public int resumeFrame;
            public double resumeTime;
        }

        public static int PendingCoroutines
        {
            get { return routines.Count; }
        }

        // An empty scene at time 0, as when a scene is loaded anew.
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            frame = 0;
            time = 0;
        }

        // One frame: Start for each new behaviour in creation order, Update on each behaviour,
        // then the coroutines that are due.
        public static void Frame()
        {
            // A short sleep leaves the cores to the game's worker threads.
            Thread.Sleep(1);
            frame++;
            time = frame * FrameTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && Live(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (frame >= routine.resumeFrame && time >= routine.resumeTime - 1e-6)
                {
                    routines.Remove(routine);
                    Step(routine.enumerator);
                }
            }
        }

        // Runs a coroutine up to its next yield and sets when it resumes: the next frame for null,
        // after that much engine time for WaitForSeconds.
        internal static void Step(IEnumerator enumerator)
        {
            if (!enumerator.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = enumerator.Current as WaitForSeconds;
            routines.Add(new Routine { enumerator = enumerator, resumeFrame = frame + 1, resumeTime = wait == null ? 0 : time + wait.seconds });
        }

        // A mouse click at a screen point: OnMouseDown on the behaviours of each object whose
        // collider lies under it.
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Vector3 world = Camera.main.ScreenToWorldPoint(screenPoint);
            foreach (GameObject gameObject in objects.ToArray())
            {
                BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
                if (collider == null || !collider.enabled)
                {
                    continue;
                }
                Bounds bounds = collider.bounds;
                if (System.Math.Abs(world.x - bounds.center.x) <= bounds.extents.x && System.Math.Abs(world.y - bounds.center.y) <= bounds.extents.y)
                {
                    foreach (Component component in gameObject.Components().ToArray())
                    {
                        if (component is MonoBehaviour behaviour && Live(behaviour))
                        {
                            Call(behaviour, "OnMouseDown");
                        }
                    }
                }
            }
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.enabled && !behaviour.gameObject.destroyed;
        }

        // Start, Update and OnMouseDown are private in the scripts, so they are called by name.
        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(behaviour, null);
            }
        }
    }
}
