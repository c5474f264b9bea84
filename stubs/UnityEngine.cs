/*
 * Stand-in for the Unity engine: only the members that the project's scripts and the start program
 * call. Root objects make the scene; Engine.RunFrame runs one frame of the player loop as Unity
 * does: Start once for each active and enabled behaviour, then their Update, then the tweens of
 * DG.Tweening. Awake runs once when an object is first active in the hierarchy, OnEnable each time
 * it becomes active; these methods stay private in the scripts and are found by name.
 * Camera.ScreenPointToRay is a plain mapping: a screen pixel lies 0.01 world units from the
 * screen's centre per pixel, and the ray leaves the camera's plane straight along +z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<Transform> Roots = new List<Transform>();

        /// <summary>Empties the scene, the running tweens and the input, before a new scene.</summary>
        public static void Reset()
        {
            Roots.Clear();
            Tween.Running.Clear();
            Input.Clear();
        }

        /// <summary>Runs one frame of the given length, then takes back the input set for it.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            List<MonoBehaviour> live = All().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.isActiveAndEnabled).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.Started).ToList())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.Started && b.isActiveAndEnabled))
            {
                Call(behaviour, "Update");
            }
            Tween.Advance(seconds);
            Input.Clear();
        }

        internal static IEnumerable<GameObject> All() => Roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.Children.ToList().SelectMany(Tree));

        /// <summary>Calls Awake and OnEnable on what has just become active under this object.</summary>
        internal static void Sync(GameObject o)
        {
            foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>())
            {
                if (!o.activeInHierarchy)
                {
                    behaviour.Live = false;
                    continue;
                }
                if (!behaviour.Awoken)
                {
                    behaviour.Awoken = true;
                    Call(behaviour, "Awake");
                }
                if (behaviour.enabled && !behaviour.Live)
                {
                    behaviour.Live = true;
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in o.transform.Children.ToList())
            {
                Sync(child.gameObject);
            }
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity appends the type in parentheses after the name; this stub gives the name alone.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Clones the whole hierarchy with its components under the parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Copy(original, null);
            copy.name += "(Clone)";
            copy.transform.parent = parent;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.Components.AddRange(original.Components.Skip(1).Select(c => c.CopyTo(copy)));
            copy.transform.Attach(parent);
            foreach (Transform child in original.transform.Children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>Takes the object out of the scene at once.</summary>
        public static void DestroyImmediate(Object obj) => ((GameObject)obj).transform.Attach(null, false);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Components.Add(new Transform { gameObject = this });
            transform.Attach(null);
        }

        public Transform transform => (Transform)Components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>The first object with that name among the active ones.</summary>
        public static GameObject Find(string name) => Engine.All().FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            // Unity also adds mesh components to a primitive; this stub adds only the BoxCollider.
            primitive.AddComponent<BoxCollider>();
            return primitive;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Unity calls OnDisable on deactivation; this stub never does, and only marks
            // behaviours as no longer live.
            Engine.Sync(this);
        }

        public T GetComponent<T>() where T : class => Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => Components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            Engine.Sync(this);
            return component;
        }
    }

    public enum PrimitiveType
    {
        Cube
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.Awoken = behaviour.Live = behaviour.Started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Live, Started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Attach(value);
                Engine.Sync(gameObject);
            }
        }

        public int childCount => Children.Count;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        /// <summary>
        /// Unlike Unity, there is no rotation, so the world position is the parent's position plus
        /// the local position scaled by the parent's lossy scale.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);

        public Transform GetChild(int index) => Children[index];

        internal void Attach(Transform value, bool inScene = true)
        {
            (parentTransform?.Children ?? Engine.Roots).Remove(this);
            parentTransform = value;
            if (inScene)
            {
                (value?.Children ?? Engine.Roots).Add(this);
            }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    /// <summary>A unit box round its object's position, sized by the object's scale.</summary>
    public class BoxCollider : Collider
    {
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 centre = transform.position, size = transform.lossyScale;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float low = centre[i] - size[i] / 2, high = centre[i] + size[i] / 2;
                if (ray.direction[i] == 0)
                {
                    far = ray.origin[i] < low || ray.origin[i] > high ? -1 : far;
                    continue;
                }
                float t1 = (low - ray.origin[i]) / ray.direction[i], t2 = (high - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            // Unity's raycast misses colliders that contain the ray's origin; here such a box is
            // hit at distance 0.
            foreach (BoxCollider box in Engine.All().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()))
            {
                if (box.Hit(ray, out float distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.All().Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + new Vector3((position.x - Screen.width / 2f) * 0.01f, (position.y - Screen.height / 2f) * 0.01f, 0), new Vector3(0, 0, 1));
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920; Unity reports the real display.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>What the host sets for one frame: touches and a left mouse press.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool leftButtonDown;

        public static int touchCount => touches.Length;

        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;

        internal static void Clear()
        {
            touches = new Touch[0];
            // The mouse position is kept across frames here; in Unity it follows the pointer.
            leftButtonDown = false;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Unity draws the line in the scene view; this stub only prints it.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) => Console.WriteLine($"DrawLine {start} {end}");
    }

    public static class Resources
    {
        /// <summary>Nothing is loaded from assets here, so there is nothing to unload.</summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Animator : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

/// <summary>Imported by LogicManager and not used.</summary>
namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }
}
