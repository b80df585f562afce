using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Iap;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class ShopTests : GameFixture
{
    /// <summary>The title booted and logged in, with the measurement SDK's user set as Login's DAU does.</summary>
    User Boot()
    {
        BootTitle();
        User user = SceneManager.ComManager.User;
        SceneManager.sceneManager.ArtSdkLtvCode.DAU(user);
        return user;
    }

    PaymentItems Payment(int age, long used)
    {
        var go = new GameObject("PaymentItems");
        go.AddComponent<StorePlugin>();
        PaymentItems pay = go.AddComponent<PaymentItems>();
        Set(pay, "scroll", new GameObject("scroll").AddComponent<UIScrollView>());
        var grid = new GameObject("grid");
        grid.AddComponent<BoxCollider>();
        Set(pay, "shopList", grid.AddComponent<UIGrid>());
        Set(pay, "shopBonusList", new ShopBonusMaster[0]);
        Set(pay, "shopBonusDetailList", new ShopBonusDetailMaster[0]);
        Set(pay, "userAge", age);
        Set(pay, "useMonthly", used);
        Set(pay, "OnClose", (Action)(() => { }));
        bool loaded = false;
        Call(pay, "loadPaymentItems", Server.Masters.Get<PaymentItemMaster>("payment_item_master"), (Action)(() => loaded = true));
        Assert.True(EngineLoop.RunUntil(() => loaded, 120), "no products");
        return pay;
    }

    [Fact]
    public void APurchaseSyncsAndCountsOnlyWhenTheStoreSaysPaid()
    {
        User user = Boot();
        PaymentItems pay = Payment(10, 5000);
        var item = ((List<PaymentItems.PaymentItemData>)Get(pay, "paymentItemList"))[0];
        Assert.Equal(120, item.price);

        pay.ExePayment(item);
        EngineLoop.RunUntil(() => false, 30);
        Assert.Equal(5000L, Get(pay, "useMonthly"));

        ArtStandIn.Events.Clear();
        StoreStandIn.NextPurchaseResult = "completed";
        pay.ExePayment(item);
        Assert.True(EngineLoop.RunUntil(() => (long)Get(pay, "useMonthly") == 5120 && ArtStandIn.Events.Any(e => e.Contains("_price=120")), 300));
        Assert.Contains(ArtStandIn.Events, e => e.Contains("sendLtv 1276") && e.Contains("" + user.UserId));
    }

    [Fact]
    public void ProductsOverTheMonthlyCapAreNotShown()
    {
        Boot();
        PaymentItems pay = Payment(15, 4900);
        bool cancelled = false;
        Set(pay, "CancelShowFunc", (Action)(() => cancelled = true));
        pay.ShowPaymentItems();
        Assert.True(cancelled);
    }

    [Theory]
    [InlineData(20, 100000, -1)]
    [InlineData(19, 5000, 15000)]
    [InlineData(16, 0, 20000)]
    [InlineData(15, 1200, 3800)]
    [InlineData(12, 6000, 0)]
    public void TheMonthlyCapFollowsTheAge(int age, long used, long expected)
    {
        var pay = new GameObject("p").AddComponent<PaymentItems>();
        Set(pay, "userAge", age);
        Set(pay, "useMonthly", used);
        Assert.Equal(expected, Call(pay, "GetLimitMoney"));
    }

    [Theory]
    [InlineData(20001205, 23)]
    [InlineData(20000601, 24)]
    [InlineData(20000602, 23)]
    public void TheAgeCountsOnlyBirthdaysAlreadyPassed(int birthday, int age)
    {
        Boot().CurrentServerTime = new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Local);
        var shop = new GameObject("Scene6_50").AddComponent<Scene6_50>();
        Assert.Equal(age, shop.GetType().GetMethod("GetAgeFromBirthday", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int) }, null).Invoke(shop, new object[] { birthday }));
    }

    [Fact]
    public void ShopItemsAreBoughtInTheChosenCurrencyAndLimitedOnesOnlySellNumTimes()
    {
        GameApi api = NewGameApi();
        var p = Server.State.ByUserId(LogIn(api).UserId);
        Answer<ResultMassage>((ok, ng) => api.BuyItem(1, ShopItem.OPAL, ok, ng));
        Answer<ResultMassage>((ok, ng) => api.BuyItem(1, ShopItem.COIN, ok, ng));
        Assert.Equal(50 - 5, p.User.UserStatus.GoldPoint);
        Assert.Equal(10000 - 1000, p.User.UserStatus.MoneyPoint);
        Assert.Equal(5 + 2, p.Items[10001]);

        Assert.Equal(0, Answer<long>((ok, ng) => api.GetBuyCount(2, ng, ok)));
        Answer<ResultMassage>((ok, ng) => api.BuyItem(2, ShopItem.OPAL, ok, ng));
        Assert.Equal(45 - 3, p.User.UserStatus.GoldPoint);
        Assert.Equal(1, Answer<long>((ok, ng) => api.GetBuyCount(2, ng, ok)));
        Assert.Equal("Item exceeds a predetermined number of times.", Refusal<ResultMassage>((ok, ng) => api.BuyItem(2, ShopItem.OPAL, ok, ng)).ErrorMessage);
    }

    UserPresent Present(GameServerStub.PlayerState p, int days) 
    {
        var present = new UserPresent { UserId = p.User.UserId, PresentId = Server.State.NextId(), RewardGroupMasterId = 2, LimitTime = DateTime.Now.AddDays(days) };
        p.Presents.Add(present);
        return present;
    }

    [Fact]
    public void PresentsArePagedAndClaimedIntoTheItems()
    {
        GameApi api = NewGameApi();
        var p = Server.State.ByUserId(LogIn(api).UserId);
        var first = Present(p, 30);
        for (int i = 0; i < 11; i++) Present(p, 30);
        Assert.Equal(12, Answer<long>((ok, ng) => api.GetPresentCount(ok, ng)));
        Assert.Equal(2, Answer<UserPresent[]>((ok, ng) => api.GetPresentList(2, 10, ok, ng)).Length);

        Answer<ResultMassage>((ok, ng) => api.AddPresent(new List<string> { "" + first.PresentId }, ok, ng));
        Assert.Equal(5 + 2, p.Items[10001]);
        Assert.Equal(11, Answer<long>((ok, ng) => api.GetPresentCount(ok, ng)));

        var pager = (Dictionary<string, int>)Call(new GameObject("list").AddComponent<PresentList>(), "GetPager", 2, 11);
        Assert.Equal(new[] { 10, 2, 1 }, new[] { pager["skip"], pager["lastPage"], pager["isLast"] });
    }

    [Fact]
    public void AnExpiredPresentOrOneOverTheHoldingLimitIsRefusedAndKept()
    {
        GameApi api = NewGameApi();
        var p = Server.State.ByUserId(LogIn(api).UserId);
        var old = Present(p, -1);
        Assert.Equal("pressent time over", Refusal<ResultMassage>((ok, ng) => api.AddPresent(new List<string> { "" + old.PresentId }, ok, ng)).ErrorMessage);
        p.Items[10001] = 98;
        var full = Present(p, 30);
        Assert.Equal("item max error:10001", Refusal<ResultMassage>((ok, ng) => api.AddPresent(new List<string> { "" + full.PresentId }, ok, ng)).ErrorMessage);
        Assert.Equal(98, p.Items[10001]);
        Assert.Equal(2, p.Presents.Count);
    }

    [Fact]
    public void UsingAnItemSpendsOneAndRecoversStamina()
    {
        GameApi api = NewGameApi();
        var p = Server.State.ByUserId(LogIn(api).UserId);
        p.Items[50101] = 2;
        p.User.UserStatus.St = 0;
        Assert.Contains(Answer<UserItemList[]>((ok, ng) => api.GetUserItemList(ok, ng)), i => i.ItemMasterId == 50101 && i.Num == 2);
        Answer<ResultMassage>((ok, ng) => api.UseItem(50101, ok, ng));
        Assert.Equal(p.User.UserStatus.MaxSt, p.User.UserStatus.St);
        Answer<ResultMassage>((ok, ng) => api.UseItemNew(50101, 1, ok, ng));
        Assert.Equal(0, p.Items[50101]);
        Refusal<ResultMassage>((ok, ng) => api.UseItemNew(50101, 1, ok, ng));
    }
}
