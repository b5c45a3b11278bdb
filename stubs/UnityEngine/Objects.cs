// Stand-in for the Unity engine: a plain replacement, written from this project's calls, that lets
// the scripts run outside Unity. Objects, components, the transform hierarchy and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the object with its children and components. Script fields that point into the
        /// copied tree point at the copies; Awake runs on the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type t = component.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            // Only the root takes the new rotation and the children keep their angles and
            // positions, unlike Unity, which turns the whole copied tree.
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                behaviour.Send("Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            Transform from = original.transform, to = copy.transform;
            copies[original] = copy;
            copies[from] = to;
            to.position = from.position;
            to.eulerAngles = from.eulerAngles;
            to.localScale = from.localScale;
            to.parent = parent;
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones included, unlike Unity, which
                // copies only serialized fields and leaves the rest at their defaults.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in from.children)
            {
                Copy(child.gameObject, to, copies);
            }
            return copy;
        }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(GameObject gameObject) => EngineHost.doomed.Add(gameObject);

        public static T FindObjectOfType<T>() where T : Object => EngineHost.All<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (inScene)
            {
                EngineHost.scene.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        internal T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Awake, Start and Update are found by name, private or public.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>
    /// Positions are world positions, and moving a transform moves its children with it. Rotation
    /// is kept as Euler angles and does not turn the children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;
        Transform parentTransform;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                foreach (Transform child in children)
                {
                    child.position += value - worldPosition;
                }
                worldPosition = value;
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Quaternion rotation
        {
            get => new Quaternion(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>Vector3.up turned about Z, then X, then Y.</summary>
        public Vector3 up
        {
            get
            {
                Vector3 r = eulerAngles * (MathF.PI / 180);
                float x = -MathF.Sin(r.z), y = MathF.Cos(r.z);
                float z = y * MathF.Sin(r.x);
                y *= MathF.Cos(r.x);
                return new Vector3(x * MathF.Cos(r.y) + z * MathF.Sin(r.y), y, z * MathF.Cos(r.y) - x * MathF.Sin(r.y));
            }
        }

        /// <summary>
        /// The angles are simply added to the Euler angles, unlike Unity, which composes the turn
        /// about the object's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);

        // A unit box at the position, scaled by the local scales up the parents.
        internal Bounds box
        {
            // Rotation is ignored, unlike Unity, whose bounds enclose the turned box.
            get
            {
                Vector3 scale = localScale;
                for (Transform p = parent; p != null; p = p.parent)
                {
                    scale = new Vector3(scale.x * p.localScale.x, scale.y * p.localScale.y, scale.z * p.localScale.z);
                }
                return new Bounds { center = position, size = scale };
            }
        }
    }

    public static class Resources
    {
        /// <summary>Loads Resources/PATH.prefab beside the program; the object is not in the scene.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file))
            {
                return null;
            }
            string line = File.ReadLines(file).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("m_Name:"));
            // Only the m_Name line is read, so the loaded object has a transform and no other
            // component, unlike Unity, which loads the whole prefab.
            return new GameObject(line?.Substring(7).Trim() ?? path, false) as T;
        }
    }
}
