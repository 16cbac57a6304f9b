// Plain stand-in of the Unity engine's Component, Behaviour and MonoBehaviour: messages, coroutines, Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tr; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public override string name
        {
            get { return (object)go == null ? base.name : go.name; }
            set { if ((object)go == null) base.name = value; else go.name = value; }
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;
        internal bool enableSent;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (!(this is MonoBehaviour) || !awoken || destroyed || !go.activeInHierarchy) return;
                if (value && !enableSent) { enableSent = true; Engine.Message(this, "OnEnable"); }
                else if (!value && enableSent) { enableSent = false; Engine.Message(this, "OnDisable"); }
            }
        }

        public bool isActiveAndEnabled { get { return enabledSelf && (object)go != null && go.activeInHierarchy; } }
    }

    /// <summary>
    /// Lacks Unity's StopCoroutine, StopAllCoroutines, CancelInvoke and InvokeRepeating, so a
    /// coroutine here ends only when it finishes, throws, its object goes inactive or it is
    /// destroyed, and a pending Invoke is dropped only on destroy.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = Engine.Call(this, m, value) as IEnumerator;
            return routine == null ? null : Engine.StartRoutine(this, routine);
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }
}
