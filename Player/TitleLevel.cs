// The engine's part of opening the game's first level, the title screen: its root objects with the components
// and the inspector references that the code finds and reads. From there the game's own code runs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class TitleLevel
{
    public const string Name = "Title";

    /// <summary>Points the hosts and the store's payment callback at `host`, loads the level and creates its objects; Awake runs as the engine runs it, once all exist.</summary>
    public static void Open(string host)
    {
        foreach (string key in new[] { "ApiHost", "OGBApiHost", "CdnHost" }) Config.parameter[key] = host;
        foreach (string key in new[] { "PaymentCallbackUrl", "PaymentSandboxCallbackUrl" }) Config.parameter[key] = host + "/Payment/";
        Application.LoadLevel(Name);
        EngineLoop.Step();

        GameObject sound = Root("SoundManager");
        Set(sound, "tag", "SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.LocalBGM = new List<AudioClip>();
        soundManager.LocalSE = new List<AudioClip>();
        soundManager.LocalVoice = new List<AudioClip>();

        // The manager's object is where the registered dialogs go; a close button (SetDialogObj.CloseOwn) looks for it by name.
        GameObject dialogs = Root("dialogManager");
        DialogManager dialogManager = Child(dialogs, "managerObj").AddComponent<DialogManager>();
        GameObject bg = Child(dialogs, "bg");
        bg.AddComponent<UISprite>();
        bg.AddComponent<UIButton>();
        GameObject common = Child(dialogs, "commonDialog");
        CommonDialog commonDialog = common.AddComponent<CommonDialog>();
        foreach (string label in new[] { "titleLabel", "bodyLabel" }) Set(commonDialog, label, Child(common, label).AddComponent<UILabel>());
        foreach (string button in new[] { "okButton", "cancelButton" })
        {
            GameObject b = Child(common, button);
            Set(commonDialog, button, b.AddComponent<UIButton>());
            Set(commonDialog, button == "okButton" ? "buttonLabel" : "cancelLabel", Child(b, "Label").AddComponent<UILabel>());
        }
        Set(dialogManager, "commonDialog", commonDialog);
        Set(dialogManager, "bg", bg);
        Set(dialogManager, "root", dialogs);
        bg.SetActive(false);
        common.SetActive(false);

        GameObject dialogController = Root("dialogController");
        dialogController.AddComponent<DialogController>().obj = new GameObject[0];

        GameObject downloader = Root("assetbundleDownloader");
        downloader.AddComponent<AssetBundleDownloader>();
        GameObject title = Child(Child(Child(downloader, "UI Root"), "Camera"), "Scene6");
        Scene6 scene6 = title.AddComponent<Scene6>();
        scene6.loginScript = title.AddComponent<Login>();
        scene6.versionLabel = Child(title, "versionLabel").AddComponent<UILabel>();
        scene6.loginScript.viewIDText = Child(title, "viewIDText").AddComponent<UILabel>();
        // The terms dialog, the title's first registered dialog (ShowDialogAtIndex(0) for a new user).
        GameObject terms = Child(title, "kiyakuDialog");
        title.AddComponent<SetDialogObj>().dialogObj = new[] { terms.AddComponent<Dialog2>() };
        scene6.kiyakuText = Child(terms, "kiyakuText").AddComponent<UILabel>();
        Child(terms, "agreeButton").AddComponent<UIButton>().onClick.Add(new EventDelegate(scene6, "OnClickKiyaku"));

        // The ad SDK's receiver; it keeps itself across levels.
        GameObject noah = Root("NoahHandler");
        noah.AddComponent<NoahHandler>();

        GameObject manager = Root("sceneManager");
        manager.AddComponent<SceneManager>();
        SceneChange change = manager.AddComponent<SceneChange>();
        change.sceneObj = new[] { title };
        change.sceneScript = new Scene[] { scene6 };
        change.defaultScene = "6";

        // SceneManager's Awake parents the scene controller to the downloader's camera, which must exist by then.
        foreach (GameObject root in new[] { sound, dialogs, dialogController, downloader, manager, noah }) root.SetActive(true);
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>An inspector value the level holds in a private field ([SerializeField], or the engine's own).</summary>
    static void Set(object target, string field, object value)
    {
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
    }
}
