// Plain stand-in of the Unity engine's GameObject: components, active state, tag, layer, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true;
        internal bool asset;
        internal bool keep;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            Engine.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.Register(c);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string can be assigned here, unlike Unity, where setting a tag that is not defined
        /// in the tag manager throws.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
        /// anything else.
        /// </summary>
        public int layer;

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || destroyed) return false;
                Transform p = tr.parent;
                return (object)p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (activeInHierarchy && !was) Engine.Activate(this);
            else if (!activeInHierarchy && was) Engine.Disabled(this);
        }

        /// <summary>
        /// An undefined tag simply gives false in this stub, whereas Unity also logs an error that
        /// the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (componentType == typeof(RectTransform) && !(tr is RectTransform))
            {
                tr = tr.ToRect();
                return tr;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return null;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T) list.Add((T)(object)c);
            foreach (Transform child in go.tr.children) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, -1);
                if (m == null) continue;
                received = true;
                Engine.Send((MonoBehaviour)c, m, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
