using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class PvpTests : GameFixture
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    GameApi api;
    User user;
    long helperId;

    /// <summary>A component on an active object that gets no Start/Update of its own: the test calls it.</summary>
    static T Idle<T>(params object[] fields) where T : MonoBehaviour
    {
        var go = Obj(typeof(T).Name, null, false);
        T c = Make<T>(go, fields);
        c.enabled = false;
        go.SetActive(true);
        return c;
    }

    static T[] Many<T>(int n) where T : Component => Enumerable.Range(0, n).Select(i => Obj(typeof(T).Name + i).AddComponent<T>()).ToArray();

    /// <summary>A logged-in title, the CommunicationDataController, and a PvpController wired as the level wires it.</summary>
    PvpController Boot()
    {
        api = BootTitle();
        user = api.userData.User;
        helperId = Server.State.Users.Single(u => u.Value.User.Name == "Helper").Key;
        var enemy = Obj("enemyData", null, false);
        Make<PvpEnemyData>(enemy, "iconParentObj", Obj("icon", enemy), "nameLabel", Label(enemy, "name"), "statusLabel", Label(enemy, "status"), "winLabel", Label(enemy, "win"),
            "enterButton", Obj("enter", enemy).AddComponent<UIButton>(), "duelObj", Obj("duel", enemy), "unduelObj", Obj("unduel", enemy));
        return Idle<PvpController>("header", MissionTests.Header(), "enemyDataPf", enemy, "enemyParentGrid", Obj("grid").AddComponent<UIGrid>(), "loadingObj", Obj("loading"),
            "limitTimeLabel", Label(null, "limit"), "userHistoryLabel", Many<UILabel>(8), "canGetNumLabel", Many<UILabel>(4), "achieveParentGrid", Many<UIGrid>(3),
            "gameApi", api, "comDataCtrl", MissionTests.Com(), "userKaijuList", Answer<UserKaijuList>((ok, ng) => api.GetKaijuList(ok, ng)));
    }

    UserKaiju[] Mine(PvpController pvp) => pvp.UserKaijuList.UserKaiju;

    [Fact]
    public void Scene2_13StoresTheDefenceDeckAndTheControllerLoadsItAndTheOpponents()
    {
        var pvp = Boot();
        var k = Mine(pvp);
        var scene = Idle<Scene2_13>("pvpController", pvp);
        Set(scene, "memberSetId", new[] { k[0].KaijuId, -1, k[2].KaijuId, -1, -1, -1 });
        scene.OnClickSetParty();

        Assert.True(EngineLoop.RunUntil(() => pvp.IsCreateEnemyList, 600), "opponents");
        Assert.Equal(new long?[] { k[0].KaijuId, null, k[2].KaijuId, null, null, null }, pvp.DefenceDeck.Select(x => x?.KaijuId));
        Assert.True(pvp.IsSetDeck);
        var panel = pvp.enemyParentGrid.transform.GetChild(0).GetComponent<PvpEnemyData>();
        Assert.Equal("Lv.1　Helper", panel.nameLabel.text);
        Assert.Equal("" + helperId, panel.enterButton.name);
        Assert.Equal("リスト更新まであと60分", pvp.limitTimeLabel.text);
    }

    [Theory]
    [InlineData(42, "リスト更新まであと18分")]
    [InlineData(61, "リスト更新まであと60分")] // expired: the list is fetched again and drawn anew
    public void TheOpponentListIsValidForSixtyMinutes(int minutesAgo, string label)
    {
        var pvp = Boot();
        DateTime now = SceneManager.ComManager.User.CurrentServerTime = DateTime.Now;
        var stale = new PvpMatchingUserResult { user = user, ListUpdateTime = now.AddMinutes(-minutesAgo) };
        Set(pvp, "matchingUserList", new PvpMatchingUserList { Friends = new[] { stale } });
        Call(pvp, "UpdateMatchingLimitTime");
        Assert.True(EngineLoop.RunUntil(() => pvp.limitTimeLabel.text != null && pvp.limitTimeLabel.text != "", 600), "label");
        Assert.Equal(label, pvp.limitTimeLabel.text);
        Assert.Equal(minutesAgo > 60, Server.State.Users[user.UserId].Matching.Count > 0);
    }

    [Fact]
    public void UpdatingTheOpponentListForFiveGOpalsRedrawsIt()
    {
        var pvp = Boot();
        var scene = Idle<Scene2_11>("pvpController", pvp);
        var me = Server.State.Users[user.UserId];
        scene.OnClickUpdateList();
        Assert.Equal("Gオパール×5を消費して対戦相手リストを更新しますか?", MissionTests.PressOk());
        MissionTests.RunUntilDialog("リストを更新しました");
        MissionTests.PressOk();
        Assert.Equal(45, me.User.UserStatus.GoldPoint);
        Assert.Equal("" + helperId, pvp.enemyParentGrid.transform.GetChild(0).GetComponent<PvpEnemyData>().enterButton.name);

        SceneManager.ComManager.User.UserStatus.GoldPoint = 4;
        scene.OnClickUpdateList();
        Assert.Equal("Gオパールが足りないので実行できません。\nショップでGオパールを購入しますか？", MissionTests.PressOk());
        Assert.Equal(45, me.User.UserStatus.GoldPoint);
    }

    /// <summary>Kaiju A (element 2, rank 3, Lv 5), B (element 1, rank 2, Lv 10), C (element 2, rank 4, Lv 1), in owned order.</summary>
    [Theory]
    [InlineData(0, "BCA")] // element, then rank high first
    [InlineData(1, "CAB")] // level low first
    [InlineData(2, "BAC")] // level high first
    [InlineData(3, "ABC")] // owned order
    public void TheMonsterListSortOrders(int sortType, string order)
    {
        var pvp = Idle<PvpController>();
        var masters = new[] { new KaijuMaster { KaijuMasterId = 1, ElementId = 2 }, new KaijuMaster { KaijuMasterId = 2, ElementId = 1 } };
        Set(pvp, "kaijuMasterList", masters.ToDictionary(m => m.KaijuMasterId));
        var kaiju = new[]
        {
            new UserKaiju { KaijuId = 'A', KaijuMasterId = 1, Rank = 3, Level = 5 },
            new UserKaiju { KaijuId = 'B', KaijuMasterId = 2, Rank = 2, Level = 10 },
            new UserKaiju { KaijuId = 'C', KaijuMasterId = 1, Rank = 4, Level = 1 },
        };
        Call(pvp, "SortKaijuIcon", kaiju, 0, sortType, true);
        Assert.Equal(order, string.Concat(((List<int>)Get(pvp, "drawIdx")).Select(i => (char)kaiju[i].KaijuId)));
    }

    [Fact]
    public void AutoSelectTakesTheStrongestOfEachCharacterAndLeavesTheRestEmpty()
    {
        var pvp = Idle<PvpController>();
        var masters = new[] { new KaijuMaster { KaijuMasterId = 1, CharacterMasterId = 7, Attack = 100, AttributeId = 1 }, new KaijuMaster { KaijuMasterId = 2, CharacterMasterId = 7, Attack = 300, AttributeId = 1 }, new KaijuMaster { KaijuMasterId = 3, CharacterMasterId = 8, Attack = 200, AttributeId = 1 } };
        Set(pvp, "kaijuMasterList", masters.ToDictionary(m => m.KaijuMasterId));
        Set(pvp, "kaijuLevelMasterList", new[] { new KaijuLevelMaster { AttributeId = 1, Level = 1, Attack = 1000, Defense = 1000, Hp = 1000 } });
        var kaiju = masters.Select(m => new UserKaiju { KaijuId = m.KaijuMasterId, KaijuMasterId = m.KaijuMasterId, Level = 1 }).ToArray();
        Set(pvp, "userKaijuList", new UserKaijuList { UserKaiju = kaiju });
        Assert.Equal(new[] { 1, 2, -1, -1, -1, -1 }, (List<int>)Call(pvp, "GetSortKaiju", kaiju, (int)Sort.ATTACK, 6));
    }

    [Theory]
    [InlineData(1, 1, true)]  // the same character in another slot
    [InlineData(1, 0, false)] // replacing the slot that holds it
    [InlineData(2, 1, false)] // another character
    public void AttackPartyTakesOneMonsterPerCharacter(long candidate, int slot, bool refused)
    {
        var pvp = Idle<PvpController>();
        var kaiju = new[] { new UserKaiju { KaijuId = 1, CharacterMasterId = 7 }, new UserKaiju { KaijuId = 2, CharacterMasterId = 8 }, new UserKaiju { KaijuId = 3, CharacterMasterId = 7 } };
        Set(pvp, "userKaijuList", new UserKaijuList { UserKaiju = kaiju });
        var scene = Idle<Scene2_12>("pvpController", pvp, "memberData", new[] { kaiju[2], null, null, null, null, null });
        Assert.Equal(refused, (bool)Call(scene, "CheckSameCharacter", candidate, slot));
    }

    Scene2_12 AttackScene(PvpController pvp, long leader)
    {
        var k = Mine(pvp);
        return Idle<Scene2_12>("pvpController", pvp, "header", pvp.header, "memberSetId", new[] { leader, k[1].KaijuId, -1, -1, -1, -1 },
            "memberData", new[] { k[0], k[1], null, null, null, null }, "enemyUserId", helperId);
    }

    /// <summary>Three attackers against the Helper's defence deck of one, on the frame loop in auto mode.</summary>
    [Fact]
    public void AnAttackRunsFromTheExeTapThroughStartPvpAndTheBattleToEndPvpIntoTheHistory()
    {
        var pvp = Boot();
        BattleTests.PastTutorial(Server);
        var helper = Server.State.Users[helperId];
        helper.Decks[1] = new List<long> { helper.Kaiju[0].KaijuId, 0, 0 };
        Call(pvp, "LoadHistory");
        var k = Mine(pvp);
        var scene = Idle<Scene2_12>("pvpController", pvp, "header", pvp.header, "bpEffectObj", Obj("bpEffect"), "currentTimeChecker", Obj("time").AddComponent<CurrentTimeChecker>(),
            "memberSetId", new[] { k[0].KaijuId, k[1].KaijuId, k[2].KaijuId, -1, -1, -1 }, "memberData", new[] { k[0], k[1], k[2], null, null, null }, "enemyUserId", helperId);
        GameObject h = pvp.header.gameObject;
        Set(pvp.header, "pvpStaminaLabel", Label(h, "bp"));
        Set(pvp.header, "bpGauge", Obj("bpGauge", h).AddComponent<UISprite>());
        Set(pvp.header, "bpMaxEffect", Obj("bpMax", h));
        scene.Start();
        scene.OnClickExe();
        Assert.Equal(3, SceneManager.sceneController.LoadingType);
        var status = (List<int>)Get(scene, "comStatus");
        Assert.True(EngineLoop.RunUntil(() => status.Count == 3 && !status.Contains(0) && pvp.UserPvpHistory != null, 600), "StartPvp");
        Assert.Equal(1, status.Last());
        var com = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        com.gameObject.AddComponent<MonsterParamConverter>();

        var battle = BattleTests.OpenLevel(out _);
        var me = Server.State.Users[user.UserId];
        Assert.Equal(4, me.User.UserStatus.PvpSt);
        var mc = (MonsterController)Get(battle, "mController");
        Assert.Equal(new long?[] { helper.Kaiju[0].KaijuId, null, null }, mc.MainMembersNonPl.Select(m => m.pvpConfirmResult?.userKaiju.KaijuId));
        ((Grader2AttackBtn)BattleTests.made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        Assert.True(EngineLoop.RunUntil(() => me.PvpEnemy == null, 30000), "EndPvp");
        Assert.False(BattleController.isPvpMode);
        Assert.True(com.pvpPrizaInfo.isWin);

        Assert.Equal(1, Answer<UserPvpHistoryData>((ok, ng) => api.GetPvpHistoryAndUserData(helperId, ok, ng)).DefenceLoseCount);
        Call(pvp, "LoadHistory");
        Assert.True(EngineLoop.RunUntil(() => pvp.userHistoryLabel[0].text == "勝利：1", 600), "history");
        Assert.Equal(new[] { "勝利：1", "敗北：0", "勝利：0", "敗北：0", "勝利：1" }, pvp.userHistoryLabel.Take(5).Select(l => l.text));
    }

    [Theory]
    [InlineData(0, true, -5)] // no BP
    [InlineData(1, false, -8)] // no leader
    public void TheAttackStartIsStoppedBeforeStartPvp(int bp, bool leader, int status)
    {
        var pvp = Boot();
        var scene = AttackScene(pvp, leader ? Mine(pvp)[0].KaijuId : -1);
        Call(scene, "MissionBpCheck", new User { UserStatus = new UserStatus { PvpSt = bp } });
        Assert.Equal(status, ((List<int>)Get(scene, "comStatus")).Last());
        Assert.Null(Server.State.Users[user.UserId].PvpEnemy);
    }

    [Theory]
    [InlineData(true, "Battle Drinkを一つ消費して\nBPを回復しますか？\n（所持数：2個→[DDDD05]1")]
    [InlineData(false, "Gオパールを10個消費して\nBPを全回復しますか？\n（所持数：50個→[DDDD05]40")]
    public void ShortBpIsRecoveredByTheLowestItemOrTenGOpalsAndTheAttackStarts(bool item, string asked)
    {
        var pvp = Boot();
        var me = Server.State.Users[user.UserId];
        me.User.UserStatus.PvpSt = 0;
        if (item) { me.Items[60201] = 1; me.Items[60101] = 2; }
        var scene = AttackScene(pvp, Mine(pvp)[0].KaijuId);
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        scene.StartCoroutine((System.Collections.IEnumerator)Call(scene, "DownloadByItemMaster"));
        MissionTests.RunUntilDialog("BP");
        Assert.Contains(asked, MissionTests.PressOk());
        MissionTests.RunUntilDialog("BPを回復しました。");
        Assert.Equal(me.User.UserStatus.MaxPvpSt, me.User.UserStatus.PvpSt);
        Assert.Equal(item ? (1, 1, 50) : (0, 0, 40), (me.Items.GetValueOrDefault(60101), me.Items.GetValueOrDefault(60201), me.User.UserStatus.GoldPoint));
        MissionTests.PressOk();
        var status = (List<int>)Get(scene, "comStatus");
        Assert.True(EngineLoop.RunUntil(() => status.Count > 0 && status.Last() != 0, 600), "StartPvp");
        Assert.Equal(1, status.Last());
        Assert.Equal(helperId, me.PvpEnemy);
    }

    /// <summary>A win gives the exp of the user's band and its bonus group, whose item over the holding limit goes to the present box; a loss gives neither.</summary>
    [Fact]
    public void AWinGivesTheBandsExpAndBonusAndALossNeither()
    {
        var pvp = Boot();
        var me = Server.State.Users[user.UserId];
        me.Items[10001] = 99;
        EndPvpResult Battle(int win)
        {
            Answer<PvpConfirmList>((ok, ng) => api.StartPvp(helperId, 1, new List<long> { Mine(pvp)[0].KaijuId }, ok, ng));
            Answer<ResultMassage>((ok, ng) => api.ConfirmPvp(ok, ng));
            return Answer<EndPvpResult>((ok, ng) => api.EndPvp(win, 100, ok, ng));
        }
        var won = Battle(1);
        Assert.Equal((6L, 10L, 10001L), (won.RewardGroupMasterId, won.ExpUser, won.OverLimitItemIds.Single()));
        Assert.Equal((99, 6L), (me.Items[10001], me.Presents.Single().RewardGroupMasterId));
        var lost = Battle(0);
        Assert.Equal((0L, 0L, 1), (lost.RewardGroupMasterId, lost.ExpUser, me.Presents.Count));
    }

    [Fact]
    public void AWinsAchievementsAreListedAndClaimedFromTheirTab()
    {
        var pvp = Boot();
        Answer<PvpConfirmList>((ok, ng) => api.StartPvp(helperId, 1, new List<long> { Mine(pvp)[0].KaijuId }, ok, ng));
        Answer<ResultMassage>((ok, ng) => api.ConfirmPvp(ok, ng));
        Answer<EndPvpResult>((ok, ng) => api.EndPvp(1, 100, ok, ng));
        Call(pvp, "LoadUserAchievementData");
        pvp.StartCoroutine((System.Collections.IEnumerator)Call(pvp, "LoadMasterData"));
        Assert.True(EngineLoop.RunUntil(() => pvp.canGetNumLabel[3].text == "2", 900), "list");
        Assert.Equal(new[] { "1", "1", "0" }, pvp.canGetNumLabel.Take(3).Select(l => l.text));
        var row = pvp.AchieveParentGrid[0].transform.GetChild(0).GetComponent<AchievementData>();
        EngineLoop.Step();
        Assert.Equal("Win a battle", row.titleLabel.text);

        var scene = Idle<Scene2_15>("pvpScript", pvp, "tabType", Idle<Tab>(), "getIconParent", Obj("get"), "header", MissionTests.Header());
        DialogManager.AddDialog(Obj("DialogGet", null, false).AddComponent<Dialog2>());
        int presents = Server.State.Users[user.UserId].Presents.Count;
        UIButton.current = row.getButton[0].GetComponent<UIButton>();
        scene.OnClickGet();
        UIButton.current = null;
        Assert.True(EngineLoop.RunUntil(() => pvp.canGetNumLabel[3].text == "1", 900), "rebuilt");
        Assert.Equal(presents + 1, Server.State.Users[user.UserId].Presents.Count);
        Assert.Equal(new[] { "0", "1" }, pvp.canGetNumLabel.Take(2).Select(l => l.text));
        EngineLoop.Step();
        Assert.Equal(1, pvp.AchieveParentGrid[0].transform.childCount);
    }
}
