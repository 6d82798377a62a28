// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour and Transform: what the
// game's scripts call, plus new GameObject(name), AddComponent<T>() and a transform's parent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        // True while the object lives, as the engine's own objects test.
        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            // Only this object's own components are copied, not its children, where Unity clones
            // the whole hierarchy.
            foreach (var component in original.components.Where(c => !(c is Transform)))
                copy.Attach(component.Copy());
            return copy;
        }

        // Destroying a GameObject removes it and its children from the scene and runs OnDestroy.
        public static void Destroy(Object obj)
        {
            if (!(obj is GameObject gameObject))
            {
                // The component stays in its object's list, so GetComponent still returns it, and
                // no OnDestroy runs, unlike Unity.
                obj.destroyed = true;
                return;
            }
            // Happens at once, mid-frame, where Unity waits until the current Update loop is over.
            foreach (var dead in GameObject.scene.Where(g => g.transform.IsUnder(gameObject.transform)).ToList())
            {
                GameObject.scene.Remove(dead);
                foreach (var behaviour in dead.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                    Messages.Call(behaviour, "OnDestroy");
                dead.destroyed = true;
                dead.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

        internal Component Attach(Component component)
        {
            foreach (RequireComponent required in component.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    Attach((Component)Activator.CreateInstance(required.type, true));
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Activating runs Awake (the first time) and OnEnable on what becomes active.
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            // Deactivating returns here without OnDisable, which Unity would call.
            if (wasActive || !activeInHierarchy)
                return;
            foreach (var behaviour in scene.Where(g => g.activeInHierarchy && g.transform.IsUnder(transform))
                         .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                behaviour.Wake();
        }

        // Delivers a message, with a value or none, to every script on the object.
        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver is silently skipped, where Unity by default reports an error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Messages.Send(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An unknown tag matches nothing, where Unity throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                    return component;
            }
            return default;
        }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component
    {
        Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting it keeps the local position, so the world position moves, where Unity's setter
        /// keeps the world position.
        /// </summary>
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 0)
                rotation = Quaternion.LookRotation(direction);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        internal bool IsUnder(Transform ancestor)
        {
            for (var t = this; t != null; t = t.parent)
                if (t == ancestor)
                    return true;
            return false;
        }
    }
}
