// Stand-in for the Unity engine: Object, the base of everything the engine holds; a destroyed one compares equal to null.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        internal virtual string Name { get { return objectName; } set { objectName = value ?? ""; } }

        internal Object ShallowCopy() { var copy = (Object)MemberwiseClone(); copy.destroyed = false; return copy; }

        public string name { get { return Name; } set { Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponentOfType(type);
                if (c != null) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }
    }
}
