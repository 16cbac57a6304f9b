// Plain stand-in of the Unity engine's Object: name, instance id, fake null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName;

        /// <summary>
        /// Reading or setting the name of a destroyed object works in this stub; in Unity, touching
        /// the name of a destroyed object throws a MissingReferenceException.
        /// </summary>
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return id; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Same(this, (Object)other);
        }

        internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

        static bool Same(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.destroyed;
            if (an) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) { return Same(a, b); }
        public static bool operator !=(Object a, Object b) { return !Same(a, b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            copy.destroyed = false;
            return copy;
        }

        public static Object Instantiate(Object original) { return Instantiator.Copy(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiator.Copy(original, Tuple.Create(position, rotation));
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if (!Alive(go)) return;
            if ((object)go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Engine.FindAll(type)).ToArray(); }
    }

    // Copies a GameObject hierarchy as the engine's Instantiate does: serialized fields copied,
    // references to objects inside the copied hierarchy pointed at the copy.
    static class Instantiator
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();

        internal static Object Copy(Object original, Tuple<Vector3, Quaternion> at)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component) src = ((Component)original).gameObject;
            // An object that is neither a GameObject nor a Component is copied shallowly with
            // MemberwiseClone and keeps its name unchanged; Unity copies its serialized data and
            // adds "(Clone)" to the name.
            if ((object)src == null) return original.CloneAsset();
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            if (at != null)
            {
                copy.tr.position = at.Item1;
                copy.tr.rotation = at.Item2;
            }
            Engine.Activate(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.layer = src.layer;
            g.selfActive = src.selfActive;
            map[src] = g;
            if (src.tr is RectTransform)
            {
                g.tr = g.tr.ToRect();
                ((RectTransform)g.tr).pivot = ((RectTransform)src.tr).pivot;
                ((RectTransform)g.tr).sizeDelta = ((RectTransform)src.tr).sizeDelta;
            }
            map[src.tr] = g.tr;
            g.tr.localPosition = src.tr.localPosition;
            g.tr.localRotation = src.tr.localRotation;
            g.tr.localScale = src.tr.localScale;
            if ((object)parent != null)
            {
                g.tr.parentTr = parent.tr;
                parent.tr.children.Add(g.tr);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour) ((Behaviour)nc).enabled = ((Behaviour)c).enabled;
                g.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.tr.children) CloneTree(child.gameObject, g, map);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = Value(f.GetValue(src), map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            // A null value stays null in the copy; Unity copies by serializing, which gives a null
            // field of a serializable class type a new empty instance in the clone.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            if (v is Delegate || depth > 7) return Skip;
            // The value is copied by its runtime type, so a field declared as a base class or
            // interface keeps the derived object in the copy; Unity copies such plain fields by
            // their declared type only.
            Type t = v.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = Value(a.GetValue(i), map, depth + 1);
                    if (e != Skip) b.SetValue(e, i);
                }
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v, b = (IList)Activator.CreateInstance(t);
                foreach (object item in a)
                {
                    object e = Value(item, map, depth + 1);
                    if (e != Skip) b.Add(e);
                }
                return b;
            }
            if (!t.IsSerializable || t.Assembly == typeof(object).Assembly) return Skip;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (t.GetConstructor(Type.EmptyTypes) != null) copy = Activator.CreateInstance(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
