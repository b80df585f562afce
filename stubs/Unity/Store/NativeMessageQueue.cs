// Stand-in for the native plug-ins' UnitySendMessage: an answer sent by the store or ad SDK stand-in
// reaches its game object on a later frame, as the native side's answers do.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NativeMessageQueue : MonoBehaviour
{
    static readonly List<Action> pending = new List<Action>();
    static NativeMessageQueue runner;

    internal static void Send(string gameObjectName, string method, string arg)
    {
        Post(() =>
        {
            GameObject go = GameObject.Find(gameObjectName);
            if (go != null) go.SendMessage(method, arg);
            else Debug.Log("UnitySendMessage: no object named " + gameObjectName + " for " + method);
        });
    }

    internal static void Post(Action deliver)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("NativeMessageQueue");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<NativeMessageQueue>();
        }
        pending.Add(deliver);
    }

    void Update()
    {
        Action[] due = pending.ToArray();
        pending.Clear();
        foreach (Action deliver in due)
        {
            try { deliver(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
