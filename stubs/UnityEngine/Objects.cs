// Stand-in for the Unity engine: objects, components, the scene tree and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static GameObject Instantiate(GameObject original) => GameObject.Clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = GameObject.Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which keeps the
        /// component's whole object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;
    }

    public sealed class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, prefab;
        bool active = true;
        public string tag = "Untagged";

        // A new object joins the current scene as a root.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool inScene => Engine.roots.Contains(root);

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which calls them when the object
        /// becomes active or inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value && inScene)
                Engine.Awake(this);
            else if (!value)
                foreach (MonoBehaviour behaviour in Engine.Tree(this).SelectMany(g => g.components).OfType<MonoBehaviour>())
                    behaviour.StopAllCoroutines();
        }

        /// <summary>
        /// Any string is compared as it is, unlike Unity, which reports an error for a tag that is
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { owner = this };
            components.Add(component);
            if (inScene)
                Engine.Awake(this);
            return component;
        }

        /// <summary>
        /// The whole name is compared, unlike Unity, which reads a name with a slash in it as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Copies the whole hierarchy with its components; fields that point into the original point into the copy.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component component in map.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object counterpart))
                            field.SetValue(component, counterpart);
            copy.name = original.name + "(Clone)";
            Engine.roots.Add(copy);
            Engine.Awake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            Engine.roots.Remove(copy);
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                Component clone = component.CopyTo(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();

        internal Component CopyTo(GameObject copy)
        {
            // Fields are copied shallowly, so an array or list field is shared by the original and
            // the copy, unlike Unity, which copies serialized arrays and lists.
            var clone = (Component)MemberwiseClone();
            clone.owner = copy;
            clone.awoken = clone.started = false;
            if (clone is MonoBehaviour behaviour)
                behaviour.routines = new List<Coroutine>();
            return clone;
        }
    }

    // Local position, rotation and scale under a parent; world values through the parent chain.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Keeps the world position, rotation and scale, as Unity's setter does; null makes a root.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                if (parentTransform == null)
                    Engine.roots.Remove(gameObject);
                Attach(value);
                if (value == null)
                    Engine.roots.Add(gameObject);
                position = worldPosition;
                rotation = worldRotation;
                localScale = Vector3.Divide(worldScale, value == null ? Vector3.one : value.lossyScale);
            }
        }

        internal void Attach(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value.Normalized() : Quaternion.Inverse(parent.rotation) * value.Normalized();
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Looks among the direct children, inactive ones too.
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }

    public class MonoBehaviour : Component
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        // Runs the coroutine at once up to its first yield; it belongs to this component.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // An inactive object gets null here with nothing reported, unlike Unity, which logs an
            // error.
            if (!gameObject.activeInHierarchy)
                return null;
            var coroutine = new Coroutine { routine = routine, owner = this };
            routines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(c => c.routine == routine);

        // Starts this component's coroutine method of that name; only StopCoroutine(name) stops it by name.
        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine coroutine = StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
            if (coroutine != null)
                coroutine.methodName = methodName;
            return coroutine;
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(c => c.methodName == methodName);

        public void StopAllCoroutines() => routines.Clear();
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal int frame;
        internal double time;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider : Component { }

    public class Animator : Component
    {
        // The state last played, for the host to show.
        public string state;

        /// <summary>
        /// Only the name is recorded, and nothing animates.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
