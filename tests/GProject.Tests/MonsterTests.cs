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
    /// <summary>
    /// Server-side state of the booted player, set by Boot. Kaiju(i) and the tests' money, item and
    /// lock checks read it, so it is null until Boot has run.
    /// </summary>
    PlayerState me;
    /// <summary>
    /// The monster top built by MonsterTop. Shown, Sprites, Tap and the screens' userDataScript
    /// fields read it after that call.
    /// </summary>
    UserData_p1 data;

    /// <summary>
    /// Boots the title, takes the user id from the returned user data and looks that id up in the
    /// server's user table. The state is stored in me and also returned, so a test can chain on it,
    /// as in Boot().Book.Remove(...).
    /// </summary>
    PlayerState Boot() => me = Server.State.Users[BootTitle().userData.User.UserId];

    /// <summary>
    /// Reads DialogManager's private static "instance" field by reflection (GetValue(null) because
    /// the field is static), then its "commonDialog" member. The lookup runs again on every access,
    /// so it follows whichever instance is current.
    /// </summary>
    static object Common => Get(typeof(DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "commonDialog");

    /// <summary>
    /// Text of the common dialog's body label. Tests compare it with the message a step is expected
    /// to show.
    /// </summary>
    static string Dialog() => ((UILabel)Get(Common, "bodyLabel")).text;

    static void Press()
    {
        // Runs the OK button's onClick delegates directly, as a tap would. Run then lets the
        // reaction (the next dialog or a server reply) happen before the caller asserts.
        EventDelegate.Execute(((UIButton)Get(Common, "okButton")).onClick);
        Run();
    }

    /// <summary>
    /// Makes labels l0 … l(n-1) under the parent, in that order, so index i of a screen's label
    /// array is the i-th label made here.
    /// </summary>
    static UILabel[] Labels(GameObject parent, int n) => Enumerable.Range(0, n).Select(i => Label(parent, "l" + i)).ToArray();

    /// <summary>
    /// Passes false as the third argument. Screens built on these objects are switched on with
    /// SetActive(true) only after all their fields are wired.
    /// </summary>
    static GameObject Hidden(string name) => Obj(name, null, false);

    /// <summary>
    /// Header with money and stamina labels, a gauge sprite and a max-effect child. Both
    /// UserData_p1 and the standalone LimitBox and Scene1_11 screens take one.
    /// </summary>
    static Header NewHeader()
    {
        var h = Hidden("header");
        return Make<Header>(h, "moneyLabel", Label(h, "money"), "staminaLabel", Label(h, "st"), "stGauge", h.AddComponent<UISprite>(), "stMaxEffect", Obj("max", h));
    }

    /// <summary>
    /// ObjectActivater with no prefabs and one-entry delay and duration arrays. CoreAnimation takes
    /// two of these as its activators.
    /// </summary>
    static ObjectActivater Effect(GameObject parent) => Make<ObjectActivater>(Obj("effect", parent), "prefabs", new GameObject[0], "activationDelay", new float[1], "durationTime", new float[1]);

    /// <summary>UserData_p1 as the level wires it, started and run until its monster objects are built.</summary>
    UserData_p1 MonsterTop()
    {
        // The prefab objects all sit under the hidden "prefabs" object. The monster icon gets a
        // drag view, a button and SkillUp and LevelMax children before it is handed in as
        // monsterPf.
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
            "coreAnim", Make<CoreAnimation>(Obj("core", pf), "animationObj", Obj("c", pf), "activator", new[] { Effect(pf), Effect(pf) }), "coreSceneCtrl", Hidden("cores").AddComponent<PowerCoreSceneController>(), "delaySE", new float[4],
            "collectionSceneScript", Make<Scene1_9>(book, "loadingPf", Obj("l", pf), "loadingParent", book.transform));
        // The monster level's own downloader holds loading id 50, as every level's does past the title.
        top.AddComponent<AssetBundleDownloader>();
        // Waits, with a limit of 900, until the icon objects exist, icon creation has finished and
        // the power core master list has loaded. Otherwise it fails with "monster top".
        Assert.True(EngineLoop.RunUntil(() => data.MonsterObj != null && !data.InIconCreate && data.PowerCoreMasterList != null, 900), "monster top");
        // Twenty more frames pass before the top is handed back to the caller.
        Run(20);
        return data;
    }

    /// <summary>
    /// Index into the player's monster list on the server. It needs Boot first.
    /// </summary>
    UserKaiju Kaiju(int i) => me.Kaiju[i];

    T[] Master<T>(string table) => Server.Masters.Get<T>(table);

    /// <summary>
    /// Each row pairs a master id with the rank, element and character id the converter is expected
    /// to derive from it.
    /// </summary>
    [Theory]
    [InlineData(10252, 2, Monster.ELEMENT.NOBLE, 102)]
    [InlineData(10373, 3, Monster.ELEMENT.OTHER, 103)]
    public void ConverterTakesRankElementAndCharacterFromTheIdAndScalesByTheLevelRow(long id, int rank, Monster.ELEMENT element, long character)
    {
        var km = new KaijuMaster { KaijuMasterId = id, AttributeId = 11, Hp = 500, Attack = 100, Defense = 80, Speed = 50 };
        var levels = new List<KaijuLevelMaster> { new KaijuLevelMaster { AttributeId = 11, Level = 4, Hp = 1000, Attack = 1500, Defense = 500 } };
        Monster m = new GameObject().AddComponent<MonsterParamConverter>().ConvertMonsterParam(4, km, levels);
        Assert.Equal((rank, element, character), (m.Rank, m.Element, m.CharacrterId));
        // The expected stats match the master's value times the level row's value over 1000: 500 ×
        // 1000 / 1000 = 500, 100 × 1500 / 1000 = 150, 80 × 500 / 1000 = 40. Speed has no value in
        // the row and stays 50.
        Assert.Equal((500, 150, 40, 50), (m.MaxHealthParam, m.AttackParam, m.DefenceParam, m.SpeedParam));
    }

    [Fact]
    public void CoreAndPatternBonusesAddUpOnTheLevelStatsAsTheStatusScreenShowsThem()
    {
        var km = Master<KaijuMaster>("kaiju_master")[0];
        var levels = Master<KaijuLevelMaster>("kaiju_level_master").ToList();
        var cores = Master<PowerCoreMaster>("power_core_master");
        var patterns = Master<PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master").ToList();
        // The monster holds cores 1 and 2 by PowerCoreId. Owned core 1 is at level 2 and core 2 at
        // level 1.
        var uk = new UserKaiju { KaijuMasterId = km.KaijuMasterId, Level = 1, Core1 = 1, Core2 = 2 };
        var owned = new[]
        {
            new UserPowerCore { PowerCoreId = 1, PowerCoreMasterId = 301011, Level = 2 },
            new UserPowerCore { PowerCoreId = 2, PowerCoreMasterId = 301012, Level = 1 },
        };
        var converter = new GameObject().AddComponent<MonsterParamConverter>();
        // An empty KaijuGwaveMaster is passed, so only the core bonuses change the level-1 stats
        // here.
        PlayerMonster m = converter.ConvertMonsterParamForPlayer(uk, km, levels, cores.ToList(), patterns, owned, new KaijuGwaveMaster());

        int[] rate = new GameObject().AddComponent<SearchData>().GetPlusRatePowerCore(uk, owned.ToDictionary(c => c.PowerCoreId), cores, patterns.ToArray());
        int[] status = new SearchData().GetKaijuStatus(km, levels.First(l => l.AttributeId == km.AttributeId && l.Level == 1));
        // The status screen's SearchData gives +35% health and +30% attack for this pair of cores.
        // The converter's results below must apply the same percentages.
        Assert.Equal((35, 30), (rate[0], rate[1]));
        // Integer percent added to the level-1 stat. For example, a base of 200 gives 200 + 200 ×
        // 35 / 100 = 270.
        Assert.Equal(status[0] + status[0] * 35 / 100, m.MaxHealthParam);
        Assert.Equal(status[1] + status[1] * 30 / 100, m.AttackParam);
        // Defence gets no core bonus with these two cores.
        Assert.Equal(status[2], m.DefenceParam);
        Assert.Equal(1f, m.SkillBonusMul);

        // One type-1 core alone does not form the pair pattern.
        uk.Core2 = null;
        // With only core 1 set, health gets +20% instead of +35%.
        m = converter.ConvertMonsterParamForPlayer(uk, km, levels, cores.ToList(), patterns, owned, new KaijuGwaveMaster());
        Assert.Equal(status[0] + status[0] * 20 / 100, m.MaxHealthParam);
    }

    [Fact]
    public void CoreMasterIdGivesRankPositionAndType()
    {
        var c = new GameObject().AddComponent<PowerCoreSceneController>();
        // One core master id, 123456, is read three ways; the expected rank, position and type are
        // the values in the tuple.
        Assert.Equal((5, 6, 23), (c.GetCoreRank(123456), c.GetCorePosition(123456), c.GetCoreType(123456)));
    }

    [Fact]
    public void TheMonsterTopListsTheUsersMonstersSortedWithLocksAndNewMarks()
    {
        Boot();
        var km = Master<KaijuMaster>("kaiju_master")[0];
        // Records the current monster count as already seen before two monsters are added. That is
        // why newNumLabel shows "2" and exactly l3 and l2 carry a new mark.
        PlayerPrefs.SetInt("NewNumKaiju", me.Kaiju.Count);
        UserKaiju l3 = me.AddKaiju(km, 3), l2 = me.AddKaiju(km, 2);
        // Locking l2 on the server should make it the only id in the top's LockUserKaijuId.
        me.Locks.Add(l2.KaijuId);
        var go = Obj("Scene1");
        var status = Make<StatusDraw>(Obj("status", go), "labelScript", Labels(go, 3));
        Make<Scene1>(go, "userDataScript", MonsterTop(), "statusDraw", status, "customEventObj", new GameObject[0], "beginnerEventObj", Obj("b", go), "beginnerEventTimeLabel", Label(go, "t"));
        Run();

        UserStatus s = me.User.UserStatus;
        // Both numbers are padded to three digits, and the limit is BoxLimit plus BoxLimitAdd. For
        // example, 5 monsters with a limit of 100 plus 0 reads "005/100".
        Assert.Equal(string.Format("所持怪獣 : {0:D3}/{1:D3}", me.Kaiju.Count, s.BoxLimit + s.BoxLimitAdd), status.labelScript[0].text);
        Assert.Equal(new[] { l2.KaijuId }, data.LockUserKaijuId);
        Assert.Equal("2", data.newNumLabel[0].text);
        // Icon objects are named by their kaiju id. The new mark is a clone of the "new" prefab
        // under the icon, hence the child name "new(Clone)".
        Assert.Equal(new[] { l3.KaijuId, l2.KaijuId }, data.MonsterObj.Where(o => o.transform.FindChild("new(Clone)") != null).Select(o => long.Parse(o.name)));
        // By element, then rank and level downwards.
        var list = Obj("list");
        data.SetParent(list.transform, null, null, 0, (int)ConstValue.SORT_KEY.ATTRIBUTE);
        // The list's first five children, by name, must be l3, l2 and then the three starting
        // monsters in list order.
        Assert.Equal(new[] { l3, l2, Kaiju(0), Kaiju(1), Kaiju(2) }.Select(k => "" + k.KaijuId), Enumerable.Range(0, 5).Select(i => list.transform.GetChild(i).name));
    }

    [Fact]
    public void TheDetailScreenLocksAndMarksTheFavourite()
    {
        Boot();
        // Selects the monster that the detail screen's lock and favourite buttons act on.
        MonsterTop().SetCurrentMonster(Kaiju(0).KaijuId);
        var go = Hidden("Scene1-8");
        var detail = Make<Scene1_8>(go, "userDataScript", data, "favoriteBtn", Obj("fav", go).AddComponent<UIButton>(), "lockBtn", Obj("lock", go).AddComponent<UIButton>(),
            "lockImage", go.AddComponent<UISprite>(), "sellBtn", Obj("sell", go).AddComponent<UIButton>());
        detail.OnClickedLock();
        Run();
        // While locked, the protect sprite is on, the sell button is disabled, and the server's
        // lock list holds the monster.
        Assert.Equal(("btn_protect_on", false), (detail.lockImage.spriteName, detail.sellBtn.isEnabled));
        Assert.Contains(Kaiju(0).KaijuId, me.Locks);
        detail.OnClickedLock();
        Run();
        // A second tap unlocks it: sprite off, sell enabled again, and the server's lock list is
        // empty.
        Assert.Equal(("btn_protect_off", true), (detail.lockImage.spriteName, detail.sellBtn.isEnabled));
        Assert.Empty(me.Locks);
        detail.OnClickedFavorite();
        Run();
        // Marking the favourite is stored both on the server and in the top's FavoriteUserKaijuId,
        // and it disables selling again.
        Assert.Equal((Kaiju(0).KaijuId, Kaiju(0).KaijuId, false), (me.Favorite, data.FavoriteUserKaijuId, detail.sellBtn.isEnabled));
    }

    /// <summary>Skill icons as the level lays them out: each under its button, the screen under the downloader's camera.</summary>
    static SkillData Skills(GameObject go, int n)
    {
        // Finds the camera under the downloader object that MonsterTop adds. MonsterTop must have
        // run first, or Find returns null and the .transform access throws.
        go.transform.parent = GameObject.Find("assetbundleDownloader/UI Root/Camera").transform;
        // Each skill texture sits on an "si" child of a "skillN" button object, all under go.
        return Make<SkillData>(Obj("sd", go), "skillIcon", Enumerable.Range(0, n).Select(i => Obj("si", Obj("skill" + i, go).AddComponent<UIButton>().gameObject).AddComponent<UITexture>()).ToArray());
    }

    [Fact]
    public void TheDetailScreenShowsTheStatusAndTheSkillIcons()
    {
        Boot();
        UserKaiju k = Kaiju(0);
        MonsterTop().SetCurrentMonster(k.KaijuId);
        Sprites();
        var go = Hidden("Scene1-8");
        var detail = Make<Scene1_8>(go, "userDataScript", data, "statusDraw", Make<StatusDraw>(Obj("st", go), "labelScript", Labels(go, 11)), "SSParentObj", Obj("ssp", go),
            "favoriteBtn", Obj("fav", go).AddComponent<UIButton>(), "lockBtn", Obj("lock", go).AddComponent<UIButton>(), "lockImage", go.AddComponent<UISprite>(),
            "sellBtn", Obj("sell", go).AddComponent<UIButton>(), "sellLabel", Label(go, "price"), "kaijuDesc", Label(go, "desc"), "skillData", Skills(go, 3),
            "expSprite", Obj("exp", go).AddComponent<UISprite>(), "expMaxObj", new GameObject[0], "arrowLabel", Enumerable.Range(0, 6).Select(i => Obj("a", go)).ToArray(), "nowLabel", Labels(go, 8));
        go.SetActive(true);
        // Icon textures load over several frames; IsSet marks the end of that loading.
        Assert.True(EngineLoop.RunUntil(() => detail.skillData.IsSet, 300), "skill icons");
        // Only the first two of the three icons are expected to receive a texture.
        Assert.Equal(new[] { true, true, false }, detail.skillData.skillIcon.Select(t => t.mainTexture != null));
        // The first status label must be the character master's name for this monster's
        // CharacterMasterId.
        Assert.Equal(Master<CharacterMaster>("character_master").First(c => c.CharacterMasterId == k.CharacterMasterId).CharacterName, detail.statusDraw.labelScript[0].text);
        Assert.NotEqual("通信環境の良いところで再度お試しください", Dialog());
    }

    [Fact]
    public void SellingOffersNoLockedMonsterAndPaysForTheRest()
    {
        Boot();
        me.Locks.Add(Kaiju(1).KaijuId);
        var km = Master<KaijuMaster>("kaiju_master")[0];
        UserKaiju spare = me.AddKaiju(km, 2);
        // Sell price of a level-2 monster of the first master, read from that master's level row.
        // The total label and the money check below use it.
        int price = Master<KaijuLevelMaster>("kaiju_level_master").First(l => l.AttributeId == km.AttributeId && l.Level == 2).SellPrice;
        MonsterTop();
        // Puts the third monster in deck 1 after the top has loaded. Its refusal is expected only
        // at OnClickedExe, not when it is picked.
        me.Decks[1] = new List<long> { Kaiju(2).KaijuId };
        var go = Hidden("Scene1-2");
        var pf = Hidden("pf");
        // The badge is the only child of pf, so GetChild(0) below is its object.
        Label(Obj("badge", pf), "n");
        var sort = Hidden("sort");
        var status = Make<StatusDraw1_2>(go, "labelScript", Labels(go, 3));
        var sell = Make<Scene1_2>(go, "userDataScript", data, "sellObj", new[] { Obj("s0", go), Obj("s1", go) }, "sellLabelPf", pf.transform.GetChild(0).gameObject,
            "exeButton", Obj("exe", go).AddComponent<UIButton>(), "statusDraw", status, "parentObj", Obj("grid", go).AddComponent<UIGrid>().gameObject,
            "sortDialog", Sort());
        go.SetActive(true);
        Run();
        // Local tap helper for the sell screen: it fakes a tap on the monster's icon in the top's
        // icon list and runs frames.
        void Pick(UserKaiju k) { UIButton.current = data.GetMonsterObj(k.KaijuId).GetComponent<UIButton>(); sell.OnClickedMonster(); Run(); }
        Pick(Kaiju(0));
        // The first monster is refused as soon as it is picked, and Press closes that dialog
        // before the next pick.
        Assert.Equal("お気に入り怪獣は売却できません。", Dialog());
        Press();
        Pick(Kaiju(1));
        // The monster locked above is refused at pick time with the protection message.
        Assert.Equal("保護されている怪獣のため売却できません。\n売却するには詳細画面より保護を解除してください。", Dialog());
        Press();
        Pick(Kaiju(2));
        sell.OnClickedExe();
        Run();
        Assert.Equal("防御パーティ編成中の怪獣は\n売却できません。", Dialog());
        Press();

        long money = me.User.UserStatus.MoneyPoint;
        Pick(spare);
        // The total is padded to seven digits; a price of 1200 would read "0001200".
        Assert.Equal(string.Format("合計売価：{0:D7}", price), status.labelScript[1].text);
        sell.OnClickedExe();
        Run();
        Assert.Equal("売却しました。", Dialog());
        // Money rises by exactly one sell price, and the monster leaves the top's list.
        Assert.Equal(money + price, me.User.UserStatus.MoneyPoint);
        Assert.DoesNotContain(data.UserMonsterDB, k => k.KaijuId == spare.KaijuId);
    }

    [Fact]
    public void TheBookShowsTheOwnedMonstersAmongTheBookedMasters()
    {
        // Removes master 10111 from the player's book, so at least one cell must show as not
        // owned.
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
        // Counts every master flagged for the book with an element id from 1 to 5. This is the
        // denominator of the "collection" label, padded to four digits.
        int all = Master<KaijuMaster>("kaiju_master").Count(k => k.KaijuBookFlag == 1 && k.ElementId >= 1 && k.ElementId <= 5);
        Assert.Equal(string.Format("コレクション {0:D4}/{1:D4}", me.Book.Count, all), status.labelScript[0].text);
        var cells = grid.GetComponentsInChildren<UIButton>(true).Where(b => b.transform.parent == grid.transform).ToList();
        Assert.NotEmpty(cells);
        // Cells are named by master id, and a cell is enabled exactly when that id is in the
        // player's book.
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
        // The screen is started by calling Reset directly, with its fields already set.
        change.Reset();
        Run();
        var icm = Master<ItemChangeMaster>("item_change_master")[0];
        // The tapped button carries only its name, which is the first change row's item master id.
        UIButton.current = Obj("" + icm.ItemMasterId).AddComponent<UIButton>();
        change.OnClickItem();
        // The cost label shows the row's MoneyPoint, and executing is allowed.
        Assert.Equal(("生成     " + icm.MoneyPoint, true), (change.costLabel.text, change.exeButton.isEnabled));
        int before = me.Items[icm.ItemMasterId];
        change.OnClickExeButton();
        // The first Press confirms the change, and the second closes the result dialog.
        Press();
        Assert.Equal("生成しました。", Dialog());
        Press();
        // Shows owned count over needed count after the change. For example, 5 owned with UseCount
        // 2 gives "3/2".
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
        // The finish callback is expected to run when the check passes.
        box.onFinishAction = () => ran = true;
        Run();
        box.CheckBoxLimit();
        Run();
        Assert.True(ran && box.isCheckOk);

        // Setting the limit to the current monster count makes the box full, so the check fails
        // and the BoxLimit dialog opens.
        s.BoxLimit = me.Kaiju.Count;
        box.CheckBoxLimit();
        Run();
        Assert.False(box.isCheckOk);
        Assert.True(dialog.gameObject.activeSelf);

        box.ShowAddLimitQuestion();
        // Press accepts the purchase. GoldPoint ends at 40 and BoxLimitAdd at 5.
        Press();
        Assert.Equal("拡張しました。", Dialog());
        Assert.Equal((40, 5), (s.GoldPoint, s.BoxLimitAdd));
        Press();
        // Closing the result re-runs the check, which now passes.
        Assert.True(box.isCheckOk);

        // Gold of 9 is refused, but 10 gets past the gold check, so the price of five slots is 10.
        s.GoldPoint = 9;
        box.ShowAddLimitQuestion();
        Press();
        Assert.Equal("Gオパールが不足しています。", Dialog());
        s.GoldPoint = 10;
        // With a base of 195 and 5 already added, buying another 5 is refused.
        s.BoxLimit = 195;
        box.ShowAddLimitQuestion();
        Press();
        Assert.Equal("Box上限です。\nこれ以上増やせません。", Dialog());
    }

    /// <summary>
    /// Single throws if the id is missing or repeated, so every call also asserts the monster is
    /// listed exactly once.
    /// </summary>
    UserKaiju Shown(long id) => data.UserMonsterDB.Single(k => k.KaijuId == id);

    void Sprites()
    {
        var ss = Obj("ss");
        // Gives the top a DrawSSKaiju rooted at a fresh object. Screens that draw the monster's
        // sprite use it, so this needs MonsterTop first.
        data.drawSSKaiju = Make<DrawSSKaiju>(ss, "defaultParent", ss.transform, "loadingObj", Obj("l", ss));
    }

    static SortDialog Sort()
    {
        var sort = Hidden("sort");
        // Sort dialog whose rank and sort button lists share one hidden object.
        return Make<SortDialog>(sort, "rankBtn", sort.AddComponent<ButtonList>(), "sortBtn", sort.AddComponent<ButtonList>());
    }

    /// <summary>Scene1_1 as the level wires it: a base slot and two material slots, the exe buttons and the base's gauge and labels.</summary>
    Scene1_1 Training()
    {
        // Builds the monster top itself, so callers only need Boot before this.
        MonsterTop();
        // The custom tutorial flag is stored before the screen is switched on.
        PlayerPrefs.SetInt("TutorialCustom", 1);
        Sprites();
        var go = Hidden("Scene1-1");
        UIButton Button(string name) => Obj(name, go).AddComponent<UIButton>();
        GameObject[] none = new GameObject[0];
        var s = Make<Scene1_1>(go, "userDataScript", data, "resultScript", Hidden("r").AddComponent<Scene1_4>(), "parentObj", Obj("grid", go).AddComponent<UIGrid>().gameObject,
            "customObj", new[] { Button("c0").gameObject, Button("c1").gameObject, Button("c2").gameObject }, "exeButton", new[] { Button("Custom"), Button("Evolve") },
            "exeLabel", Labels(go, 2), "baseStatus", Make<StatusDraw>(Obj("st", go), "labelScript", Labels(go, 6)), "expSprite", go.AddComponent<UISprite>(),
            "expMaxObj", none, "arrowLabel", none, "nowLabel", Labels(go, 4), "coreLabel", Labels(go, 3), "maxLabel", Label(go, "max"),
            "sortDialog", Sort(),
            "baseShadow", Make<SetElementIcon>(Obj("sh", go), "iconArray", none), "baseBg", Make<SetBaseBg>(Obj("bg", go), "evolveIcon", new SetElementIcon[0], "lockIcon", none, "matNum", none),
            "levelUpAnime", Make<LevelUpAnime>(Obj("lu", go), "gaugeSprite", go.AddComponent<UISprite>(), "levelLabel", Label(go, "lv"), "statusLabel", new UILabel[0], "levelUpObj", none, "expMaxObj", none),
            "evolLevelEff", new[] { Obj("e1", go), Obj("e2", go) });
        // The object is switched on only after every field above is set.
        go.SetActive(true);
        Run();
        return s;
    }

    /// <summary>Taps a monster that the screen's list shows.</summary>
    void Pick(Scene1_1 s, UserKaiju k)
    {
        GameObject icon = data.GetMonsterObj(k.KaijuId);
        // Fails with "not listed" if the screen hid this monster or placed it outside its own
        // grid.
        Assert.True(icon.activeSelf && icon.transform.parent == s.parentObj.transform, "not listed");
        UIButton.current = icon.GetComponent<UIButton>();
        s.OnClickedMonster();
        Run();
    }

    static void Exe(Scene1_1 s, int i)
    {
        UIButton.current = s.exeButton[i];
        s.OnClickedExe();
        // Waits until the second entry of the private setCustomId array drops below zero. The test
        // treats that state as the request having been answered.
        Assert.True(EngineLoop.RunUntil(() => ((long[])Get(s, "setCustomId"))[1] < 0, 300), "no answer");
        Run();
    }

    [Fact]
    public void TrainingShowsTheBasesGaugeAndCostAndTakesInTheRaisedBase()
    {
        Boot();
        UserKaiju b = Kaiju(0), m1 = Kaiju(1), m2 = Kaiju(2);
        // 50 exp at level 1, set before the screen loads, gives the gauge fill of 0.5 checked
        // below.
        b.Exp = 50;
        long money = me.User.UserStatus.MoneyPoint;
        Scene1_1 s = Training();
        Pick(s, b);
        Pick(s, m1);
        Pick(s, m2);
        // Level 1 runs from 0 to 100 exp; cost = rank 1's base 100 at rate 100% + 100 a material.
        Assert.Equal(("1", "(MAXLv.3)", 0.5f), (s.nowLabel[0].text, s.maxLabel.text, s.expSprite.fillAmount));
        // Training is enabled and evolution is not, because the base is below its max level.
        Assert.Equal(("強化     300", true, false), (s.exeLabel[0].text, s.exeButton[0].isEnabled, s.exeButton[1].isEnabled));
        Exe(s, 0);
        // The level-up animation's gauge starts from the base's old fill of 0.5.
        Assert.Equal(0.5f, s.levelUpAnime.gaugeSprite.fillAmount);
        // Each material gives 100 * 100% * its extra rate; 250 exp passes level 1's 100.
        Assert.Equal((250L, 2), (Shown(b.KaijuId).Exp, Shown(b.KaijuId).Level));
        Assert.DoesNotContain(data.UserMonsterDB, k => k.KaijuId == m1.KaijuId || k.KaijuId == m2.KaijuId);
        // The 300 shown on the button is what is taken from the player's money.
        Assert.Equal(money - 300, me.User.UserStatus.MoneyPoint);
    }

    [Fact]
    public void EvolutionNeedsAsManyMaxLevelMaterialsOfTheBasesRankAsItsRank()
    {
        Boot();
        var km = Master<KaijuMaster>("kaiju_master")[0];
        // low is a level-2 monster of a second master. mat is of the base's master at max level.
        UserKaiju b = Kaiju(0), low = me.AddKaiju(Master<KaijuMaster>("kaiju_master")[1], 2), mat = me.AddKaiju(km, km.MaxLevel);
        b.Level = km.MaxLevel;
        Scene1_1 s = Training();
        Pick(s, b);
        // With a max-level base picked, the max-level mat can be picked, while the starting
        // Kaiju(1) cannot.
        Assert.Equal((true, false), (data.GetMonsterObj(mat.KaijuId).GetComponent<UIButton>().isEnabled, data.GetMonsterObj(Kaiju(1).KaijuId).GetComponent<UIButton>().isEnabled));
        Pick(s, low);
        // With low as the material, evolution stays disabled.
        Assert.False(s.exeButton[1].isEnabled);
        // Taps the first material slot before mat is picked.
        UIButton.current = s.customObj[1].GetComponent<UIButton>();
        s.OnClickedCustom();
        Run();
        Pick(s, mat);
        Assert.Equal(("進化     1000", true, false), (s.exeLabel[1].text, s.exeButton[1].isEnabled, s.exeButton[0].isEnabled));
        Exe(s, 1);
        // The base becomes master 10112 at rank 2 and restarts at level 1, and mat is consumed.
        Assert.Equal((10112L, 2, 1), (Shown(b.KaijuId).KaijuMasterId, Shown(b.KaijuId).Rank, Shown(b.KaijuId).Level));
        Assert.DoesNotContain(data.UserMonsterDB, k => k.KaijuId == mat.KaijuId);
    }

    static GameObject CorePosition(GameObject pf)
    {
        var pos = Obj("pos", pf);
        // Adds six children Posi_1 … Posi_6 before the DrawCorePosition component is added.
        for (int i = 1; i <= 6; i++) Obj("Posi_" + i, pos);
        pos.AddComponent<DrawCorePosition>();
        return pos;
    }

    /// <summary>Scene1_6 with the level's PowerCoreSceneController and PowerCoreController, opened from the footer's button
    /// (a BackButton to SceneManager.SC_MoveScene) once the level's SceneChange has handed the screen to the scene controller.</summary>
    Scene1_6 CoreScreen()
    {
        // The core tutorial flag is stored before the screen starts.
        PlayerPrefs.SetInt("TutorialCore", 1);
        Sprites();
        var go = Hidden("Scene1-6");
        var pf = Hidden("pf");
        // The item is created before the badge, so pf's child 0 is the item prefab and child 1 the
        // badge used as sellLabelPf.
        var item = Obj("item", pf);
        item.AddComponent<UIDragScrollView>();
        item.AddComponent<UIButton>();
        Label(Obj("badge", pf), "n");
        var window = Obj("window", go);
        // Four tweens on one window object, with tween groups 1 to 4.
        for (int i = 1; i <= 4; i++) window.AddComponent<TweenPosition>().tweenGroup = i;
        var scroll = Obj("bonus", go);
        scroll.AddComponent<UIPanel>();
        UIButton Button(string name) => Obj(name, go).AddComponent<UIButton>();
        // The scene controller is the one MonsterTop created, so MonsterTop must run before this.
        PowerCoreSceneController ctrl = data.coreSceneCtrl;
        var s = Make<Scene1_6>(go, "userDataScript", data, "coreScnCtrl", ctrl, "status", Make<StatusDraw>(Obj("st", go), "labelScript", Labels(go, 1)), "SSParentObj", Obj("ssp", go),
            "sellObj", new[] { Obj("s0", go), Obj("s1", go) }, "sellLabelPf", pf.transform.GetChild(1).gameObject, "exeButton", Button("exe"), "priceLabel", Label(go, "price"),
            "sellDlgBtn", Button("sellDlg"), "kaijuSelect", Hidden("ks").AddComponent<KaijuSelect>(), "parentObj", Obj("list", go).AddComponent<UIGrid>().gameObject,
            "sortDialog", Sort(), "iconParent", Obj("ip", go));
        // The six core slots are all named "none". Tests read a slot's name to tell an empty slot
        // from one holding core "<id>-1".
        s.powerCoreCtrl = Make<PowerCoreController>(Obj("pcc", go), "coreScnCtrl", ctrl, "sceneScript", s, "setCore", Enumerable.Range(1, 6).Select(i => Button("none")).ToArray(),
            "coreTrainBtn", Button("train"), "coreSetBtn", Button("set"), "coreSetTxt", Label(go, "t"), "statusDraw", Make<StatusDraw>(Obj("cst", go), "labelScript", Labels(go, 3)),
            "iconParentObj", Obj("icon", go), "costLabel", Label(go, "cost"), "setCoreLabel", Label(go, "sc"), "bonusObj", Obj("b", go), "bonusLabel", Label(go, "bl"),
            "bonusScroll", scroll.AddComponent<UIScrollView>(), "removeCostLabel", Label(go, "rc"), "removeCostImage", Obj("ri", go), "rankRemoveImage", new GameObject[0],
            "coreRemoveName", Label(go, "rn"), "coreRemoveLevel", Label(go, "rl"), "corePositionPf", CorePosition(pf));
        var cat = Obj("cat", go);
        // Wires the controller's remaining fields by reflection, including a second CorePosition
        // and a single category.
        foreach (var (f, v) in new (string, object)[] { ("userDataScript", data), ("sceneScript", s), ("powerCoreCtrl", s.powerCoreCtrl), ("powerCoreItem", item), ("corePositionPf", CorePosition(pf)),
            ("uiGrid", Obj("cores", go).AddComponent<UIGrid>()), ("coreWindowObj", window), ("closeBtn", Button("close")), ("shopBtn", Button("shop")), ("categoryName", Label(go, "cn")),
            ("coreCategory", new[] { Make<CoreCategory>(cat, "btnScript", cat.AddComponent<UIButton>(), "numObj", Obj("num", cat), "numLabel", Label(cat, "n")) }) }) Set(ctrl, f, v);
        var footer = Hidden("Footer");
        UIButton button = Obj("Button1-6", footer).AddComponent<UIButton>();
        Make<BackButton>(button.gameObject, "btnScript", button);
        var manager = Hidden("sceneManager");
        // SceneChange holds only this screen among its scene scripts.
        Make<SceneChange>(manager, "sceneObj", new GameObject[0], "sceneScript", new Scene[] { s });
        go.SetActive(true);
        ctrl.gameObject.SetActive(true);
        manager.SetActive(true);
        footer.SetActive(true);
        UIButton.current = button;
        // Opens the screen by running the footer button's onClick with it as UIButton.current.
        EventDelegate.Execute(button.onClick);
        Run();
        return s;
    }

    [Fact]
    public void TheCoreScreenOpenedWithNoMonsterChosenAsksForOne()
    {
        Boot();
        MonsterTop();
        CoreScreen();
        // With no monster set through SetCurrentMonster, opening the core screen asks for one.
        Assert.Equal("能力コアをセットする怪獣を\n選択してください", Dialog());
    }

    /// <summary>Presses a button of the screen's and runs frames until the refreshed core list is drawn.</summary>
    void Tap(UIButton button, System.Action onClick)
    {
        UIButton.current = button;
        onClick();
        Run();
        // Each tap reloads the core list. This waits until the list exists and the controller's
        // private isSet flag is true.
        Assert.True(EngineLoop.RunUntil(() => data.coreSceneCtrl.PowerCoreList != null && (bool)Get(data.coreSceneCtrl, "isSet"), 300), "no answer");
        Run();
    }

    [Fact]
    public void TheCoreScreenListsSetsRemovesAndSellsCoresAtTheCostMastersPrices()
    {
        Boot();
        UserKaiju k = Kaiju(0);
        long core = me.Cores[0].PowerCoreId, money = me.User.UserStatus.MoneyPoint;
        MonsterTop().SetCurrentMonster(k.KaijuId);
        Scene1_6 s = CoreScreen();
        PowerCoreSceneController ctrl = data.coreSceneCtrl;
        PowerCoreController pcc = s.powerCoreCtrl;
        Tap(Obj("cat_1").AddComponent<UIButton>(), ctrl.OpenCategory);
        // Category 1 lists only this core, named by its PowerCoreId with the suffix "-1".
        Assert.Equal(new[] { core + "-1" }, ctrl.uiGrid.GetChildList().Select(t => t.name));

        Tap(ctrl.GetCoreObj(core).GetComponent<UIButton>(), () => { pcc.OnClicked(); s.SetOnClicked(); });
        // Setting the core writes it to Core1 on the server, and slot 0 takes the core's name.
        Assert.Equal((core, core + "-1"), (k.Core1, pcc.setCore[0].name));

        // Press confirms the removal dialog inside the tap.
        Tap(pcc.setCore[0], () => { pcc.RemoveOnClicked(); s.RemoveOnClicked(); Press(); });
        Assert.Equal("はずす    50", pcc.removeCostLabel.text);
        // Removing costs 50, empties Core1 and renames the slot back to "none".
        Assert.Equal((null, "none", money - 50), (k.Core1, pcc.setCore[0].name, me.User.UserStatus.MoneyPoint));

        ctrl.OpenSell();
        Tap(ctrl.GetCoreObj(core).GetComponent<UIButton>(), s.OnClickedMonster);
        // Selling the core pays 100, so money ends 50 above the start: −50 for removal, +100 for
        // the sale.
        Assert.Equal("合計売価:100", s.priceLabel.text);
        Tap(s.sellDlgBtn, s.OnClickedSellExe);
        // The player's only core is gone from the list after the sale.
        Assert.Empty(ctrl.PowerCoreList.UserPowerCoreData);
        Assert.Equal(money + 50, me.User.UserStatus.MoneyPoint);
    }

    [Fact]
    public void CoreTrainingRaisesTheCoreAndShowsItsResult()
    {
        Boot();
        UserPowerCore core = me.Cores[0];
        long money = me.User.UserStatus.MoneyPoint;
        MonsterTop().SetCurrentMonster(Kaiju(0).KaijuId);
        Scene1_6 s = CoreScreen();
        Tap(Obj("cat_1").AddComponent<UIButton>(), data.coreSceneCtrl.OpenCategory);
        Tap(data.coreSceneCtrl.GetCoreObj(core.PowerCoreId).GetComponent<UIButton>(), () => { s.powerCoreCtrl.OnClicked(); s.TrainingOnClick(); });
        Assert.True(EngineLoop.RunUntil(() => data.coreAnim.gameObject.activeSelf, 300), "no result");
        // The level 1 cost row: 100 paid, a success rate of 100% (result 1, the first animation).
        Assert.Equal(new[] { true, false }, data.coreAnim.activator.Select(a => a.gameObject.activeSelf));
        // The core goes from level 1 to 2 and costs 100.
        Assert.Equal((2, money - 100), (core.Level, me.User.UserStatus.MoneyPoint));
        // Loading id 6199 must no longer be shown once the result is up.
        Assert.False(SceneManager.sceneController.IsLoading(6199));
    }

    [Fact]
    public void CoreTrainingShowsItsResultWhenTheCoreListReloadFails()
    {
        Boot();
        UserPowerCore core = me.Cores[0];
        MonsterTop().SetCurrentMonster(Kaiju(0).KaijuId);
        Scene1_6 s = CoreScreen();
        Tap(Obj("cat_1").AddComponent<UIButton>(), data.coreSceneCtrl.OpenCategory);
        UIButton.current = data.coreSceneCtrl.GetCoreObj(core.PowerCoreId).GetComponent<UIButton>();
        s.powerCoreCtrl.OnClicked();
        // Training starts here before the API host is changed, so its request is already on its
        // way.
        s.TrainingOnClick();
        // The training is on its way; the core list's reload after it meets a network error.
        Set(SceneManager.ComManager.GameApi, "apiHost", "http://127.0.0.1:1");
        // The result animation waits until no loading is shown.
        Assert.True(EngineLoop.RunUntil(() => !data.coreAnim.activator[1].gameObject.activeSelf, 300), "no result");
        // The training still counts: the core reached level 2.
        Assert.Equal(2, core.Level);
        // No loading indicator is left showing.
        Assert.False(SceneManager.sceneController.IsLoading());
    }

    [Fact]
    public void TheAwakeScreenShowsThePatternsItemsAndNextSkillAndAwakens()
    {
        Boot();
        long id = Kaiju(0).KaijuId;
        MonsterTop().SetCurrentMonster(id);
        PlayerPrefs.SetInt("TutorialAwake", 1);
        Sprites();
        var go = Hidden("Scene1-7");
        var s = Make<Scene1_7>(go, "userDataScript", data, "statusDraw", Make<StatusDraw>(Obj("st", go), "labelScript", Labels(go, 1)), "ExeBtn", Obj("exe", go).AddComponent<UIButton>(),
            "awakeItem", Make<AwakeItem>(Obj("items", go), "itemImage", Enumerable.Range(0, 5).Select(i => Obj("i", go)).ToArray(), "itemNum", Labels(go, 5)),
            "SSParentObj", Obj("ssp", go), "skillData", Skills(go, 3),
            "nextSkillText", Label(go, "next"), "kaijuSelect", Hidden("ks").AddComponent<KaijuSelect>(), "parentObj", Obj("grid", go).AddComponent<UIGrid>().gameObject,
            "sortDialog", Sort(), "iconParent", Obj("ip", go));
        go.SetActive(true);
        // The screen is started by calling Reset directly after being switched on.
        s.Reset();
        Run();
        // Pattern 10111 asks for one item 10001 (five owned); a first awakening of a rank 1 opens one skill.
        Assert.Equal(("05/01", "覚醒条件を満たすと、「Guard」を新たに獲得！", true), (s.awakeItem.itemNum[0].text, s.nextSkillText.text, s.ExeBtn.isEnabled));
        // Only the first two skill icon objects are switched on.
        Assert.Equal(new[] { true, true, false }, s.skillData.skillIcon.Select(t => t.gameObject.activeSelf));
        Assert.True(EngineLoop.RunUntil(() => s.skillData.IsSet, 300), "skill icons");
        Assert.Equal(new[] { true, true, false }, s.skillData.skillIcon.Select(t => t.mainTexture != null));
        s.OnClicked();
        // Waits until the top's refreshed list shows the monster with one awakening.
        Assert.True(EngineLoop.RunUntil(() => data.UserMonsterDB != null && Shown(id).AwakeCount == 1, 300), "no answer");
        Run();
        // One item 10001 is used (5 to 4), the next-skill text is cleared, and the button is
        // disabled.
        Assert.Equal((4, "04/01", "", false), (me.Items[10001], s.awakeItem.itemNum[0].text, s.nextSkillText.text, s.ExeBtn.isEnabled));
    }
}
