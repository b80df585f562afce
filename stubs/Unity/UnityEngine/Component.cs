// Stand-in for the Unity engine: Component, a part attached to a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;

        internal override string Name { get { return attachedTo != null ? attachedTo.name : base.Name; } set { if (attachedTo != null) attachedTo.name = value; else base.Name = value; } }

        public GameObject gameObject { get { return attachedTo; } }

        public Transform transform { get { return attachedTo?.transform; } }

        public Renderer renderer { get { return attachedTo?.GetComponent<Renderer>(); } }

        public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return attachedTo.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>() { return attachedTo.GetComponentInParent<T>(); }

        public T[] GetComponents<T>() { return attachedTo.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>() { return attachedTo.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return attachedTo.GetComponentsInChildren<T>(includeInactive); }
    }
}
