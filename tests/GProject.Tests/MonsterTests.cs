using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

/// <summary>The monster top level (p1_monsterTop): its screens on UserData_p1 against the server stand-in.</summary>
public class MonsterTests : GameFixture
{
    PlayerState me;
    UserData_p1 data;

    PlayerState Boot() => me = Server.State.Users[BootTitle().userData.User.UserId];

    static object Common => Get(typeof(DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "commonDialog");

    static string Dialog() => ((UILabel)Get(Common, "bodyLabel")).text;

    static void Press()
    {
        EventDelegate.Execute(((UIButton)Get(Common, "okButton")).onClick);
        Run();
    }

    static UILabel[] Labels(GameObject parent, int n) => Enumerable.Range(0, n).Select(i => Label(parent, "l" + i)).ToArray();

    static GameObject Hidden(string name) => Obj(name, null, false);

    static Header NewHeader()
    {
        var h = Hidden("header");
        return Make<Header>(h, "moneyLabel", Label(h, "money"), "staminaLabel", Label(h, "st"), "stGauge", h.AddComponent<UISprite>(), "stMaxEffect", Obj("max", h));
    }

    /// <summary>UserData_p1 as the level wires it, started and run until its monster objects are built.</summary>
    UserData_p1 MonsterTop()
    {
        var top = Obj("UserData");
        var pf = Hidden("prefabs");
        var icon = Obj("monster", pf);
        icon.AddComponent<UIDragScrollView>();
        icon.AddComponent<UIButton>();
        Obj("SkillUp", icon);
        Obj("LevelMax", icon);
        var book = Hidden("book");
        data = Make<UserData_p1>(top, "monsterPf", icon, "statusPf", Obj("status", pf).AddComponent<DrawKaijuStatus>().gameObject, "newIconPf", Obj("new", pf),
            "loadings", new[] { Obj("loading", pf) }, "newNumLabel", Labels(pf, 3), "newNumObj", new[] { Obj("n0", pf), Obj("n1", pf), Obj("n2", pf) },
            "header", NewHeader(), "trainRes", Make<TrainResult>(Obj("train", pf), "resultObj", new GameObject[0]),
            "evoRes", Make<EvolRankDraw>(Obj("evo", pf), "rankUpObj", Obj("up", pf), "grid", Obj("g", pf).AddComponent<UIGrid>(), "rankObj", Enumerable.Range(0, 6).Select(i => Obj("r", pf)).ToArray()),
            "awakeAnim", Make<AwakeAnimation>(Obj("awake", pf), "animationObj", Obj("a", pf), "activator", new[] { Obj("a0", pf).AddComponent<ObjectActivater>() }),
            "coreAnim", Make<CoreAnimation>(Obj("core", pf), "animationObj", Obj("c", pf), "activator", new ObjectActivater[0]), "coreSceneCtrl", Hidden("cores").AddComponent<PowerCoreSceneController>(), "delaySE", new float[4],
            "collectionSceneScript", Make<Scene1_9>(book, "loadingPf", Obj("l", pf), "loadingParent", book.transform));
        Assert.True(EngineLoop.RunUntil(() => data.MonsterObj != null && !data.InIconCreate && data.PowerCoreMasterList != null, 900), "monster top");
        Run(20);
        return data;
    }

    UserKaiju Kaiju(int i) => me.Kaiju[i];

    T[] Master<T>(string table) => Server.Masters.Get<T>(table);

    [Theory]
    [InlineData(10111, 1, Monster.ELEMENT.BERSERK, 101)]
    [InlineData(10252, 2, Monster.ELEMENT.NOBLE, 102)]
    [InlineData(10373, 3, Monster.ELEMENT.OTHER, 103)]
    public void ConverterTakesRankElementAndCharacterFromTheIdAndScalesByTheLevelRow(long id, int rank, Monster.ELEMENT element, long character)
    {
        var km = new KaijuMaster { KaijuMasterId = id, AttributeId = 11, Hp = 500, Attack = 100, Defense = 80, Speed = 50 };
        var levels = new List<KaijuLevelMaster> { new KaijuLevelMaster { AttributeId = 11, Level = 4, Hp = 1000, Attack = 1500, Defense = 500 } };
        Monster m = new GameObject().AddComponent<MonsterParamConverter>().ConvertMonsterParam(4, km, levels);
        Assert.Equal((rank, element, character), (m.Rank, m.Element, m.CharacrterId));
        Assert.Equal((500, 150, 40, 50), (m.MaxHealthParam, m.AttackParam, m.DefenceParam, m.SpeedParam));
    }

    [Fact]
    public void CoreAndPatternBonusesAddUpOnTheLevelStatsAsTheStatusScreenShowsThem()
    {
        var km = Master<KaijuMaster>("kaiju_master")[0];
        var levels = Master<KaijuLevelMaster>("kaiju_level_master").ToList();
        var cores = Master<PowerCoreMaster>("power_core_master");
        var patterns = Master<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master").ToList();
        var uk = new UserKaiju { KaijuMasterId = km.KaijuMasterId, Level = 1, Core1 = 1, Core2 = 2 };
        var owned = new[]
        {
            new UserPowerCore { PowerCoreId = 1, PowerCoreMasterId = 301011, Level = 2 },
            new UserPowerCore { PowerCoreId = 2, PowerCoreMasterId = 301012, Level = 1 },
        };
        var converter = new GameObject().AddComponent<MonsterParamConverter>();
        PlayerMonster m = converter.ConvertMonsterParamForPlayer(uk, km, levels, cores.ToList(), patterns, owned, new KaijuGwaveMaster());

        int[] rate = new GameObject().AddComponent<SearchData>().GetPlusRatePowerCore(uk, owned.ToDictionary(c => c.PowerCoreId), cores, patterns.ToArray());
        int[] status = new SearchData().GetKaijuStatus(km, levels.First(l => l.AttributeId == km.AttributeId && l.Level == 1));
        Assert.Equal((35, 30), (rate[0], rate[1]));
        Assert.Equal(status[0] + status[0] * 35 / 100, m.MaxHealthParam);
        Assert.Equal(status[1] + status[1] * 30 / 100, m.AttackParam);
        Assert.Equal(status[2], m.DefenceParam);
        Assert.Equal(1f, m.SkillBonusMul);

        // One type-1 core alone does not form the pair pattern.
        uk.Core2 = null;
        m = converter.ConvertMonsterParamForPlayer(uk, km, levels, cores.ToList(), patterns, owned, new KaijuGwaveMaster());
        Assert.Equal(status[0] + status[0] * 20 / 100, m.MaxHealthParam);
    }

    [Fact]
    public void CoreMasterIdGivesRankPositionAndType()
    {
        var c = new GameObject().AddComponent<PowerCoreSceneController>();
        Assert.Equal((5, 6, 23), (c.GetCoreRank(123456), c.GetCorePosition(123456), c.GetCoreType(123456)));
    }

    [Theory]
    [InlineData(1, 45, 0, 3, 0)]
    [InlineData(3, 45, 40, 3, 1)]
    [InlineData(1, 20, 0, 1, 1)]
    public void BookPagerPagesByTwenty(int page, int count, int skip, int last, int isLast)
    {
        var pager = (Dictionary<string, int>)typeof(Scene1_9).GetMethod("GetPager", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { page, count });
        Assert.Equal((skip, 20, last, isLast), (pager["skip"], pager["take"], pager["lastPage"], pager["isLast"]));
    }

    [Fact]
    public void TheMonsterTopListsTheUsersMonstersSortedWithLocksAndNewMarks()
    {
        Boot();
        var km = Master<KaijuMaster>("kaiju_master")[0];
        PlayerPrefs.SetInt("NewNumKaiju", me.Kaiju.Count);
        UserKaiju l3 = me.AddKaiju(km, 3), l2 = me.AddKaiju(km, 2);
        me.Locks.Add(l2.KaijuId);
        var go = Obj("Scene1");
        var status = Make<StatusDraw>(Obj("status", go), "labelScript", Labels(go, 3));
        Make<Scene1>(go, "userDataScript", MonsterTop(), "statusDraw", status, "customEventObj", new GameObject[0], "beginnerEventObj", Obj("b", go), "beginnerEventTimeLabel", Label(go, "t"));
        Run();

        UserStatus s = me.User.UserStatus;
        Assert.Equal(string.Format("所持怪獣 : {0:D3}/{1:D3}", me.Kaiju.Count, s.BoxLimit + s.BoxLimitAdd), status.labelScript[0].text);
        Assert.Equal(new[] { l2.KaijuId }, data.LockUserKaijuId);
        Assert.Equal("2", data.newNumLabel[0].text);
        Assert.Equal(new[] { l3.KaijuId, l2.KaijuId }, data.MonsterObj.Where(o => o.transform.FindChild("new(Clone)") != null).Select(o => long.Parse(o.name)));
        // By element, then rank and level downwards.
        var list = Obj("list");
        data.SetParent(list.transform, null, null, 0, (int)ConstValue.SORT_KEY.ATTRIBUTE);
        Assert.Equal(new[] { l3, l2, Kaiju(0), Kaiju(1), Kaiju(2) }.Select(k => "" + k.KaijuId), Enumerable.Range(0, 5).Select(i => list.transform.GetChild(i).name));
    }

    [Fact]
    public void TheDetailScreenLocksAndMarksTheFavourite()
    {
        Boot();
        MonsterTop().SetCurrentMonster(Kaiju(0).KaijuId);
        var go = Hidden("Scene1-8");
        var detail = Make<Scene1_8>(go, "userDataScript", data, "favoriteBtn", Obj("fav", go).AddComponent<UIButton>(), "lockBtn", Obj("lock", go).AddComponent<UIButton>(),
            "lockImage", go.AddComponent<UISprite>(), "sellBtn", Obj("sell", go).AddComponent<UIButton>());
        detail.OnClickedLock();
        Run();
        Assert.Equal(("btn_protect_on", false), (detail.lockImage.spriteName, detail.sellBtn.isEnabled));
        Assert.Contains(Kaiju(0).KaijuId, me.Locks);
        detail.OnClickedLock();
        Run();
        Assert.Equal(("btn_protect_off", true), (detail.lockImage.spriteName, detail.sellBtn.isEnabled));
        Assert.Empty(me.Locks);
        detail.OnClickedFavorite();
        Run();
        Assert.Equal((Kaiju(0).KaijuId, Kaiju(0).KaijuId, false), (me.Favorite, data.FavoriteUserKaijuId, detail.sellBtn.isEnabled));
    }

    [Fact]
    public void SellingOffersNoLockedMonsterAndPaysForTheRest()
    {
        Boot();
        me.Locks.Add(Kaiju(1).KaijuId);
        var km = Master<KaijuMaster>("kaiju_master")[0];
        UserKaiju spare = me.AddKaiju(km, 2);
        int price = Master<KaijuLevelMaster>("kaiju_level_master").First(l => l.AttributeId == km.AttributeId && l.Level == 2).SellPrice;
        MonsterTop();
        me.Decks[1] = new List<long> { Kaiju(2).KaijuId };
        var go = Hidden("Scene1-2");
        var pf = Hidden("pf");
        Label(Obj("badge", pf), "n");
        var sort = Hidden("sort");
        var status = Make<StatusDraw1_2>(go, "labelScript", Labels(go, 3));
        var sell = Make<Scene1_2>(go, "userDataScript", data, "sellObj", new[] { Obj("s0", go), Obj("s1", go) }, "sellLabelPf", pf.transform.GetChild(0).gameObject,
            "exeButton", Obj("exe", go).AddComponent<UIButton>(), "statusDraw", status, "parentObj", Obj("grid", go).AddComponent<UIGrid>().gameObject,
            "sortDialog", Make<SortDialog>(sort, "rankBtn", sort.AddComponent<ButtonList>(), "sortBtn", sort.AddComponent<ButtonList>()));
        go.SetActive(true);
        Run();
        void Pick(UserKaiju k) { UIButton.current = data.GetMonsterObj(k.KaijuId).GetComponent<UIButton>(); sell.OnClickedMonster(); Run(); }
        Pick(Kaiju(0));
        Assert.Equal("お気に入り怪獣は売却できません。", Dialog());
        Press();
        Pick(Kaiju(1));
        Assert.Equal("保護されている怪獣のため売却できません。\n売却するには詳細画面より保護を解除してください。", Dialog());
        Press();
        Pick(Kaiju(2));
        sell.OnClickedExe();
        Run();
        Assert.Equal("防御パーティ編成中の怪獣は\n売却できません。", Dialog());
        Press();

        long money = me.User.UserStatus.MoneyPoint;
        Pick(spare);
        Assert.Equal(string.Format("合計売価：{0:D7}", price), status.labelScript[1].text);
        sell.OnClickedExe();
        Run();
        Assert.Equal("売却しました。", Dialog());
        Assert.Equal(money + price, me.User.UserStatus.MoneyPoint);
        Assert.DoesNotContain(data.UserMonsterDB, k => k.KaijuId == spare.KaijuId);
    }

    [Fact]
    public void TheBookShowsTheOwnedMonstersAmongTheBookedMasters()
    {
        Boot().Book.Remove(10111);
        var go = Obj("Scene1-9");
        var pf = Hidden("pf");
        var cell = Obj("cell", pf);
        cell.AddComponent<UIDragScrollView>();
        cell.AddComponent<UIButton>();
        var grid = Obj("grid", go).AddComponent<UIGrid>();
        var status = Make<StatusDraw>(go, "labelScript", Labels(go, 2));
        Make<Scene1_9>(go, "monsterPf", cell, "pagerBtn", new[] { Obj("Prev", go), Obj("Next", go) }, "parentTrans", grid.transform, "statusDraw", status,
            "tab", Hidden("tab").AddComponent<Tab>(), "loadingPf", Obj("l", pf), "loadingParent", pf.transform);
        Run();
        int all = Master<KaijuMaster>("kaiju_master").Count(k => k.KaijuBookFlag == 1 && k.ElementId >= 1 && k.ElementId <= 5);
        Assert.Equal(string.Format("コレクション {0:D4}/{1:D4}", me.Book.Count, all), status.labelScript[0].text);
        var cells = grid.GetComponentsInChildren<UIButton>(true).Where(b => b.transform.parent == grid.transform).ToList();
        Assert.NotEmpty(cells);
        Assert.All(cells, b => Assert.Equal(me.Book.Contains(long.Parse(b.name)), b.isEnabled));
    }

    [Fact]
    public void TheItemChangeScreenSwapsItemsAndRedrawsTheCounts()
    {
        Boot();
        var go = Obj("Scene1-11");
        var change = Make<Scene1_11>(go, "header", NewHeader(), "exeButton", Obj("exe", go).AddComponent<UIButton>(), "costLabel", Label(go, "cost"),
            "itemNameLabel", Labels(go, 2), "itemNumLabel", Labels(go, 2), "iconParentObj", new[] { Obj("i0", go), Obj("i1", go) },
            "parentGrid", Obj("grid", go).AddComponent<UIGrid>(), "isIconCreate", true);
        change.Reset();
        Run();
        var icm = Master<ItemChangeMaster>("item_change_master")[0];
        UIButton.current = Obj("" + icm.ItemMasterId).AddComponent<UIButton>();
        change.OnClickItem();
        Assert.Equal(("生成     " + icm.MoneyPoint, true), (change.costLabel.text, change.exeButton.isEnabled));
        int before = me.Items[icm.ItemMasterId];
        change.OnClickExeButton();
        Press();
        Assert.Equal("生成しました。", Dialog());
        Press();
        Assert.Equal(string.Format("必要数 {0}/{1}", before - icm.UseCount, icm.UseCount), change.itemNumLabel[0].text);
    }

    [Fact]
    public void TheBoxLimitCheckOpensItsDialogAndBuysFiveSlots()
    {
        Boot();
        UserStatus s = me.User.UserStatus;
        var go = Obj("LimitBox");
        var dialog = Make<Dialog2>(go, "dialogName", "BoxLimit");
        var box = Make<LimitBox>(go, "header", NewHeader());
        bool ran = false;
        box.onFinishAction = () => ran = true;
        Run();
        box.CheckBoxLimit();
        Run();
        Assert.True(ran && box.isCheckOk);

        s.BoxLimit = me.Kaiju.Count;
        box.CheckBoxLimit();
        Run();
        Assert.False(box.isCheckOk);
        Assert.True(dialog.gameObject.activeSelf);

        box.ShowAddLimitQuestion();
        Press();
        Assert.Equal("拡張しました。", Dialog());
        Assert.Equal((40, 5), (s.GoldPoint, s.BoxLimitAdd));
        Press();
        Assert.True(box.isCheckOk);

        s.GoldPoint = 9;
        box.ShowAddLimitQuestion();
        Press();
        Assert.Equal("Gオパールが不足しています。", Dialog());
        s.GoldPoint = 10;
        s.BoxLimit = 195;
        box.ShowAddLimitQuestion();
        Press();
        Assert.Equal("Box上限です。\nこれ以上増やせません。", Dialog());
    }

    UserKaiju Shown(long id) => data.UserMonsterDB.Single(k => k.KaijuId == id);

    /// <summary>Starts a UserData_p1 job and runs frames until it has called back and taken in the refreshed lists.</summary>
    void Await(System.Action<System.Action> job)
    {
        bool done = false;
        job(() => done = true);
        Assert.True(EngineLoop.RunUntil(() => done && !data.InUpdate && data.UserMonsterDB != null && data.coreSceneCtrl.PowerCoreList != null, 300), "no answer");
    }

    [Fact]
    public void TrainingConsumesTheMaterialsAndRaisesTheBase()
    {
        Boot();
        long baseId = Kaiju(0).KaijuId;
        long[] mats = { Kaiju(1).KaijuId, Kaiju(2).KaijuId };
        MonsterTop();
        Await(done => data.Custom(baseId, mats, done));
        Assert.Equal((200L, 2), (Shown(baseId).Exp, Shown(baseId).Level));
        Assert.DoesNotContain(data.UserMonsterDB, k => mats.Contains(k.KaijuId));
        Assert.Equal("" + me.User.UserStatus.MoneyPoint, ((UILabel)Get(data.header, "moneyLabel")).text);
    }

    [Fact]
    public void EvolutionTurnsAMaxLevelBaseIntoTheNextRank()
    {
        Boot();
        var km = Master<KaijuMaster>("kaiju_master")[0];
        UserKaiju baseUk = Kaiju(0), mat = me.AddKaiju(km, km.MaxLevel);
        baseUk.Level = km.MaxLevel;
        MonsterTop();
        Await(done => data.Evolve(baseUk.KaijuId, new[] { mat.KaijuId }, done));
        Assert.Equal((10112L, 2, 1), (Shown(baseUk.KaijuId).KaijuMasterId, Shown(baseUk.KaijuId).Rank, Shown(baseUk.KaijuId).Level));
        Assert.DoesNotContain(data.UserMonsterDB, k => k.KaijuId == mat.KaijuId);
    }

    [Fact]
    public void CoresAreSetRemovedAndSold()
    {
        Boot();
        long kaiju = Kaiju(0).KaijuId;
        int core = (int)me.Cores[0].PowerCoreId;
        MonsterTop();
        Await(done => data.SetCore(kaiju, core, 3, _ => done()));
        Assert.Equal(core, Shown(kaiju).Core3);
        Await(done => data.RemoveCore(kaiju, core, 3, _ => done()));
        Assert.Null(Shown(kaiju).Core3);
        Await(done => data.SellCore(new long[] { core }, () => { data.coreSceneCtrl.UpdatePowerCoreList(); done(); }));
        Assert.Empty(data.coreSceneCtrl.PowerCoreList.UserPowerCoreData);
    }

    [Fact]
    public void AwakeningTakesThePatternsItems()
    {
        Boot();
        long id = Kaiju(0).KaijuId;
        int items = me.Items[10001];
        MonsterTop().SetCurrentMonster(id);
        Await(done => data.AwakeMonster(id, new long[] { 10001 }, _ => done()));
        Assert.Equal((1, items - 1), (Shown(id).AwakeCount, me.Items[10001]));
    }
}
