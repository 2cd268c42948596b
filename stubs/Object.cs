// Stand-in for the Unity engine: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;

        // As in Unity, a destroyed object is false and == null.
        public static implicit operator bool(Object o) => o is not null && o.Alive;
        public static bool operator ==(Object a, Object b) => !a && !b || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

        public static void DestroyImmediate(Object obj)
        {
            obj.destroyed = true;
            Engine.scene.RemoveAll(g => !g);
        }

        /// <summary>
        /// Casts to GameObject, so a component throws InvalidCastException here, while Unity keeps
        /// the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // A copy in the scene, its components copied field by field as Unity copies a prefab.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            // Only the object's own components are copied, and shallowly: child objects are not
            // cloned, and fields that point at the original's parts keep pointing there, unlike
            // Unity, which clones the whole hierarchy and redirects such references to the copy.
            foreach (var c in original.components.Where(c => c is not Transform)) copy.components.Add(c.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        internal override bool Alive => !destroyed && (transform.parent is null || transform.parent.gameObject.Alive);
        internal bool Kept => kept || transform.parent is not null && transform.parent.gameObject.Kept;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        /// <summary>
        /// Only the flag changes; unlike Unity, no OnEnable or OnDisable message is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.Where(c => c).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Awake waits for the next Engine.Frame here, while Unity calls Awake during AddComponent
        /// on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Active objects only.
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Alive => !destroyed && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Unlike Unity, where assigning parent keeps the world position and recomputes the local
        /// one.
        /// </summary>
        public Transform parent;                // the local values stay as they are when it is set
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length > 0) rotation = Quaternion.Euler(-MathF.Asin(d.y / length) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

        // Runs at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.001f)));
        }

        // Resumes what is due; a hidden or destroyed object's coroutines end.
        internal void Resume()
        {
            foreach (var r in routines.ToArray())
            {
                if (!this || !gameObject.activeInHierarchy) { routines.Clear(); return; }
                if (Time.time < r.at) continue;
                routines.Remove(r);
                try { StartCoroutine(r.routine); } catch (Exception e) { Console.Error.WriteLine(e); }
            }
        }

        // Calls a message such as Update by name, as Unity does; an exception is written out and the frame goes on.
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(this, args); } catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = false;
            c.routines = new List<(IEnumerator, float)>();
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, among the host's state lines, unlike Unity, which writes to
        /// its console and log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    // A fixed frame of 1/60 s.
    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 1f / 60;
        public static float time => frameCount / 60f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, unlike Unity, which reports the actual window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    // Editor drawing: nothing is drawn at run time.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public enum KeyCode { Space, Alpha0, Alpha1, Alpha2, P, R }

    // The host says what is held each frame: buttons and keys by name, and an axis as "Horizontal=1" or "Horizontal=-1".
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> before = new HashSet<string>();

        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => before.Contains(buttonName) && !held.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static float GetAxisRaw(string axisName) => held.Contains(axisName + "=1") ? 1 : held.Contains(axisName + "=-1") ? -1 : 0;
        /// <summary>
        /// No smoothing, unlike Unity, whose GetAxis eases toward the held value over several
        /// frames.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }
}
