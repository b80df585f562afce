using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.OnlineGameBase.Client.ClientModels;
using UnityEngine;
using Xunit;

public class NewsTests : GameFixture
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The title level's SceneManager, logged in; answers the server's state of the user.</summary>
    PlayerState Boot()
    {
        var root = new GameObject("assetbundleDownloader");
        new GameObject("UI Root").transform.parent = root.transform;
        new GameObject("Camera").transform.parent = root.transform.Find("UI Root");
        new GameObject("sceneManager").AddComponent<SceneManager>();
        User user = LogIn(SceneManager.ComManager.GameApi);
        return Server.State.ByUserId(user.UserId);
    }

    static GameApi Api => SceneManager.ComManager.GameApi;

    static void NextDay(PlayerState p) => p.Read.RemoveWhere(k => k.StartsWith("loginbonus"));

    [Fact]
    public void LoginBonusIsGivenOncePerServerDayFollowingTheSchedulesDays()
    {
        PlayerState p = Boot();
        Assert.False(SceneManager.ComManager.User.TodayReceived);
        long gold = p.User.UserStatus.GoldPoint;
        int stones = p.Items[10001];

        GetLoginBonusResult first = Answer<GetLoginBonusResult>((ok, ng) => Api.GetLoginBonus(ok, ng));
        Assert.True(first.user.TodayReceived);
        Assert.Equal(1, first.user.UserStatus.LoginBonusCount);
        Assert.Equal(gold + 1, p.User.UserStatus.GoldPoint);
        Answer<GetLoginBonusResult>((ok, ng) => Api.GetLoginBonus(ok, ng));
        Assert.Equal(gold + 1, p.User.UserStatus.GoldPoint);
        Assert.True(Answer<User>((ok, ng) => Api.UpdateUser(ok, ng)).TodayReceived);

        NextDay(p);
        Assert.False(Answer<User>((ok, ng) => Api.UpdateUser(ok, ng)).TodayReceived);
        Answer<GetLoginBonusResult>((ok, ng) => Api.GetLoginBonus(ok, ng));
        Assert.Equal(stones + 2, p.Items[10001]);

        // Past the last day the schedule's own reward (group 1) is given.
        NextDay(p);
        Assert.Equal(3, Answer<GetLoginBonusResult>((ok, ng) => Api.GetLoginBonus(ok, ng)).user.UserStatus.LoginBonusCount);
        Assert.Equal(gold + 2, p.User.UserStatus.GoldPoint);
    }

    [Fact]
    public void ALoginBonusOverTheHoldingLimitGoesToThePresentBox()
    {
        PlayerState p = Boot();
        p.User.UserStatus.LoginBonusCount = 1;
        p.Items[10001] = 98;
        GetLoginBonusResult res = Answer<GetLoginBonusResult>((ok, ng) => Api.GetLoginBonus(ok, ng));
        Assert.Equal(new List<long> { 10001 }, res.overLimitItemIds);
        Assert.Equal(98, p.Items[10001]);
        Assert.Single(p.Presents);
    }

    [Fact]
    public void NewsIsMarkedReadAndItsBonusIsGivenOnce()
    {
        PlayerState p = Boot();
        var list = new GameObject("NewsListDialog").AddComponent<NewsList>();
        NewsMasterResult news = null;
        list.LoadNewsList(r => news = r);
        Assert.True(EngineLoop.RunUntil(() => news != null, 600), "GetNews");
        Assert.Equal(new[] { 1, 2 }, news.NewsMasterList.Select(n => n.NewsMasterId));
        Assert.All(news.NewsMasterList, n => Assert.False(n.Read));

        Answer<ResultMassage>((ok, ng) => Api.SetNewsRead(p.User.UserId, "1", ok, ng));
        news = Answer<NewsMasterResult>((ok, ng) => Api.GetNews(p.User.UserId, ok, ng));
        Assert.True(news.NewsMasterList.Single(n => n.NewsMasterId == 1).Read);

        Assert.Equal(1, Answer<long>((ok, ng) => Api.CheckOgbBonus(1, ok, ng)));
        Assert.Equal(0, Answer<long>((ok, ng) => Api.CheckOgbBonus(2, ok, ng)));
        Answer<ResultMassage>((ok, ng) => Api.AddOgbBonus(1, ok, ng));
        Answer<ResultMassage>((ok, ng) => Api.AddOgbBonus(1, ok, ng));
        Assert.Single(p.Presents);
        Assert.Equal(0, Answer<long>((ok, ng) => Api.CheckOgbBonus(1, ok, ng)));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(2, true)]
    [InlineData(5, false)]
    public void TheBeginnerCampaignLastsFiveDaysFromTheTutorialsEnd(int daysAgo, bool beginner)
    {
        PlayerState p = Boot();
        if (daysAgo > 0) p.TutorialEnd = DateTime.Now.AddDays(-daysAgo);
        var news = new GameObject("news").AddComponent<NewsSceneController>();
        news.beginnerNumLabel = news.gameObject.AddComponent<UILabel>();
        news.beginnerNumLabel.text = "";
        Assert.True(EngineLoop.RunUntil(() => news.GetType().GetField("userTutorialEnd", All).GetValue(news) != null, 600), "tutorial end");
        var routine = (System.Collections.IEnumerator)typeof(NewsSceneController).GetMethod("ShowBeginnerDialog", All).Invoke(news, null);
        while (routine.MoveNext()) { }
        Assert.Equal(beginner ? "終了まであと" + (5 - daysAgo) + "日" : "", news.beginnerNumLabel.text);
    }

    [Fact]
    public void TheTickerAndTheHelpComeFromThePlatformsTables()
    {
        Boot();
        HelpResult help = null;
        SceneManager.ComManager.GetHelpList(h => help = h, true);
        Assert.True(EngineLoop.RunUntil(() => help != null, 600), "GetHelp");
        Assert.Equal(new[] { "Game", "Account" }, help.HelpCategory.Select(c => c.CategoryName));
        Assert.Equal("Stamina", help.HelpCategory[0].HelpList[1].Title);

        Assert.True(EngineLoop.RunUntil(() => SceneManager.ComManager.TickerList != null, 600), "GetTicker");
        var ticker = new GameObject("ticker").AddComponent<DrawTicker>();
        ticker.text = new[] { new GameObject("a").AddComponent<UILabel>(), new GameObject("b").AddComponent<UILabel>() };
        ticker.pageId = 1;
        EngineLoop.Step();
        Assert.Equal("Login bonus campaign now on", ticker.text[0].text);
    }

    [Theory]
    [InlineData(51203L, 12, -1, "first")]
    [InlineData(10900L, 9, 0, "other")]
    [InlineData(10900L, 9, 1, null)]
    [InlineData(10100L, 9, -1, null)]
    public void TheTickersParamPacksPriorityPageAndParam(long param, int pageId, int pageParam, string expected)
    {
        var ticker = new GameObject("ticker").AddComponent<DrawTicker>();
        ticker.pageId = pageId;
        ticker.pageParam = pageParam;
        var list = new TickerResult { TickerList = new List<Ticker> { new Ticker { Body = expected == "first" ? "first" : "other", Param = param, Expires = DateTime.Now.AddDays(1) }, new Ticker { Body = "expired", Param = param } } };
        typeof(DrawTicker).GetField("tickerList", All).SetValue(ticker, list);
        var picked = (Ticker)typeof(DrawTicker).GetMethod("GetTicker", All).Invoke(ticker, null);
        Assert.Equal(expected, picked?.Body);
    }

    [Theory]
    [InlineData(false, new[] { 2 })]
    [InlineData(true, new[] { 1, 2 })]
    public void BannersAreChosenByDisplayTypeAndPeriod(bool beginner, int[] shown)
    {
        var banner = new GameObject("banner").AddComponent<BannerController>();
        typeof(BannerController).GetField("user", All).SetValue(banner, new User { CurrentServerTime = DateTime.Now });
        typeof(BannerController).GetField("isBeginner", All).SetValue(banner, beginner);
        var rows = new[]
        {
            new BannerMaster { BannerMasterId = 1, DisplayType = (int)DisplayType.Constant, StartTime = DateTime.Now.AddDays(-1), EndTime = DateTime.Now.AddDays(1) },
            new BannerMaster { BannerMasterId = 2, DisplayType = 0, StartTime = DateTime.Now.AddDays(-1), EndTime = DateTime.Now.AddDays(1) },
            new BannerMaster { BannerMasterId = 3, DisplayType = 0, StartTime = DateTime.Now.AddDays(1), EndTime = DateTime.Now.AddDays(2) },
            new BannerMaster { BannerMasterId = 4, DisplayType = 0, StartTime = DateTime.Now.AddDays(-2), EndTime = DateTime.Now.AddDays(-1) },
        }.ToDictionary(b => b.BannerMasterId);
        var chosen = (Dictionary<int, BannerMaster>)typeof(BannerController).GetMethod("SelectBannerMaster", All).Invoke(banner, new object[] { rows });
        Assert.Equal(shown, chosen.Keys.OrderBy(k => k));
    }

    [Fact]
    public void AchievementsAreClaimedOnceAndOnlyWhenCleared()
    {
        PlayerState p = Boot();
        Assert.Equal(new List<long> { 2 }, Answer<List<long>>((ok, ng) => Api.GetClearAchievementMasterIds(ok, ng)));
        Assert.Equal(new List<long> { 2 }, Answer<List<long>>((ok, ng) => Api.GetNotAddDayBonusAchievementMasterIds(ok, ng)));
        Assert.Equal(0, Answer<long>((ok, ng) => Api.CheckAchivementNewMasterProgress(1, 1, ok, ng)));
        int kaiju = p.Kaiju.Count;

        Answer<ResultMassage>((ok, ng) => Api.AddAchievement("2", ok, ng));
        Assert.Equal(kaiju + 1, p.Kaiju.Count);
        Assert.Empty(Answer<List<long>>((ok, ng) => Api.GetNotAddDayBonusAchievementMasterIds(ok, ng)));
        Assert.Equal("achievement added bonus", Refusal<ResultMassage>((ok, ng) => Api.AddAchievement("2", ok, ng)).ErrorMessage);
        Assert.Equal("achievement not clear", Refusal<ResultMassage>((ok, ng) => Api.AddAchievement("1,2", ok, ng)).ErrorMessage);
    }

    [Fact]
    public void AnAchievementSerialIsShownOnceTheConditionIsMetAndMarkedRead()
    {
        PlayerState p = Boot();
        Assert.Empty(Answer<UserAchievementSerialHistory[]>((ok, ng) => Api.GetAchievementSerialData(ok, ng)));
        p.Count("clear1", 1);
        UserAchievementSerialHistory serial = Answer<UserAchievementSerialHistory[]>((ok, ng) => Api.GetAchievementSerialData(ok, ng)).Single();
        Assert.Equal(0, serial.IsRead);
        Answer<ResultMassage>((ok, ng) => Api.ReadAchievementSerial(serial.AchievementSerialMasterId, ok, ng));
        Assert.Equal(1, Answer<UserAchievementSerialHistory[]>((ok, ng) => Api.GetAchievementSerialData(ok, ng)).Single().IsRead);
    }

    [Fact]
    public void ASerialCodeGivesItsEventsRewardOnce()
    {
        PlayerState p = Boot();
        int cores = p.Cores.Count;
        Answer<Dictionary<string, List<long>>>((ok, ng) => Api.EnterCode(12345678, 1, ok, ng));
        Assert.Equal(cores + 1, p.Cores.Count);
        Assert.Equal("OtherReceived", Refusal<Dictionary<string, List<long>>>((ok, ng) => Api.EnterCode(12345678, 1, ok, ng)).ErrorMessage);
    }

    [Theory]
    [InlineData(11111111L, 1L, "InvalidCode")]
    [InlineData(12345678L, 2L, "eventMasterId no much.")]
    [InlineData(12345678L, 1L, "Used Code")]
    public void ASerialCodeIsRefusedWithTheWordsTheScreenMatches(long code, long eventId, string error)
    {
        Boot();
        Server.State.Users.Values.First().Set("code").Add(12345678);
        Assert.Equal(error, Refusal<Dictionary<string, List<long>>>((ok, ng) => Api.EnterCode(code, eventId, ok, ng)).ErrorMessage);
    }

    [Fact]
    public void AKeywordGivesItsRewardOnce()
    {
        PlayerState p = Boot();
        int cores = p.Cores.Count;
        Assert.Equal("key word item word error", Refusal<List<long>>((ok, ng) => Api.AddKeyWordItem(1, "MOTHRA", ok, ng)).ErrorMessage);
        Assert.Empty(Answer<List<long>>((ok, ng) => Api.AddKeyWordItem(1, "GODZILLA", ok, ng)));
        Assert.Equal(cores + 1, p.Cores.Count);
        Assert.Equal("key word item added", Refusal<List<long>>((ok, ng) => Api.AddKeyWordItem(-1, "GODZILLA", ok, ng)).ErrorMessage);
    }

    [Fact]
    public void TheAdSdkConnectsAndCommitsWithoutAReward()
    {
        Boot();
        NoahHandler.NoahActive = false;
        NoahHandler.ShowReward = false;
        new GameObject("NoahHandler").AddComponent<NoahHandler>();
        Assert.True(EngineLoop.RunUntil(() => NoahHandler.NoahActive, 60), "OnCommit");
        Assert.False(NoahHandler.ShowReward);
    }

    [Fact]
    public void AFailedCommitIsRetriedThreeTimesThenGoesOn()
    {
        Boot();
        NoahHandler.NoahActive = false;
        var noah = new GameObject("NoahHandler").AddComponent<NoahHandler>();
        var count = (List<string>)typeof(NoahHandler).GetField("ConnectionCount", All).GetValue(noah);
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
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        var root = new GameObject("assetbundleDownloader");
        new GameObject("UI Root").transform.parent = root.transform;
        new GameObject("Camera").transform.parent = root.transform.Find("UI Root");
        new GameObject("sceneManager").AddComponent<SceneManager>();
        var login = new GameObject("Login").AddComponent<Login>();
        EngineLoop.Step();
        login.LoginChallenge("司令官");
        Assert.True(EngineLoop.RunUntil(() => ArtStandIn.Events.Any(e => e.StartsWith("sendLtv 1274")), 600), "MAU");
        long id = SceneManager.ComManager.User.UserId;
        Assert.Equal(new[] { "sendConversionWithStartPage jp.ixvorio.gproject://jp.ixvorio.gproject",
            "sendLtv 1275 https://app.adjust.com/YOUR_DAU_TOKEN " + id, "sendLtv 1274 https://app.adjust.com/YOUR_MAU_TOKEN " + id }, ArtStandIn.Events.Take(3));
    }

    [Theory]
    [InlineData(5, new[] { 1266 })]
    [InlineData(10, new[] { 1267, 1266 })]
    [InlineData(20, new[] { 1268, 1267, 1266 })]
    [InlineData(7, new int[0])]
    public void PlayerLevelsSendTheirMilestones(int level, int[] points)
    {
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        new GameObject("art").AddComponent<ArtSdkLtvCode>().PlayerLevel(level, new User { UserId = 7 });
        Assert.Equal(points, ArtStandIn.Events.Select(e => int.Parse(e.Split(' ')[1])));
    }

    [Theory]
    [InlineData("jp.co.ixvorio.godzilla.gopal3", "sendLtv 1278 https://app.adjust.com/YOUR_PAY_3_TOKEN 7 _price=480")]
    [InlineData("jp.co.ixvorio.godzilla.other", null)]
    [InlineData(null, "sendLtv 1265 https://app.adjust.com/YOUR_TUTORIAL_TOKEN 7")]
    public void PaymentsAndTheTutorialSendTheirEvents(string product, string expected)
    {
        var art = new GameObject("art").AddComponent<ArtSdkLtvCode>();
        art.DAU(new User { UserId = 7 });
        lock (ArtStandIn.Events) ArtStandIn.Events.Clear();
        if (product == null) art.TutorialClear(new User { UserId = 7 });
        else art.Payment(480, product);
        Assert.Equal(expected, ArtStandIn.Events.SingleOrDefault());
    }
}
