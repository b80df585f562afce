/*
 * Drives the title and tutorial screens from start to finish against the server that the
 * GameFixture base holds. Each test first boots the title through Boot or Title, which logs in and
 * keeps the logged-in user and the common dialog. It then builds the objects a level would hold
 * with Obj, Make and Label, and steps the engine loop with Run or RunUntil until a level switch, a
 * server field or a dialog text shows the expected result. SetState writes tutorial progress to
 * both the server's and the client's copy of the user. Dialog and PressOk use the dialog that Boot
 * found, so Boot must run first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.lib;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;
using STATE = Extensions.TUTORIAL_STATE;

/// <summary>Title, tutorial, downloader, maintenance, cache clear, model change, options and sound.</summary>
public class TitleTests : GameFixture
{
    /// <summary>
    /// The user from the last Boot; ServerUser looks up the server's record by its UserId, so any
    /// test that reads server state must call Boot first.
    /// </summary>
    User me;
    /// <summary>
    /// Found under dialogManager during Boot; Dialog and PressOk read its private bodyLabel and
    /// okButton through Get.
    /// </summary>
    CommonDialog common;

    [Fact]
    public void ANewUsersEnterShowsTheTermsAndAgreeingStartsTheOpening()
    {
        // Title boots and logs in, and state 0 confirms a fresh user before Enter is pressed.
        Scene6 title = Title();
        Assert.Equal(0, ServerUser.UserStatus.TutorialState);
        title.OnClickEnter();
        Dialog2 terms = GameObject.Find("/dialogManager/managerObj/kiyakuDialog").GetComponent<Dialog2>();
        // Waits up to 600 frames for the terms dialog to both report shown and be active; the
        // message names the wait that failed.
        Assert.True(EngineLoop.RunUntil(() => terms.IsOnShow() && terms.gameObject.activeSelf, 600), "terms");
        // Call invokes the button's OnClick by name, as a tap would.
        Call(terms.transform.Find("agreeButton").GetComponent<UIButton>(), "OnClick");
        Assert.True(EngineLoop.RunUntil(() => Level() == "p6-65_tutorial", 600));
        // Agreeing must move the server's record and the client's cached user alike; checking only
        // one would miss a mismatch between them.
        Assert.Equal((int)STATE.TUTORIAL_START, ServerUser.UserStatus.TutorialState);
        Assert.Equal((int)STATE.TUTORIAL_START, SceneManager.ComManager.User.UserStatus.TutorialState);
    }

    [Fact]
    public void ADialogOpenedByItsScreenClosesWithItsCloseButton()
    {
        Boot();
        var screen = Obj("screen");
        var dialog = Obj("dialog", screen).AddComponent<Dialog2>();
        // The screen's SetDialogObj gets the one dialog; the open button calls its Open, and the
        // close button, a child of the dialog, calls CloseOwn.
        var dialogs = Make<SetDialogObj>(screen, "dialogObj", new[] { dialog });
        var open = Obj("dlg1", screen).AddComponent<UIButton>();
        open.onClick.Add(new EventDelegate(dialogs, "Open"));
        var close = Obj("close", dialog.gameObject).AddComponent<UIButton>();
        close.onClick.Add(new EventDelegate(dialogs, "CloseOwn"));
        // Two frames let the new components start before the first click.
        Run(2);
        Call(open, "OnClick");
        Run(30);
        Assert.True(dialog.IsOnShow() && dialog.gameObject.activeSelf);
        Call(close, "OnClick");
        // Closing may take several frames, so it waits up to 60 for the object to go inactive,
        // then checks the dialog no longer reports shown.
        Assert.True(EngineLoop.RunUntil(() => !dialog.gameObject.activeSelf, 60), "the dialog stayed open");
        Assert.False(dialog.IsOnShow());
    }

    /// <summary>A level's dialogController with Dialog1: its dlg1 button opens the dialog, a second press closes it, and it stays closed.</summary>
    [Fact]
    public void ADialogControllersButtonPressedAgainClosesItsDialogForGood()
    {
        // Starts inactive and gets the Bg, WindowSize, Mask and Window children before its Dialog
        // component is added.
        var dialog = Obj("Dialog1", null, false);
        Obj("Bg", dialog);
        var window = Obj("WindowSize", dialog);
        Obj("Mask", window).AddComponent<BoxCollider>();
        Obj("Window", window).AddComponent<UISprite>();
        dialog.AddComponent<Dialog>();
        // Kept inactive until the controller has its dialog list, then activated.
        var level = Obj("dialogController", null, false);
        var controller = Make<DialogController>(level, "obj", new[] { dialog });
        level.SetActive(true);
        var button = Obj("dlg1");
        // The same button object is passed both times: the first press opens, the second closes,
        // and ten frames give any reopening time to show.
        controller.OnClicked(button);
        Run(2);
        Assert.True(dialog.activeSelf);
        controller.OnClicked(button);
        Run(10);
        Assert.False(dialog.activeSelf, "the dialog opened again");
    }

    [Theory]
    [InlineData(1, "6-65")]
    [InlineData(2, "6-65_6-60")]
    [InlineData(3, "6-80")]
    [InlineData(4, "6-75")]
    [InlineData(5, "6-75_6-78")]
    [InlineData(6, "6-30")]
    public void EnterRoutesByTheTutorialState(int state, string scene)
    {
        // Title boots, then SetState overrides the tutorial state before Enter is pressed.
        Scene6 title = Title();
        SetState(state);
        title.OnClickEnter();
        var ctrl = SceneManager.sceneController;
        string start = (string)Get(ctrl, "startScene");
        // btnName and startScene are private fields read through Get and joined with an underscore
        // when startScene is set: state 2 expects "6-65" and "6-60", giving "6-65_6-60", while
        // state 1 has no startScene and gives "6-65".
        Assert.Equal(scene, Get(ctrl, "btnName") + (start == null ? "" : "_" + start));
    }

    /// <summary>Each screen's UpdateTutorialState(end) moves the state on by one, from end−1 only.</summary>
    [Theory]
    [InlineData(0, STATE.TUTORIAL_START, true)]
    [InlineData(3, STATE.PURCHASE, false)]
    public void UpdateTutorialStateAdvancesOnlyFromTheStepBefore(int state, STATE end, bool advances)
    {
        // With state 0 and end TUTORIAL_START the call returns true, both copies move to 1 and the
        // callback gets a user; with state 3 and PURCHASE it returns false and nothing changes.
        Boot();
        SetState(state);
        User answered = null;
        Assert.Equal(advances, SceneManager.UpdateTutorialState(end, u => answered = u));
        // Thirty frames let the server's answer arrive before the states are compared.
        Run(30);
        int expected = advances ? state + 1 : state;
        Assert.Equal(expected, ServerUser.UserStatus.TutorialState);
        Assert.Equal(expected, SceneManager.ComManager.User.UserStatus.TutorialState);
        Assert.Equal(advances, answered != null);
        // The common dialog shows this text only when the step is refused.
        Assert.Equal(!advances, Dialog() == "トップページに戻ります");
    }

    [Fact]
    public void TheOpeningsEndGoesToNameInput()
    {
        Boot();
        SetState(1);
        var screen = Obj("Scene6-65");
        var end = Obj("end", screen).AddComponent<OpeningEnd>();
        // After thirty frames the server state must read SHOW_OPENING; clicking the end then has
        // to hide the screen within five frames.
        Run(30);
        Assert.Equal((int)STATE.SHOW_OPENING, ServerUser.UserStatus.TutorialState);
        end.OnClicked();
        Run(5);
        Assert.False(screen.activeSelf);
    }

    [Fact]
    public void NameInputStoresTheNameAndGoesToTheDownloader()
    {
        Boot();
        SetState(2);
        var go = Obj("name");
        // Make takes field names paired with values: the name label, the name dialog and the
        // input.
        var ctrl = Make<NameInputController>(go, "nameText", Label(go, "n"), "nameInputDialog", Obj("nameDialog").AddComponent<Dialog2>(), "input", Obj("in", go).AddComponent<UIInput>());
        ctrl.ShowDialog();
        // The name goes into nameText, which OnClickEnter sends; the test waits for the switch to
        // the downloader, then checks the stored name and INPUT_NAME.
        ctrl.nameText.text = "隊長";
        ctrl.OnClickEnter();
        Assert.True(EngineLoop.RunUntil(() => Level() == "p6-80_downloader", 600));
        Assert.Equal("隊長", ServerUser.Name);
        Assert.Equal((int)STATE.INPUT_NAME, ServerUser.UserStatus.TutorialState);
    }

    [Theory]
    [InlineData("隊長 1", 0)]
    [InlineData("   ", -1)]
    [InlineData("a\nb", -2)]
    public void CheckErrorNameRefusesBlankNamesAndLineBreaks(string name, int code)
    {
        var ctrl = new GameObject("n").AddComponent<NameInputController>();
        // CheckErrorName is private, so reflection calls it on a bare component: 0 for a name with
        // an inner space, -1 for spaces only, -2 for a line break.
        Assert.Equal(code, typeof(NameInputController).GetMethod("CheckErrorName", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { name }));
    }

    [Fact]
    public void TheFirstDrawAdvancesTheTutorialAndMarksTheFavourite()
    {
        Boot();
        SetState(4);
        // Counts the server's monsters before the draw, so the draw must add exactly one.
        int owned = Server.State.Users[me.UserId].Kaiju.Count;
        var go = Obj("Scene6-75");
        // Scene6_75 gets its navigation, effect screen 6-76 with no effect objects, result screen
        // 6-77 and party data.
        var gacha = Make<Scene6_75>(go, "nameNavi", Label(go, "navi"), "naviScript", Obj("navi", go).AddComponent<Navigation>(),
            "effectScript", Make<Scene6_76>(Obj("Scene6-76", go), "effectObj", new GameObject[0]), "resultScript", Obj("Scene6-77", go).AddComponent<Scene6_77>(),
            "userDataScript", Obj("party", go).AddComponent<TutorialUserData>());
        Run(60);
        gacha.ExeTutorialGacha();
        // The draw is done once the favourite equals the id of the last monster owned; then the
        // count and PURCHASE are checked.
        Assert.True(EngineLoop.RunUntil(() => Server.State.Users[me.UserId].Favorite == Server.State.Users[me.UserId].Kaiju.Last().KaijuId, 600));
        Assert.Equal(owned + 1, Server.State.Users[me.UserId].Kaiju.Count);
        Assert.Equal((int)STATE.PURCHASE, ServerUser.UserStatus.TutorialState);
    }

    [Fact]
    public void TheTutorialMissionStartsFromTheNaviOf678()
    {
        Boot();
        SetState(5);
        // MissionTests.Com gives the object whose enemyMainMembers hold the battle's enemies; it
        // also needs a MonsterParamConverter.
        var com = MissionTests.Com();
        com.gameObject.AddComponent<MonsterParamConverter>();
        var go = Obj("Scene6-78");
        // The navigation and its bubble start inactive under the screen.
        var navi = Obj("navi", go, false);
        var bubble = Obj("bubble", navi, false);
        var party = Obj("party", go);
        // The party gets three slot objects and four parameter labels.
        Make<Scene6_78>(go, "nameLabel", Label(go, "name"),
            "naviScript", Make<Navigation>(navi, "naviObj", new[] { bubble }, "currentObj", Obj("current", navi), "logObj", Obj("log", navi), "currentMove", bubble.AddComponent<TweenPosition>()),
            "userDataScript", Make<TutorialUserData>(party, "parentObj_p", Enumerable.Range(0, 3).Select(i => Obj("p" + i, party)).ToArray(), "partyParam", Enumerable.Range(0, 4).Select(i => Label(party, "s" + i)).ToArray()));
        Run(240);
        // Clicking the navigation starts the mission; EnterLevel then completes the switch to
        // p3_battle.
        navi.GetComponent<Navigation>().OnClicked();
        EnterLevel("p3_battle");
        Assert.Equal(1L, Server.State.Users[me.UserId].MissionPoint);
        // Empty enemy slots are skipped, leaving master ids 1 and 2 in order.
        Assert.Equal(new long[] { 1, 2 }, com.enemyMainMembers.Where(e => e != null).Select(e => e.enemyMaster.EnemyMasterId));
        BattleTests.OpenLevel(out NaviData[] bubbles);
        // BattleTests.OpenLevel returns the battle's navigation bubbles; the first carries the
        // tutorial's opening line.
        Assert.Equal("Tutorial: here they come.", bubbles[0].commentLabel.text);
    }

    [Fact]
    public void TheDownloaderFetchesTheListAndPaysTheDestroyedWins()
    {
        Boot();
        SetState(3);
        // GoldPoint before the reward, so the three wins must add exactly three.
        long opals = ServerUser.UserStatus.GoldPoint;
        // The mini-game counts three destroyed wins.
        var (screen, all) = Downloader(3);
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "ダウンロード完了しました。", 600));
        var list = Server.Masters.Get<DownloadList2Master>("download_list_2_master");
        // A list of 5 entries gives "100%（5/5）", with full-width parentheses.
        Assert.Equal($"100%（{list.Length}/{list.Length}）", screen.DlCount.text);
        foreach (var d in list)
            Assert.True(Caching.IsVersionCached(string.Format(AssetBundleDownloader.baseUrl, d.DlcId, "android", d.FileType, d.DlcVersion), d.DlcVersion));
        // Pressing OK on the finished dialog leads to the reward: "×3" for three wins and state
        // FIRST_TOUCH_REPORT_END.
        PressOk();
        Assert.True(EngineLoop.RunUntil(() => screen.opalNumLabel.text == "×3", 600));
        Assert.Equal(opals + 3, ServerUser.UserStatus.GoldPoint);
        Assert.Equal((int)STATE.FIRST_TOUCH_REPORT_END, ServerUser.UserStatus.TutorialState);

        // Everything is already cached, so AllDownload finishes with nothing left to fetch.
        all.AllDownload();
        Assert.True(EngineLoop.RunUntil(() => !all.Downloading, 600));
        Assert.Equal(0, all.DownloadMax);
    }

    [Fact]
    public void ALevelsDownloaderWithAVoiceInItsFileListEndsItsLoading()
    {
        Boot();
        // Inactive while the file name is added, so the downloader sees its list when the object
        // activates.
        var go = Obj("level", null, false);
        var downloader = go.AddComponent<AssetBundleDownloader>();
        downloader.Filename.Add("101_1-1-voice");
        go.SetActive(true);
        Assert.True(EngineLoop.RunUntil(() => !downloader.Downloading, 600), "the level kept downloading");
        // Once the downloader stops, the scene controller must no longer report loading for 50.
        Assert.False(SceneManager.sceneController.IsLoading(50));
    }

    [Fact]
    public void ADestroyTutorialAlreadyPaidGoesStraightToTheFirstDraw()
    {
        Boot();
        SetState(3);
        // Adds 1 to the server user's "tutorial" set before the downloader opens.
        Server.State.Users[me.UserId].Set("tutorial").Add(1);
        Downloader(1);
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "ダウンロード完了しました。", 600));
        PressOk();
        // After OK the game goes to p6-75_tutorial2 instead of the reward.
        Assert.True(EngineLoop.RunUntil(() => Level() == "p6-75_tutorial2", 600));
    }

    [Fact]
    public void AMiniGameRoundCountsAWinOnlyOnceItsTargetIsDestroyed()
    {
        Boot();
        var (destroy, tap, count) = MiniGame();
        destroy.ResetAndStart();
        // 600 frames without a tap must give no win.
        Run(600);
        Assert.Equal(0, destroy.NumDestroyWin);

        // Taps once per frame until the first win; the 1000 cap keeps a broken round from looping
        // forever.
        for (int i = 0; i < 1000 && destroy.NumDestroyWin == 0; i++)
        {
            EventDelegate.Execute(tap.onClick);
            EngineLoop.Step();
        }
        Assert.Equal(1, destroy.NumDestroyWin);
        // The count label shows two digits, so one win reads "01".
        Assert.Equal("01", count.text);
        destroy.ResetAndStart();
        Run(600);
        // A new round without taps keeps the count at 1.
        Assert.Equal(1, destroy.NumDestroyWin);
    }

    [Theory]
    [InlineData("maint", "ただ今メンテナンス中です。")]
    [InlineData("upgrade", "ストアに新しいバージョンがあります。")]
    [InlineData(null, "ただいま接続できません。")]
    public void TheNoticeScreenShowsWhatTheInitFlagsSay(string flag, string message)
    {
        Boot();
        // A null flag sets nothing and expects the connection message; "maint" and "upgrade" raise
        // the matching server flag.
        if (flag != null) Server.Flags[flag] = true;
        // LoadInitMaster runs to its end with no callbacks.
        RunCoroutine(Options.LoadInitMaster(null, null));
        var (label, ok) = Notice();
        Assert.StartsWith(message, label.text);
        EventDelegate.Execute(ok.onClick);
        Run(1);
        // OK returns to Title when no flag was set, and goes to p6-99_maint otherwise.
        Assert.Equal(flag == null ? "Title" : "p6-99_maint", Application.loadedLevelName);
    }

    [Fact]
    public void TheTitleShowsTheClientsVersionAndAnOlderClientGetsTheStoreNotice()
    {
        // With the required version equal to the client's, the title shows "v" and that version.
        Server.RequiredVersion = GameApi.Version;
        Assert.Equal("v" + GameApi.Version, Title().versionLabel.text);

        EngineLoop.Clear();
        // After clearing the loop, "1.0.1" is required, which the test treats as newer than the
        // client; the title must switch to the notice without logging in.
        Server.RequiredVersion = "1.0.1";
        OpenTitle();
        Assert.True(EngineLoop.RunUntil(() => Level() == "p6-99_maint", 600), "the notice");
        Assert.False(SceneManager.sceneManager.GameApi.userData.IsLogin);
        Assert.StartsWith("ストアに新しいバージョンがあります。", Notice().label.text);
    }

    [Fact]
    public void CacheClearDeletesTheTablesAndFetchesTheListsAgain()
    {
        Scene6 title = Title();
        // Loads kaiju_master so its table file exists, and caches one bundle at version 1, so the
        // clear has both to remove.
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        Assert.True(EngineLoop.RunUntil(() => Cache.IsPrepared("kaiju_master"), 600));
        string url = string.Format(AssetBundleDownloader.baseUrl, "10101", "android", "sprite_studio", 1);
        WWW bundle = WWW.LoadFromCacheOrDownload(url, 1);
        Assert.True(EngineLoop.RunUntil(() => bundle.isDone, 60));
        // Tables are stored as protobuf files in this folder.
        string tables = Path.Combine(Application.temporaryCachePath, "tables");
        title.OnClickCacheClear();
        // Cache clear asks first; PressOk confirms.
        PressOk();
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "キャッシュを削除しました。", 600));
        Assert.False(File.Exists(Path.Combine(tables, "kaiju_master.protobuf")));
        // The download list's file must exist again, so the lists are fetched after the clear.
        Assert.True(File.Exists(Path.Combine(tables, "download_list_2_master.protobuf")));
        Assert.False(Caching.IsVersionCached(url, 1));
    }

    /// <summary>Enter an hour on, with the version list's download failing: the connection error shows, once.</summary>
    [Fact]
    public void EnterWithTheVersionListFailingShowsTheConnectionError()
    {
        Scene6 title = Title();
        // Removing the table makes the version list fail on the server; clearing the private
        // static load time makes the cache fetch it again on Enter.
        Server.Masters.Tables.Remove("download_masters_master");
        typeof(Cache).GetField("LastDownloadMastersMasterLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        title.OnClickEnter();
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "通信環境の良いところで再度お試しください", 600), "no error shown");
        // After the error dialog the cache must not stay in its error state.
        Assert.False(Cache.HasError);
    }

    [Fact]
    public void ModelChangeMovesTheAccountToTheNewDeviceWithItsCode()
    {
        Boot();
        var go = Obj("6-1");
        var code = Label(go, "password");
        var enter = Obj("enterPass", go);
        var input = Obj("input", enter).AddComponent<UIInput>();
        // Screen 6-1 gets the code label and its three dialogs; the input sits under the enter
        // dialog.
        var screen = Make<scene6_1>(go, "passwordText", code, "explanationDialog", Obj("explain", go).AddComponent<Dialog2>(),
            "createPassDialog", Obj("createPass", go).AddComponent<Dialog2>(), "enterPassDialog", enter.AddComponent<Dialog2>());
        Run(2);
        screen.createPassOpen();
        // The code comes back from the server into the label.
        Assert.True(EngineLoop.RunUntil(() => !string.IsNullOrEmpty(code.text), 600));
        long oldDevice = Device.DeviceId;

        screen.EntePassOpen();
        input.value = "1";
        // A wrong code shows the refusal and leaves the device as it was.
        screen.EnterPassOK();
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "パスワードが違います。", 600));
        Assert.Equal(oldDevice, Device.DeviceId);

        screen.EntePassOpen();
        input.value = code.text;
        // The right code moves the account: a new device id, and the client is logged out.
        screen.EnterPassOK();
        Assert.True(EngineLoop.RunUntil(() => Dialog().StartsWith("移行が完了しました。"), 600));
        Assert.NotEqual(oldDevice, Device.DeviceId);
        Assert.False(SceneManager.ComManager.UserData.IsLogin);
        GameApi api = SceneManager.sceneManager.GameApi;
        // Answer turns the callback login into a returned User; the new device's credentials must
        // give back the same user.
        Assert.Equal(me.UserId, Answer<User>((ok, ng) => api.Login(Device.DeviceId, Device.AuthCode, ok, ng)).UserId);
    }

    [Fact]
    public void OptionsKeepTheVolumesWhichTheTitleAppliesAndSoundPlaysAt()
    {
        Boot();
        SoundManager sound = SoundManager.Instance;
        var go = Obj("option", null, false);
        var option = Make<OptionDialog>(go, "paramSwitch", Enumerable.Range(0, 3).Select(i => Obj("s" + i, go).AddComponent<UISprite>()).ToArray(),
            "paramBtn", Enumerable.Range(0, 3).Select(i => Obj("b" + i, go).AddComponent<UIButton>()).ToArray());
        go.SetActive(true);
        // One press turns BGM off: VolumeBGM reads 0 (1 is the default if missing), SE stays 1,
        // and the first switch shows "switch_off".
        option.OnClickBGM();
        go.SetActive(false);
        Assert.Equal(0, PlayerPrefs.GetInt("VolumeBGM", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("VolumeSE", 1));
        Assert.Equal("switch_off", option.paramSwitch[0].spriteName);

        EngineLoop.Clear();
        // A fresh boot must apply the stored 0 to SoundManager and its first AudioSource.
        Boot();
        sound = SoundManager.Instance;
        Run(2);
        Assert.Equal(0f, sound.volume.BGM);
        Assert.Equal(0f, sound.GetComponents<AudioSource>()[0].volume);

        // Registers clip "10002" as a sound effect so PlaySE can find it by name.
        sound.AddAudioClip(Resources.LoadAsync<AudioClip>("10002").asset as AudioClip, SoundManager.SoundSource.SE);
        var se = Obj("button").AddComponent<PlaySE>();
        se.SEName = "10002";
        se.delay = 0.5f;
        se.OnClick();
        // Forty frames run after the delayed play; the effect must play at full volume while BGM
        // stays at 0.
        Run(40);
        AudioSource playing = sound.GetComponents<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == "10002");
        Assert.NotNull(playing);
        Assert.Equal(1f, playing.volume);
    }

    // ---- the first level's objects these screens use, and small helpers

    User ServerUser => Server.State.Users[me.UserId].User;

    /// <summary>Opens the title as the Player does and logs in.</summary>
    void Boot()
    {
        // Keeps the logged-in user and the common dialog for the helpers below.
        me = BootTitle().userData.User;
        common = GameObject.Find("dialogManager").transform.Find("commonDialog").GetComponent<CommonDialog>();
    }

    Scene6 Title()
    {
        Boot();
        // The title screen sits under the assetbundleDownloader's camera.
        return GameObject.Find("/assetbundleDownloader/UI Root/Camera/Scene6").GetComponent<Scene6>();
    }

    /// <summary>Screen 6-80 with its downloaders, after `wins` destroyed in the mini-game.</summary>
    (scene6_80, AssetBundleAllDownloader) Downloader(int wins)
    {
        // Inactive until all fields are set, so no component starts half-built.
        var go = Obj("scene6_80", null, false);
        go.AddComponent<AssetBundleDownloader>();
        var all = go.AddComponent<AssetBundleAllDownloader>();
        var destroy = go.AddComponent<DownloadDestroyController>();
        // Disabled so the mini-game does not run; its private numDestroyWin is preset to wins, the
        // count the reward is checked against.
        destroy.enabled = false;
        Set(destroy, "numDestroyWin", wins);
        var screen = Make<scene6_80>(go, "AllDownloader", all, "DlCount", Label(go, "count"), "Meter", Obj("meter", go).AddComponent<UISprite>(),
            "downloadDestroyController", destroy, "destroyRewardGOpalDialog", Obj("reward", go).AddComponent<Dialog2>(),
            "opalNumLabel", Label(go, "opal"), "rewardMessageLabel", Label(go, "rewardMessage"));
        go.SetActive(true);
        return (screen, all);
    }

    /// <summary>Screen 6-80's destroy mini-game: the monster, the target's damage sprites, the tap button on FeverModeController.OnToutch.</summary>
    (DownloadDestroyController, UIButton, UILabel) MiniGame()
    {
        var go = Obj("destroy", null, false);
        var godz = Obj("gidGodz", go);
        godz.AddComponent<TweenPosition>();
        Obj("ss", godz).AddComponent<Script_SpriteStudio_PartsRoot>().ListInformationPlay =
            new[] { "0stand", "attack1", "fade_out" }.Select(n => new Library_SpriteStudio.AnimationInformationPlay { Name = n }).ToArray();
        var targets = Obj("targets", go);
        targets.AddComponent<TweenPosition>();
        var tap = Obj("tap", go).AddComponent<UIButton>();
        var shake = Make<Shake>(Obj("shake", go), "shakeTargets", new System.Collections.Generic.List<GameObject> { targets });
        var fever = Make<FeverModeController>(Obj("fever", go), "targetObject", Obj("target", go), "shake", shake, "btnFever", tap, "gauge", Obj("gauge", go),
            "percentLabel", Label(go, "percent"), "targetsParent", targets, "gaugeTween", Obj("gaugeTween", go).AddComponent<TweenPosition>(),
            "iconTween", Obj("iconTween", go).AddComponent<TweenPosition>(), "targetArrayForDownLoad", Enumerable.Range(1, 4).Select(i => Obj("d" + i, targets).AddComponent<UISprite>().gameObject).ToArray());
        // Each tap reaches FeverModeController.OnToutch, as the screen's button would.
        tap.onClick.Add(new EventDelegate(fever.OnToutch));
        var white = Obj("white", go, false).AddComponent<UISprite>();
        white.gameObject.AddComponent<TweenAlpha>();
        var count = Label(go, "destroyNum");
        var destroy = Make<DownloadDestroyController>(go, "feverController", fever, "gidGodz", godz, "whiteSprite", white, "destroyStartMessage", Obj("start", go, false),
            "waveAnimationParent", Obj("wave", go), "waveNumLabel", Label(go, "waveNum"), "destroyNumLabel", count, "destroyGauge", Obj("destroyGauge", go), "fingerIcon", Obj("finger", go));
        // Activated last, after every field is set.
        go.SetActive(true);
        return (destroy, tap, count);
    }

    /// <summary>Level p6-99_maint with its notice screen.</summary>
    static (UILabel label, UIButton ok) Notice()
    {
        // Loads the level, then builds the notice screen it would hold; two frames let it show.
        Application.LoadLevel("p6-99_maint");
        var go = Obj("p6_99");
        var label = Label(go, "message");
        var ok = Obj("ok", go).AddComponent<UIButton>();
        Make<p6_99>(go, "messageLabel", label, "okButton", ok);
        Run(2);
        return (label, ok);
    }

    void SetState(int state)
    {
        // Both copies are set so client checks and server checks agree.
        ServerUser.UserStatus.TutorialState = state;
        SceneManager.ComManager.UserData.User.UserStatus.TutorialState = state;
    }

    /// <summary>The level that scene switching has sent the game to (through "loading").</summary>
    internal static string Level() => Application.loadedLevelName == "loading" ? (string)typeof(LoadingController).GetField("nextScene", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) : null;

    /// <summary>
    /// Runs until scene switching sends the game to the level, then does the engine's part of both levels: the "loading"
    /// level's camera with its LoadingController, which opens the level, and the level's camera under `assetbundleDownloader/UI Root`; the scene controller joins each camera.
    /// </summary>
    internal static void EnterLevel(string name)
    {
        // Waits for the switch through "loading", then supplies its camera with a
        // LoadingController so the level opens.
        Assert.True(EngineLoop.RunUntil(() => Level() == name, 600), "the switch to " + name);
        Obj("Camera", Obj("UI Root")).AddComponent<LoadingController>();
        Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == name, 600), name + " did not open");
        // The level's camera under assetbundleDownloader/UI Root, which the scene controller
        // joins.
        Obj("Camera", Obj("UI Root", Obj("assetbundleDownloader")));
        Assert.True(EngineLoop.RunUntil(() => SceneManager.sceneController != null, 120), "the scene controller");
    }

    /// <summary>
    /// Reads the common dialog's private body label.
    /// </summary>
    string Dialog() => ((UILabel)Get(common, "bodyLabel")).text;

    /// <summary>
    /// Runs the common dialog's OK handlers directly.
    /// </summary>
    void PressOk() => EventDelegate.Execute(((UIButton)Get(common, "okButton")).onClick);
}
