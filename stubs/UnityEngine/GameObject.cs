// A stand-in for the Unity engine: objects, their components and the scripts' messages.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        // Every object of the loaded scene, in the order it was made.
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) => all.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method, private or public, on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        // Relative to the parent, so a child follows it.
        public Vector3 localPosition;
        // The sum of every Rotate, in degrees.
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void Translate(Vector3 translation) => position += translation;

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => System.Console.WriteLine(message);

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity;
    }

    public class Collider : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    // No sound is made: a source only knows whether it plays and how loud.
    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
        public int pixelHeight;
        public float orthographicSize = 5f;

        // Orthographic: the camera's height is mid-screen, orthographicSize above it the top edge.
        // Only y is projected, the one the scripts read.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float y = (position.y - transform.position.y) / (2f * orthographicSize) + 0.5f;
            return new Vector3(0f, y * pixelHeight, 0f);
        }
    }
}
