// Stand-in for the Unity engine's objects and components: GameObject, the behaviours, Transform,
// Rigidbody, Camera, colliders, audio, and the UI's Slider and Text. No physics or rendering: a
// Rigidbody only moves by its velocity, and sounds are logged by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1 }

    [System.Flags]
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112 }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Components.OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag, with no OnEnable or OnDisable sent, unlike Unity's SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.Send(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active.FirstOrDefault(o => o.tag == tag);

        /// <summary>
        /// Marks the object and its components destroyed without sending OnDestroy, which Unity
        /// sends.
        /// </summary>
        internal void Destroy()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Engine.time + time));
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 euler;

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
        }

        internal Quaternion rotation => Quaternion.Euler(euler.x, euler.y, euler.z);
        internal Vector3 forward => rotation * Vector3.forward;

        public Vector3 InverseTransformDirection(Vector3 direction) => rotation.Inverse() * direction;

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            float flat = (float)System.Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-Mathf.Degrees(System.Math.Atan2(d.y, flat)), Mathf.Degrees(System.Math.Atan2(d.x, d.z)), 0);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Ignores volumeScale and plays nothing; it only logs the clip's name.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        public float value
        {
            get => current;
            // Always clamps to 0 to 1, whereas Unity's Slider clamps to its minValue and maxValue,
            // which default to these.
            set => current = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
