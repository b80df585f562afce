using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using UnityEngine;
using Xunit;

public class GachaTests : GameFixture
{
    GachaMaster Master(int id) => Server.Masters.Get<GachaMaster>("gacha_master").First(g => g.GachaMasterId == id);

    [Fact]
    public void GachaRollsPayInTheGachaItemAndAnswerOwnedMonstersOnce()
    {
        GameApi api = NewGameApi();
        User user = LogIn(api);
        var state = Server.State.ByUserId(user.UserId);
        state.User.UserStatus.FriendPoint = 250;

        UserKaiju[] drawn = Answer<UserKaiju[]>((ok, ng) => api.GachaRoll(1, 1, 42, ok, ng));
        Assert.Contains(drawn[0].KaijuMasterId, Server.Masters.Get<GachaMonsterMaster>("gacha_monster_master").Where(m => m.GachaMasterId == 1).Select(m => m.KaijuMasterId));
        Assert.Equal(150, state.User.UserStatus.FriendPoint);
        Assert.Equal("nonce error", Refusal<UserKaiju[]>((ok, ng) => api.GachaRoll(1, 1, 42, ok, ng)).ErrorMessage);

        // Variable gacha: Price per roll, in opal; its total-limit count then reports the rolls used.
        Assert.Equal(3, Answer<UserKaiju[]>((ok, ng) => api.GachaRollSpecial(3, "RollLimit", 43, ok, ng)).Length);
        Assert.Equal(50 - 15, state.User.UserStatus.GoldPoint);
        Assert.Equal(3, Answer<System.Collections.Generic.Dictionary<string, int>>((ok, ng) => api.GetUserGachaLimitCount(2, ok, d => ng((ErrorResult)d["error"])))["limit"]);

        GachaWithItemResult bonus = Answer<GachaWithItemResult>((ok, ng) => api.GachaRollWithItem(2, "RollBonus", 44, ok, ng));
        Assert.Equal(2, bonus.userKaijuList.Length);
        Assert.Equal(10001, bonus.itemList[0]["item_master_id"]);
        Assert.Equal(user.UserId, bonus.userKaijuList[0].UserId);
    }

    [Fact]
    public void AnUndrawnLimitedGachaIsRefusedWithTheStringScene4Matches()
    {
        GameApi api = NewGameApi();
        LogIn(api);
        Assert.Equal("user_gacha_limit is null", Refusal<System.Collections.Generic.Dictionary<string, int>>((ok, ng) => api.GetUserGachaLimitCount(2, ok, d => ng((ErrorResult)d["error"]))).ErrorMessage);
        Assert.Equal("user_gacha_limit_day is null", Refusal<long>((ok, ng) => api.GetUserGachaLimitDayCount(2, "", ok, ng)).ErrorMessage);
    }

    static Scene4 Scene4With(int boxLimit, long owned, int gold, UserItemList[] items)
    {
        var go = new GameObject("Scene4");
        go.SetActive(false);
        Scene4 scene = go.AddComponent<Scene4>();
        var user = new User { TotalBoxLimit = boxLimit, UserStatus = new UserStatus { GoldPoint = gold, FriendPoint = 300 } };
        typeof(Scene4).GetProperty("user").SetValue(scene, user);
        Set(scene, "userKaijuCount", owned);
        Set(scene, "userItemList", items);
        return scene;
    }

    [Theory]
    [InlineData(50, 40, 50, 10)]  // space 10, opal for 10: the master's RollCount
    [InlineData(50, 47, 50, 3)]   // box space limits
    [InlineData(50, 40, 14, 2)]   // opal limits, rounded down
    [InlineData(50, 52, 50, 0)]   // over the box: none
    public void AVariableGachaRollsWhatBoxSpaceAndCurrencyAllow(int boxLimit, long owned, int gold, int expected)
    {
        Scene4 scene = Scene4With(boxLimit, owned, gold, new UserItemList[0]);
        Assert.Equal(expected, scene.GetMaxRollCount(Master(2)));
    }

    [Fact]
    public void AFixedGachaCostsItsPriceOnceAndRollsItsCount()
    {
        var getPrice = typeof(Scene4).GetMethod("GetPrice", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.Equal(25, getPrice.Invoke(null, new object[] { Master(2), 5 }));
        Assert.Equal(10, getPrice.Invoke(null, new object[] { Master(3), 2 }));
        Scene4 scene = Scene4With(50, 49, 0, new UserItemList[0]);
        Assert.Equal(2, scene.GetMaxRollCount(Master(3)));
        Assert.Equal(0, scene.GetRollCount(Master(3), scene.GetItemNum(Master(3).ItemMasterId)));
    }

    [Fact]
    public void ItemCountsComeFromTheStatusOrTheItemListAndAreUnknownUntilLoaded()
    {
        Scene4 scene = Scene4With(50, 0, 7, new[] { new UserItemList { ItemMasterId = 80001, Num = 4 } });
        Assert.Equal(7, scene.GetItemNum(20001));
        Assert.Equal(300, scene.GetItemNum(40001));
        Assert.Equal(4, scene.GetItemNum(80001));
        Assert.Equal(0, scene.GetItemNum(80101));
        Set(scene, "userItemList", null);
        Assert.Equal(-1, scene.GetItemNum(20001));
        var isShowItem = typeof(Scene4).GetMethod("IsShowItem", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.True((bool)isShowItem.Invoke(null, new object[] { Master(3) }));
        Assert.False((bool)isShowItem.Invoke(null, new object[] { Master(2) }));
    }
}
