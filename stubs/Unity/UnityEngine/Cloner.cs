// Stand-in for the Unity engine: what Object.Instantiate does — copies an object tree with the fields of its components
// that Unity serializes, pointing references inside the copied tree at the copies; other fields start as the class's
// initializers give them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool building = EngineLoop.buildingTemplate;
            EngineLoop.buildingTemplate = true;
            GameObject root;
            try { root = CopyNode(source, null, map); }
            finally { EngineLoop.buildingTemplate = building; }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            if (!building) EngineLoop.SetInScene(root, true);
            return map[original];
        }

        static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { active = src.active, layer = src.layer, tag = src.tag };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.Attach(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.attachedTo = dst;
                dst.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) CopyNode(child.gameObject, dst.transform, map);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                CopySerialized(t, src, dst, map, 0);
        }

        /// <summary>Copies the fields that Unity serializes: public or [SerializeField], not readonly or [NonSerialized], of a serializable type.</summary>
        static void CopySerialized(Type t, object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType, true))
                    f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        static bool Serializable(Type t, bool allowList)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t.IsArray) return allowList && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType) return allowList && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], false);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, where Unity's serializer gives a field of a
            // [Serializable] class a new instance instead.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // The copy takes the value's runtime type, so a derived instance stays derived; Unity
            // serializes a plain field by its declared type, so its copy holds the base type.
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType && t.Assembly == typeof(Object).Assembly) return value;
            if (depth > 8) return null;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList items)
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(Copy(item, map, depth + 1));
                return list;
            }
            object clone = t.IsValueType || t.GetConstructor(Fields, Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
            for (Type s = t; s != null && s != typeof(object) && s != typeof(ValueType); s = s.BaseType) CopySerialized(s, value, clone, map, depth + 1);
            return clone;
        }
    }
}
