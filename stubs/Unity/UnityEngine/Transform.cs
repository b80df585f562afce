// Stand-in for the Unity engine: Transform, an object's place in the hierarchy (parent, children, position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTf;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 localEulerAngles { get { return localRotation.EulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Quaternion rotation
        {
            get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
            set { localRotation = parentTf == null ? value : parentTf.rotation.Inverse * value; }
        }

        public Vector3 position
        {
            get { return parentTf == null ? localPosition : parentTf.TransformPoint(localPosition); }
            set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Multiplies scales axis by axis and ignores rotation; Unity's lossyScale also accounts
        /// for rotated parents.
        /// </summary>
        Vector3 LossyScale { get { Vector3 s = localScale; return parentTf == null ? s : Vector3.Scale(parentTf.LossyScale, s); } }

        Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(LossyScale, p); }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = LossyScale, q = rotation.Inverse * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        internal Transform Root { get { return parentTf == null ? this : parentTf.Root; } }

        public Transform parent { get { return parentTf; } set { SetParent(value, true); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Enumerates a copy of the children taken at the call, so reparenting inside a loop does
        /// not affect it; Unity's enumerator reads the live list.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTf) return;
            for (Transform t = parent; t != null; t = t.parentTf) if (t == this) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = LossyScale;
            Attach(parent);
            if (parent != null && parent.gameObject.inScene != gameObject.inScene) EngineLoop.SetInScene(gameObject, parent.gameObject.inScene);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = parentTf == null ? new Vector3(1, 1, 1) : parentTf.LossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            EngineLoop.Refresh(gameObject);
        }

        internal void Attach(Transform parent)
        {
            parentTf?.children.Remove(this);
            parentTf = parent;
            parent?.children.Add(this);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}
