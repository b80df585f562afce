// The start: `dotnet run --project Player -- [host] [frames]` opens the title level and runs the frame loop.
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "http://127.0.0.1:8080";
        // A second argument must be an integer, since int.Parse throws on anything else; without
        // one the loop runs 1800 steps.
        int frames = args.Length > 1 ? int.Parse(args[1]) : 1800;
        Debug.Log(Device.IsRegistered ? "stored device " + Device.DeviceId : "no stored device");
        TitleLevel.Open(host);
        bool shown = false;
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Step();
            SceneManager manager = SceneManager.sceneManager;
            // Skips until a manager exists, is logged in and has no login still running; once
            // shown is set, the check is skipped for good, so the ids are logged at most once.
            if (shown || manager == null || !manager.GameApi.userData.IsLogin || manager.GameApi.IsRunningLogin) continue;
            shown = true;
            Debug.Log("logged in with device " + Device.DeviceId + ": user id " + manager.GameApi.userData.User.UserId + ", view id: " + manager.GameApi.userData.User.UserViewId);
        }
    }
}
