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

    /// <summary>
    /// A logged-in title (then `before`), and the arena level (p2-10_pvpTop) entered as the footer enters it, laid out as the level holds it:
    /// its downloader, the PvpController, and the attack (2-12) and defence (2-13) party screens with their monster scrolls. The controller's
    /// own Start runs; returns once both parties are built and no loading shows.
    /// </summary>
    PvpController Boot(Action before = null)
    {
        api = BootTitle();
        user = api.userData.User;
        helperId = Server.State.Users.Single(u => u.Value.User.Name == "Helper").Key;
        before?.Invoke();
        MissionTests.Com();
        SceneManager.sceneController.SetNextScene("2-10");
        TitleTests.EnterLevel("p2-10_pvpTop");
        var downloader = GameObject.Find("assetbundleDownloader");
        var level = Obj("pvp", downloader.transform.Find("UI Root/Camera").gameObject, false);
        var enemy = Obj("enemyData", null, false);
        Make<PvpEnemyData>(enemy, "iconParentObj", Obj("icon", enemy), "nameLabel", Label(enemy, "name"), "statusLabel", Label(enemy, "status"), "winLabel", Label(enemy, "win"),
            "enterButton", Obj("enter", enemy).AddComponent<UIButton>(), "duelObj", Obj("duel", enemy), "unduelObj", Obj("unduel", enemy));
        var header = MissionTests.Header();
        GameObject h = header.gameObject;
        Set(header, "pvpStaminaLabel", Label(h, "bp"));
        Set(header, "bpGauge", Obj("bpGauge", h).AddComponent<UISprite>());
        Set(header, "bpMaxEffect", Obj("bpMax", h));
        var pvp = Make<PvpController>(Obj("PvpController", level), "header", header, "enemyDataPf", enemy, "enemyParentGrid", Obj("grid", level).AddComponent<UIGrid>(), "loadingObj", Obj("loading", level),
            "limitTimeLabel", Label(level, "limit"), "userHistoryLabel", Many<UILabel>(8), "canGetNumLabel", Many<UILabel>(4), "achieveParentGrid", Many<UIGrid>(3),
            "monsterScroll", new[] { Scroll(level) }, "defMonsterScroll", new[] { Scroll(level) });
        pvp.partySelectScene = PartyScreen<Scene2_12>(level, pvp, "bpEffectObj", Obj("bpEffect", level), "currentTimeChecker", Obj("time", level).AddComponent<CurrentTimeChecker>(), "header", header);
        pvp.defenceSelectScene = PartyScreen<Scene2_13>(level, pvp);
        downloader.AddComponent<AssetBundleDownloader>();
        level.SetActive(true);
        Assert.True(EngineLoop.RunUntil(() => Get(pvp.defenceSelectScene, "partyObj") != null && !SceneManager.sceneController.IsLoading(), 900), "the arena");
        return pvp;
    }

    /// <summary>A monster scroll of the level: its grid and the icon prefab (a button named by the kaiju id, wired by MonsterScroll.Create).</summary>
    static MonsterScroll Scroll(GameObject level)
    {
        var go = Obj("MonsterScroll", level);
        Obj("MonsterGrid", go).AddComponent<UIGrid>();
        var icon = Obj("icon", null, false);
        icon.AddComponent<UISprite>();
        icon.AddComponent<UIButton>();
        Obj("loading", icon);
        return Make<MonsterScroll>(go, "monsterPf", icon, "darkObj", Enumerable.Range(0, 6).Select(i => Obj("dark", go, false)).ToArray());
    }

    /// <summary>A party screen of the arena, not the one shown: six slot buttons named by their index, the slot prefab, the picker, and the monster dialog's set and remove buttons.</summary>
    static T PartyScreen<T>(GameObject level, PvpController pvp, params object[] more) where T : Scene
    {
        var go = Obj(typeof(T).Name, level);
        var slot = Obj("member", null, false);
        slot.AddComponent<UIButton>();
        slot.AddComponent<BoxCollider>();
        Obj("Selected", slot);
        Label(Obj("EmptyIcon", slot), "level");
        Obj("BgWindow", slot).AddComponent<UISprite>();
        var picker = Obj("kaijuSelect", go, false);
        var select = Make<KaijuSelect>(Obj("KaijuSelect", go), "kaijuSelectObj", picker, "kaijuBoxObj", Obj("box", picker), "userKaijuTab", Obj("mine", picker).AddComponent<UISprite>().gameObject,
            "friendKaijuTab", Obj("friends", picker).AddComponent<UISprite>().gameObject, "kaijuNumText", Label(picker, "num"), "selectMoveTween", picker.AddComponent<TweenPosition>(), "enterButton", Obj("enter", go).AddComponent<UIButton>());
        var status = Make<PartyStatus>(Obj("status", go), "hp", Label(go, "hp"), "attack", Label(go, "attack"), "defence", Label(go, "defence"), "speed", Label(go, "speed"));
        GameObject[] slots = Enumerable.Range(0, 6).Select(i => Obj("" + i, go)).ToArray(), set = { Obj("set", go), Obj("unset", go) };
        T scene = Make<T>(go, new object[] { "pvpController", pvp, "memberPf", slot, "partyParentObj", slots, "setKaijuButton", set, "kaijuSelectScript", select, "detailScript", Idle<Scene2_10>(),
            "partyStatus", status, "statusDraw", Make<StatusDraw>(Obj("statusDraw", go), "labelScript", Many<UILabel>(5)), "iconParent", Obj("iconParent", go),
            "pertyAnimationController", Obj("perty", go).AddComponent<PertyAnimationController>(), "dialogObj", new GameObject[0] }.Concat(more).ToArray());
        scene.enabled = false;
        foreach (var (b, m) in slots.Select(o => (o, "OnClickParty")).Append((set[0], "OnClickSetMonsterDialog")).Append((set[1], "OnClickUnsetMonsterDialog")))
            b.AddComponent<UIButton>().onClick.Add(new EventDelegate(scene, m));
        return scene;
    }

    /// <summary>A tap on a button of the level: UIButton.current is the button while its onClick runs.</summary>
    static void Tap(GameObject button)
    {
        UIButton.current = button.GetComponent<UIButton>();
        EventDelegate.Execute(UIButton.current.onClick);
        UIButton.current = null;
    }

    /// <summary>The icon of a monster scroll for a kaiju (-1: the remove button).</summary>
    static GameObject Icon(MonsterScroll scroll, long kaijuId) => scroll.KaijuObj.Single(o => o.name == "" + kaijuId);

    UserKaiju[] Mine(PvpController pvp) => pvp.UserKaijuList.UserKaiju;

    /// <summary>
    /// The session's first visit (the arena's tables not yet in memory, no deck yet): 2-13 fills its party [A, B, C] once the kaiju list
    /// and the masters are in; with B taken out of the second slot it stores the deck, and the controller loads it and the opponents.
    /// </summary>
    [Fact]
    public void Scene2_13StoresTheDefenceDeckAndTheControllerLoadsItAndTheOpponents()
    {
        var pvp = Boot();
        var k = Mine(pvp);
        var scene = pvp.defenceSelectScene;
        Tap(scene.partyParentObj[1]);
        Tap(Icon(pvp.DefMonsterScroll[0], -1));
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

    /// <summary>Past 60 minutes by the client's server time the list is fetched again; the server still keeps it and answers the same time: one fetch, not one after another.</summary>
    [Fact]
    public void AnExpiredListThatTheServerKeepsIsFetchedOnce()
    {
        var pvp = Boot();
        var me = Server.State.Users[user.UserId];
        me.Matching.Add(helperId);
        me.MatchingTime = DateTime.Now.AddMinutes(-59);
        SceneManager.ComManager.User.CurrentServerTime = DateTime.Now.AddMinutes(2);
        Call(pvp, "LoadMatchingUserList");
        Run(120);
        int panels = pvp.enemyParentGrid.transform.childCount;
        Run(120);
        Assert.Equal(panels, pvp.enemyParentGrid.transform.childCount);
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

    /// <summary>2-12 fills its party [A, B, C]; B, taken out of the second slot (its slot, then the picker's remove button), is set into the fourth: the party that StartPvp takes holds it there only.</summary>
    [Fact]
    public void AMonsterTakenOutOfTheAttackPartyIsSetAgainInAnotherSlot()
    {
        var pvp = Boot();
        var k = Mine(pvp);
        var scene = pvp.partySelectScene;
        Tap(scene.partyParentObj[1]);
        Tap(Icon(pvp.MonsterScroll[0], -1));
        Tap(scene.partyParentObj[3]);
        Tap(Icon(pvp.MonsterScroll[0], k[1].KaijuId));
        Tap(scene.setKaijuButton[0]);
        Assert.Equal(new long?[] { k[0].KaijuId, null, k[2].KaijuId, k[1].KaijuId, null, null }, ((UserKaiju[])Get(scene, "memberData")).Select(m => m?.KaijuId));
    }

    /// <summary>2-12 with its party as filled [A, B, C] (or its leader taken out), against the Helper, whom 2-11's tap on his panel names.</summary>
    Scene2_12 AttackScene(PvpController pvp, bool leader = true)
    {
        var scene = pvp.partySelectScene;
        Set(scene, "enemyUserId", helperId);
        if (!leader) { Tap(scene.partyParentObj[0]); Tap(Icon(pvp.MonsterScroll[0], -1)); }
        return scene;
    }

    /// <summary>Three attackers against the Helper's defence deck of one, on the frame loop in auto mode.</summary>
    [Fact]
    public void AnAttackRunsFromTheExeTapThroughStartPvpAndTheBattleToEndPvpIntoTheHistory()
    {
        var pvp = Boot();
        BattleTests.PastTutorial(Server);
        var helper = Server.State.Users[helperId];
        helper.Decks[1] = new List<long> { helper.Kaiju[0].KaijuId, 0, 0 };
        var scene = AttackScene(pvp);
        scene.Start();
        scene.OnClickExe();
        Assert.Equal(3, SceneManager.sceneController.LoadingType);
        var status = (List<int>)Get(scene, "comStatus");
        Assert.True(EngineLoop.RunUntil(() => status.Count == 3 && !status.Contains(0), 600), "StartPvp");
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
        // What the battle hands the result screen: the win, the exp of the user's band and its bonus group.
        Assert.Equal((true, 10L, 6L), (com.pvpPrizaInfo.isWin, com.pvpPrizaInfo.userExp, com.pvpPrizaInfo.rewardGroupMasterId));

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
        var scene = AttackScene(pvp, leader);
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
        var scene = AttackScene(pvp);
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

    /// <summary>Back in the arena after a win (a defence deck set), its rewards waiting: the arena prompts for them, their tab lists them and one is claimed there.</summary>
    [Fact]
    public void AWinsAchievementsArePromptedOnEnteringListedAndClaimedFromTheirTab()
    {
        var pvp = Boot(() =>
        {
            long mine = Server.State.Users[user.UserId].Kaiju[0].KaijuId;
            Server.State.Users[user.UserId].Decks[1] = new List<long> { mine, 0, 0 };
            Answer<PvpConfirmList>((ok, ng) => api.StartPvp(helperId, 1, new List<long> { mine }, ok, ng));
            Answer<ResultMassage>((ok, ng) => api.ConfirmPvp(ok, ng));
            Answer<EndPvpResult>((ok, ng) => api.EndPvp(1, 100, ok, ng));
        });
        MissionTests.RunUntilDialog("未受け取りの決闘報酬があります。");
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
