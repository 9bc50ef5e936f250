// Stand-in for Unity's Transform, RectTransform and scene building. There is no scene file: adding a
// component adds its RequireComponent types and gives each null serialized Component/GameObject field a
// child object named after the field; Transform.Find creates missing children; Instantiate copies a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Position in the tree: parent, ordered children and scale.</summary>
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            if (p == parentValue) return;
            Scene.ChangeActivity(this, () =>
            {
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = p;
                if (p != null) p.children.Add(this);
            });
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Child by "a/b" path; missing children are created on the way (the scene "has" them).</summary>
        public Transform Find(string n)
        {
            // Unlike Unity's Transform.Find, which returns null when no child matches, this stub
            // never returns null: each missing path segment becomes a new active child object with
            // that name.
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform ch in cur.children)
                {
                    if (ch.go.name == part) { next = ch; break; }
                }
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(cur);
                }
                cur = next;
            }
            return cur;
        }

        public void SetAsLastSibling()
        {
            // For an object with no parent, Unity moves it to the end of the scene's root objects,
            // but this stub does nothing.
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Add(this);
        }
    }

    /// <summary>Transform of a UI object; every transform here is one. rect is sizeDelta around the pivot.</summary>
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Unity computes rect from the anchors as well as sizeDelta and pivot, so sizeDelta
        /// matches the rect's size only when the anchors coincide. This stub ignores anchors and
        /// always uses sizeDelta as the size.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        /// <summary>
        /// Unity sets the size relative to the current anchors and adjusts sizeDelta to fit. This
        /// stub writes the size straight into sizeDelta, which is the same result only when the
        /// anchors coincide.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    /// <summary>Builds, activates, copies and destroys objects, and sends the lifecycle messages.</summary>
    internal static class Scene
    {
        internal static readonly List<Component> All = new List<Component>();
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly List<Type> building = new List<Type>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
        }

        internal static Component Add(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1 })
                {
                    if (t != null && go.Find(t) == null && CanAdd(t)) Add(go, t);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            All.Add(c);
            c.OnCreate();
            Build(c);
            if (c is Behaviour b) Sync(b);
            return c;
        }

        // What Unity serializes: public or [SerializeField], not readonly, not [NonSerialized], no delegates.
        static bool IsSerialized(FieldInfo fi)
        {
            return (fi.IsPublic || fi.IsDefined(typeof(SerializeField), false)) && !fi.IsInitOnly && !fi.IsNotSerialized
                && !typeof(Delegate).IsAssignableFrom(fi.FieldType);
        }

        // Each null serialized Component/GameObject field gets a child named after the field; a field named
        // *prefab* gets an object outside the scene (an asset) instead.
        static void Build(Component c)
        {
            Type type = c.GetType();
            if (type.Assembly == engine) return;
            building.Add(type);
            try
            {
                for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
                {
                    foreach (FieldInfo fi in t.GetFields(Fields))
                    {
                        Type ft = fi.FieldType;
                        if (!IsSerialized(fi) || (ft != typeof(GameObject) && !CanAdd(ft))) continue;
                        if (fi.GetValue(c) != null || building.Contains(ft) || building.Count > 12) continue;
                        GameObject child = new GameObject(fi.Name);
                        if (fi.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) child.isAsset = true;
                        else child.transform.SetParent(c.transform);
                        fi.SetValue(c, ft == typeof(GameObject) ? (object)child : Add(child, ft));
                    }
                }
            }
            finally
            {
                building.RemoveAt(building.Count - 1);
            }
        }

        /// <summary>Applies a change to activity or parent, then brings every behaviour below in line.</summary>
        internal static void ChangeActivity(Transform root, Action change)
        {
            change();
            List<GameObject> objs = new List<GameObject>();
            Subtree(root, objs);
            foreach (GameObject o in objs)
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b) Sync(b);
                }
            }
        }

        static void Subtree(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (Transform ch in t.children.ToArray()) Subtree(ch, list);
        }

        // Awake once the object is active; an inactive object's coroutines stop.
        internal static void Sync(Behaviour b)
        {
            if (b.destroyed) return;
            bool active = b.go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                // Unity calls OnEnable right after Awake, and OnDisable when the object goes
                // inactive. This stub sends only Awake here, so OnEnable and OnDisable never run.
                Send(b, "Awake");
            }
            if (!b.go.activeInHierarchy && b is MonoBehaviour m) PlayerLoop.Stop(m);
        }

        internal static MethodInfo Message(Type type, string message)
        {
            if (!messages.TryGetValue((type, message), out MethodInfo mi))
            {
                for (Type t = type; mi == null && t != null && t.Assembly != engine; t = t.BaseType)
                {
                    mi = t.GetMethod(message, Fields, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = mi;
            }
            return mi;
        }

        /// <summary>Calls a parameterless message method (any access level) if the script has it; logs exceptions.</summary>
        internal static object Send(Behaviour b, string message)
        {
            MethodInfo mi = Message(b.GetType(), message);
            if (mi == null) return null;
            try
            {
                return mi.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Copies an object with its children and components as fresh objects; references into the
        /// copied tree point to the copies. The copies wake up like newly added ones.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) return original.CloneShallow();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            ChangeActivity(copy.transform, () =>
            {
                copy.isAsset = false;
                if (parent != null)
                {
                    copy.transform.parentValue = parent;
                    parent.children.Add(copy.transform);
                }
            });
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject d = new GameObject(src.name) { activeSelfValue = src.activeSelfValue, isAsset = true };
            map[src] = d;
            map[src.transform] = d.transform;
            CopyFields(src.transform, d.transform, map);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.components.Add(n);
                All.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject dc = CopyTree(ch.go, map);
                dc.isAsset = false;
                dc.transform.parentValue = d.transform;
                d.transform.children.Add(dc.transform);
            }
            return d;
        }

        // Game scripts: serialized fields only. Engine stand-ins: their own fields (not the base bookkeeping).
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool ours = t.Assembly == engine;
                foreach (FieldInfo fi in t.GetFields(Fields))
                {
                    if (ours ? fi.Name == "children" || fi.Name == "parentValue" : !IsSerialized(fi)) continue;
                    fi.SetValue(dst, Remap(fi.GetValue(src), map));
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            // Unity's Instantiate copies a UnityEvent's persistent listeners to the copy. This
            // stub gives the copy a new, empty event of the same type, so it keeps no listeners.
            if (v is Events.UnityEventBase e) return Activator.CreateInstance(e.GetType());
            if (v is IList list && !(v is string))
            {
                Type et = v.GetType().IsArray ? v.GetType().GetElementType() : v.GetType().IsGenericType ? v.GetType().GetGenericArguments()[0] : null;
                if (et == null || !typeof(Object).IsAssignableFrom(et)) return v;
                IList copy = v.GetType().IsArray ? Array.CreateInstance(et, list.Count) : (IList)Activator.CreateInstance(v.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    if (copy.IsFixedSize) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
                }
                return copy;
            }
            return v;
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                g.transform.SetParent(null);
                List<GameObject> objs = new List<GameObject>();
                Subtree(g.transform, objs);
                g.SetActive(false);
                foreach (GameObject o in objs)
                {
                    foreach (Component c in o.components.ToArray()) DestroyComponent(c);
                    o.destroyed = true;
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.go.components.Remove(c);
                DestroyComponent(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m) PlayerLoop.Stop(m);
            c.destroyed = true;
            All.Remove(c);
        }
    }
}
