// Stand-in for iTween: each call adds an iTween component to the target that, after "delay", moves the value linearly
// (the ease type is not applied) over "time" seconds of game time, sends "onupdate" each frame with the value, and at
// the end sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" or the target, then removes itself.
// Keys are matched in any case. A shake ends where it started.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keys that iTween reads but this stub never looks at, such as "position", "speed", "looptype" and
/// "ignoretimescale", have no effect here.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutQuad,
        easeOutQuart,
        easeOutSine,
        linear,
    }

    enum Kind { Move, Scale, Shake, Value }

    Kind kind;
    Hashtable args;
    float elapsed;
    bool started;
    Vector3 from;
    Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
    }

    float Number(string key, float otherwise) { return args[key] != null ? Convert.ToSingle(args[key]) : otherwise; }

    bool IsLocal { get { return args["islocal"] is bool local && local; } }

    Vector3 Current
    {
        get
        {
            if (kind == Kind.Scale) return transform.localScale;
            return IsLocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (IsLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Begin()
    {
        if (kind == Kind.Value)
        {
            from = new Vector3(Number("from", 0f), 0f, 0f);
            to = new Vector3(Number("to", 0f), 0f, 0f);
            return;
        }
        from = Current;
        // A shake moves nothing at all in this stub, unlike iTween, which jitters the object
        // within the given amounts before it settles.
        to = kind == Kind.Shake ? from : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
    }

    void Update()
    {
        float delay = Number("delay", 0f), time = Number("time", 1f);
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!started)
        {
            started = true;
            Begin();
        }
        float t = time > 0f ? Mathf.Min((elapsed - delay) / time, 1f) : 1f;
        Vector3 value = (1f - t) * from + t * to;
        // Only ValueTo sends onupdate here, always to the tween's own object, whereas iTween also
        // sends it during moves and scales and honours "onupdatetarget".
        if (kind == Kind.Value) Send(gameObject, args["onupdate"] as string, value.x);
        else Current = value;
        if (t < 1f) return;
        enabled = false;
        Destroy(this);
        Send(args["oncompletetarget"] as GameObject ?? gameObject, args["oncomplete"] as string, args["oncompleteparams"]);
    }

    /// <summary>Calls the named method on each script of go, converting a number to the method's parameter type.</summary>
    static void Send(GameObject go, string method, object arg)
    {
        if (string.IsNullOrEmpty(method) || go == null) return;
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            for (Type type = script.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    x => x.Name == method && x.GetParameters().Length <= 1);
                if (m == null) continue;
                ParameterInfo[] p = m.GetParameters();
                object value = p.Length == 0 ? null : arg is IConvertible && p[0].ParameterType.IsPrimitive ? Convert.ChangeType(arg, p[0].ParameterType) : arg;
                m.Invoke(script, p.Length == 0 ? null : new[] { value });
                break;
            }
        }
    }
}
