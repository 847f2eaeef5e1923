// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Dead => destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static Object FindObjectOfType(Type type) =>
            Engine.components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.Dead && c.gameObject.activeInHierarchy);
        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
        public static void Destroy(Object o) => Engine.Destroy(o);
        /// <summary>
        /// Walks up to the root and marks it kept, so a child passed in keeps its whole hierarchy;
        /// Unity instead warns and keeps nothing for a non-root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            var t = ((o as GameObject) ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        internal bool activeInHierarchy =>
            activeSelf && !Dead && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Wake(this);
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => !c.Dead);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this); else Engine.Halt();
        }

        static GameObject Live(Func<GameObject, bool> match) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && match(o));
        /// <summary>
        /// The name is compared whole, so a name with '/' never walks the hierarchy, unlike Unity,
        /// which treats it as a path.
        /// </summary>
        public static GameObject Find(string name) => Live(o => o.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live(o => o.tag == tag);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= !b.Dead && Engine.Call(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Dead => destroyed || gameObject.Dead;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeSelf) return;
                found.AddRange(t.gameObject.components.OfType<T>().Where(c => !c.Dead));
                foreach (var child in t.children) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }

        /// <summary>
        /// Inactive objects on the way up are included here, unlike Unity, whose default call skips
        /// them.
        /// </summary>
        public T[] GetComponentsInParent<T>() where T : Component
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                found.AddRange(t.gameObject.components.OfType<T>().Where(c => !c.Dead));
            return found.ToArray();
        }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
