using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class MissionTests : GameFixture
{
    /// <summary>The persistent CommunicationDataController, as a new process starts without one.</summary>
    internal static CommunicationDataController Com()
    {
        // The flag is static, so a controller from an earlier test would leave it set; clearing it
        // lets the new one start as the first of the process.
        typeof(CommunicationDataController).GetField("created", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        return Obj("CommunicationDataController").AddComponent<CommunicationDataController>();
    }

    /// <summary>The mission select's CommunicationDataController carrying a party of the user's first three kaiju and a point.</summary>
    internal static CommunicationDataController MissionData(long pointId)
    {
        var com = Com();
        UserKaijuList kaiju = null;
        SceneManager.ComManager.GetUserKaijuList(l => kaiju = l);
        // The controller's DataSetId reaching 3 is taken as its mission masters being loaded; the
        // kaiju list is fetched alongside.
        Assert.True(EngineLoop.RunUntil(() => com.DataSetId == 3 && kaiju != null, 600), "mission masters");
        // Takes up to three kaiju and appends three empty slots: with three or more owned that is
        // six slots, the last three empty.
        com.PartyMember = kaiju.UserKaiju.Take(3).Concat(new UserKaiju[3]).ToArray();
        // A point id missing from the masters still gets a bare PointMaster holding only its id,
        // which the refusal test uses to send an unknown point.
        com.PointMaster = com.PointMasterList.FirstOrDefault(p => p.PointMasterId == pointId) ?? new PointMaster { PointMasterId = pointId };
        return com;
    }

    /// <summary>Scene2_2's own StartMission call, as its OK button makes it; returns the screen's status code.</summary>
    internal static int StartMission(CommunicationDataController com, List<long> kaijuIds, List<long> friendUserIds = null, List<long> friendKaijuIds = null)
    {
        // Built inactive with only comDataCtrl wired; the test calls StartMission directly.
        var scene = Make<Scene2_2>(Obj("Scene2-2", null, false), "comDataCtrl", com);
        Call(scene, "StartMission", com.PointMaster.PointMasterId, friendUserIds ?? new List<long>(), friendKaijuIds ?? new List<long>(), kaijuIds);
        var status = (List<int>)Get(scene, "comStatus");
        // The first comStatus entry turns from 0 to the answer: 1 when the mission starts, a
        // negative refusal code otherwise (-12 to -17 in these tests).
        Assert.True(EngineLoop.RunUntil(() => status[0] != 0, 600), "StartMission did not answer");
        return status[0];
    }

    /// <summary>The level's header, drawn on by the calls the test makes.</summary>
    internal static Header Header()
    {
        var h = Obj("Header");
        var header = Make<Header>(h, "staminaLabel", Label(h, "st"), "stGauge", Obj("gauge", h).AddComponent<UISprite>(), "stMaxEffect", Obj("max", h));
        header.enabled = false;
        return header;
    }

    static string Text(object o, string label) => ((UILabel)Get(o, label)).text;

    /// <summary>
    /// DialogManager's private static instance holds the commonDialog that the dialog checks here
    /// read.
    /// </summary>
    static CommonDialog Common() => (CommonDialog)Get(typeof(DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "commonDialog");

    internal static string PressOk()
    {
        // The body is read before the press, so the caller gets the text that was answered, not
        // whatever follows.
        string body = Text(Common(), "bodyLabel");
        EventDelegate.Execute(((UIButton)Get(Common(), "okButton")).onClick);
        return body;
    }

    /// <summary>
    /// The null-conditional and == true let the wait go on while the label has no text yet.
    /// </summary>
    internal static void RunUntilDialog(string part) => Assert.True(EngineLoop.RunUntil(() => Text(Common(), "bodyLabel")?.Contains(part) == true, 600), part);

    /// <summary>
    /// Empty party slots are skipped, so the list holds only the ids actually sent to StartMission.
    /// </summary>
    static List<long> Party(CommunicationDataController com) => com.PartyMember.Where(k => k != null).Select(k => k.KaijuId).ToList();

    /// <summary>The map level's Scene2_1 and AreaList drawing area 1's points (PointDisp rows) under the server's point events.</summary>
    static List<Transform> AreaOneRows(CommunicationDataController com, out AreaList list, out GameObject grid)
    {
        var mis = Obj("MissionData").AddComponent<MissionData>();
        var top = Obj("Scene2-1", null, false);
        var row = Obj("point", top);
        // A row prefab with the labels a PointDisp writes; its child Button2-2 is the one the tap
        // test finds by name.
        Make<PointDisp>(row, "nameLabel", Label(row, "name"), "stNumlabel", Label(row, "st"), "pointStatus", new[] { Obj("new", row), Obj("clear", row) },
            "eventObj", Obj("event", row), "beginnerEventObj", Obj("beginner", row), "eventLabel", Label(row, "eventLabel"));
        Obj("Button2-2", row).AddComponent<UIButton>();
        grid = Obj("grid", top);
        list = Make<AreaList>(Obj("list", top), "misData", mis, "prefab", row, "lockedPrefub", Obj("locked", top), "gridObj", grid,
            "gridScript", grid.AddComponent<UIGrid>(), "scrollScript", Obj("scroll", top).AddComponent<UIScrollView>(), "sceneScript", Obj("map", top, false).AddComponent<Scene2>());
        var scene = Make<Scene2_1>(top, "misData", mis, "areaList", list);
        scene.enabled = false;
        // The map level's own downloader holds loading id 50, as every level's does past the title.
        top.AddComponent<AssetBundleDownloader>();
        top.SetActive(true);
        // MissionList set and DataSetId at 3 mark that GetAllMission and the mission masters have
        // both answered.
        Assert.True(EngineLoop.RunUntil(() => mis.MissionList != null && com.DataSetId == 3, 600), "GetAllMission");

        scene.SetStageData(1);
        // Only rows cloned from the point prefab carry a PointDisp; rows from the locked object
        // have none and are left out.
        return grid.transform.Cast<Transform>().Where(t => t.GetComponent<PointDisp>() != null).ToList();
    }

    [Fact]
    public void TheMapListsTheAreasPointsWithTheirRunningEventsAndATapOpensPartySelect()
    {
        BootTitle();
        DateTime now = DateTime.Now;
        // Point 1002's energy event runs from yesterday to tomorrow; point 1001's ended yesterday,
        // so only 1002 should show a discount.
        Server.Masters.Tables["point_event_master"] = new[]
        {
            new PointEventMaster { PointMasterId = 1002, EventType = 1, Param = 40, StartDate = now.AddDays(-1), EndDate = now.AddDays(1) },
            new PointEventMaster { PointMasterId = 1001, EventType = 1, Param = 40, StartDate = now.AddDays(-2), EndDate = now.AddDays(-1) },
        };
        var com = Com();
        var rows = AreaOneRows(com, out AreaList list, out GameObject grid);
        Assert.Equal(new[] { "1001", "1002" }, rows.Select(t => t.name));
        // Both points cost 5 stamina: 1001's expired event leaves 5, and 1002's 40% off gives 5 ×
        // 0.6 = 3.
        Assert.Equal(new[] { "5", "3" }, rows.Select(t => t.Find("st").GetComponent<UILabel>().text));
        Assert.Equal(new[] { "", "消費Gエナジー 40% OFF" }, rows.Select(t => t.Find("eventLabel").GetComponent<UILabel>().text));
        // The grid holds COMMON_POINT_NUM rows in all, the ones beyond the point rows without a
        // PointDisp.
        Assert.Equal(GameConst.COMMON_POINT_NUM, grid.transform.childCount);

        // OnClicked reads the pressed button from UIButton.current, so it is set to the second
        // row's button for the call and cleared after, so later code sees no stale press.
        UIButton.current = rows[1].Find("Button2-2").GetComponent<UIButton>();
        list.OnClicked();
        UIButton.current = null;
        Assert.Equal(("Area 1", 1002L), (com.AreaMaster.Name, com.PointMaster.PointMasterId));
        Assert.Equal(40, com.pointEvents.Single().Param);
        Assert.Equal("1002", PlayerPrefs.GetString("MissionData3", ""));
        // The map's waves hold a boss: once its icons are looked up the overlay goes and the tap opens party select.
        Assert.True(EngineLoop.RunUntil(() => TitleTests.Level() == "p2-2_partySelect", 600), "party select");
    }

    [Fact]
    public void StackedEnergyEventsShowTheCutTheCostIsChargedAt()
    {
        BootTitle();
        DateTime now = DateTime.Now;
        // Each event runs from yesterday to tomorrow, so all five are active at once.
        PointEventMaster Energy(long point, int param) => new PointEventMaster { PointMasterId = point, EventType = 1, Param = param, StartDate = now.AddDays(-1), EndDate = now.AddDays(1) };
        Server.Masters.Tables["point_event_master"] = new[] { Energy(1001, 20), Energy(1001, 10), Energy(1002, 5), Energy(1002, 10), Energy(1002, 20) };
        var rows = AreaOneRows(Com(), out _, out _);
        // Cost 5 at 0.8 * 0.9 = 0.72 and at 0.95 * 0.9 * 0.8 = 0.684: 28% and 31.6% off.
        Assert.Equal(new[] { "3", "3" }, rows.Select(t => t.Find("st").GetComponent<UILabel>().text));
        // The shown cost is cut to a whole number: 5 × 0.72 = 3.6 and 5 × 0.684 = 3.42 both show
        // 3, while the label rounds 31.6% to 32%.
        Assert.Equal(new[] { "消費Gエナジー 28% OFF", "消費Gエナジー 32% OFF" }, rows.Select(t => t.Find("eventLabel").GetComponent<UILabel>().text));
    }

    [Fact]
    public void AreaInfoLoadsTheKaijuMasterAsKaiju()
    {
        BootTitle();
        // The closed dialog, as DialogManager keeps it; the screen's own Start and Update need the rest of its level.
        var go = Obj("AreaInfoDialog", null, false);
        // info and the second core icon start hidden; the assertions check which of them
        // SetUpAreaInfoDialog turns on.
        GameObject kaiju = Obj("kaiju", go), awake = Obj("awake", go), info = Obj("info", go, false), core2 = Obj("core2", go, false);
        var core = Obj("core1", go, false).AddComponent<UISprite>();
        var dialog = Make<AreaInfoDialog>(go, "descriptionLabel", Label(go, "description"), "powerCoreIcons", new[] { core.gameObject, core2 }, "infoBtn", info,
            "areaInfoDialogController", Make<AreaInfoDialogController>(go, "kaijuIconParent", kaiju, "awakeIconParent", awake));
        var scene = Make<Scene2_1>(Obj("Scene2-1"), "areaInfoDialog", dialog);
        scene.enabled = false;
        // SetUpAreaInfoDialog is private and takes the area id as a long, hence 1L.
        Call(scene, "SetUpAreaInfoDialog", 1L);
        // Area 1 has two kaiju icons and one awake icon to load; they arrive over later frames, so
        // the wait counts children.
        Assert.True(EngineLoop.RunUntil(() => kaiju.transform.childCount == 2 && awake.transform.childCount == 1, 600), "area info icons");

        Assert.Equal(("First area.", true), (Text(dialog, "descriptionLabel"), info.activeSelf));
        // Only the first power core icon is used: it shows coreIcon_1 while the second stays
        // hidden.
        Assert.Equal(("coreIcon_1", true, false), (core.spriteName, core.gameObject.activeSelf, core2.activeSelf));
        // Sorted by texture name, since the order the icons are made in is not part of the check.
        Assert.Equal(new[] { "a_10101", "a_10201" }, kaiju.GetComponentsInChildren<KaijuIcon2>(true).Select(i => i.Main.mainTexture.name).OrderBy(n => n));
        Assert.Equal("awake_10001", awake.GetComponentsInChildren<AwakeIcon2>(true).Single().Main.mainTexture.name);
    }

    /// <summary>Wave 2 of point 1001 gets a rear row (enemy 1), its boss a sure stamina drop, and the point's destroy group the second object.</summary>
    [Fact]
    public void StartMissionSetsUpTheWavesOfThePoint()
    {
        // The tables are edited before BootTitle, so the client starts against the changed
        // masters.
        var tables = Server.Masters.Tables;
        // Wave group 1 gains a wave-2 rear entry (IsFront 0) with enemy group 1 and weight 100.
        tables["wave_master"] = ((WaveMaster[])tables["wave_master"]).Append(new WaveMaster { WaveMasterId = 3, WaveGroupId = 1, Wave = 2, IsFront = 0, EnemyGroupId = 1, Weight = 100 }).ToArray();
        // Rates of 100 leave nothing to chance for the stamina drop and the destroy mode, and
        // DropStMax 1 caps the drop at one.
        var point = ((PointMaster[])tables["point_master"]).Single(p => p.PointMasterId == 1001);
        (point.DropStRate, point.DropStMax, point.DestroyModeRate) = (100, 1, 100);
        ((EnemyMaster[])tables["enemy_master"]).Single(e => e.EnemyMasterId == 2).StWeight = 1;
        tables["destroy_object_master"] = ((DestroyObjectMaster[])tables["destroy_object_master"]).Append(new DestroyObjectMaster { DestroyObjectMasterId = 2 }).ToArray();
        // The new object 2 is the only weighted entry of destroy group 1, so it is the one picked.
        tables["destroy_object_weight_master"] = new[] { new DestroyObjectWeightMaster { DestroyObjectMasterId = 2, DestroyObjectGroupId = 1, Weight = 1 } };
        BootTitle();
        var com = MissionData(1001);
        Assert.Equal(1, StartMission(com, Party(com)));
        Assert.Equal(2, com.numWaveMax);
        Assert.Equal(1, com.enemyMainMembers[0].enemyMaster.EnemyMasterId);
        Assert.Equal(2, com.enemyMainMembers[3].enemyMaster.EnemyMasterId);
        Assert.Null(com.enemyMainMembers[1]);
        // The sub slots hold only enemy 1, at index 3: the rear entry added to wave 2.
        Assert.Equal(new long?[] { null, null, null, 1, null, null }, com.enemySubMembers.Select(e => e?.enemyMaster.EnemyMasterId));
        // Over the main slots followed by the sub slots, only index 3, main slot 3 holding enemy
        // 2, carries the stamina drop, matching the StWeight given to enemy 2 alone.
        Assert.Equal(new[] { 3 }, com.enemyMainMembers.Concat(com.enemySubMembers).Select((e, i) => e != null && e.isStDrop ? i : -1).Where(i => i >= 0));
        // The prize info carries 40 kaiju exp and the one stamina that DropStMax allows.
        Assert.Equal((40L, 1L), (com.missionPrizeInfo.getKaijuExp, com.missionPrizeInfo.getSt));
        Assert.Equal(2, com.destroyInfo.destroyObjectMaster.DestroyObjectMasterId);
    }

    [Theory]
    [InlineData(9999, 30, -14)]
    [InlineData(1001, 0, -15)]
    [InlineData(1001, 30, -13)]
    [InlineData(1001, 30, -16)]
    public void StartMissionRefusalsBecomeTheScreensCodes(long point, int st, int code)
    {
        BootTitle();
        var com = MissionData(point);
        SceneManager.ComManager.User.UserStatus.St = st;
        // Stamina is set on both the client's and the server's copy of the user, so either side
        // sees the same value.
        Server.State.Users[SceneManager.ComManager.User.UserId].User.UserStatus.St = st;
        // -13 sends an empty party and -16 a kaiju id the user does not own; the other cases send
        // the real party and fail on the unknown point 9999 (-14) or on no stamina (-15).
        var ids = code == -13 ? new List<long>() : code == -16 ? new List<long> { 424242 } : Party(com);
        Assert.Equal(code, StartMission(com, ids));
    }

    /// <summary>The friend slot names a user who is no friend (-12), or the helper friend still resting from a mission (-17).</summary>
    [Theory]
    [InlineData(false, -12)]
    [InlineData(true, -17)]
    public void AFriendSlotOfNoFriendOrOfAFriendStillRestingIsRefused(bool friend, int code)
    {
        BootTitle();
        var com = MissionData(1001);
        var me = Server.State.Users[SceneManager.ComManager.User.UserId];
        var helper = Server.State.Users[me.Friends.Keys.Single()];
        // The helper is marked resting for 30 more minutes; in the non-friend case the friend slot
        // names 424242 instead, and the refusal is -12.
        me.HelperLimits[helper.User.UserId] = DateTime.Now.AddMinutes(30);
        var ids = Party(com);
        // The helper's favourite joins the party ids as well as the friend kaiju list.
        ids.Add(helper.Favorite);
        Assert.Equal(code, StartMission(com, ids, new List<long> { friend ? helper.User.UserId : 424242 }, new List<long> { helper.Favorite }));
    }

    /// <summary>Point 1001 started by Scene2_2's StartMission and confirmed as the battle confirms it; returns the party.</summary>
    List<long> ConfirmedMission(out CommunicationDataController com)
    {
        BootTitle();
        com = MissionData(1001);
        var party = Party(com);
        Assert.Equal(1, StartMission(com, party));
        // ConfirmMission is the battle level's call that pays the stamina for the started mission;
        // its answer must not be an error.
        Answer<ResultMassage>((ok, ng) => SceneManager.ComManager.GameApi.ConfirmMission(ok, ng));
        return party;
    }

    [Fact]
    public void TheResultShowsTheEndMissionsExpLevelUpAndDrops()
    {
        var party = ConfirmedMission(out CommunicationDataController com);
        var api = SceneManager.ComManager.GameApi;
        // Server exp is raised to 395 before the mission, so the +10 it gives lifts the user from
        // level 1 to 2, as the labels and the level-up dialog check.
        Server.State.Users[SceneManager.ComManager.User.UserId].User.UserStatus.Exp = 395;
        var result = Answer<EndMissionResult>((ok, ng) => api.EndMission16(true, party, "0,0,0#0,0,0-1,0,0#0,0,0", false, 40, 0, 77, ok, ng));
        // As BattleController.CallEndMissionApi and ChangeToResult hand the answer to the result level.
        com.missionPrizeInfo.beforeLevel = result.resMission["beforeLevel"];
        com.missionPrizeInfo.afterLevel = result.resMission["afterLevle"];
        com.missionPrizeInfo.isOverLevelUp = result.IsOverLevelUp;
        com.missionPrizeInfo.overItemIds = result.missionOverLimitItemIds;
        com.missionPrizeInfo.isWin = true;
        var scene = ResultScreen(com);
        var prize = (PrizeAnimationController)Get(scene, "prizeAnimationController");
        var grid = (GameObject)Get(Get(scene, "kaijuStatusObjController"), "kaijuGridObj");
        var levelUp = (UserLevelupDialog)Get(scene, "userLevelupDialog");
        var reward = (RewardDialog)Get(scene, "rewardDialog");
        Run(120);
        Assert.Equal(("Point 1001", "2", "+10"), (Text(scene, "pointName"), Text(prize, "userLevelLabel"), Text(prize, "userExpLabel")));
        // Each kaiju row shows the +30 exp the mission reports for it.
        Assert.All(grid.transform.Cast<Transform>(), t => Assert.Equal("+30", t.Find("expNum").GetComponent<UILabel>().text));

        Assert.True(EngineLoop.RunUntil(() => ((GameObject)Get(scene, "rewardBox")).activeSelf, 900), "the exp gauges end and the reward box opens");
        // The bars end at the exp that the server credited: only what enemyIsDead names, wave 1's enemy (10 of level 1's 100), not wave 2's boss.
        Assert.All(grid.transform.Cast<Transform>(), t => Assert.Equal(0.1f, t.Find("bar").GetComponent<UISprite>().fillAmount));
        // Called by hand here; with the user's level risen, the level-up dialog opens.
        scene.CheckOpenDialig();
        Assert.True(levelUp.IsOnShow());
        Assert.Equal(("1", "2", "フレンド上限：20⇒20\nスタミナ：31⇒32\n怪獣BOX上限：50⇒50"), (Text(levelUp, "beforeLevelLabel"), Text(levelUp, "afterLevelLabel"), Text(levelUp, "detaillabel")));
        // The step after the level-up dialog; the reward dialog then opens within 300 frames,
        // listing the mission's item drop.
        scene.CheckLevelAndSelectDialog();
        Assert.True(EngineLoop.RunUntil(() => reward.IsOnShow(), 300), "reward dialog");
        Assert.Equal(("Mission", "Awake Stone S  1\n\n\n以上のアイテムを入手しました。"), (Text(reward, "titleLabel"), Text(reward, "descriptionLabel")));
    }

    /// <summary>A kaiju that the mission takes from level 1 to exactly level 2's exp, none into level 2, shows one level up, not two.</summary>
    [Fact]
    public void AKaijuEndingExactlyOnANewLevelShowsThatLevel()
    {
        var party = ConfirmedMission(out CommunicationDataController com);
        var result = Answer<EndMissionResult>((ok, ng) => SceneManager.ComManager.GameApi.EndMission16(true, party, "0,0,0#0,0,0-1,0,0#0,0,0", false, 40, 0, 77, ok, ng));
        com.missionPrizeInfo.beforeLevel = result.resMission["beforeLevel"];
        com.missionPrizeInfo.afterLevel = result.resMission["afterLevle"];
        com.missionPrizeInfo.isWin = true;
        // The stand-in server credits the exp but keeps the level; level 2 starts at 100 exp.
        var kaiju = Server.State.Users[SceneManager.ComManager.User.UserId].FindKaiju(party[0]);
        (kaiju.Exp, kaiju.Level) = (100, 2);
        // The stand-in's icon prefab has no level labels; the game's has.
        var pf = (GameObject)Resources.Load("Prefabs/common/Icon/KaijuIcon2_M_Prefab");
        (pf.GetComponent<KaijuIcon2>().Level, pf.GetComponent<KaijuIcon2>().LevelNum) = (Label(pf, "lv"), Label(pf, "num"));
        var scene = ResultScreen(com);
        var grid = (GameObject)Get(Get(scene, "kaijuStatusObjController"), "kaijuGridObj");
        Assert.True(EngineLoop.RunUntil(() => ((GameObject)Get(scene, "rewardBox")).activeSelf, 900), "the exp gauges end and the reward box opens");
        // Only the first kaiju, set on the server to exactly level 2's start, shows 2; the other
        // two stay at 1.
        Assert.Equal(new[] { "2", "1", "1" }, grid.transform.Cast<Transform>().Select(t => ((KaijuIcon2)Get(t.GetComponent<KaijuStatusAnimation>(), "icon")).LevelNum.text));
    }

    /// <summary>The result level (Scene2_4 with its prize, kaiju rows, level-up and reward dialogs) set up for the mission in com.</summary>
    internal static Scene2_4 ResultScreen(CommunicationDataController com)
    {
        // com.allPowerCoreMaster is filled from the power core master, loaded through
        // SceneManager's Comon, before the screen is built.
        SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
        Assert.True(EngineLoop.RunUntil(() => Cache.IsPrepared("power_core_master"), 600));
        com.allPowerCoreMaster = Cache.GetMaster<PowerCoreMaster>("power_core_master");
        var t = Obj("Scene2-4", null, false);
        // The labels share the name l because only the wired references are used.
        var prize = Make<PrizeAnimationController>(Obj("prize", t), "winMessage", Obj("win", t), "loseMessage", Obj("lose", t), "stLabel", Label(t, "l"),
            "moneyLabel", Label(t, "l"), "goldPointLabel", Label(t, "l"), "moneyLabelDestroyBonus", Label(t, "l"), "userExpLabel", Label(t, "l"), "userLevelLabel", Label(t, "l"));
        // The row is the template for monsterPf, kept inactive and outside the level's tree.
        var row = Obj("monster", null, false);
        var up = Obj("up", row);
        var anim = Make<KaijuStatusAnimation>(row, "expBar", Obj("bar", row).AddComponent<UISprite>(), "levelUpObj", up, "levelMaxObj", Obj("max", row, false), "kaijuName", Label(row, "l"), "expNum", Label(row, "expNum"));
        // The level-up effect's end hands back to its row, as the level wires it.
        var pop = up.AddComponent<TweenScale>();
        pop.enabled = false;
        // Without this the row never hears that its level-up effect ended.
        pop.onFinished.Add(new EventDelegate(anim, nameof(KaijuStatusAnimation.OnFinishLevelUpTween)));
        var grid = Obj("grid", t);
        grid.AddComponent<UIGrid>();
        var levelUp = Make<UserLevelupDialog>(Obj("DialogLevelUp", t), "beforeLevelLabel", Label(t, "l"), "afterLevelLabel", Label(t, "l"), "detaillabel", Label(t, "l"));
        var reward = Make<RewardDialog>(Obj("DialogReward", t), "titleLabel", Label(t, "l"), "descriptionLabel", Label(t, "l"), "iconImage", Obj("icon", t).AddComponent<UISprite>(),
            "itemNumLabels", new[] { Label(t, "l") }, "body", Obj("body", t).AddComponent<UIScrollView>(), "TextCollider", Obj("text", t).AddComponent<BoxCollider>(), "okButton", Obj("ok", t).AddComponent<UIButton>());
        var scene = Make<Scene2_4>(t, "prizeAnimationController", prize, "pointName", Label(t, "l"), "userLevelupDialog", levelUp,
            "userLevelMaxDialog", Make<UserLevelupDialog>(Obj("DialogLevelMax", t), "afterLevelLabel", Label(t, "l")), "rewardDialog", reward, "rewardBox", Obj("box", t, false), "particleRoot", Obj("particles", t, false),
            "kaijuStatusObjController", Make<KaijuStatusObjectController>(Obj("kaiju", t), "kaijuGridObj", grid, "monsterPf", row));
        t.SetActive(true);
        int party = com.PartyMember.Count(k => k != null);
        // Setup is done when there is one active row per non-empty party slot and the private
        // isSetuped flag is true.
        Assert.True(EngineLoop.RunUntil(() => grid.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf) == party && (bool)Get(scene, "isSetuped"), 900), "result set up");
        return scene;
    }

    /// <summary>
    /// Scene2_2 with a party of two own kaiju and the helper friend's favourite under a 40% energy event: the screen shows the
    /// discounted stamina, its OK button starts the mission with the friend, the battle level's ConfirmMission takes that much,
    /// and the friend then waits before helping again.
    /// </summary>
    [Fact]
    public void APartyWithAFriendsKaijuStartsUnderAnEnergyEventAndPaysTheDiscountedStamina()
    {
        BootTitle();
        BattleTests.PastTutorial(Server);
        DateTime now = DateTime.Now;
        Server.Masters.Tables["point_event_master"] = new[] { new PointEventMaster { PointMasterId = 1001, EventType = 1, Param = 40, StartDate = now.AddDays(-1), EndDate = now.AddDays(1) } };
        var me = Server.State.Users[SceneManager.ComManager.User.UserId];
        var helper = Server.State.Users[me.Friends.Keys.Single()];
        // The news screen's login bonus stamps the time that CurrentTimeChecker compares the day with.
        CurrentTimeChecker.lastLoginBonusTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
        // As AreaList.OnClicked hands the chosen point and its running events to the party screen.
        var com = Com();
        com.gameObject.AddComponent<MonsterParamConverter>();
        Assert.True(EngineLoop.RunUntil(() => com.DataSetId == 3, 600), "mission masters");
        com.AreaMaster = new AreaMaster { AreaMasterId = 1, Name = "Area 1" };
        com.PointMaster = com.PointMasterList.Single(p => p.PointMasterId == 1001);
        com.pointEvents = ((PointEventMaster[])Server.Masters.Tables["point_event_master"]).ToArray();

        var go = Obj("Scene2-2", null, false);
        var stLabel = Label(go, "st");
        var stEffect = Obj("stEffect", go).AddComponent<TweenScale>();
        var scene = Make<Scene2_2>(go, "stNumLabel", stLabel, "header", Header(), "stEffectObj", stEffect.gameObject, "currentTimeChecker", Obj("time", go).AddComponent<CurrentTimeChecker>(),
            "PaymentDialog", Obj("PaymentDialog", go, false).AddComponent<Dialog2>(), "kaijuSelect", Obj("ks", go, false).AddComponent<KaijuSelect>(), "SSParentObj", Obj("ss", go), "ssLoadingObj", Obj("ssLoading", go),
            "bossLevelLabel", Label(go, "bossLevel"), "bossRankSprite", Obj("rank", go).AddComponent<UISprite>(), "bossElementSprite", Obj("element", go).AddComponent<UISprite>(), "bossElementIcon", Obj("icon", go).AddComponent<UISprite>());
        // The level wires the stamina effect's end to the screen's EnterMission.
        EventDelegate.Set(stEffect.onFinished, scene.EnterMission);
        go.SetActive(true);
        // The 40% event brings point 1001's cost of 5 down to 3 on the stamina label, and the
        // friend list must have arrived before the party with the helper is set.
        Assert.True(EngineLoop.RunUntil(() => stLabel.text == "3" && SceneManager.ComManager.FriendList != null, 600), "the screen's stamina");

        var own = SceneManager.ComManager.UserKaijuList.UserKaiju;
        // Each row is a kaiju id and a flag: 0 for the user's own, 1 for the helper's favourite;
        // the call must answer true.
        Assert.True(scene.SetPartyMember(new long[,] { { own[0].KaijuId, 0 }, { own[1].KaijuId, 0 }, { helper.Favorite, 1 } }));
        // Stamina before the press, for the charge checked after the battle level opens.
        long st = me.User.UserStatus.St;
        scene.OnClicked();
        TitleTests.EnterLevel("p3_battle");
        Assert.Equal(new[] { own[0].KaijuId, own[1].KaijuId, helper.Favorite }, com.PartyMember.Where(k => k != null).Select(k => k.KaijuId));
        Assert.Equal(2, com.numWaveMax);
        // The battle level opens; its BattleController's ConfirmMission pays the stamina.
        BattleTests.OpenLevel(out _);
        // The discounted charge: 3 stamina, not the full 5.
        Assert.Equal(st - 3, me.User.UserStatus.St);

        var friend = Answer<FriendListResult>((ok, ng) => SceneManager.ComManager.GameApi.GetFriendList("Established,Invite", ok, ng)).Friends.Single();
        // The helper rests for about an hour, so its missionLimitTime falls 59 to 61 minutes after
        // the test began.
        Assert.InRange(friend.missionLimitTime, now.AddMinutes(59), now.AddMinutes(61));
    }

    /// <summary>Scene2_2 after its stamina check failed: OnClicked leaves comStatus [time ok, -5] and WaitEnterMission takes -5 to the recovery.</summary>
    static Scene2_2 ShortOfStamina(CommunicationDataController com, out PaymentItems pay)
    {
        var go = Obj("Scene2-2", null, false);
        var dialog = Obj("PaymentDialog", null, false);
        pay = dialog.AddComponent<PaymentItems>();
        // The payment dialog is registered with DialogManager so the recovery flow can open it.
        DialogManager.AddDialog(dialog.AddComponent<Dialog2>());
        // scrollList is the birthday picker: the year fifteen years back, month 1, day 1.
        var scene = Make<Scene2_2>(go, "comDataCtrl", com, "header", Header(), "stEffect", new UITweener[0], "scrollObj", Obj("scroll"),
            "PaymentDialog", dialog.GetComponent<Dialog2>(), "paymentItems", pay,
            "scrollList", new[] { "" + (DateTime.Now.Year - 15), "1", "1" }.Select(d => Make<ScrollList>(Obj("s"), "labelScript", Label(Obj("l"), d))).ToArray());
        // Each label's text is set to its own name, which holds the picker value given above.
        foreach (var l in scene.scrollList) l.labelScript.text = l.labelScript.name;
        scene.enabled = false;
        go.SetActive(true);
        ((List<int>)Get(scene, "comStatus")).AddRange(new[] { 1, -5 });
        // item_master is loaded for the item names the recovery question prints.
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        scene.StartCoroutine((IEnumerator)Call(scene, "WaitEnterMission"));
        return scene;
    }

    [Theory]
    [InlineData(true, "Stamina Drinkを一つ消費して\nスタミナを回復しますか？\n（所持数：2個→[DDDD05]1")]
    [InlineData(false, "Gオパールを10個消費して\nスタミナを全回復しますか？\n（所持数：50個→[DDDD05]40")]
    public void ShortStaminaIsRecoveredByTheLowestItemOrTenGOpalsAndTheMissionStarts(bool item, string asked)
    {
        BootTitle();
        var com = MissionData(1001);
        var me = Server.State.Users[SceneManager.ComManager.User.UserId];
        me.User.UserStatus.St = 0;
        // Two kinds of recovery item: one of 50201 and two of 50101; the check after shows only
        // 50101 used, going from 2 to 1.
        if (item) { me.Items[50201] = 1; me.Items[50101] = 2; }
        var scene = ShortOfStamina(com, out _);
        RunUntilDialog("スタミナ");
        Assert.Contains(asked, PressOk());
        RunUntilDialog("スタミナを回復しました。");
        Assert.Equal(me.User.UserStatus.MaxSt, me.User.UserStatus.St);
        // The item case keeps 50 gold; the gold case pays 10 of 50, leaving 40, with no items
        // held.
        Assert.Equal(item ? (1, 1, 50) : (0, 0, 40), (me.Items.GetValueOrDefault(50101), me.Items.GetValueOrDefault(50201), me.User.UserStatus.GoldPoint));
        // Closes the recovered dialog; the mission then starts and comStatus grows to three
        // entries, all 1.
        PressOk();
        var status = (List<int>)Get(scene, "comStatus");
        Assert.True(EngineLoop.RunUntil(() => status.Count == 3 && status.All(s => s == 1), 600), "StartMission");
        Assert.Equal(2, com.numWaveMax);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithoutItemsOrGOpalsTheShopOpensForTheAgeFromTheBirthday(bool onFile)
    {
        BootTitle();
        var com = MissionData(1001);
        var me = Server.State.Users[SceneManager.ComManager.User.UserId];
        me.User.UserStatus.St = 0;
        // Client and server both hold 9 gold, one short of the 10 a recovery costs, which leads to
        // the purchase question.
        SceneManager.ComManager.User.UserStatus.GoldPoint = 9;
        // The 3000 recorded here is what the payment later reads as its monthly use.
        me.Count("coin", 3000);
        // Stored as yyyymmdd: (this year − 15) × 10000 + 101 is January 1 fifteen years back, age
        // 15.
        int birthday = (DateTime.Now.Year - 15) * 10000 + 101;
        if (onFile) me.Birthday = birthday;
        me.User.UserStatus.GoldPoint = 9;
        var scene = ShortOfStamina(com, out PaymentItems pay);
        RunUntilDialog("Gオパールを購入して回復しますか？");
        PressOk();
        if (!onFile)
        {
            // With no birthday on file, the age picker opens before any payment.
            Assert.True(EngineLoop.RunUntil(() => ((GameObject)Get(scene, "scrollObj")).activeSelf, 600), "age dialog");
            scene.OnClickBirthDay();
            // The confirmation shows the picked date and the age it gives.
            Assert.StartsWith(string.Format("{0}/1/1     15歳", DateTime.Now.Year - 15), PressOk());
        }
        Assert.True(EngineLoop.RunUntil(() => (long)Get(pay, "useMonthly") == 3000, 600), "payment");
        // Either way the payment gets age 15 and the server holds the same birthday number.
        Assert.Equal((15, (long)birthday), ((int)Get(pay, "userAge"), me.Birthday));
    }

    /// <summary>The connection is lost as the shop is asked for: the error shows, the loading screen goes and no payment opens.</summary>
    [Fact]
    public void AFailedBirthdayOrMonthlyRequestReleasesTheLoadingAndOpensNoPayment()
    {
        BootTitle();
        var com = MissionData(1001);
        var me = Server.State.Users[SceneManager.ComManager.User.UserId];
        me.User.UserStatus.St = 0;
        SceneManager.ComManager.User.UserStatus.GoldPoint = 9;
        var scene = ShortOfStamina(com, out _);
        RunUntilDialog("Gオパールを購入して回復しますか？");
        // The server stops after the question is shown, so the request the OK press makes fails.
        Server.Stop();
        PressOk();
        RunUntilDialog("通信環境の良いところで再度お試しください");
        // Loading id 2419 must go even though the request failed.
        Assert.True(EngineLoop.RunUntil(() => !SceneManager.sceneController.IsLoading(2419), 600), "the loading screen stayed on");
        Assert.False(scene.PaymentDialog.IsOnShow());
    }
}
