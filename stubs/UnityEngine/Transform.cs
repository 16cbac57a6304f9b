// Plain stand-in of the Unity engine's Transform and RectTransform: hierarchy, local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == parentTr) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if ((object)parentTr != null) parentTr.children.Remove(this);
            parentTr = parent;
            if ((object)parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive) Engine.Activate(gameObject);
            else if (!isActive && wasActive) Engine.Disabled(gameObject);
        }

        public Vector3 position
        {
            get { return (object)parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = (object)parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = (object)parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// This stub multiplies the scales axis by axis and ignores rotation, unlike Unity, whose
        /// lossyScale takes rotated parents into account.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                if ((object)parentTr == null) return localScl;
                Vector3 p = parentTr.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            return (object)parentTr == null ? v : parentTr.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)parentTr != null) p = parentTr.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        internal RectTransform ToRect()
        {
            RectTransform r = new RectTransform();
            r.go = go;
            r.id = id;
            r.awoken = awoken;
            r.parentTr = parentTr;
            r.children = children;
            r.localPos = localPos;
            r.localRot = localRot;
            r.localScl = localScl;
            if ((object)parentTr != null) parentTr.children[parentTr.children.IndexOf(this)] = r;
            foreach (Transform c in children) c.parentTr = r;
            go.components[go.components.IndexOf(this)] = r;
            Engine.Replace(this, r);
            return r;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// Here this is just the x and y of localPosition, unlike Unity, where it is measured from
        /// the anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
