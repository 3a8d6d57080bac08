// Stand-in for the Unity engine's objects: Object, GameObject, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || IsNull(a) && IsNull(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>
        /// Copies the whole hierarchy of a GameObject, or of a component's GameObject, with the
        /// serialized fields of its components; references inside the hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject or a Component can be copied by this stub, since the cast fails
            // for anything else; Unity's Instantiate also copies other objects, such as a
            // ScriptableObject.
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = go.Clone(null, map);
            copy.name = go.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component)
                    foreach (var f in JsonUtility.SerializedFields(pair.Key.GetType()))
                    {
                        var v = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var c) ? c : v);
                    }
            if (copy.activeSelf)
                copy.Walk(true);
            return (T)map[original];
        }

        /// <summary>
        /// Destroys at once in this stub; Unity's Destroy waits until after the current Update
        /// loop, so the object stays usable until then.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour) DestroyImmediate(c); else c.destroyed = true;
                foreach (var child in go.transform.children.ToArray())
                    DestroyImmediate(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Behaviour b)
            {
                if (b.awoken)
                {
                    if (b.isActiveAndEnabled)
                        b.Call("OnDisable");
                    b.Call("OnDestroy");
                }
                Engine.behaviours.Remove(b);
                b.gameObject.components.Remove(b);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps the object, a root GameObject or a component on
        /// one, when a scene loads in Single mode.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;

        GameObject() { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            foreach (var t in components)
                AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value)
                return;
            bool was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy)
                Walk(value);
        }

        /// <summary> Tells the behaviours of this object and its active children that they turned on or off. </summary>
        internal void Walk(bool on)
        {
            foreach (var c in components.ToArray())
                (c as Behaviour)?.Activation(on);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject._active)
                    child.gameObject.Walk(on);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
                Engine.behaviours.Add(b);
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, _active = _active, hideFlags = hideFlags };
            map[this] = copy;
            foreach (var c in components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            copy.transform._parent = parent;
            parent?.children.Add(copy.transform);
            foreach (var child in transform.children)
                child.gameObject.Clone(copy.transform, map);
            return copy;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the [RequireComponent] types first. A RectTransform takes the Transform's place. On an
        /// active object a behaviour gets Awake, then OnEnable.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform rt)
            {
                var old = transform;
                rt.gameObject = this;
                rt.localPosition = old.localPosition;
                rt._parent = old._parent;
                rt.children.AddRange(old.children);
                old.children.ForEach(child => child._parent = rt);
                if (old._parent != null)
                    old._parent.children[old._parent.children.IndexOf(old)] = rt;
                components[0] = rt;
                return rt;
            }
            Attach(c);
            if (c is Behaviour b && activeInHierarchy)
                b.Activation(true);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary> Its own components and those of its children, active ones only. </summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is skipped silently here; Unity's SendMessage by
            // default logs an error when no receiver takes the message.
            foreach (var b in components.OfType<Behaviour>().ToArray())
                b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    /// <summary> Position only: no rotation or scale. </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent => _parent;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var pos = position;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = pos;
            if (was != gameObject.activeInHierarchy)
                gameObject.Walk(!was);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary> The local x and y. </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                    Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;

        internal void Activation(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            // A behaviour destroyed in its Awake gets no OnEnable.
            if (m_Enabled && awoken && this)
                Call(on ? "OnEnable" : "OnDisable");
        }

        /// <summary> Calls a message method of any access, declared here or in a base class, as Unity does. </summary>
        internal object Call(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary> Runs to the first yield now; the frame loop goes on with it. </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // There is no check for an inactive GameObject here; Unity refuses to start a
            // coroutine on an inactive object and logs an error instead.
            var c = new Coroutine(routine);
            if (c.Step())
                routines.Add(c);
            return c;
        }
    }

    public class ScriptableObject : Object { }
}
