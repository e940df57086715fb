// A plain stand-in for the Unity engine: only the members that the game's scripts and the example
// call. Nothing is drawn; assets are blank placeholders that carry only their name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Destroyed at once, so Find no longer sees the object; Destroy(null) does nothing.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here, and at once. Unity also removes a component
            // passed to Destroy, and it destroys objects only after the current frame's Update.
            if (obj is GameObject gameObject && !gameObject.destroyed)
            {
                gameObject.destroyed = true;
                StandIn.Engine.objects.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        private List<Component> components = new List<Component>();

        public GameObject()
        {
            name = "New Game Object";
            StandIn.Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are not called here. In Unity, AddComponent calls them before it
            // returns; this stub's engine calls only Start, Update and OnMouseDown.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                StandIn.Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        internal List<Component> Components()
        {
            return components;
        }

        public static GameObject Find(string name)
        {
            return StandIn.Engine.objects.Find(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag is accepted here. Unity throws for a tag that is not defined in the
            // project's tag list.
            return StandIn.Engine.objects.FindAll(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the coroutine at once up to its first yield, as the engine does.
        public void StartCoroutine(IEnumerator routine)
        {
            StandIn.Engine.Step(routine);
        }

        // The engine's log, here standard error.
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Transform
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Nothing is animated: a trigger changes nothing.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string trigger)
        {
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 scale = gameObject.transform.localScale;
                return new Bounds { center = gameObject.transform.localPosition, extents = new Vector3(size.x * scale.x / 2, size.y * scale.y / 2, 0) };
            }
        }
    }

    // An orthographic camera: orthographicSize world units from the centre to the top of the screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main
        {
            get
            {
                // Disabled cameras are not passed over here. Unity's Camera.main returns only an
                // enabled camera tagged MainCamera.
                GameObject camera = StandIn.Engine.objects.Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / pixelHeight;
            Vector3 centre = gameObject.transform.localPosition;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (orthographicSize * 2);
            Vector3 centre = gameObject.transform.localPosition;
            return new Vector3(pixelWidth / 2f + (position.x - centre.x) * pixelsPerUnit, pixelHeight / 2f + (position.y - centre.y) * pixelsPerUnit, position.z - centre.z);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        // Real seconds, counted from the first read, as the searches on worker threads run in real time.
        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    // Every asset is a blank placeholder of the asked type, named by its path, made once.
    public static class Resources
    {
        private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object, new()
        {
            if (!(assets.TryGetValue(path, out Object asset) && asset is T))
            {
                asset = new T { name = path };
                assets[path] = asset;
            }
            return (T)asset;
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
