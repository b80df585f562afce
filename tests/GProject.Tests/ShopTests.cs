/*
 * Tests the shop, the paid-payment tab, the age prompt, the present box and the item list by
 * building each scene's objects by hand and driving them against the server state. Every test
 * boots through BootTitle and wires components with Make, which takes a list of field names, each
 * followed by its value. It then pumps the engine with Run or EngineLoop.RunUntil before reading
 * any label. Dialog text is read from the dialog manager's private common dialog, and its OK press
 * is simulated. Setup changes go straight into Server.State so that each case starts from a known
 * player.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Iap;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class ShopTests : GameFixture
{
    /// <summary>
    /// Walks from the dialog manager's private static instance to its commonDialog field by
    /// reflection. The getter re-reads both on every access.
    /// </summary>
    static CommonDialog Common => (CommonDialog)Get(typeof(DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "commonDialog");

    static string Dialog() => ((UILabel)Get(Common, "bodyLabel")).text;

    static void PressOk()
    {
        // Executing the button's onClick delegates stands in for a real press. The Run that
        // follows lets the resulting request and dialog settle before the next assert.
        EventDelegate.Execute(((UIButton)Get(Common, "okButton")).onClick);
        Run();
    }

    /// <summary>
    /// A present row keeps its button in a field. Any other row uses its first child UIButton,
    /// which for ShopRow is the "Button" child, and then its private OnClick is called.
    /// </summary>
    static void Click(Component row) => Call(row is PresentInfo present ? present.Button : row.GetComponentInChildren<UIButton>(), "OnClick");

    static UIGrid Grid(string name)
    {
        var go = Obj(name);
        go.AddComponent<BoxCollider>();
        return go.AddComponent<UIGrid>();
    }

    static ShopItem[] Rows(UIGrid grid) => grid.GetComponentsInChildren<ShopItem>();

    /// <summary>The shop row prefab: name, prices, currency marks, icons and its buy button.</summary>
    static GameObject ShopRow()
    {
        var row = Obj("ShopItem", null, false);
        Obj("Button", row).AddComponent<UIButton>();
        // Each string names a ShopItem field and is followed by the object assigned to it.
        Make<ShopItem>(row, "ItemName", Label(row, "name"), "Price", Label(row, "price"), "SpecialPrice", Label(row, "special"), "TextTime", Label(row, "time"),
            "TextLimit", Label(row, "limit"), "ItemNum", Label(row, "num"), "Coin", Obj("coin", row), "Opal", Obj("opal", row), "NewIcon", Obj("new", row),
            "icon", Obj("icon", row).AddComponent<UISprite>(), "iconFrame", Obj("frame", row).AddComponent<UISprite>(), "paymentIcon", Obj("pay", row).AddComponent<UISprite>(),
            "saleObj", Obj("sale", row), "saleNameLabel", Label(row, "saleName"), "saleDetailLabel", Label(row, "saleDetail"));
        return row;
    }

    static Header HeaderObj()
    {
        var go = Obj("Header", null, false);
        return Make<Header>(go, "goldLabel", Label(go, "gold"), "staminaLabel", Label(go, "st"), "stGauge", Obj("g", go).AddComponent<UISprite>(), "stMaxEffect", Obj("max", go));
    }

    [Fact]
    public void TheShopShowsARowPerCurrencyBuysInTheChosenOneAndSaysWhenALimitedOfferIsSoldOut()
    {
        GameApi api = BootTitle();
        UIGrid list = Grid("list"), limited = Grid("limited");
        ShopItems shop = Make<ShopItems>(Obj("ShopItems"), "ShopItemPF", ShopRow(), "ShopItemLimitPF", ShopRow(), "scroll", Obj("scroll").AddComponent<UIScrollView>(),
            "shopList", list, "shopLimitedList", limited);
        Run();
        // Tab 1 lists an opal-priced row at 5 followed by a coin row at 1000. The Opal and Coin
        // marks show which currency a click will spend.
        shop.ShowItemsForTab(1);
        ShopItem[] rows = Rows(list);
        Assert.Equal(new[] { "5", "1000" }, rows.Select(r => r.Price.text));
        Assert.True(rows[0].Opal.activeSelf && rows[1].Coin.activeSelf);

        Click(rows[1]);
        Assert.Equal("Awake Stoneを1000で購入しますか？", Dialog());
        PressOk();
        Assert.Equal("購入しました。", Dialog());
        // The player starts with 10000 MoneyPoint, so one purchase at 1000 leaves 9000.
        Assert.Equal(10000 - 1000, SceneManager.ComManager.User.UserStatus.MoneyPoint);

        shop.ShowItemsForTab(2);
        Run();
        ShopItem offer = Rows(limited).Single();
        Assert.Equal("一日1個買えます", offer.TextLimit.text);
        // This buys item 2 with opal straight through the API before the click. The list still
        // offers it, but the one-a-day allowance is already spent, so the server refuses the
        // purchase after the confirmation.
        Answer<ResultMassage>((ok, ng) => api.BuyItem(2, ShopItem.OPAL, ok, ng)); // bought meanwhile on another device
        Click(offer);
        Assert.Equal("Awake Stone Setを3で購入しますか？", Dialog());
        PressOk();
        Assert.Equal("既に購入上限に達しているため購入できません。", Dialog());
    }

    /// <summary>A visit to the shop's payment tab: Scene6_50 with its PaymentItems, run until the products are listed.</summary>
    static UIGrid PaymentShop()
    {
        UIGrid grid = Grid("payments");
        var go = Obj("PaymentItems");
        go.AddComponent<StorePlugin>();
        var pay = Make<PaymentItems>(go, "ShopItemPF", ShopRow(), "scroll", Obj("scroll").AddComponent<UIScrollView>(), "shopList", grid);
        Make<Scene6_50>(Obj("Scene6_50"), "paymentItems", pay, "shopType", Obj("tabs", null, false).AddComponent<Tab>(), "scrollObj", Obj("lists"));
        // RunUntil gives up after its 600 limit, and the message makes a shop that never lists
        // products easy to spot.
        Assert.True(EngineLoop.RunUntil(() => Rows(grid).Length > 0, 600), "no products");
        return grid;
    }

    [Fact]
    public void APaidPurchaseCreditsThePacksOpalAndItsPriceCountsAgainstTheAgesMonthlyCap()
    {
        GameApi api = BootTitle();
        User user = api.userData.User;
        SceneManager.sceneManager.ArtSdkLtvCode.DAU(user);
        var p = Server.State.ByUserId(user.UserId);
        // The birthday is an integer with the year times 10000 plus month and day, so 101 is the
        // first day of the year. Fifteen years before the server's year therefore makes the user
        // 15 already.
        p.Birthday = (user.CurrentServerTime.Year - 15) * 10000 + 101; // 15: 5000 a month
        // The prices are keyed by product id. They fix the listed order at 1200 then 4000, and
        // 4000 is already within the 5000 cap.
        StoreStandIn.Prices["jp.co.ixvorio.godzilla.gopal1"] = 1200;
        StoreStandIn.Prices["jp.co.ixvorio.godzilla.gopal2"] = 4000;
        Header header = HeaderObj();
        header.gameObject.SetActive(true);
        UIGrid grid = PaymentShop();
        Assert.Equal(new[] { 1200, 4000 }, Rows(grid).Select(r => r.PaymentData.price));
        ShopItem pack = Rows(grid)[0];
        Assert.EndsWith("まで増量中", pack.saleNameLabel.text); // its shop bonus is running
        // The credited amount is the pack's own opal plus the bonus count shown in the sale detail
        // label.
        int opal = p.User.UserStatus.GoldPoint, credited = pack.PaymentData.opalNum + int.Parse(pack.saleDetailLabel.text);
        UILabel gold = (UILabel)Get(header, "goldLabel");
        Assert.Equal("" + opal, gold.text);

        ArtStandIn.Events.Clear();
        // The store does not report a completed payment here. The checks that follow show that
        // nothing changes: no dialog, the same two rows, no opal, no monthly spend and no price
        // event.
        Click(pack); // the store says not paid
        Run(30);
        Assert.False(DialogManager.CheckAnyDialogShowing());
        Assert.Equal(2, Rows(grid).Length);
        Assert.Equal(opal, p.User.UserStatus.GoldPoint);
        Assert.Equal(0, Answer<long>((ok, ng) => api.GetCoinMonthly(ok, ng)));
        Assert.DoesNotContain(ArtStandIn.Events, e => e.Contains("_price="));

        // From this click on, the store reports the purchase as completed.
        StoreStandIn.NextPurchaseResult = "completed";
        Click(pack);
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "購入されたアイテムは自動で反映されています。", 300), "not bought");
        Assert.Equal(opal + credited, p.User.UserStatus.GoldPoint); // the pack's opal and its bonus
        Run(30); // the header asks for the user once more
        Assert.Equal("" + (opal + credited), gold.text);
        // After payment the server has counted the 1200 toward this month's spend.
        Assert.Equal(1200, Answer<long>((ok, ng) => api.GetCoinMonthly(ok, ng)));
        Assert.Contains(ArtStandIn.Events, e => e.Contains("_price=1200"));
        // The LTV event must carry this user's id.
        Assert.Contains(ArtStandIn.Events, e => e.Contains("sendLtv 1276") && e.Contains("" + user.UserId));
        PressOk();

        UnityEngine.Object.Destroy(GameObject.Find("PaymentItems"));
        UnityEngine.Object.Destroy(GameObject.Find("Scene6_50"));
        // Destroy takes effect at the end of a frame, so one frame is run before the scene is
        // rebuilt.
        Run(1);
        // 5000 minus 1200 leaves 3800, which is below the 4000 pack, so only the 1200 pack is
        // offered.
        grid = PaymentShop(); // the next visit: 3800 left, so the 4000 pack is not listed
        Assert.Equal(new[] { 1200 }, Rows(grid).Select(r => r.PaymentData.price));
    }

    [Fact]
    public void ABirthdayNotSavedForANetworkErrorIsAskedForAgain()
    {
        GameApi api = BootTitle();
        var p = Server.State.ByUserId(api.userData.User.UserId);
        var go = Obj("PaymentItems");
        go.AddComponent<StorePlugin>();
        var pay = Make<PaymentItems>(go, "ShopItemPF", ShopRow(), "scroll", Obj("scroll").AddComponent<UIScrollView>(), "shopList", Grid("payments"));
        var lists = Obj("lists", null, false);
        // The three scroll lists are created with the labels "2000", "1" and "1" as the birthday
        // they submit.
        var shop = Make<Scene6_50>(Obj("Scene6_50"), "paymentItems", pay, "shopType", Obj("tabs", null, false).AddComponent<Tab>(), "scrollObj", lists,
            "scrollList", new[] { "2000", "1", "1" }.Select(d => Make<ScrollList>(Obj("s"), "labelScript", Label(Obj("l"), d))).ToArray());
        // Copies each label's name into its text so that the scroll lists show those values.
        foreach (var l in shop.scrollList) l.labelScript.text = l.labelScript.name;
        // The lists becoming active means the age prompt opened, because this player has no
        // birthday stored.
        Assert.True(EngineLoop.RunUntil(() => lists.activeSelf, 600), "age dialog");
        // Port 1 on the loopback address refuses connections, so the birthday save fails.
        Set(api, "apiHost", "http://127.0.0.1:1"); // the connection drops
        shop.OnClickBirthDay();
        PressOk();
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "通信環境の良いところで再度お試しください", 600), "no error");
        PressOk();
        Assert.True(EngineLoop.RunUntil(() => lists.activeSelf, 600), "the age dialog did not come back");
        // The failed save left the server's birthday at 0.
        Assert.Equal(0, p.Birthday);
    }

    [Theory]
    [InlineData(20, 100000, -1)]
    [InlineData(16, 0, 20000)]
    [InlineData(15, 6000, 0)]
    public void TheMonthlyCapFollowsTheAge(int age, long used, long expected)
    {
        var pay = new GameObject("p").AddComponent<PaymentItems>();
        // The private fields are set directly, so no scene or server is involved in this test.
        Set(pay, "userAge", age);
        Set(pay, "useMonthly", used);
        // Traced through the cases: age 20 gets -1 even with 100000 used. Age 16 with nothing used
        // gets 20000. Age 15 with 6000 used against a 5000 cap gets 0 rather than a negative
        // number.
        Assert.Equal(expected, Call(pay, "GetLimitMoney"));
    }

    [Theory]
    [InlineData(20001205, 23)]
    [InlineData(20000601, 24)]
    public void TheAgeCountsOnlyBirthdaysAlreadyPassed(int birthday, int age)
    {
        // The server time is fixed, so a birthday later in the year than that time still counts
        // one year fewer, while a birthday on the same day counts.
        BootTitle().userData.User.CurrentServerTime = new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Local);
        var shop = new GameObject("Scene6_50").AddComponent<Scene6_50>();
        // GetAgeFromBirthday is private and takes an int, so it is looked up by that exact
        // signature.
        Assert.Equal(age, shop.GetType().GetMethod("GetAgeFromBirthday", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int) }, null).Invoke(shop, new object[] { birthday }));
    }

    /// <summary>The present box: pager, the row prefab, the reward and holding-limit dialogs.</summary>
    PresentList PresentScreen()
    {
        var top = Obj("Scene6_30", null, false);
        var reward = Obj("PresentResult", top, false);
        var result = Make<RewardDialog>(reward, "dialogName", "PresentResult", "titleLabel", Label(reward, "title"), "descriptionLabel", Label(reward, "desc"), "iconImage", Obj("icon", reward).AddComponent<UISprite>(),
            "itemNumLabels", new[] { Label(reward, "n") }, "body", Obj("body", reward).AddComponent<UIScrollView>(), "TextCollider", Obj("tc", reward).AddComponent<BoxCollider>());
        DialogManager.AddDialog(Make<Dialog2>(Obj("LimitDialog", top, false), "dialogName", "LimitDialog"));
        var row = Obj("PresentItem"); // a prefab: instances come out active
        var iconSlot = Obj("slot", row);
        Make<PresentInfo>(row, "From", Label(row, "from"), "MainText", Label(row, "text"), "Limit", Label(row, "limit"), "Button", Obj("Button", row).AddComponent<UIButton>(),
            "IconSample", new[] { Obj("sample", iconSlot).AddComponent<UISprite>() }, "IconObj", new[] { iconSlot }, "num", new[] { Label(row, "num") });
        var scroll = Obj("scroll", top);
        scroll.AddComponent<UIPanel>();
        var limitSlot = Obj("limitSlot", top);
        var list = Make<PresentList>(Obj("list", top), "PresentResult", result, "Next", Obj("next", top).AddComponent<UIButton>(), "Back", Obj("back", top).AddComponent<UIButton>(),
            "PageText", Label(top, "page"), "NoPresent", Label(top, "none"), "presentItem", row, "header", HeaderObj(), "scrollView", scroll.AddComponent<UIScrollView>(),
            "parent", Obj("grid", top).AddComponent<UIGrid>(), "allGetButton", Obj("all", top).AddComponent<UIButton>(), "limitDialogText", Label(top, "limitText"),
            "limitDialogIconObj", new[] { limitSlot }, "limitDialogIconParent", new[] { limitSlot }, "limitDialogSprite", new[] { Obj("ls", limitSlot).AddComponent<UISprite>() },
            "limitDialogItemNum", new[] { Label(limitSlot, "ln") });
        // The screen is activated only once every field is wired, and Run then loads the present
        // list from the server.
        top.SetActive(true);
        Run();
        return list;
    }

    UserPresent Present(GameServerStub.PlayerState p, int days)
    {
        // Every present uses reward group 2, which these tests read as two of item 10001 named
        // "Login day 2". A negative days value gives a present that has already expired.
        var present = new UserPresent { UserId = p.User.UserId, PresentId = Server.State.NextId(), RewardGroupMasterId = 2, LimitTime = DateTime.Now.AddDays(days) };
        p.Presents.Add(present);
        return present;
    }

    PresentInfo[] PresentRows(PresentList list) => list.parent.GetComponentsInChildren<PresentInfo>();

    [Fact]
    public void ThePresentBoxPagesByTenAndAClaimedPresentIsShownAndLeavesTheList()
    {
        var p = Server.State.ByUserId(BootTitle().userData.User.UserId);
        // Eleven presents at ten per page give two pages, and the second page holds the single
        // extra present.
        for (int i = 0; i < 11; i++) Present(p, 30);
        PresentList list = PresentScreen();
        Assert.Equal("1 / 2", list.PageText.text);
        Assert.Equal(10, PresentRows(list).Length);
        Assert.True(list.Next.gameObject.activeSelf);
        list.OnClickNext();
        Run();
        PresentInfo row = PresentRows(list).Single();
        Assert.Equal("Login day 2", row.MainText.text);
        Assert.Equal("×2", row.num[0].text);

        Click(row);
        Run();
        Assert.True(list.PresentResult.IsOnShow());
        Assert.Equal("Login day 2", ((UILabel)Get(list.PresentResult, "titleLabel")).text);
        list.OnClickGetPresent();
        Run();
        Assert.Equal("1 / 1", list.PageText.text);
        // Claiming the eleventh present leaves ten, which fit on one page.
        Assert.Equal(10, PresentRows(list).Length);
        // The player starts with 5 of item 10001, and the claim adds the present's 2.
        Assert.Equal(5 + 2, p.Items[10001]);
    }

    [Fact]
    public void ReceivingAllCreditsEveryPresentAndShowsTheSummary()
    {
        var p = Server.State.ByUserId(BootTitle().userData.User.UserId);
        Present(p, 30);
        Present(p, 30);
        PresentList list = PresentScreen();
        list.OnClickGetAll();
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "プレゼントを一括で\n受け取りました。", 600), "no summary");
        // Each of the two presents adds 2 to the starting 5.
        Assert.Equal(5 + 2 * 2, p.Items[10001]);
        Assert.Empty(PresentRows(list));
        Assert.True(list.NoPresent.gameObject.activeSelf);
    }

    [Fact]
    public void AnExpiredPresentOrOneOverTheHoldingLimitIsRefusedWithItsDialog()
    {
        var p = Server.State.ByUserId(BootTitle().userData.User.UserId);
        var old = Present(p, -1);
        PresentList list = PresentScreen();
        list.OnClickShowDialog(PresentRows(list).Single().gameObject);
        Run();
        Assert.Equal("保存期間を過ぎてしまったため削除されました。", Dialog());

        p.Presents.Remove(old);
        // At 98, adding the present's 2 goes over the holding limit, so the claim is refused and
        // the count stays at 98.
        p.Items[10001] = 98;
        Present(p, 30);
        // The list is reloaded so the client sees the server-side changes made above.
        list.LoadPresentList();
        Run();
        list.OnClickShowDialog(PresentRows(list).Single().gameObject);
        Run();
        Assert.StartsWith("[c][ff0000]【Awake Stone S】[-][/c]は所持上限に達しているため受け取れません。", list.limitDialogText.text);
        Assert.Equal(98, p.Items[10001]);
    }

    [Fact]
    public void UsingAnItemFromTheListSpendsOneAndRecoversStamina()
    {
        var p = Server.State.ByUserId(BootTitle().userData.User.UserId);
        p.Items[50101] = 2;
        // Stamina starts at 0, so the recovery to MaxSt shows clearly after use.
        p.User.UserStatus.St = 0;
        var scene = Make<Scene6_40>(Obj("Scene6_40", null, false), "parentTrans", Obj("grid").AddComponent<UIGrid>().transform, "header", HeaderObj());
        var row = Obj("ItemListItem", null, false);
        row.AddComponent<UIDragScrollView>();
        var use = Obj("use", row).AddComponent<UIButton>();
        // The use button is routed to the scene's OnClickUseItem, so the click goes through the
        // scene's own handler.
        use.onClick.Add(new EventDelegate(scene, "OnClickUseItem"));
        Make<ItemListItem>(row, "nameLabel", Label(row, "name"), "imageSprite", Obj("image", row).AddComponent<UISprite>(), "numLabel", Label(row, "num"), "useButton", use);
        scene.itemPf = row;
        scene.gameObject.SetActive(true);
        Run();
        // Rows are named by item id, which lets a test find them with Find.
        ItemListItem drink = scene.parentTrans.Find("50101").GetComponent<ItemListItem>();
        Assert.Equal("[b]所持数:2/10[/b]", drink.numLabel.text);
        Assert.False(scene.parentTrans.Find("60101").GetComponent<ItemListItem>().useButton.isEnabled);

        Click(drink);
        Assert.Equal("Stamina Drinkを使用しますか？", Dialog());
        PressOk();
        Assert.Equal("Stamina Drinkを使用しました。", Dialog());
        Assert.Equal(SceneManager.ComManager.User.UserStatus.MaxSt, SceneManager.ComManager.User.UserStatus.St);
        PressOk();
        // The row is looked up again after the use, because the check reads its count from the
        // rebuilt list.
        Assert.Equal("[b]所持数:1/10[/b]", scene.parentTrans.Find("50101").GetComponent<ItemListItem>().numLabel.text);
    }
}
