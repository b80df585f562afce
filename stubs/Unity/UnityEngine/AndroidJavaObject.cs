// Stand-in for the Unity engine: the Android Java bridge; there is no Java here, so it answers nothing but the store stand-in
// (a Java object where one is asked for, else the default). Other stand-ins may set `answer` to reply in Java's place.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        /// <summary>Replies in Java's place: (object, method or field, arguments) → answer or null.</summary>
        internal static Func<AndroidJavaObject, string, object[], object> answer = (o, m, a) => StoreStandIn.Call(o.className, m, a);
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        T Ask<T>(string member, object[] args)
        {
            object reply = answer?.Invoke(this, member, args);
            if (reply is T t) return t;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
        }

        public void Call(string methodName, params object[] args) { Ask<object>(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Ask<ReturnType>(methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Ask<ReturnType>(methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName) { return Ask<FieldType>(fieldName, null); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
