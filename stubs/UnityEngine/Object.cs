// Stand-in for Unity's object model: UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour
// and the SerializeField / RequireComponent attributes, in plain C#. There is no scene file, so adding a
// component builds what the scripts look for (see Scene in Scene.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of every engine object; false in a bool test once destroyed.</summary>
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original, null); }

        /// <summary>Destroys at once (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj) { Scene.Destroy(obj); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Component c in Scene.All)
            {
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) list.Add(t);
            }
            return list.ToArray();
        }
    }

    /// <summary>A node of the scene: a name, an active flag, a RectTransform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        // A prefab asset: not in the scene, so it never runs Awake/Start/Update.
        internal bool isAsset;
        readonly Transform tf;

        public GameObject(string name)
        {
            this.name = name;
            tf = new RectTransform();
            tf.go = this;
            components.Add(tf);
            Scene.All.Add(tf);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || destroyed) return false;
                Transform p = tf.parentValue;
                return p == null ? !isAsset : p.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            Scene.ChangeActivity(tf, () => activeSelfValue = value);
        }

        public T AddComponent<T>() where T : Component { return (T)Scene.Add(this, typeof(T)); }

        public Component AddComponent(Type componentType) { return Scene.Add(this, componentType); }

        /// <summary>Like a scene that has it: a missing concrete component is added.</summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component c = Find(type);
            if (c == null && Scene.CanAdd(type)) c = Scene.Add(this, type);
            return c;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)Find(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components.ToArray()) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>Components of type T here and below (only active objects unless includeInactive); never adds.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(tf, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.go.activeInHierarchy) return;
            foreach (Component c in t.go.components.ToArray()) if (c is T x) list.Add(x);
            foreach (Transform ch in t.children.ToArray()) Collect(ch, includeInactive, list);
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    /// <summary>Anything attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        // Stand-in UI components set up their parts here, before the scene builds fields and sends Awake.
        internal virtual void OnCreate() { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>A component that gets Awake once its object is active.</summary>
    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public bool isActiveAndEnabled { get { return !destroyed && go.activeInHierarchy; } }
    }

    /// <summary>Base of the game's scripts: messages Awake, Start, Update, and coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, then each frame (see PlayerLoop).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.Start(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Adding the component first adds these types when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
