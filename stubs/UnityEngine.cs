// Stand-in for the Unity engine: its object model (objects, components, transforms, sprites, the
// camera) and plain data (vectors, colours, time, input, random numbers, player preferences), as
// far as the game's scripts and the host use them. It is not Unity and renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model and plain data types. Objects and components are kept in
    /// lists, Instantiate copies them by reflection, and static input, time and preference holders
    /// are read by the scripts and cleared by Engine each frame.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes a GameObject and its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are marked; a component or other Object passed here is ignored,
            // unlike Unity, which destroys components too.
            if (obj is GameObject gameObject)
            {
                gameObject.destroying = true;
            }
        }

        /// <summary>
        /// Copies original with its components, their field values and its children, active, at
        /// position, into the current scene. References into the copied object point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component)
                {
                    CopyFields(component, (Component)pair.Value, copies);
                }
            }
            copy.name = original.name + "(Clone)";
            // The clone is always made active, whereas Unity keeps the original's active state;
            // the rotation argument is ignored.
            copy.SetActive(true);
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.local = original.transform.local;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // Copies the serialized fields: the public ones and those marked [SerializeField].
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        object value = field.GetValue(from);
                        field.SetValue(to, value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool prefab, destroying;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object with a Transform, in the current scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool gone => destroying || (transform.parent != null && transform.parent.gameObject.gone);

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also calls OnEnable or OnDisable here, which this stub
            // never does.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            // Awake waits for the next Engine.Frame, while Unity calls it during AddComponent on
            // an active object.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position in the world; a child keeps its offset from its parent. No rotation.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            // The parent's scale is not applied to the child's offset, unlike Unity's Transform.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        // Keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the named IEnumerator method now up to its first yield, then on from each
        /// WaitForSeconds once that time has passed.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The active camera tagged "MainCamera" in the current scene.
        /// </summary>
        public static Camera main => Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // z is always 0, while Unity uses the given z as the distance from the camera.
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) / PixelsPerUnit, transform.position.y + (position.y - Screen.height / 2f) / PixelsPerUnit, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(Screen.width / 2f + (position.x - transform.position.x) * PixelsPerUnit, Screen.height / 2f + (position.y - transform.position.y) * PixelsPerUnit, 0);
        }
    }

    /// <summary>
    /// The screen's size in pixels, as the host sets it.
    /// </summary>
    public static class Screen
    {
        public static int width, height;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color green => new Color(0, 1, 0);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Round(float f) => (float)Math.Round(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Time
    {
        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Suspends a coroutine for seconds of scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Input as the host sets it for one frame. After the frame all but the mouse position clear.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static KeyCode keyDown;
        public static float scrollWheel;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        /// <summary>
        /// Only the left button and a single key per frame register, and GetAxis gives 0 for every
        /// axis but the scroll wheel; Unity reads all buttons, keys and its configured axes.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
        public static Touch GetTouch(int index) => touches[index];

        internal static void Clear()
        {
            mouseButtonDown = false;
            keyDown = KeyCode.None;
            scrollWheel = 0;
            touches = new Touch[0];
        }
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public enum KeyCode
    {
        None = 0,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// min included, max excluded; equal bounds give min, and reversed bounds a value in (max, min].
        /// </summary>
        public static int Range(int min, int max) => min <= max ? source.Next(min, max) : source.Next(max + 1, min + 1);
    }

    /// <summary>
    /// Kept in memory for the life of the program. A key never set gives 0 or "".
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
