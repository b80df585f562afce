// Stand-in for NGUI's EventDelegate: a callback given as a delegate or as a MonoBehaviour and a method name,
// called by reflection with its parameters' objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
    }

    Callback callback;
    [SerializeField] MonoBehaviour target;
    [SerializeField] string methodName;
    MethodInfo method;
    [SerializeField] Parameter[] mParameters;

    public EventDelegate() { }

    public EventDelegate(Callback call) { callback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                int count = Method != null ? method.GetParameters().Length : 0;
                mParameters = new Parameter[count];
                for (int i = 0; i < count; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
    }

    MethodInfo Method
    {
        get
        {
            if (method == null && !ReferenceEquals(target, null) && methodName != null)
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == methodName);
            }
            return method;
        }
    }

    void Execute()
    {
        if (callback != null) { callback(); return; }
        if (target == null || Method == null) return;
        ParameterInfo[] info = method.GetParameters();
        object[] args = new object[info.Length];
        for (int i = 0; i < args.Length; i++) args[i] = i < parameters.Length ? parameters[i].obj : null;
        method.Invoke(target, args);
    }

    /// <summary>Runs every delegate of the list in order; one that throws is logged and the rest still run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            try { del.Execute(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        Set(list, del);
        return del;
    }

    /// <summary>
    /// A null list throws here, unlike NGUI, whose Set does nothing with a null list (and its
    /// callback form then returns null).
    /// </summary>
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }

    /// <summary>Appends del unless the list holds an equal delegate (the same callback, or target and method) already.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        // A null list throws here, unlike NGUI, which logs a warning and adds nothing.
        if (!list.Contains(del)) list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list != null && list.RemoveAll(d => d != null && d.Equals(callback)) > 0;
    }

    public override bool Equals(object other)
    {
        if (other is Callback call) return callback != null ? callback == call : ReferenceEquals(target, call.Target) && methodName == call.Method.Name;
        if (other is EventDelegate del) return del.callback != null ? Equals(del.callback) : ReferenceEquals(target, del.target) && methodName == del.methodName;
        return false;
    }

    public override int GetHashCode() { return methodName != null ? methodName.GetHashCode() : callback != null ? callback.Method.Name.GetHashCode() : 0; }
}
