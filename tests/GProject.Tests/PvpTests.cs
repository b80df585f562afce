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
    static T Make<T>(GameObject parent = null) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(false);
        T c = go.AddComponent<T>();
        c.enabled = false;
        go.SetActive(true);
        return c;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static T[] Many<T>(int n) where T : Component => Enumerable.Range(0, n).Select(i => new GameObject(typeof(T).Name + i).AddComponent<T>()).ToArray();

    /// <summary>The level's sceneManager and CommunicationDataController, a logged-in user, and a PvpController wired as the level wires it.</summary>
    PvpController Boot()
    {
        SceneManager.IsCreateSceneCtrl = false;
        var dl = new GameObject("assetbundleDownloader");
        new GameObject("UI Root").transform.parent = dl.transform;
        new GameObject("Camera").transform.parent = dl.transform.Find("UI Root");
        new GameObject("sceneManager").AddComponent<SceneManager>();
        api = SceneManager.ComManager.GameApi;
        user = LogIn(api);
        helperId = Server.State.Users.Keys.First();
        typeof(CommunicationDataController).GetField("created", All).SetValue(null, false);
        var com = new GameObject("CommunicationDataController").AddComponent<CommunicationDataController>();

        var pvp = Make<PvpController>();
        var enemy = new GameObject("enemyData");
        enemy.SetActive(false);
        var data = enemy.AddComponent<PvpEnemyData>();
        data.iconParentObj = new GameObject("icon");
        data.iconParentObj.transform.parent = enemy.transform;
        data.nameLabel = Child<UILabel>(enemy, "name");
        data.statusLabel = Child<UILabel>(enemy, "status");
        data.winLabel = Child<UILabel>(enemy, "win");
        data.enterButton = Child<UIButton>(enemy, "enter");
        data.duelObj = Child<UISprite>(enemy, "duel").gameObject;
        data.unduelObj = Child<UISprite>(enemy, "unduel").gameObject;
        pvp.enemyDataPf = enemy;
        pvp.enemyParentGrid = new GameObject("grid").AddComponent<UIGrid>();
        pvp.loadingObj = new GameObject("loading");
        pvp.limitTimeLabel = new GameObject("limit").AddComponent<UILabel>();
        pvp.userHistoryLabel = Many<UILabel>(8);
        pvp.canGetNumLabel = Many<UILabel>(4);
        pvp.achieveParentGrid = Many<UIGrid>(3);
        Set(pvp, "gameApi", api);
        Set(pvp, "comDataCtrl", com);
        Set(pvp, "userKaijuList", Answer<UserKaijuList>((ok, ng) => api.GetKaijuList(ok, ng)));
        return pvp;
    }

    UserKaiju[] Mine(PvpController pvp) => pvp.UserKaijuList.UserKaiju;

    [Fact]
    public void Scene2_13StoresTheDefenceDeckAndTheControllerLoadsItAndTheOpponents()
    {
        var pvp = Boot();
        var k = Mine(pvp);
        var scene = Make<Scene2_13>();
        scene.pvpController = pvp;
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
    [InlineData(0, "リスト更新まであと60分")]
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
    public void UpdatingTheOpponentListCostsFiveGOpals()
    {
        Boot();
        var first = Answer<PvpMatchingUserList>((ok, ng) => api.GetMatchingUserList(ok, ng)).Friends[0].ListUpdateTime;
        var p = Server.State.Users[user.UserId];
        p.MatchingTime = p.MatchingTime.AddMinutes(-10);
        var list = Answer<PvpMatchingUserList>((ok, ng) => api.UpdateMatchingUserList(ok, ng));
        Assert.True(list.Friends[0].ListUpdateTime > first.AddMinutes(-5));
        Assert.Equal(45, p.User.UserStatus.GoldPoint);
        p.User.UserStatus.GoldPoint = 4;
        Assert.Equal("short gold point", Refusal<PvpMatchingUserList>((ok, ng) => api.UpdateMatchingUserList(ok, ng)).ErrorMessage);
    }

    /// <summary>Kaiju A (element 2, rank 3, Lv 5), B (element 1, rank 2, Lv 10), C (element 2, rank 4, Lv 1), in owned order.</summary>
    [Theory]
    [InlineData(0, "BCA")] // element, then rank high first
    [InlineData(1, "CAB")] // level low first
    [InlineData(2, "BAC")] // level high first
    [InlineData(3, "ABC")] // owned order
    public void TheMonsterListSortOrders(int sortType, string order)
    {
        var pvp = Make<PvpController>();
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
        var pvp = Make<PvpController>();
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
        var pvp = Make<PvpController>();
        var kaiju = new[] { new UserKaiju { KaijuId = 1, CharacterMasterId = 7 }, new UserKaiju { KaijuId = 2, CharacterMasterId = 8 }, new UserKaiju { KaijuId = 3, CharacterMasterId = 7 } };
        Set(pvp, "userKaijuList", new UserKaijuList { UserKaiju = kaiju });
        var scene = Make<Scene2_12>();
        scene.pvpController = pvp;
        Set(scene, "memberData", new[] { kaiju[2], null, null, null, null, null });
        Assert.Equal(refused, (bool)Call(scene, "CheckSameCharacter", candidate, slot));
    }

    Scene2_12 AttackScene(PvpController pvp, long leader)
    {
        var scene = Make<Scene2_12>();
        scene.pvpController = pvp;
        var k = Mine(pvp);
        Set(scene, "memberSetId", new[] { leader, k[1].KaijuId, -1, -1, -1, -1 });
        Set(scene, "memberData", new[] { k[0], k[1], null, null, null, null });
        Set(scene, "enemyUserId", helperId);
        return scene;
    }

    [Fact]
    public void AnAttackRunsFromStartPvpThroughEndPvpIntoTheHistory()
    {
        var pvp = Boot();
        var scene = AttackScene(pvp, Mine(pvp)[0].KaijuId);
        Call(scene, "MissionDataCheck");
        var status = (List<int>)Get(scene, "comStatus");
        Assert.True(EngineLoop.RunUntil(() => status.Last() != 0, 600), "StartPvp");
        Assert.Equal(1, status.Last());
        var com = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        Assert.Equal("pvp", SceneManager.sceneManager.ChangeParam);
        Assert.Equal(helperId, com.enemyUserId);
        Assert.Equal(Server.State.Users[helperId].Kaiju[0].KaijuId, com.pvpEnemyMainMember[0].userKaiju.KaijuId);
        Assert.Equal(Mine(pvp)[1].KaijuId, com.PartyMember[1].KaijuId);

        Answer<ResultMassage>((ok, ng) => api.ConfirmPvp(ok, ng));
        var battle = Make<BattleController>();
        Set(battle, "gameApi", api);
        BattleController.isPvpMode = true;
        EndPvpResult result = null;
        var info = Activator.CreateInstance(typeof(BattleController).GetNestedType("EndPvpInfo", All), true);
        Set(info, "isPvpWin", true);
        Set(info, "kaijuHpSum", 1234);
        Set(info, "onFinish", (Action<EndPvpResult>)(r => result = r));
        Call(battle, "CallEndPvpApi", info);
        Assert.True(EngineLoop.RunUntil(() => result != null, 600), "EndPvp");
        Assert.Equal(1, result.WinCount);
        Assert.False(BattleController.isPvpMode);
        var me = Server.State.Users[user.UserId];
        Assert.Equal(4, me.User.UserStatus.PvpSt);
        Assert.Equal(1234, me.Count("HpSum"));

        var enemy = Answer<UserPvpHistoryData>((ok, ng) => api.GetPvpHistoryAndUserData(helperId, ok, ng));
        Assert.Equal(1, enemy.DefenceLoseCount);
        Assert.Equal("Helper", enemy.User.Name);
        Call(pvp, "LoadHistory");
        Assert.True(EngineLoop.RunUntil(() => pvp.UserPvpHistory != null, 600), "history");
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

    [Fact]
    public void BpRecoversByItemOrForTenGOpals()
    {
        Boot();
        var s = Server.State.Users[user.UserId].User.UserStatus;
        s.PvpSt = 0;
        Server.State.Users[user.UserId].Items[60101] = 1;
        Answer<ResultMassage>((ok, ng) => api.UseItemNew(60101, 1, ok, ng));
        Assert.Equal(s.MaxPvpSt, s.PvpSt);
        s.PvpSt = 0;
        Answer<User>((ok, ng) => api.PvpStRecoverByStone(ok, ng));
        Assert.Equal((s.MaxPvpSt, 40), (s.PvpSt, s.GoldPoint));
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

        var scene = Make<Scene2_15>();
        scene.pvpScript = pvp;
        scene.tabType = Make<Tab>();
        scene.getIconParent = new GameObject("get");
        var header = new GameObject("Header");
        header.SetActive(false);
        scene.header = header.AddComponent<Header>();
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
