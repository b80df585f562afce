using System;
using System.IO;
using System.Reflection;
using GameServerStub;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;
using Xunit;

// The engine's frame loop, PlayerPrefs and Cache are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game world for one test: an empty data folder, a cleared frame loop and the server stand-in
/// in-process, with Config.parameter's hosts pointed at it.
/// </summary>
public abstract class GameFixture : IDisposable
{
    protected readonly GameServer Server;

    protected GameFixture()
    {
        string data = Path.Combine(Path.GetTempPath(), "gproj-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GPROJ_DATA", data);
        EngineLoop.Clear();
        Server = new GameServer(0);
        Server.Start();
        foreach (string host in new[] { "ApiHost", "OGBApiHost", "CdnHost" }) Config.parameter[host] = Server.BaseUrl;
        foreach (string url in new[] { "PaymentCallbackUrl", "PaymentSandboxCallbackUrl" }) Config.parameter[url] = Server.BaseUrl + "/Payment/";
        // Cache is static: a new world starts with nothing cached and the version list not yet checked.
        Directory.CreateDirectory(Path.Combine(Application.temporaryCachePath, "tables"));
        Cache.DeleteAllCache();
        Cache.ResetLoading();
        typeof(Cache).GetField("LastDownloadMastersMasterLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (FieldInfo f in typeof(CacheMaster).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.Dictionary<,>)) f.SetValue(null, null);
    }

    public void Dispose()
    {
        WWW.Hold = null;
        EngineLoop.Clear();
        Server.Stop();
    }

    /// <summary>A GameApi as SceneManager makes it, wired into Cache.</summary>
    protected static GameApi NewGameApi()
    {
        var go = new GameObject("sceneManager");
        GameApi api = go.AddComponent<GameApi>();
        api.Init(Config.parameter);
        Cache.GameApi = api;
        Cache.LocalFileDeserializer = go.AddComponent<LocalFileDeserializer>();
        return api;
    }

    /// <summary>
    /// Starts the game as the Player does (TitleLevel.Open on the server stand-in) and runs frames until the title's
    /// login has finished; returns SceneManager's GameApi.
    /// </summary>
    protected GameApi BootTitle(int maxFrames = 600)
    {
        OpenTitle();
        Assert.True(EngineLoop.RunUntil(() => SceneManager.sceneManager != null && SceneManager.sceneManager.GameApi.userData.IsLogin
            && !SceneManager.sceneManager.GameApi.IsRunningLogin, maxFrames), "the title did not log in");
        return SceneManager.sceneManager.GameApi;
    }

    /// <summary>Opens the title level as the Player does; statics that a new process would start without are reset first.</summary>
    protected void OpenTitle()
    {
        SceneManager.IsCreateSceneCtrl = false;
        foreach (string name in new[] { "InitMaster", "InitMasterRefreshed", "isShowMenteDialog" })
        {
            PropertyInfo p = typeof(Assets.Scripts.lib.Options).GetProperty(name);
            p.SetValue(null, p.PropertyType == typeof(bool) ? (object)false : null);
        }
        TitleLevel.Open(Server.BaseUrl);
    }

    /// <summary>Runs a coroutine of the game's on a host object until it ends.</summary>
    protected static void RunCoroutine(System.Collections.IEnumerator routine, int maxFrames = 600)
    {
        bool done = false;
        new GameObject("host").AddComponent<CoroutineHost>().StartCoroutine(Then(routine, () => done = true));
        Assert.True(EngineLoop.RunUntil(() => done, maxFrames), "coroutine did not end");
    }

    static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action after)
    {
        yield return routine;
        after();
    }

    class CoroutineHost : MonoBehaviour { }

    /// <summary>Runs frames until the call answers; fails on the error callback.</summary>
    protected static T Answer<T>(Action<Action<T>, Action<ErrorResult>> call)
    {
        object answer = null;
        bool done = false;
        call(x => { answer = x; done = true; }, e => { answer = e; done = true; });
        Assert.True(EngineLoop.RunUntil(() => done, 600), "no answer");
        if (answer is ErrorResult e) Assert.Fail("error: " + e.ErrorMessage);
        return (T)answer;
    }

    /// <summary>Registers the device as Login.cs does and logs in with its auth code.</summary>
    protected static Ixvorio.GProject.Client.Models.User LogIn(GameApi api)
    {
        RegisterResult reg = Answer<RegisterResult>((ok, ng) => api.RegisterDevice("tester", ok, ng));
        PlayerPrefs.SetString("DeviceId", "" + reg.DeviceId);
        return Answer<Ixvorio.GProject.Client.Models.User>((ok, ng) => api.Login(Device.DeviceId, Device.AuthCode, ok, ng));
    }

    const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>An object of the level, as the inspector lays it out.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static UILabel Label(GameObject parent, string name) => Obj(name, parent).AddComponent<UILabel>();

    /// <summary>Adds a component and wires its inspector fields (name, value pairs).</summary>
    protected static T Make<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static FieldInfo Field(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, AnyMember);
            if (f != null) return f;
        }
        throw new ArgumentException(name);
    }

    /// <summary>An inspector-wired or private field of the game's.</summary>
    protected static void Set(object o, string name, object value) => Field(o, name).SetValue(o, value);

    protected static object Get(object o, string name) => Field(o, name).GetValue(o);

    protected static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, AnyMember & ~BindingFlags.DeclaredOnly).Invoke(o, args);

    protected static void Run(int frames = 120)
    {
        for (int i = 0; i < frames; i++) EngineLoop.Step();
    }
}
