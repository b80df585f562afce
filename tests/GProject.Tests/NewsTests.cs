/*
 * Each test builds a game screen in code and drives it against the in-process server from
 * GameFixture. Most tests first call Boot, which logs in through the title. They then lay out a
 * level's objects with Obj, Label and Make, wiring inspector fields by name. Frames are stepped
 * with Until or Run until the screen reaches a state, and the test checks labels, dialogs and the
 * server's PlayerState. The ticker, banner and measurement tests skip the boot and call private
 * members through Call, Set and Get. The measurement tests share the static ArtStandIn.Events list
 * and clear it before they act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStub;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.OnlineGameBase.Client.ClientModels;
using UnityEngine;
using Xunit;

/// <summary>News and login bonus, ticker and help, banners, achievements, serial codes, ads and measurement.</summary>
public class NewsTests : GameFixture
{
    /// <summary>
    /// Set by Boot and read by Dialog(), so Dialog() is only meaningful after Boot has run in the
    /// same test.
    /// </summary>
    CommonDialog common;

    /// <summary>
    /// Boots the title and caches the common dialog found under dialogManager. It returns the
    /// server's record for the logged-in user, so a test can change the server side before building
    /// a screen.
    /// </summary>
    PlayerState Boot()
    {
        // The id comes from the client's user data after login and is looked up in the server
        // state below.
        long id = BootTitle().userData.User.UserId;
        common = GameObject.Find("dialogManager").transform.Find("commonDialog").GetComponent<CommonDialog>();
        return Server.State.ByUserId(id);
    }

    /// <summary>The common dialog's text while it shows, else null.</summary>
    string Dialog() => common.IsOnShow() ? ((UILabel)Get(common, "bodyLabel")).text : null;

    /// <summary>
    /// Turns EngineLoop.RunUntil into an assertion whose message names what was awaited. The
    /// default wait is 600 frames.
    /// </summary>
    static void Until(Func<bool> done, string what, int frames = 600) => Assert.True(EngineLoop.RunUntil(done, frames), what);

    /// <summary>
    /// A RewardDialog with title, description, icon, one item-count label and a scroll body.
    /// TextCollider is assigned as a member rather than through Make.
    /// </summary>
    static RewardDialog Reward(GameObject parent)
    {
        var go = Obj("RewardDialog", parent);
        var dialog = Make<RewardDialog>(go, "titleLabel", Label(go, "title"), "descriptionLabel", Label(go, "text"), "iconImage", Obj("icon", go).AddComponent<UISprite>(),
            "itemNumLabels", new[] { Label(go, "num") }, "body", Obj("body", go).AddComponent<UIScrollView>());
        dialog.TextCollider = go.AddComponent<BoxCollider>();
        return dialog;
    }

    /// <summary>Level p6-30_newsScene: caution, gauge, stamp card (one stamp, no item slots), reward dialog.</summary>
    static NewsSceneController NewsScene()
    {
        var go = Obj("p6-30_newsScene");
        var info = Obj("info", go);
        var stamp = Obj("0", info).AddComponent<StampInfo>();
        stamp.StampAnimator = stamp.gameObject.AddComponent<Animator>();
        // Field names are matched up the type's base chain, so a misspelt name throws
        // ArgumentException when the scene is built, before any frame runs.
        return Make<NewsSceneController>(go, "Caution", Obj("caution", go).AddComponent<UISprite>().gameObject, "alertTextObj", Obj("alert", go),
            "downloadGaugeInfo", Make<NewsSceneGaugeInfo>(Obj("gauge", go), "loadedtext", Label(go, "loaded"), "Meter", Obj("meter", go).AddComponent<UISprite>()),
            "LoginBonusDialog", Obj("LoginBonusDialog", go).AddComponent<Dialog2>(), "LoginBonusResult", Reward(go), "compAnim", go.AddComponent<Animator>(),
            "info", Make<LoginBonusInfo>(info, "Period", Label(info, "period"), "OverDaysText", Label(info, "over"), "Complete", Obj("complete", info), "items", new UISprite[0], "stamps", new[] { stamp }),
            "NewsListDialog", Obj("NewsListDialog", go).AddComponent<NewsList>().gameObject, "beginnerNumLabel", Label(go, "beginner"));
    }

    /// <summary>
    /// First visit of the day: the stamp card shows "Day 1". Pressing OK gives the reward and sets
    /// TodayReceived with a login bonus count of 1. A second scene the same day skips the card.
    /// </summary>
    [Fact]
    public void TheNewsSceneGivesTheDaysLoginBonusOnceThenGoesOnThroughTheNews()
    {
        PlayerState p = Boot();
        NewsSceneController news = NewsScene();
        Until(() => news.LoginBonusDialog.IsOnShow(), "the stamp card", 1200);
        // OverDaysText is filled before the card shows, so it can be checked as soon as the dialog
        // is up.
        Assert.Equal("Day 1", news.info.OverDaysText.text);
        news.OnClickLoginBonusOk();
        Until(() => news.LoginBonusResult.IsOnShow(), "the reward");
        Assert.Equal("Login day 1", ((UILabel)Get(news.LoginBonusResult, "titleLabel")).text);
        Assert.True(SceneManager.ComManager.User.TodayReceived);
        Assert.Equal(1, SceneManager.ComManager.User.UserStatus.LoginBonusCount);

        // Back the same day: no stamp card; the news posted since the user registered, all read, lead on to the home screen.
        SceneManager.ComManager.User.Created = new DateTime(2020, 1, 2);
        // Marks the news item as read on the server, so the second scene has no unread news to
        // stop on.
        p.Read.Add("news2");
        // The first scene's objects are destroyed before a second NewsScene is built in the same
        // world.
        UnityEngine.Object.Destroy(news.gameObject);
        NewsScene();
        // The test waits for the scene controller's private btnName to become "2", which it takes
        // as the home screen.
        Until(() => (string)Get(SceneManager.sceneController, "btnName") == "2", "home", 1200);
    }

    /// <summary>The news item's bonus is given once it is read, unless the bonus row's period has ended.</summary>
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void NewsIsReadThroughTheListAndItsBonusClaimed(bool ended, int presents)
    {
        PlayerState p = Boot();
        // Moves the single news bonus row's end to yesterday, so reading gives no present and the
        // expected count is 0. Single() throws unless the table holds exactly one row.
        if (ended) ((OgbNewsBonusMaster[])Server.Masters.Tables["ogb_news_bonus_master"]).Single().EndTime = DateTime.Now.AddDays(-1);
        var go = Obj("NewsListDialog");
        var list = Make<NewsList>(go, "NewsTitleText", Label(go, "title"), "NewsMainText", Label(go, "body"));
        var dialog = Obj("NewsDialog", go).AddComponent<Dialog2>();
        DialogManager.AddDialog(dialog);
        // Loads the list through LoadNewsList and runs frames until its callback fires. It then
        // picks news id 1, so Read can be compared before and after opening.
        NewsMaster Load()
        {
            NewsMasterResult news = null;
            list.LoadNewsList(r => news = r);
            Until(() => news != null, "GetNews");
            return news.NewsMasterList.Single(n => n.NewsMasterId == 1);
        }
        Assert.False(Load().Read);

        // The row is named "1" to match the news id loaded above. The detail shown for it must
        // have the title "Welcome".
        var row = Obj("1", go);
        var info = Make<PresentInfo>(row, "Bg", row.AddComponent<UISprite>(), "ReadColor", Color.gray);
        list.OnClickShowDetail(row);
        // The row's background turning to ReadColor is the visible sign that the read was
        // recorded.
        Until(() => info.Bg.color.Equals(info.ReadColor), "shown as read");
        Assert.Equal("Welcome", list.NewsTitleText.text);
        Assert.True(dialog.IsOnShow());
        Assert.Equal(presents, p.Presents.Count);
        Assert.True(Load().Read);
    }

    /// <summary>
    /// The tutorial's end is moved back by daysAgo days plus one hour. At 2 days the label reads 5
    /// − 2 = 3 days left; at 5 days it is empty. With 0 the server's TutorialEnd is left as it was,
    /// and the label is also empty.
    /// </summary>
    [Theory]
    [InlineData(0, false)]
    [InlineData(2, true)]
    [InlineData(5, false)]
    public void TheBeginnerCampaignLastsFiveDaysFromTheTutorialsEnd(int daysAgo, bool beginner)
    {
        PlayerState p = Boot();
        if (daysAgo > 0) p.TutorialEnd = SceneManager.ComManager.User.CurrentServerTime.AddDays(-daysAgo).AddHours(-1);
        NewsSceneController news = NewsScene();
        // ShowBeginnerDialog reads the private userTutorialEnd, so the test waits for it to load
        // before running the coroutine to its end.
        Until(() => Get(news, "userTutorialEnd") != null, "tutorial end");
        RunCoroutine((System.Collections.IEnumerator)Call(news, "ShowBeginnerDialog"));
        Assert.Equal(beginner ? "終了まであと" + (5 - daysAgo) + "日" : "", news.beginnerNumLabel.text);
    }

    [Fact]
    public void TheTickerAndTheHelpComeFromThePlatformsTables()
    {
        Boot();
        HelpResult help = null;
        // The help list's categories come back in the order Game, Account. The second entry of
        // Game is titled "Stamina".
        SceneManager.ComManager.GetHelpList(h => help = h, true);
        Until(() => help != null, "GetHelp");
        Assert.Equal(new[] { "Game", "Account" }, help.HelpCategory.Select(c => c.CategoryName));
        Assert.Equal("Stamina", help.HelpCategory[0].HelpList[1].Title);

        // The ticker list is requested by the client without a call from the test, so the test
        // only waits for it.
        Until(() => SceneManager.ComManager.TickerList != null, "GetTicker");
        var ticker = new GameObject("ticker").AddComponent<DrawTicker>();
        ticker.text = new[] { Label(null, "a"), Label(null, "b") };
        ticker.pageId = 1;
        // One frame lets DrawTicker fill its labels for page 1 from the loaded list.
        EngineLoop.Step();
        Assert.Equal("Login bonus campaign now on", ticker.text[0].text);
    }

    /// <summary>The help menu's contact link carries the system info, the device model's space included, as one query value.</summary>
    [Fact]
    public void TheContactLinkSendsTheSystemInfoAsOneQueryValue()
    {
        Boot();
        string url = null;
        Application.RegisterLogCallback((text, stack, type) => { if (text.StartsWith("OpenURL: ")) url = text.Substring(9); });
        new GameObject("help").AddComponent<HelpTop>().OnClickedContact();
        Application.RegisterLogCallback(null);
        // Line breaks in VersionName are dropped before it is compared with the URL's value.
        string version = Assets.Scripts.lib.Options.VersionName.Replace("\r", "").Replace("\n", "");
        Assert.DoesNotContain(" ", url);
        // ParseQueryString decodes the value, so the device model's space comes back only if it
        // was encoded. The check above ensures no raw space is in the URL.
        Assert.Equal($"DeviceId-{Device.DeviceId}AuthCode-{Device.AuthCode}UserId-{SceneManager.ComManager.User.UserId}version-v{version}deviceModel-GProject PlayerdeviceName-android",
            System.Web.HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')))["ContactCase.SystemInfo"]);
    }

    /// <summary>
    /// Each case pairs a ticker param with the ticker's page and page param. 51203 matches page 12
    /// with param -1, and 10900 matches page 9 with param 0. The same ticker with param 1 matches
    /// nothing, so GetTicker returns null.
    /// </summary>
    [Theory]
    [InlineData(51203L, 12, -1, "first")]
    [InlineData(10900L, 9, 0, "other")]
    [InlineData(10900L, 9, 1, null)]
    public void TheTickersParamPacksPriorityPageAndParam(long param, int pageId, int pageParam, string expected)
    {
        var ticker = new GameObject("ticker").AddComponent<DrawTicker>();
        ticker.pageId = pageId;
        ticker.pageParam = pageParam;
        // The second ticker has no Expires set. The expected bodies never name it, so it must
        // never be chosen.
        var list = new TickerResult { TickerList = new List<Ticker> { new Ticker { Body = expected == "first" ? "first" : "other", Param = param, Expires = DateTime.Now.AddDays(1) }, new Ticker { Body = "expired", Param = param } } };
        Set(ticker, "tickerList", list);
        Assert.Equal(expected, ((Ticker)Call(ticker, "GetTicker"))?.Body);
    }

    /// <summary>
    /// Row 1 uses DisplayType.Constant and is current. Row 2 is type 0 and current, row 3 has not
    /// started and row 4 has ended. Row 2 is always chosen, and row 1 is added only when isBeginner
    /// is true.
    /// </summary>
    [Theory]
    [InlineData(false, new[] { 2 })]
    [InlineData(true, new[] { 1, 2 })]
    public void BannersAreChosenByDisplayTypeAndPeriod(bool beginner, int[] shown)
    {
        var banner = new GameObject("banner").AddComponent<BannerController>();
        Set(banner, "user", new User { CurrentServerTime = DateTime.Now });
        Set(banner, "isBeginner", beginner);
        BannerMaster Row(int id, int type, int from, int to) => new BannerMaster { BannerMasterId = id, DisplayType = type, StartTime = DateTime.Now.AddDays(from), EndTime = DateTime.Now.AddDays(to) };
        // Keyed by BannerMasterId, the dictionary shape SelectBannerMaster takes and returns.
        var rows = new[] { Row(1, (int)DisplayType.Constant, -1, 1), Row(2, 0, -1, 1), Row(3, 0, 1, 2), Row(4, 0, -2, -1) }.ToDictionary(b => b.BannerMasterId);
        var chosen = (Dictionary<int, BannerMaster>)Call(banner, "SelectBannerMaster", rows);
        Assert.Equal(shown, chosen.Keys.OrderBy(k => k));
    }

    /// <summary>An achievement row as the list prefabs have it: one reward slot, get and detail buttons.</summary>
    static GameObject AchievementRow(GameObject parent, string name)
    {
        // Rows start inactive as prefabs. getButton[0] is the get button and getButton[1] the
        // detail button, which the tests pick by index.
        var row = Obj(name, parent, false);
        var slot = Obj("slot", row);
        Make<AchievementData>(row, "titleLabel", Label(row, "title"), "itemIconObj", slot, "itemParentObj", new[] { slot }, "itemSprite", new[] { Obj("sprite", row).AddComponent<UISprite>() },
            "itemImageWindow1", new GameObject[0], "itemNumLabel", new[] { Label(row, "num") }, "getButton", new[] { Obj("get", row).AddComponent<UIButton>().gameObject, Obj("detail", row).AddComponent<UIButton>().gameObject });
        return row;
    }

    /// <summary>The achievement level's screen with its get and detail dialogs; the rows go to grid, the claimable count to count.</summary>
    static Scene6_45 AchievementScreen(out UIGrid grid, out UILabel count)
    {
        var go = Obj("Scene6-45");
        // The get and detail dialogs are registered with DialogManager, as the screen needs them
        // to show.
        foreach (string dialog in new[] { "DialogGet", "DialogDetail" }) DialogManager.AddDialog(Obj(dialog, go).AddComponent<Dialog2>());
        grid = Obj("grid", go).AddComponent<UIGrid>();
        count = Label(go, "count");
        return Make<Scene6_45>(go, "tabType", Obj("tabs", go, false).AddComponent<Tab>(), "parentGrid", new[] { grid }, "achievePf", AchievementRow(go, "row"),
            "achieveCompPf", AchievementRow(go, "claimed"), "loadingObj", Obj("loading", go, false), "canGetNumLabel", new[] { count },
            "allGetButton", Obj("all", go).AddComponent<UIButton>(), "specialTabObj", Obj("special", go), "getIconParent", Obj("got", go),
            "detailTitleLabel", new[] { Label(go, "detailTitle"), Label(go, "progress") }, "detailIconParent", Obj("detailIcons", go));
    }

    /// <summary>A row's detail shows the progress that its type counts: missions cleared (type 5).</summary>
    [Fact]
    public void AnAchievementsDetailShowsTheProgressThatItsTypeCounts()
    {
        PlayerState p = Boot();
        // The achievement table is replaced with one row of type 5 and target 9. The count of 2
        // below should show as "進捗度(2/9)".
        Server.Masters.Tables["achievement_new_master"] = new[] { new AchievementNewMaster { AchievementMasterId = 1, SortId = 1, AchievementTabType = 1, AchievementType = 5,
            AchievementCount = 9, AchievementText = "a1", RewardGroupMasterId = 4, StartTime = DateTime.Now.AddDays(-1), EndTime = DateTime.Now.AddDays(1) } };
        p.Count("clear1001", 2);
        var scene = AchievementScreen(out UIGrid grid, out _);
        Until(() => grid.transform.childCount == 1, "the list");
        // The click handlers read UIButton.current to learn which row was pressed. It is cleared
        // afterwards so later code does not see a stale button.
        UIButton.current = grid.transform.Find("1").GetComponent<AchievementData>().getButton[1].GetComponent<UIButton>();
        scene.OnClickDetail();
        UIButton.current = null;
        Until(() => scene.detailTitleLabel[1].text != null && scene.detailTitleLabel[1].text != "", "the detail");
        Assert.Equal("進捗度(2/9)", scene.detailTitleLabel[1].text);
    }

    [Fact]
    public void AnAchievementIsClaimedFromItsRowOnceAndARepeatShowsTheError()
    {
        Boot();
        var scene = AchievementScreen(out UIGrid grid, out UILabel count);
        var got = scene.transform.Find("DialogGet").GetComponent<Dialog2>();
        // A count of "1" means one reward is claimable. A successful claim drops it to "0" and
        // shows the get dialog.
        Until(() => count.text == "1", "the list");

        void Claim()
        {
            UIButton.current = grid.transform.Find("2").GetComponent<AchievementData>().getButton[0].GetComponent<UIButton>();
            scene.OnClickGet();
            UIButton.current = null;
        }
        Claim();
        Until(() => count.text == "0", "the list again");
        Assert.True(got.IsOnShow());
        // Claiming the same row again makes the server answer with an error, shown in the common
        // dialog after the frames run.
        Claim();
        Run();
        Assert.Equal("通信エラーが発生しました。\nアイテムを受け取れませんでした。", Dialog());
    }

    [Fact]
    public void AnEarnedAchievementSerialIsShownAndMarkedReadWhenOpened()
    {
        PlayerState p = Boot();
        // Earns the serial for this user. Its button label goes from "確認" to "確認済み" once opened.
        // The password is UserViewId × 1000 + 1: a view id of 42 gives "42001".
        p.Count("clear1", 1);
        var go = Obj("AchievementSerial");
        var dialog = Obj("AchievementSerialDialog", go).AddComponent<Dialog2>();
        DialogManager.AddDialog(dialog);
        var row = Obj("row", go, false);
        Make<AchievementSerialData>(row, "titleLabel", Label(row, "title"), "limitLabel", Label(row, "limit"), "exeBtnLabel", Label(row, "exe"),
            "buttonObj", new[] { Obj("locked", row), Obj("open", row).AddComponent<UIButton>().gameObject });
        var grid = Obj("grid", go).AddComponent<UIGrid>();
        var ctrl = Make<AchievementSerialController>(go, "achieveSerialPf", row, "parentGrid", grid, "bodyLabel", Label(go, "body"), "limitLabel", Label(go, "limit"),
            "passwordLabel", Label(go, "password"), "mailButton", Obj("mail", go).AddComponent<UIButton>());
        Until(() => grid.transform.childCount == 1, "the list");
        var shown = grid.transform.GetChild(0).GetComponent<AchievementSerialData>();
        Assert.Equal("確認", shown.exeBtnLabel.text);

        UIButton.current = shown.buttonObj[1].GetComponent<UIButton>();
        ctrl.OnClickAchieve();
        UIButton.current = null;
        Until(() => shown.exeBtnLabel.text == "確認済み", "read");
        Assert.True(dialog.IsOnShow());
        Assert.Equal("" + (p.User.UserViewId * 1000 + 1), ctrl.passwordLabel.text);
    }

    /// <summary>The serial screen's banners (serial first, then keyword); the code goes to the chosen one's input.</summary>
    [Theory]
    [InlineData(0, "12345678", null, null)]
    [InlineData(0, "11111111", null, "コードが一致しませんでした。")]
    [InlineData(0, "87654321", null, "別のイベントのコードです。")]
    [InlineData(0, "12345678", "used", "そのコードはすでに使用されています。")]
    [InlineData(0, "12345678", "received", "すでに受け取っています。")]
    [InlineData(1, "MOTHRA", null, "コードが違います。")]
    [InlineData(1, "GODZILLA", "received", "すでに受け取っています。")]
    public void ACodeGivesItsRewardOrTheDialogForTheServersAnswer(int banner, string code, string given, string dialog)
    {
        PlayerState p = Boot();
        // Code 87654321 is filed under event 2, so entering it on banner 0 gives the other-event
        // message.
        Server.Codes[87654321] = 2;
        // "used" puts 12345678 in the set of the user named Helper, so the code is already taken
        // by someone else.
        if (given == "used") Server.State.Users.Values.Single(u => u.User.Name == "Helper").Set("code").Add(12345678);
        // "received" records event 1 in this player's own set for the banner's kind.
        if (given == "received") p.Set(banner == 0 ? "codeEvent" : "keyword").Add(1);
        var go = Obj("SerialList");
        var input = Obj("SerialDialog", go);
        Make<SerialInfo>(input, "MainText", Label(input, "text"), "limitTimeText", Label(input, "limit"), "Serial", Obj("serial", input), "Keyword", Obj("keyword", input),
            "SerialButton", Obj("serialButton", input), "KeywordButton", Obj("keywordButton", input));
        Obj("Banner", input).AddComponent<UISprite>();
        var prefab = Obj("banner", go, false);
        var drag = prefab.AddComponent<UIDragScrollView>();
        Make<SerialItemInfo>(prefab, "BannerScroll", drag, "ItemScroll", drag, "Banner", prefab.AddComponent<UIButton>(), "BannerImage", prefab.AddComponent<UISprite>(), "LimitText", Label(prefab, "limit"));
        var grid = Obj("grid", go).AddComponent<UIGrid>();
        var ctrl = Make<SerialListController>(go, "SerialDialog", input.AddComponent<Dialog2>(), "RewardDialog", Reward(go), "Grid", grid, "SerialBanner", prefab);
        // Two banners are expected: serial first, then keyword. The banner index selects the input
        // that the submit below goes to.
        Until(() => grid.transform.childCount == 2, "the banners");

        // Runs the banner's onClick delegates as a tap would. UIInput.current then carries the
        // typed code into the submit handler.
        EventDelegate.Execute(grid.transform.GetChild(banner).GetComponent<SerialItemInfo>().Banner.onClick);
        UIInput.current = Obj("input", input).AddComponent<UIInput>();
        UIInput.current.value = code;
        if (banner == 0) ctrl.OnSubmitSerial(); else ctrl.OnSubmitKeyword();
        UIInput.current = null;
        Run(30);
        Assert.Equal(dialog, Dialog());
        // The reward dialog shows exactly when no error dialog does.
        Assert.Equal(dialog == null, ctrl.RewardDialog.IsOnShow());
    }

    [Fact]
    public void TheTitlesAdSdkCommitsAndARewardItGivesIsShownAtLoginThenRefreshesTheUser()
    {
        NoahHandler.NoahActive = false;
        NoahUnity.Noah.NextRewardNum = 1;
        PlayerState me = Boot();
        Assert.True(NoahHandler.NoahActive);
        Assert.Equal("Ｇオパールを獲得しました。", Dialog());
        Assert.False(NoahHandler.ShowReward);
        // Raising the server's points before pressing OK lets the refresh be seen when the
        // client's value catches up.
        me.User.UserStatus.GoldPoint += 10;
        EventDelegate.Execute(((UIButton)Get(common, "okButton")).onClick);
        Until(() => SceneManager.ComManager.User.UserStatus.GoldPoint == me.User.UserStatus.GoldPoint, "UpdateUser");
    }

    /// <summary>
    /// Each failed commit adds a "Commit" entry to ConnectionCount and leaves NoahActive false.
    /// After three entries, the next failure clears the entries and sets NoahActive true.
    /// </summary>
    [Fact]
    public void AFailedCommitIsRetriedThreeTimesThenGoesOn()
    {
        Boot();
        NoahHandler.NoahActive = false;
        var noah = GameObject.Find("NoahHandler").GetComponent<NoahHandler>();
        var count = (List<string>)Get(noah, "ConnectionCount");
        string failure = "{\"result\":" + (int)NoahUnity.Noah.ResultState.RESULT_STATE_FAILURE + ",\"action_id\":\"a\"}";
        for (int i = 1; i <= 3; i++)
        {
            noah.OnCommit(failure);
            Assert.Equal(i, count.Count(x => x == "Commit"));
            Assert.False(NoahHandler.NoahActive);
        }
        noah.OnCommit(failure);
        Assert.Equal(0, count.Count(x => x == "Commit"));
        Assert.True(NoahHandler.NoahActive);
    }

    [Fact]
    public void TheTitleSendsStartPageDauMauAndLevelEvents()
    {
        // The shared event list is cleared under its lock before the title boots.
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        BootTitle();
        // The test waits for the MAU event, then checks the first three events in order: start
        // page, DAU, then MAU, each carrying the user id.
        Until(() => ArtStandIn.Events.Any(e => e.StartsWith("sendLtv 1274")), "MAU");
        long id = SceneManager.ComManager.User.UserId;
        Assert.Equal(new[] { "sendConversionWithStartPage jp.ixvorio.gproject://jp.ixvorio.gproject",
            "sendLtv 1275 https://app.adjust.com/YOUR_DAU_TOKEN " + id, "sendLtv 1274 https://app.adjust.com/YOUR_MAU_TOKEN " + id }, ArtStandIn.Events.Take(3));
    }

    /// <summary>
    /// Case by case: level 5 sends 1266, level 10 sends 1267 then 1266, level 20 sends 1268, 1267,
    /// 1266, and level 7 sends nothing.
    /// </summary>
    [Theory]
    [InlineData(5, new[] { 1266 })]
    [InlineData(10, new[] { 1267, 1266 })]
    [InlineData(20, new[] { 1268, 1267, 1266 })]
    [InlineData(7, new int[0])]
    public void PlayerLevelsSendTheirMilestones(int level, int[] points)
    {
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        new GameObject("art").AddComponent<ArtSdkLtvCode>().PlayerLevel(level, new User { UserId = 7 });
        // Each event's second space-separated token is parsed as the point number.
        Assert.Equal(points, ArtStandIn.Events.Select(e => int.Parse(e.Split(' ')[1])));
    }

    [Theory]
    [InlineData("jp.co.ixvorio.godzilla.other", null)]
    [InlineData(null, "sendLtv 1265 https://app.adjust.com/YOUR_TUTORIAL_TOKEN 7")]
    public void PaymentsAndTheTutorialSendTheirEvents(string product, string expected)
    {
        var art = new GameObject("art").AddComponent<ArtSdkLtvCode>();
        // DAU is sent before the list is cleared, so only the event from Payment or TutorialClear
        // is counted.
        art.DAU(new User { UserId = 7 });
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        if (product == null) art.TutorialClear(new User { UserId = 7 });
        else art.Payment(480, product);
        // SingleOrDefault fails if more than one event was sent. The other product sends none, and
        // the tutorial sends exactly one.
        Assert.Equal(expected, ArtStandIn.Events.SingleOrDefault());
    }
}
