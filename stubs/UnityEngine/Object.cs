// Stand-in for the Unity engine (UnityEngine): the object tree (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform) and Instantiate's copy of a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return _id; }

        /// A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Equals is plain reference equality in this stub, so a destroyed object is not Equal to
        /// null, while Unity's Equals follows the same rule as ==.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return _id; }
        /// <summary>
        /// This stub gives only the name, while Unity's ToString also appends the type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            if (src.transform.parent == null) go.name = src.name + "(Clone)";
            go.activeSelf0 = src.activeSelf;
            map[src] = go;
            Transform t = go.transform, st = src.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.localRotation = st.localRotation;
            if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)st).sizeDelta;
            if (parent != null) t.SetParent(parent, false);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and NonSerialized ones included,
                // while Unity's Instantiate copies only serialized fields and leaves the others at
                // their initial values.
                Component cc = (Component)c.MemberwiseClone();
                cc.Reset(go);
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, t, map);
            return go;
        }

        /// Points the references of a copied component into the copy, and copies its serialized objects and arrays.
        static object Remap(object o, Dictionary<Object, Object> map)
        {
            for (Type type = o.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(o, RemapValue(f.GetValue(o), map));
            return o;
        }

        static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object uo) return map.TryGetValue(uo, out Object n) ? n : uo;
            if (v is Array arr && !arr.GetType().GetElementType().IsValueType && arr.GetType().GetElementType() != typeof(string))
            {
                Array na = (Array)arr.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(RemapValue(na.GetValue(i), map), i);
                return na;
            }
            // Lists and other IEnumerable values stay shared with the original here, whereas
            // Unity's Instantiate gives the copy its own copy of a serialized list.
            if (v != null && !(v is string) && v.GetType().IsClass && v.GetType().IsSerializable && !(v is Delegate) && !(v is IEnumerable))
                return Remap(v.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null), map);
            return v;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf0 = true;
        internal bool keep;
        internal bool asset;

        public GameObject() : this("New Game Object") { }
        /// <summary>
        /// new GameObject(name) gets a RectTransform in this stub; in Unity it gets a plain
        /// Transform.
        /// </summary>
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Transform t = rect ? new RectTransform() : new Transform();
            t.Reset(this);
            components.Add(t);
            Engine.Roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf0; } }
        public bool activeInHierarchy
        {
            get { return activeSelf0 && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf0 == value) return;
            bool was = activeInHierarchy;
            activeSelf0 = value;
            if (was && !activeInHierarchy) Engine.Sleep(this);
            else if (!was && activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component[] GetComponents() { return components.ToArray(); }
        /// <summary>
        /// This stub also searches inactive children, and this object even when it is inactive.
        /// Unity's GetComponentInChildren&lt;T&gt;() skips inactive GameObjects by default.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in transform.children)
                if ((t = child.gameObject.GetComponentInChildren<T>()) != null) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.Reset(this);
            components.Add(c);
            if (activeInHierarchy && !Engine.Loading) Engine.Wake(c);
            return c;
        }

        /// The first active object of that name (a path "a/b" goes down from a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (parts.Length > 1)
                {
                    if (root.name != parts[0]) continue;
                    Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                GameObject found = FindIn(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeSelf || go.destroyed) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject f = FindIn(child.gameObject, name);
                if (f != null) return f;
            }
            return null;
        }
    }

    public class Component : Object
    {
        GameObject _go;
        internal bool awoken, started;

        internal void Reset(GameObject go) { _go = go; awoken = false; started = false; destroyed = false; }
        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go.transform; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }
        public T GetComponent<T>() where T : class { return _go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return _go.GetComponentInChildren<T>(); }
        /// <summary>
        /// This stub searches inactive parents too. Unity's GetComponentInParent&lt;T&gt;() by
        /// default finds components only on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && awoken && gameObject.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// Runs the routine at once up to its first yield, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.Step(c);
            if (!c.done) Engine.Coroutines.Add(c);
            return c;
        }
        public void StopAllCoroutines() { Engine.Coroutines.RemoveAll(c => c.owner == this); }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// Position in the root's space (the canvas: its centre is 0,0, y up); rotation is left out.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition + AnchorPoint); }
            set { localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale) - AnchorPoint; }
        }

        /// Where in the parent's rect, from its pivot, this rect's anchors place it (Unity's anchor reference point).
        Vector3 AnchorPoint
        {
            get
            {
                if (!(_parent is RectTransform p) || !(this is RectTransform r)) return Vector3.zero;
                float ax = r.anchorMin.x + (r.anchorMax.x - r.anchorMin.x) * r.pivot.x, ay = r.anchorMin.y + (r.anchorMax.y - r.anchorMin.y) * r.pivot.y;
                return new Vector3((ax - p.pivot.x) * p.sizeDelta.x, (ay - p.pivot.y) * p.sizeDelta.y, 0);
            }
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent != null) _parent.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this);
            else Engine.Roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                localScale = p == null ? scale : Div(scale, p.lossyScale);
                rotation = rot;
            }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        /// <summary>
        /// This stub returns localPosition unchanged, while in Unity the two differ whenever the
        /// anchor reference point is not at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        /// <summary>
        /// This stub always uses sizeDelta as the size. In Unity, sizeDelta is the size only when
        /// anchorMin equals anchorMax; otherwise the parent's size between the anchors is added.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}
