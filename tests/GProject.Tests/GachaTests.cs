using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using UnityEngine;
using Xunit;

public class GachaTests : GameFixture
{
    GachaMaster Master(int id) => Server.Masters.Get<GachaMaster>("gacha_master").First(g => g.GachaMasterId == id);

    /// <summary>The gacha screen with what a roll touches: its masters, the effect and result screens, the kaiju view and the header.</summary>
    Scene4 GachaScreen()
    {
        var go = Obj("Scene4", null, false);
        var effect = Make<Scene4_1>(Obj("Scene4-1"), "skipButton", new[] { Obj("skip0"), Obj("skip1") }, "effectObj", new GameObject[0], "multiAnimObj", new GameObject[0],
            "delaySE", new float[0], "SSParentObj", Obj("ss"));
        Scene4 scene = Make<Scene4>(go, "gachaList", Obj("list").AddComponent<ButtonList>(), "effectScript", effect, "resultScript", Obj("Scene4-2").AddComponent<Scene4_2>(), "p4KaijuViewObj", Obj("view"));
        scene.enabled = false; // the scene controller runs it; its Start (the gacha list) is not under test
        go.SetActive(true);
        // Each master property is filled straight from the server's table, so the screen sees the
        // same rows the server rolls from.
        foreach (var (property, table) in new[] { ("gachaMasterData", "gacha_master"), ("gachaLimitMasterData", "gacha_limit_master"), ("kaijuMasterData", "kaiju_master"),
            ("kaijuLevelMasterData", "kaiju_level_master"), ("characterMasterData", "character_master") })
            typeof(Scene4).GetProperty(property).SetValue(scene, Server.Masters.Tables[table]);
        var header = Obj("Header");
        Make<Header>(header, "goldLabel", Label(header, "gold"), "staminaLabel", Label(header, "st"), "stGauge", Obj("g", header).AddComponent<UISprite>(), "stMaxEffect", Obj("max", header));
        return scene;
    }

    [Fact]
    public void Scene4RollsWhatBoxAndOpalAllowAndShowsTheDrawnMonstersWithTheirMasters()
    {
        GameApi api = BootTitle();
        var p = Server.State.ByUserId(api.userData.User.UserId);
        // 22 gold at 5 a roll allows four rolls: 4 × 5 = 20, leaving the 2 that the later
        // assertions check.
        p.User.UserStatus.GoldPoint = 22;
        Scene4 scene = GachaScreen();
        RunCoroutine((System.Collections.IEnumerator)Call(scene, "GetUserData", (System.Action)(() => { })));
        Assert.Equal(10, scene.userRollLimit[2]); // never drawn: "user_gacha_limit is null" leaves the whole limit

        scene.ExeGacha(Master(2), false);
        Assert.True(EngineLoop.RunUntil(() => !scene.p4KaijuViewObj.activeSelf, 600), "the draw was not shown");
        var drawn = (UserKaiju[])Get(scene.resultScript, "resultKaijuArray");
        Assert.Equal(4, drawn.Length);
        // Every drawn kaiju must exist in the server's record of the user, so the roll went
        // through the server.
        Assert.All(drawn, k => Assert.Contains(p.Kaiju, x => x.KaijuId == k.KaijuId));
        // Masters are compared as sorted distinct ids, since two draws may share a master and
        // order is not part of the check.
        Assert.Equal(drawn.Select(k => k.KaijuMasterId).Distinct().OrderBy(i => i), ((KaijuMaster[])Get(scene.resultScript, "kaijuMasterArray")).Select(m => m.KaijuMasterId).OrderBy(i => i));
        Assert.Equal(2, api.userData.User.UserStatus.GoldPoint);
        Assert.True(EngineLoop.RunUntil(() => GameObject.Find("gold").GetComponent<UILabel>().text == "2", 120), "header");

        RunCoroutine((System.Collections.IEnumerator)Call(scene, "GetUserData", (System.Action)(() => { })));
        // The four rolls come off the limit of 10 once the refresh reads the server's
        // user_gacha_limit: 10 − 4 = 6.
        Assert.Equal(6, scene.userRollLimit[2]);
    }

    [Fact]
    public void ADrawIsShownEvenWhenTheUserRefreshAfterItFails()
    {
        GameApi api = BootTitle();
        Server.State.ByUserId(api.userData.User.UserId).User.UserStatus.GoldPoint = 22;
        Scene4 scene = GachaScreen();
        RunCoroutine((System.Collections.IEnumerator)Call(scene, "GetUserData", (System.Action)(() => { })));
        scene.ExeGacha(Master(2), false);
        Set(api, "apiHost", "http://127.0.0.1:1"); // the connection drops once the draw is sent
        Assert.True(EngineLoop.RunUntil(() => !scene.p4KaijuViewObj.activeSelf, 600), "the draw was not shown");
        Assert.Equal(4, ((UserKaiju[])Get(scene.resultScript, "resultKaijuArray")).Length);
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
    [InlineData(50, 40, 14, 2)]   // opal limits, rounded down
    [InlineData(50, 52, 50, 0)]   // over the box: none
    public void AVariableGachaRollsWhatBoxSpaceAndCurrencyAllow(int boxLimit, long owned, int gold, int expected)
    {
        Scene4 scene = Scene4With(boxLimit, owned, gold, new UserItemList[0]);
        // Box limit 50 with 40 owned leaves space for 10, but 14 gold at 5 a roll buys only 2
        // (2.8); with 52 owned there is no space, so 0 whatever the gold.
        Assert.Equal(expected, scene.GetMaxRollCount(Master(2)));
    }

    [Fact]
    public void AFixedGachaCostsItsPriceOnceAndRollsItsCount()
    {
        var getPrice = typeof(Scene4).GetMethod("GetPrice", BindingFlags.NonPublic | BindingFlags.Static);
        // Master 2 charges per roll, 5 rolls costing 25; master 3 gives 10 for its two rolls.
        Assert.Equal(25, getPrice.Invoke(null, new object[] { Master(2), 5 }));
        Assert.Equal(10, getPrice.Invoke(null, new object[] { Master(3), 2 }));
        Scene4 scene = Scene4With(50, 49, 0, new UserItemList[0]);
        // Only one box slot is free (49 of 50), yet the fixed gacha still offers its full count of
        // 2.
        Assert.Equal(2, scene.GetMaxRollCount(Master(3)));
        // With no gold and no items the held count is 0, so not even one roll is affordable.
        Assert.Equal(0, scene.GetRollCount(Master(3), scene.GetItemNum(Master(3).ItemMasterId)));
    }

    [Fact]
    public void ItemCountsComeFromTheStatusOrTheItemListAndAreUnknownUntilLoaded()
    {
        Scene4 scene = Scene4With(50, 0, 7, new[] { new UserItemList { ItemMasterId = 80001, Num = 4 } });
        // Ids 20001 and 40001 read the user's gold (7) and friend points (300), 80001 comes from
        // the item list, and an id absent from the list gives 0.
        Assert.Equal(7, scene.GetItemNum(20001));
        Assert.Equal(300, scene.GetItemNum(40001));
        Assert.Equal(4, scene.GetItemNum(80001));
        Assert.Equal(0, scene.GetItemNum(80101));
        // Without an item list every id, even gold's, reports -1: the counts are unknown until the
        // list has loaded.
        Set(scene, "userItemList", null);
        Assert.Equal(-1, scene.GetItemNum(20001));
        var isShowItem = typeof(Scene4).GetMethod("IsShowItem", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.True((bool)isShowItem.Invoke(null, new object[] { Master(3) }));
        Assert.False((bool)isShowItem.Invoke(null, new object[] { Master(2) }));
    }
}
