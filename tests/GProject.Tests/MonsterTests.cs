using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : GameFixture
{
    readonly GameApi api;
    readonly PlayerState me;

    public MonsterTests()
    {
        api = NewGameApi();
        me = Server.State.Users[LogIn(api).UserId];
    }

    T[] Master<T>(string table) => Server.Masters.Get<T>(table);

    long Money => me.User.UserStatus.MoneyPoint;

    UserKaiju Kaiju(int i) => me.Kaiju[i];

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
    public void ListGivesTheUsersMonstersWithTheirMastersAndLocks()
    {
        UserKaijuList list = Answer<UserKaijuList>((ok, ng) => api.GetKaijuList(ok, ng));
        Assert.Equal(me.Kaiju.Select(k => k.KaijuId), list.UserKaiju.Select(k => k.KaijuId));
        Assert.All(list.UserKaiju, k => Assert.Contains(list.KaijuMasterList, m => m.KaijuMasterId == k.KaijuMasterId));
        Answer<ResultMassage>((ok, ng) => api.AddLockKaiju(new[] { Kaiju(1).KaijuId }, ok, ng));
        Assert.Equal(new[] { Kaiju(1).KaijuId }, Answer<List<long>>((ok, ng) => api.GetLockUserKaijuIds(ok, ng)));
        Answer<ResultMassage>((ok, ng) => api.DeleteLockKaiju(new[] { Kaiju(1).KaijuId }, ok, ng));
        Assert.Empty(Answer<List<long>>((ok, ng) => api.GetLockUserKaijuIds(ok, ng)));
        Answer<ResultMassage>((ok, ng) => api.AddFavoriteUserKaijuId(Kaiju(2).KaijuId, ok, ng));
        Assert.Equal(Kaiju(2).KaijuId, me.Favorite);
    }

    [Fact]
    public void TrainingAddsMaterialExpRaisesTheLevelAndDropsMaterialsWithTheirCores()
    {
        UserKaiju baseUk = Kaiju(0);
        long[] mats = { Kaiju(1).KaijuId, Kaiju(2).KaijuId };
        long core = me.Cores[0].PowerCoreId;
        Answer<JContainer>((ok, ng) => api.SetPowerCore(mats[0], core, 1, ok, ng));
        long money = Money;

        TrainingResult result = Answer<TrainingResult>((ok, ng) => api.TrainingMonster(baseUk.KaijuId, mats, ok, ng));
        UserKaiju after = result.UserKaiju.Single();
        // 100 exp a material passes level 1's 100; rank cost 100 + material cost 2 × 100.
        Assert.Equal((200L, 2), (after.Exp, after.Level));
        Assert.Equal(money - 300, Money);
        Assert.Empty(me.Cores);
        Assert.Equal("training error", Refusal<TrainingResult>((ok, ng) => api.TrainingMonster(baseUk.KaijuId, new long[0], ok, ng)).ErrorMessage);
    }

    [Fact]
    public void EvolutionNeedsAMaxLevelBaseAndRankManyMaxLevelMaterials()
    {
        UserKaiju baseUk = Kaiju(0);
        var km = Master<KaijuMaster>("kaiju_master").First(k => k.KaijuMasterId == baseUk.KaijuMasterId);
        var mat = me.AddKaiju(km, km.MaxLevel);
        Assert.Equal("evolution error", Refusal<ResultMassage>((ok, ng) => api.EvolutionMonster(baseUk.KaijuId, new[] { mat.KaijuId }, ok, ng)).ErrorMessage);
        baseUk.Level = km.MaxLevel;
        long money = Money;

        Answer<ResultMassage>((ok, ng) => api.EvolutionMonster(baseUk.KaijuId, new[] { mat.KaijuId }, ok, ng));
        Assert.Equal((10112L, 2, 1), (baseUk.KaijuMasterId, baseUk.Rank, baseUk.Level));
        Assert.Equal(money - 1000, Money);
        Assert.DoesNotContain(me.Kaiju, k => k.KaijuId == mat.KaijuId);
        Assert.Contains(10112L, Answer<List<long>>((ok, ng) => api.GetUserKaijuBook(ok, ng)));
    }

    [Fact]
    public void SellPaysTheLevelRowsPriceAndRefusesLockedOrDefenceDeckMonsters()
    {
        Kaiju(1).Level = 2;
        me.Locks.Add(Kaiju(0).KaijuId);
        me.Decks[1] = new List<long> { Kaiju(2).KaijuId };
        Assert.Equal("sell error", Refusal<ResultMassage>((ok, ng) => api.SellMonster(new[] { Kaiju(0).KaijuId }, ok, ng)).ErrorMessage);
        Assert.Equal("sell in pvp defence deck user_kaiju_id", Refusal<ResultMassage>((ok, ng) => api.SellMonster(new[] { Kaiju(2).KaijuId }, ok, ng)).ErrorMessage);
        long money = Money, sold = Kaiju(1).KaijuId;

        Answer<ResultMassage>((ok, ng) => api.SellMonster(new[] { sold }, ok, ng));
        Assert.Equal(money + 200, Money);
        Assert.DoesNotContain(me.Kaiju, k => k.KaijuId == sold);
    }

    [Fact]
    public void CoresTrainUpToTheirLastLevelAndCostReleaseAndSellByLevelAndRank()
    {
        long core = me.Cores[0].PowerCoreId, kaiju = Kaiju(0).KaijuId, money = Money;
        Answer<JContainer>((ok, ng) => api.TrainingPowerCore(core, ok, ng));
        Assert.Equal((2, money - 100), (me.Cores[0].Level, Money));
        Assert.Equal("power core level max", Refusal<JContainer>((ok, ng) => api.TrainingPowerCore(core, ok, ng)).ErrorMessage);

        Answer<JContainer>((ok, ng) => api.SetPowerCore(kaiju, core, 3, ok, ng));
        Assert.Equal((core, 1), (Kaiju(0).Core3, me.Cores[0].IsSet));
        Answer<JContainer>((ok, ng) => api.RemovePowerCore(kaiju, core, 3, ok, ng));
        Assert.Equal((null, 0, money - 180), (Kaiju(0).Core3, me.Cores[0].IsSet, Money));

        Answer<ResultMassage>((ok, ng) => api.SellPowerCore(new[] { core }, ok, ng));
        Assert.Equal(money + 70, Money);
        Assert.Empty(me.Cores);
    }

    [Fact]
    public void AwakeningTakesThePatternsItemsUpToAwakeMax()
    {
        long id = Kaiju(0).KaijuId;
        Answer<ResultMassage>((ok, ng) => api.AwakeKaiju(id, ok, ng));
        Assert.Equal((1, 4), (Kaiju(0).AwakeCount, me.Items[10001]));
        Assert.Equal("awake error", Refusal<ResultMassage>((ok, ng) => api.AwakeKaiju(id, ok, ng)).ErrorMessage);
    }

    [Fact]
    public void ItemChangeSwapsItemsForMoneyOnlyWithinItsPeriod()
    {
        long money = Money;
        Answer<ResultMassage>((ok, ng) => api.ChangeItem(1, ok, ng));
        Assert.Equal((2, 6, money - 100), (me.Items[10001], me.Items[10002], Money));
        Master<ItemChangeMaster>("item_change_master")[0].EndTime = DateTime.Now.AddDays(-1);
        Assert.Equal("item change period error", Refusal<ResultMassage>((ok, ng) => api.ChangeItem(1, ok, ng)).ErrorMessage);
    }

    [Fact]
    public void BoxLimitIsCheckedAndBoughtFiveSlotsForTenOpals()
    {
        UserStatus s = me.User.UserStatus;
        Assert.Equal("0", Answer<ResultMassage>((ok, ng) => api.CheckBoxLimit(ok, ng)).Result);
        s.BoxLimit = me.Kaiju.Count;
        Assert.Equal("1", Answer<ResultMassage>((ok, ng) => api.CheckBoxLimit(ok, ng)).Result);

        Answer<ResultMassage>((ok, ng) => api.AddBox(ok, ng));
        Assert.Equal((40, 5), (s.GoldPoint, s.BoxLimitAdd));
        Assert.Equal("0", Answer<ResultMassage>((ok, ng) => api.CheckBoxLimit(ok, ng)).Result);
        s.GoldPoint = 9;
        Assert.Equal("short gold point", Refusal<ResultMassage>((ok, ng) => api.AddBox(ok, ng)).ErrorMessage);
        s.GoldPoint = 10;
        s.BoxLimit = 195;
        Assert.Equal("over monster box", Refusal<ResultMassage>((ok, ng) => api.AddBox(ok, ng)).ErrorMessage);
    }
}
