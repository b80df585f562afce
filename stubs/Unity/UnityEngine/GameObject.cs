// Stand-in for the Unity engine: GameObject, a named node of the scene that holds components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keep;
        internal string tag = "Untagged";
        internal bool active = true;
        readonly Transform tf;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            inScene = !EngineLoop.buildingTemplate;
            tf = new Transform();
            tf.attachedTo = this;
            components.Add(tf);
            EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return tf; } }

        public int layer { get; set; }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy { get { return inScene && !destroyed && active && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); } }

        internal bool activeInTree { get { return active && (tf.parent == null || tf.parent.gameObject.activeInTree); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no component type " + className); return null; }
            return AddComponent(t);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.attachedTo = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Awaken(mb);
            return c;
        }

        internal Component GetComponentOfType(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInTree) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.tf.children.ToArray()) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tf; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInTree) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!EngineLoop.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.AllObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
