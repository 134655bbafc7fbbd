// Stand-in for the Unity engine's scene objects: GameObjects, their components and transforms,
// with only the members that the game's scripts and the example call. Physics is not simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every live GameObject in one static list with its components and a parent-linked
    /// transform tree, and scripts are cloned, removed, searched by type and sent named methods by
    /// reflection.
    /// </summary>
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unlike Unity, only the root's own components are copied, shallowly by
            // MemberwiseClone; children are not cloned and Awake is not run on the copies.
            foreach(Component component in original.components.Where(c => !(c is Transform)))
            {
                component.CopyTo(copy);
            }
            return copy;
        }

        /// <summary>
        /// Unity also destroys a passed component and waits until the end of the frame; here only a
        /// GameObject is handled, and it is removed at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if(obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                GameObject.all.Remove(gameObject);
            }
        }

        // Every kept GameObject, and each component on one, of type T; inactive ones too if asked.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity would call OnEnable or OnDisable on the scripts; this stub only sets the flag.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Unity's serializer gives a public List field an empty list.
            foreach(FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        // As Unity's physics does for trigger messages: every script on the object that has the
        // method gets it, private ones included.
        public void SendMessage(string methodName, object value)
        {
            foreach(MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Unity also applies the parents' scale here; this stub has no scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs the routine up to its first yield now; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(routine);
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;

        // No physics here: a force moves nothing.
        public void AddForce(Vector3 force)
        {
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha;
    }
}
