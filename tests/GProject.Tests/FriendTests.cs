/*
 * Friend features of the client against the server stub with two users: the player booted through
 * the title, and a second GameApi that logs in users of its own. Each fact builds by hand only the
 * screen objects it drives, runs the engine, then checks labels, dialog text and the server's
 * state. Boot must come first: it sets api, me and common, which the helpers read, and leaves one
 * friend request from the second user to the player. The player starts with one friend, the
 * server's first user, which the counts below rely on.
 */
using System;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

/// <summary>Friends, requests, search and invite, profile comments and badges: two users on one server stand-in.</summary>
public class FriendTests : GameFixture
{
    /// <summary>
    /// api is the player's client, otherApi the second one.
    /// </summary>
    GameApi api, otherApi;
    User me;
    /// <summary>
    /// The common dialog, whose body Dialog reads and whose OK PressOk taps.
    /// </summary>
    CommonDialog common;

    /// <summary>Starts the title as the Player does, then logs in a second user on its own GameApi, who asks the player for friendship.</summary>
    User Boot()
    {
        api = BootTitle();
        me = api.userData.User;
        // Taken from DialogManager's private static instance.
        common = (CommonDialog)Get(typeof(DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), "commonDialog");
        // A separate GameApi on its own object, so its log-ins do not replace the player's
        // session.
        otherApi = new GameObject("other").AddComponent<GameApi>();
        otherApi.Init(Config.parameter);
        User b = LogIn(otherApi);
        // The second user asks the player; the request stays pending.
        Answer<ResultMassage>((ok, ng) => otherApi.SendFriendRequest(me.UserId, ok, ng));
        return b;
    }

    static UIButton Button(GameObject parent, string name) => Obj(name, parent).AddComponent<UIButton>();

    string Dialog() => ((UILabel)Get(common, "bodyLabel")).text;

    /// <summary>
    /// Runs the OK button's click delegates directly, as one tap.
    /// </summary>
    void PressOk() => EventDelegate.Execute(((UIButton)Get(common, "okButton")).onClick);

    /// <summary>A friend row as the list prefabs have it: name, last login, icon and the three buttons.</summary>
    static GameObject FriendRow(GameObject parent, string name)
    {
        var row = Obj(name, parent);
        // Labels sit under a background object, the path RowLabel follows.
        Label(Obj("bg_name", row), "friendname");
        Label(Obj("bg_lastlogin", row), "lastlogin");
        Make<FriendIcon>(row, "kaijuIcon", Obj("icon", row).AddComponent<UISprite>());
        // All six buttons are present, so each screen finds the one it uses by name through
        // RowButton.
        var hello = Button(row, "FriendHello");
        Make<FriendPoint>(hello.gameObject, "friendPoint", Label(hello.gameObject, "p"), "inviteIcon", Obj("invite", hello.gameObject));
        Button(row, "FriendVisit");
        Button(row, "FriendDelete");
        Button(row, "FriendSearch");
        Button(row, "Accept");
        Button(row, "Reject");
        row.AddComponent<UIDragScrollView>();
        return row;
    }

    /// <summary>Friend top level: FriendController with its dialogs, and the 5-1 list with four slots.</summary>
    FriendList FriendScreen(out FriendController ctrl)
    {
        var top = Obj("Scene5");
        var dialogs = Obj("Dialogs", top);
        // The three dialogs the controller looks up under its Dialogs object.
        foreach (var d in new[] { "FriendDelete", "FriendRequest", "FriendMax" }) Obj(d, dialogs).AddComponent<Dialog2>();
        ctrl = Make<FriendController>(top, "Dialogs", dialogs, "InviteButton", Obj("invite", top), "DeleteFriendItem", FriendRow(top, "delete"), "RequestFriendItem", FriendRow(top, "request"));
        var list = Obj("list", top);
        return Make<FriendList>(list, "friendPointLabel", Label(list, "fp"), "friendNumLabel", Label(list, "fn"), "friendNumLabelOnFriendTop", Label(list, "ft"),
            "Next", Button(list, "next"), "Back", Button(list, "back"), "PageText", Label(list, "page"),
            "FriendObject", Enumerable.Range(0, 4).Select(i => FriendRow(list, "slot" + i)).ToArray());
    }

    /// <summary>
    /// Follows background then label by name; a missing child throws NullReferenceException.
    /// </summary>
    static UILabel RowLabel(GameObject row, string bg, string name) => row.transform.FindChild(bg).FindChild(name).GetComponent<UILabel>();

    /// <summary>
    /// Searches inactive children too; First throws when no button has the name.
    /// </summary>
    static UIButton RowButton(GameObject row, string name) => row.GetComponentsInChildren<UIButton>(true).First(b => b.name == name);

    [Fact]
    public void FriendListShowsFriendsAndGreetsOnceADay()
    {
        User b = Boot();
        // Accepting the pending request gives the player two friends: the first server user and b.
        Answer<ResultMassage>((ok, ng) => api.SetFriendAccept(b.UserId, ok, ng));
        FriendList list = FriendScreen(out _);
        var scene = Obj("Scene5-1").AddComponent<Scene5_1>();
        // Scene5_1 loads its list when the engine runs.
        scene.fl = list;
        Run();
        // Rows are renamed to their friend's user id.
        GameObject row = list.FriendObject.First(r => r.name == "" + b.UserId);
        Assert.Equal("Lv.1 tester", RowLabel(row, "bg_name", "friendname").text);
        Assert.Equal("最終ログイン：0分前", RowLabel(row, "bg_lastlogin", "lastlogin").text);
        Assert.StartsWith("2/", ((UILabel)Get(list, "friendNumLabel")).text);
        // A greeting is worth 10 friend points, shown as +10.
        Assert.Equal("+10", row.GetComponentInChildren<FriendPoint>().friendPoint.text);

        EventDelegate.Execute(RowButton(row, "FriendHello").onClick);
        Run();
        Assert.Equal("あいさつを送信しました", Dialog());
        Assert.Equal("10", ((UILabel)Get(list, "friendPointLabel")).text);
        Assert.False(RowButton(row, "FriendHello").isEnabled);
        // b's server record also gets the 10 points.
        Assert.Equal(10, Server.State.ByUserId(b.UserId).User.UserStatus.FriendPoint);

        // The button is disabled now, so the second greeting is sent straight through
        // OnClickHello.
        list.OnClickHello(row);
        Run();
        Assert.Equal("このフレンドにはすでに挨拶を送信しています", Dialog());

        // The tab entered again reloads the list; one tap greets once.
        scene.Reset();
        Run();
        int sent = 0;
        // Counts greeting requests; returning false lets every request go on.
        WWW.Hold = url => { sent += url.EndsWith("/AddHello") ? 1 : 0; return false; };
        // The other friend's row, not yet greeted, so one tap must send exactly one request.
        EventDelegate.Execute(RowButton(list.FriendObject.First(r => r.activeSelf && r != row), "FriendHello").onClick);
        Run();
        Assert.Equal(1, sent);
    }

    /// <summary>Another user who is (accepted) the player's friend.</summary>
    User NewFriend()
    {
        User u = LogIn(otherApi);
        // The new user asks and the player accepts, so the friendship is complete on both sides.
        Answer<ResultMassage>((ok, ng) => otherApi.SendFriendRequest(me.UserId, ok, ng));
        Answer<ResultMassage>((ok, ng) => api.SetFriendAccept(u.UserId, ok, ng));
        return u;
    }

    [Fact]
    public void DeletingFriendsKeepsTheLastOne()
    {
        User b = Boot();
        // Friends are now the first server user, b and c.
        Answer<ResultMassage>((ok, ng) => api.SetFriendAccept(b.UserId, ok, ng));
        User c = NewFriend();
        FriendList list = FriendScreen(out _);
        list.LoadFriendList();
        Run();
        // c is dropped on the server and the list reloaded: c stays out of it.
        Answer<ResultMassage>((ok, ng) => api.SetFriendReject(c.UserId, ok, ng));
        list.LoadFriendList();
        Run();
        // The friend to delete is picked first, then FriendDelete sends the request.
        list.OnClickFriendDelete(list.FriendObject.First(r => r.name == "" + b.UserId));
        list.FriendDelete();
        Run();
        PressOk();
        // b's server record no longer lists the player.
        Assert.Null(Server.State.ByUserId(b.UserId).Friends.Values.FirstOrDefault(f => f.FriendUserId == me.UserId));
        // Only the first server user is left: one row on one page.
        Assert.Equal("1 / 1", list.PageText.text);
        Assert.Equal(1, list.FriendObject.Count(r => r.activeSelf));

        // Deleting the last friend is refused and the server keeps that one friend.
        list.OnClickFriendDelete(list.FriendObject[0]);
        list.FriendDelete();
        Run();
        Assert.Equal("これ以上フレンドの解除はできません。\nフレンドは一人以上必要です。", Dialog());
        Assert.Single(Server.State.ByUserId(me.UserId).Friends);
    }

    [Fact]
    public void PagerFollowsTheFriendCountWhenTheLastPageEmpties()
    {
        Boot();
        // With the first server user this makes five friends: four on page 1 and one on page 2.
        for (int i = 0; i < 4; i++) NewFriend();
        FriendList list = FriendScreen(out _);
        list.LoadFriendList();
        Run();
        Assert.Equal("1 / 2", list.PageText.text);
        Assert.True(list.Next.gameObject.activeSelf);
        // Paging runs at once, without waiting on the server.
        list.OnClickNext();
        Assert.Equal("2 / 2", list.PageText.text);
        Assert.Equal(1, list.FriendObject.Count(r => r.activeSelf));

        list.OnClickFriendDelete(list.FriendObject[0]);
        list.FriendDelete();
        Run();
        PressOk();
        // Four friends left fit one page, so both paging buttons hide.
        Assert.Equal("1 / 1", list.PageText.text);
        Assert.Equal(4, list.FriendObject.Count(r => r.activeSelf));
        Assert.False(list.Next.gameObject.activeSelf);
        Assert.False(list.Back.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(5, "5分前")]
    [InlineData(60, "1時間前")]
    [InlineData(30 * 1440, "30日前")]
    [InlineData(45 * 1440, "1ヶ月前")]
    public void LastLoginIsShownInMinutesHoursDaysOrMonths(int minutes, string shown)
    {
        // One extra second keeps the age past the whole minute, so the count shown is the row's
        // value and not one less.
        DateTime at = DateTime.Now.AddMinutes(-minutes).AddSeconds(-1);
        Assert.Equal(shown, new GameObject().AddComponent<FriendController>().TimesAgo(at));
        var profile = new GameObject().AddComponent<ProfileCommentController>();
        // The profile's private TimesAgo must give the same text as the friend controller's.
        Assert.Equal(shown, typeof(ProfileCommentController).GetMethod("TimesAgo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(profile, new object[] { at }));
    }

    /// <summary>The 5-2 requests screen: FriendAcceptController with its news tab, FriendAccept with its row template and the footer.</summary>
    FriendAccept RequestScreen(FriendController ctrl, out FriendAcceptController tabs)
    {
        var root = Obj("Scene5-2", ctrl.gameObject);
        var grid = Obj("grid", root).AddComponent<UIGrid>();
        // The footer starts inactive, with the friend badge under it.
        var footer = Obj("footer", root, false);
        var badge = Obj("badge", footer).AddComponent<PrefabResourceComponent>();
        // The news tab's grid lives on an object of its own.
        tabs = Make<FriendAcceptController>(Obj("tabs", root), "noFriendText", Obj("none", root), "news", Make<NewsList>(Obj("news", root, false), "parent", Obj("newsGrid", root).AddComponent<UIGrid>()));
        foreach (var b in new[] { "AcceptButton", "NewsButton" })
        {
            var button = Button(root, b);
            button.gameObject.AddComponent<UISprite>();
            // Both tab buttons are set by name and get a sprite.
            Set(tabs, b, button);
        }
        var accept = Make<FriendAccept>(Obj("accept", root), "parent", grid, "friendNum", Label(root, "num"), "friendMaxText", Label(root, "max"), "scroll", Obj("scroll", root).AddComponent<UIScrollView>(),
            "friendItem", FriendRow(Obj("templates", root, false), "row"), "friendAcceptController", tabs, "friendController", ctrl,
            "footer", Make<Footer>(footer, "notificationFooterLoader", Make<NotificationFooterLoader>(footer, "FriendNotificarionIcon", badge)));
        // Linked back after FriendAccept exists, since FriendAccept takes tabs as one of its
        // fields.
        tabs.accept = accept;
        return accept;
    }

    [Fact]
    public void RequestsScreenAcceptsARequest()
    {
        User b = Boot();
        FriendScreen(out FriendController ctrl);
        FriendAccept accept = RequestScreen(ctrl, out FriendAcceptController tabs);
        // The one pending request from Boot.
        NotificationFooterLoader.FriendRequestCount = 1;
        SceneManager.sceneManager.ChangeParam = "5_5-2*2";
        // Scene5_2 loads the requests screen from the change parameter set just above.
        Obj("Scene5-2s").AddComponent<Scene5_2>().ac = tabs;
        Run();
        // Opening the screen clears the server's request count.
        Assert.Equal(0, Server.State.ByUserId(me.UserId).User.UserCounter.RequestCount);
        // Boot's request is the only row, named by b's user id.
        GameObject row = accept.parent.GetChildList().Single().gameObject;
        Assert.Equal("" + b.UserId, row.name);
        Assert.Equal("受信日：0分前", RowLabel(row, "bg_lastlogin", "lastlogin").text);

        EventDelegate.Execute(RowButton(row, "Accept").onClick);
        Run();
        Assert.Equal("フレンド申請を承認しました", Dialog());
        // Accepting clears the footer's request count.
        Assert.Equal(0, NotificationFooterLoader.FriendRequestCount);
        PressOk();
        Run();
        // With no requests left, the empty text shows.
        Assert.True(tabs.noFriendText.activeSelf);
        Assert.Equal(1, Server.State.ByUserId(b.UserId).Friends[me.UserId].Status);
    }

    [Fact]
    public void RequestOverTheFriendLimitIsRefusedAndCanBeRejected()
    {
        User b = Boot();
        // A limit of 1 is already met by the player's first friend.
        Server.State.ByUserId(me.UserId).User.FriendLimit = 1;
        FriendScreen(out FriendController ctrl);
        FriendAccept accept = RequestScreen(ctrl, out _);
        accept.LoadFriendRequest();
        Run();
        GameObject row = accept.parent.GetChildList().Single().gameObject;
        accept.OnClickAccept(row);
        Run();
        // The refusal leaves the count at one of one and shows the over-limit text.
        Assert.Equal("1/" + me.FriendLimit + "人", accept.friendNum.text);
        Assert.Equal("自分のフレンドが上限いっぱいのためフレンド登録できません", accept.friendMaxText.text);

        accept.OnClickReject(row);
        Run();
        Assert.Equal("フレンド申請を拒否しました", Dialog());
        // Rejecting drops the request from b's server record.
        Assert.False(Server.State.ByUserId(b.UserId).Friends.ContainsKey(me.UserId));
    }

    /// <summary>The 5-3 search screen under the friend controller: the recommend list and FriendSearch.</summary>
    FriendSearch SearchScreen(FriendController ctrl, out Scene5_3 scene)
    {
        var root = Obj("Scene5-3", ctrl.gameObject);
        scene = root.AddComponent<Scene5_3>();
        scene.friendCtrl = ctrl;
        scene.friendPf = FriendRow(Obj("templates", root, false), "row");
        scene.parentTrans = Obj("rows", root).transform;
        // Recommended rows go under rows, laid out by its grid.
        scene.grid = scene.parentTrans.gameObject.AddComponent<UIGrid>();
        return Obj("search", root).AddComponent<FriendSearch>();
    }

    [Fact]
    public void RecommendedUserIsFoundAndAskedForFriendship()
    {
        Boot();
        User c = LogIn(otherApi);
        FriendScreen(out FriendController ctrl);
        FriendSearch search = SearchScreen(ctrl, out Scene5_3 scene);
        // Two steps let the screens start before Reset loads the recommendations.
        Run(2);
        scene.Reset();
        Run();
        // Only direct children of rows count; c is the one user the player has neither befriended
        // nor been asked by.
        GameObject row = scene.parentTrans.GetChildren().Single(g => g.transform.parent == scene.parentTrans);
        Assert.Equal("" + c.UserViewId, row.name);

        // OnClickFriendSearch reads UIButton.current, so it is set to the row's button named by
        // c's view id.
        UIButton.current = RowButton(row, "" + c.UserViewId);
        search.OnClickFriendSearch();
        Run();
        Assert.True(DialogManager.CheckAnyDialogShowing());
        Assert.Equal("Lv.1 tester", RowLabel(ctrl.RequestFriendItem, "bg_name", "friendname").text);
        search.OnClickRequest();
        Run();
        Assert.Equal("フレンド申請を行いました", Dialog());
        // c's record now holds the player's request in status 4.
        Assert.Equal(4, Server.State.ByUserId(c.UserId).Friends[me.UserId].Status);
    }

    [Theory]
    [InlineData("me", "自身のIDです")]
    [InlineData("helper", "このユーザーは既にフレンド登録されています")]
    [InlineData("asking", "このユーザーは既にフレンド申請中です")]
    [InlineData("nobody", "存在しないユーザーです")]
    public void IdSearchTellsWhyAUserCannotBeAsked(string who, string shown)
    {
        User b = Boot();
        FriendScreen(out FriendController ctrl);
        FriendSearch search = SearchScreen(ctrl, out _);
        // me searches its own view id; helper is the first server user, already a friend; asking
        // is b, who has a request pending; nobody is id 42, which the assertion expects to match
        // no user.
        long id = who == "me" ? me.UserViewId : who == "asking" ? b.UserViewId : who == "helper" ? Server.State.Users.Values.First().User.UserViewId : 42;
        search.SearchFriend(id);
        Run();
        Assert.Equal(shown, Dialog());
    }

    [Fact]
    public void RequestBeyondTheRequestLimitIsRefused()
    {
        Boot();
        User c = LogIn(otherApi);
        // The player's limit of 1 is already full, so a new request is refused.
        Server.State.ByUserId(me.UserId).User.FriendLimit = 1;
        FriendScreen(out FriendController ctrl);
        FriendSearch search = SearchScreen(ctrl, out _);
        search.SearchFriend(c.UserViewId);
        Run();
        search.OnClickRequest();
        Run();
        Assert.Equal("これ以上フレンド申請できません。", Dialog());
        // Nothing is recorded on c's side.
        Assert.False(Server.State.ByUserId(c.UserId).Friends.ContainsKey(me.UserId));
    }

    [Fact]
    public void InviteCodeIsEnteredOnceAndSharedByLink()
    {
        User b = Boot();
        FriendScreen(out FriendController ctrl);
        var root = Obj("Scene5-4", ctrl.gameObject);
        var input = Obj("input", root).AddComponent<UIInput>();
        Label(input.gameObject, "label");
        var invite = Make<FriendInvite>(root, "CopyText", Label(root, "code"), "inviteNum", Label(root, "num"), "inputObject", input, "send", Button(root, "send"));
        Run();
        // The player's own invite code is shown and entry is open.
        Assert.Equal("" + me.InviteCode, invite.CopyText.text);
        Assert.True(invite.send.isEnabled);

        string url = null;
        // The link is read from the OpenURL log message; the callback is removed right after.
        Application.RegisterLogCallback((text, stack, type) => { if (text.StartsWith("OpenURL: ")) url = text.Substring(9); });
        invite.OnClickLine();
        Application.RegisterLogCallback(null);
        Assert.StartsWith("http://line.me/R/msg/text/?", url);
        // The link carries the escaped code text.
        Assert.Contains(WWW.EscapeURL("コード： " + me.InviteCode), url);

        input.value = "" + b.InviteCode;
        // OnClickInput reads UIInput.current, so the input is set as current first.
        UIInput.current = input;
        int[] Opals() => new[] { me, b }.Select(u => Server.State.ByUserId(u.UserId).User.UserStatus.GoldPoint).ToArray();
        int[] before = Opals();
        invite.OnClickInput();
        Run();
        Assert.Equal("招待コードの入力に成功しました。", Dialog());
        // After one entry the send button is disabled.
        Assert.False(invite.send.isEnabled);
        // Entering b's code makes the player b's friend and counts one invite for b.
        Assert.Equal(me.UserId, Server.State.ByUserId(b.UserId).Friends[me.UserId].FriendUserId);
        Assert.Equal(1, Server.State.ByUserId(b.UserId).User.UserStatus.InviteCount);
        // Both sides get the invite reward (5 G-opals).
        Assert.Equal(before.Select(g => g + 5), Opals());

        invite.OnClickInput();
        Run();
        // A second entry is refused.
        Assert.Equal("すでに入力済みです。", Dialog());
    }

    /// <summary>A comment balloon as the profile's comment prefabs have it.</summary>
    static GameObject CommentPrefab(GameObject parent, string name)
    {
        var go = Obj(name, parent);
        Make<ProfileComment>(go, "nameLabel", Label(go, "name"), "iconParentObj", Obj("icon", go), "textBgSprite", Obj("bg", go).AddComponent<UISprite>(), "commentLabel", Label(go, "body"),
            "timeLabel", Label(go, "time"), "sceneChangeBtn", Obj("user", go).AddComponent<SceneChangeButton>(), "userObj", Obj("userObj", go));
        return go;
    }

    /// <summary>The 6-11 profile level opened for a user id.</summary>
    ProfileCommentController ProfileScreen(long userId)
    {
        SceneManager.sceneManager.ChangeParam = "6-11*" + userId;
        // The root stays inactive until every field is set, so the controller starts with its
        // fields wired.
        var root = Obj("profile", null, false);
        var templates = Obj("templates", root, false);
        // Each scroll view gets a UIPanel to draw in.
        UIScrollView Scroll(string n) { var v = Obj(n, root).AddComponent<UIScrollView>(); v.gameObject.AddComponent<UIPanel>(); return v; }
        // The controller's label fields are arrays; one label each is enough.
        UILabel[] Labels(string n) => new[] { Label(root, n) };
        var friendRow = FriendRow(root, "friendIcon");
        var c = Make<ProfileCommentController>(root, "shortParentObj", Scroll("short"), "longParentObj", Scroll("long"), "iconParentObj", Obj("icon", root), "loadingObj", Obj("loading", templates),
            "ownCommentPf", CommentPrefab(templates, "own"), "otherCommentPf", CommentPrefab(templates, "other"), "ownProfileObj", Obj("own", root), "otherProfileObj", Obj("other", root),
            "commentTitleLabel", Label(root, "title"), "inputCommentLabel", Labels("input"), "userNameLabel", Labels("name"), "levelLabel", Labels("level"), "collectionLabel", Labels("book"),
            "friendLabel", Labels("friends"), "friendAcceptBtn", Button(root, "ask"), "helloBtn", Button(root, "hello"), "friendIconObj", friendRow, "prevBtnObj", Obj("prev", root), "nextBtnObj", Obj("next", root));
        root.SetActive(true);
        return c;
    }

    [Fact]
    public void ProfileShowsTheUserAndPostsAComment()
    {
        User b = Boot();
        Answer<ResultMassage>((ok, ng) => api.SetFriendAccept(b.UserId, ok, ng));
        ProfileCommentController profile = ProfileScreen(b.UserId);
        Run();
        Assert.Equal("tester", profile.userNameLabel[0].text);
        // b's friend count starts with 2 (the first server user and the player).
        Assert.StartsWith("2/", profile.friendLabel[0].text);
        Assert.True(profile.helloBtn.gameObject.activeSelf);
        // As a friend, b's profile shows the greet button and hides the friend request button.
        Assert.False(profile.friendAcceptBtn.gameObject.activeSelf);

        profile.inputCommentLabel[0].text = "hello there";
        // OnClickPost reads UIButton.current, so a button named "0" is set as current.
        UIButton.current = Button(profile.gameObject, "0");
        profile.OnClickPost();
        // The OK tap confirms the post before the engine runs.
        PressOk();
        Run();
        ProfileComment shown = profile.longParentObj.GetComponentsInChildren<ProfileComment>().Single();
        Assert.Equal("hello there", shown.commentLabel.text);
        Assert.Equal("0分前", shown.timeLabel.text);
        Assert.Equal("司令官", shown.nameLabel.text);
        // b's server comment count goes up by one.
        Assert.Equal(1, Server.State.ByUserId(b.UserId).User.UserCounter.CommentCount);
    }

    [Fact]
    public void CommentsArePagedByForty()
    {
        Boot();
        var host = Server.State.ByUserId(me.UserId);
        // 41 comments with ids 5000 to 5040; c0 is the newest, and each later one is an hour
        // older.
        for (int i = 0; i < 41; i++) host.Comments.Add(new UserComment { UserId = me.UserId, CommentId = 5000 + i, CommentUserId = me.UserId, Body = "c" + i, Created = DateTime.Now.AddHours(-i) });
        // The host profile answers after the comments; the board is drawn still.
        WWW.Hold = url => url.EndsWith("/GetUserProfile");
        ProfileCommentController profile = ProfileScreen(0);
        Run();
        WWW.Hold = null;
        Run();
        // A page holds 40 comments, so the 41st needs the previous page.
        Assert.Equal(40, profile.longParentObj.GetComponentsInChildren<ProfileComment>().Length);
        Assert.True(profile.prevBtnObj.activeSelf);
        Assert.False(profile.nextBtnObj.activeSelf);
        // The highest id, 5040, is stored as the newest comment seen.
        Assert.Equal("5040", PlayerPrefs.GetString("NewCommentId", ""));

        profile.OnClickMoveListPrev();
        Run();
        ProfileComment oldest = profile.longParentObj.GetComponentsInChildren<ProfileComment>().Single();
        // The previous page holds the single remaining comment, c0.
        Assert.Equal("c0", oldest.commentLabel.text);
        Assert.False(profile.prevBtnObj.activeSelf);
        Assert.True(profile.nextBtnObj.activeSelf);
    }

    [Fact]
    public void FailedFriendRequestFromAProfileClosesItsLoading()
    {
        Boot();
        User c = LogIn(otherApi);
        // c's limit of 0 makes any request to c fail.
        Server.State.ByUserId(c.UserId).User.FriendLimit = 0;
        ProfileCommentController profile = ProfileScreen(c.UserId);
        Run();
        profile.RequestFriend();
        Run();
        Assert.Equal("相手のフレンドがいっぱいです。", Dialog());
        // The loading shown for the request is closed: the scene controller's loading list is
        // empty.
        Assert.Empty((System.Collections.Generic.List<int>)Get(SceneManager.sceneController, "loadingId"));
    }

    static PrefabResourceComponent Badge(GameObject parent, string name)
    {
        var badge = Obj(name, parent).AddComponent<PrefabResourceComponent>();
        badge.DesignerPrefab = Obj("des", badge.gameObject);
        Label(badge.DesignerPrefab, "num");
        badge.EngineerPrefab = Obj("eng", badge.gameObject);
        badge.EngineerPrefab.AddComponent<NotificationIcon>();
        // An empty prefabData array; the badge uses only the two prefabs set above.
        badge.prefabData = new GameObject[0];
        return badge;
    }

    /// <summary>
    /// null when the badge is hidden, otherwise the number label's text.
    /// </summary>
    static string BadgeText(PrefabResourceComponent badge) => badge.gameObject.activeSelf ? badge.DesignerPrefab.GetComponentInChildren<UILabel>().text : null;

    [Fact]
    public void BadgesCountNewsPresentsRequestsAchievementsAndComments()
    {
        User b = Boot();
        var player = Server.State.ByUserId(me.UserId);
        // A user registered on the day of the seed's second news sees that one.
        SceneManager.ComManager.User.Created = new DateTime(2020, 1, 2);
        // A present that expires in a day counts as one.
        player.Presents.Add(new UserPresent { UserId = me.UserId, PresentId = 77, RewardGroupMasterId = 1, LimitTime = DateTime.Now.AddDays(1) });
        var root = Obj("footerRoot");
        var footerObj = Obj("footer", root, false);
        var footer = Make<Footer>(footerObj, "notificationFooterLoader", Make<NotificationFooterLoader>(footerObj, "FriendNotificarionIcon", Badge(footerObj, "friend")),
            "newOtherIconObj", Obj("other", root, false), "newCommentIconObj", new[] { Obj("comment", root, false) });
        var loader = Make<NotificationLoader>(Obj("loader", root), "NewsNotificarionIcon", Badge(root, "news"), "PresentNotificarionIcon", Badge(root, "present"),
            "AchieveNotificarionIcon", Badge(root, "achieve"), "presentButton", Button(root, "presents"), "footer", footer);
        // One step lets the footer and loader start before SetIcon.
        Run(1);
        loader.SetIcon();
        Run();
        Assert.Equal("1", BadgeText(loader.NewsNotificarionIcon));
        Assert.Equal("1", BadgeText(loader.PresentNotificarionIcon));
        Assert.True(loader.presentButton.isEnabled);
        Assert.Equal("!", BadgeText(loader.AchieveNotificarionIcon));
        // Boot's pending request makes the footer's friend count 1.
        Assert.Equal(1, NotificationFooterLoader.FriendRequestCount);

        // Stored id "0" makes any comment id count as new.
        PlayerPrefs.SetString("NewCommentId", "0");
        Answer<ResultMassage>((ok, ng) => otherApi.PostComment(me.UserId, "hi", ok, ng));
        // The private check is called directly after the other user's comment has been posted.
        typeof(Footer).GetMethod("CheckNewComment", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(footer, null);
        Run();
        Assert.True(footer.newCommentIconObj[0].activeSelf);
    }
}
