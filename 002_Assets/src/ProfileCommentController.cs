/*
 * Drives a profile page that shows a host user's details and a paged comment board, and lets the
 * viewer post comments, send a friend request or send a greeting. Start picks the host, then runs
 * two coroutines side by side: LoadMasterData fills hostUserProfile and friendListResult and
 * writes the profile labels, and LoadCommentData fetches one page of comments plus the total
 * count. LoadCommentData hands off to CreateComment, whose two DrawCommentList coroutines rebuild
 * a short and a long list once hostUserProfile is set. Paging, posting and refreshing all clear
 * userCommentList and rerun LoadCommentData. Server failures funnel into OpenErrorDialog, which
 * fires only once per controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;


public class ProfileCommentController : MonoBehaviour
{
    /// <summary>
    /// Two scroll views show the same comment page: the short one shows at most 2 comments and the
    /// long one at most 40. Both are emptied and refilled on each redraw.
    /// </summary>
    public UIScrollView shortParentObj;
    public UIScrollView longParentObj;

    public GameObject iconParentObj;
    /// <summary>
    /// ownCommentPf is used for comments whose CommentUserId equals the logged-in user's id;
    /// otherCommentPf is used for every other comment.
    /// </summary>
    public GameObject ownCommentPf;
    public GameObject otherCommentPf;

    public GameObject ownProfileObj;
    public GameObject otherProfileObj;

    public GameObject loadingObj;

    public UILabel commentTitleLabel;
    public UILabel[] inputCommentLabel;
    public UILabel[] userNameLabel;
    public UILabel[] levelLabel;
    public UILabel[] collectionLabel;
    public UILabel[] friendLabel;

    public UIButton friendAcceptBtn;
    public UIButton helloBtn;
    public GameObject friendIconObj;

    /// <summary>
    /// Added to the bottom edge of the chosen comment before the scroll view is positioned; see
    /// ResetScroll for how the result is capped.
    /// </summary>
    public int shortOffsetY;
    public int longOffsetY;

    /// <summary>
    /// Only UpdatePagerVisible toggles these two buttons, from the comment count and the current
    /// page.
    /// </summary>
    public GameObject prevBtnObj;
    public GameObject nextBtnObj;

    /// <summary>
    /// When the host is already a friend, every ticker gets that friend's name as its Property.
    /// </summary>
    public DrawTicker[] drawTickers;


    // ホストユーザーID
    private long hostUserId;

    // コメント数
    private long userCommentCount = -1;

    // コメント内容一覧
    private UserComment[] userCommentList;

    // 取得するコメントリストのページ
    private int currentPageNum;

    // 取得したホストのユーザー情報詳細
    private UserProfile hostUserProfile;

    // 取得したユーザーのフレンド情報
    private FriendListResult friendListResult;

    // ユーザーレベルマスター
    private PlayerLevelMaster[] playerLevelMasterList;

    // 怪獣マスター
    private KaijuMaster[] kaijuMasterList;

    // 過去に見たコメントのID
    private long lastSeeCommentId = -1;

    // ホストアイコンの設定終了フラグ
    private bool isSetHostIcon = false;

    //エラー表示をしたか? 通信もException処理されない為、フラグ管理で1回だけ出す
    private bool isErrored = false;

    //「前へ」ボタンがクリックされたか
    private bool isBackMove = false;


    // Use this for initialization
    public void Start()
    {
        // The id saved as "NewCommentId" on an earlier visit to the viewer's own first page. It
        // stays fixed for this scene, and comments with a larger id are treated as new when the
        // list position is chosen.
        this.lastSeeCommentId = long.Parse(PlayerPrefs.GetString("NewCommentId", "-1"));

        this.hostUserId = SceneManager.ComManager.User.UserId;
        
        // ChangeParam is split on '*' and its second segment is taken as the host id. For example,
        // "x*123" views user 123, while a missing, empty or non-positive segment leaves the viewer
        // as host.
        if (!string.IsNullOrEmpty(SceneManager.sceneManager.ChangeParam))
        {
            string[] param = SceneManager.sceneManager.ChangeParam.Split('*');
            if (param.Length >= 2 && !string.IsNullOrEmpty(param[1]))
            {
                if (long.Parse(param[1]) > 0)
                {
                    this.hostUserId = long.Parse(param[1]);
                }
            }
        }

        // Both profile panels share the label arrays; only the one matching own or other profile
        // is shown.
        if (this.hostUserId == SceneManager.ComManager.User.UserId)
        {
            this.ownProfileObj.SetActive(true);
            this.otherProfileObj.SetActive(false);
        }
        else
        {
            this.ownProfileObj.SetActive(false);
            this.otherProfileObj.SetActive(true);
        }

        //通信中アイコン設置 2014-04-07
        var loadingIcon = (GameObject)Instantiate(this.loadingObj, new Vector3(0, 0, 0), Quaternion.identity);
        // The spinner is parented under iconParentObj so that SetProfileIcon, which destroys every
        // child there, removes it when the real icon is built.
        loadingIcon.transform.parent = this.iconParentObj.transform;
		loadingIcon.transform.SetLocalScale (1.2f, 1.2f, 1f);
        loadingIcon.transform.SetLocalPosition(0, 0, 0);

        // Both coroutines run side by side, but DrawCommentList waits until hostUserProfile is set
        // by LoadMasterData, so the comment board depends on the profile request.
        StartCoroutine(this.LoadMasterData());
        StartCoroutine(this.LoadCommentData());
    }
    //エラー発生時表示
    private void OpenErrorDialog()
    {
        // Several requests can fail in the same load. This flag keeps the dialog, and its scene
        // change, to a single showing.
        if (isErrored)
        {
            return;
        }
        isErrored = true;
        SceneManager.sceneController.DisableLoading(true);
        DialogManager.ShowCommonDialogOneButton(
            "エラー",
            "通信エラーが発生しました。\nトップページに戻ります。",
            () =>
            {
                SceneManager.sceneController.DisableLoading(true);
                // Confirming the dialog leaves this scene for scene "6".
                SceneManager.sceneController.SetNextScene("6");
            },
            null,
            true,
            "はい"
        );
    }
    // 必要なマスターデータをキャッシュから読み込む
    private IEnumerator LoadMasterData(Action onFinish = null)
    {
        // Paired with DisableLoading(4687) at the end of the method, which is reached only after
        // both responses and the masters are in.
        SceneManager.sceneController.EnableLoading(4687, 0);

        // These calls only start the loads; readiness is polled through Cache below.
        SceneManager.sceneManager.Comon.LoadMaster<PlayerLevelMaster>("player_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");

        // ユーザー情報詳細取得
        SceneManager.ComManager.GameApi.GetUserProfile(
            this.hostUserId,
            (UserProfile res) => 
            {
                // The two API callbacks only store their results; the coroutine polls these fields
                // instead of reacting inside the callbacks.
                this.hostUserProfile = res;
            },
            (ErrorResult error) => 
            {
                this.OpenErrorDialog();
            }
        );

        // フレンド一覧取得
        SceneManager.ComManager.GameApi.GetFriendList("Established,Invite",
            (FriendListResult res) => 
            {
                this.friendListResult = res;
            },
            (ErrorResult error) => 
            {
                this.OpenErrorDialog();
            }
        );

        // Checked once per frame. A cache error is cleared and reported, and the coroutine stops
        // before reading the masters.
        while (!Cache.IsPrepared(new[] { "player_level_master", "kaiju_master" })) 
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                this.OpenErrorDialog();
                yield break;
            }
            yield return null;
        }

        this.playerLevelMasterList = Cache.GetMaster<PlayerLevelMaster>("player_level_master");
        this.kaijuMasterList = Cache.GetMaster<KaijuMaster>("kaiju_master");

        // A failed request leaves its field null, so in that case this loop keeps waiting while
        // OpenErrorDialog takes over.
        while (this.hostUserProfile == null || this.friendListResult == null) { yield return null; }

        // SetProfileData needs both master lists and both responses, which is why it runs only
        // after both waits.
        this.SetProfileData();

        if (onFinish != null) { 
            onFinish();
        }

        SceneManager.sceneController.DisableLoading(4687);
    }

    // 必要なコメントデータの読み込み
    private IEnumerator LoadCommentData(Action onFinish = null)
    {
        // This loading id belongs to the comment load and is released once the lists have been
        // started drawing; they wait for the host profile, whose loading id stays until it comes.
        SceneManager.sceneController.EnableLoading(2932, 2);

        // Paging, posting and refreshing set userCommentList to null before calling here, so a new
        // page is requested. The server page is 1-based, so currentPageNum 0 asks for page 1.
        if (this.userCommentList == null)
        {
            SceneManager.ComManager.GameApi.GetUserComment(
                this.hostUserId,
                this.currentPageNum + 1,
                (UserComment[] res) =>
                {
                    this.userCommentList = res;
                    // Only when viewing one's own profile is a user counter reset after the
                    // comments arrive.
                    if (this.hostUserId == SceneManager.ComManager.User.UserId)
                    {
                        SceneManager.ComManager.GameApi.ResetUserCounter(2, null, null);
                    }
                },
                (ErrorResult error) =>
                {
                    this.OpenErrorDialog();
                }
            );
        }
        // コメント数取得
        this.userCommentCount = -1;
        // The count is fetched on every call, even when the comment list is kept.
        SceneManager.ComManager.GameApi.GetUserCommentCount(
            this.hostUserId,
            (long res) => 
            {
                this.userCommentCount = res;
            },
            (ErrorResult error) =>
            {
                this.OpenErrorDialog();
            }
        );

        // The count is -1 as "not yet known" until this load's answer arrives.
        while (this.userCommentList == null || this.userCommentCount < 0) { yield return null; }

        // On the viewer's own first page, the first comment's id is saved for the next visit.
        // lastSeeCommentId itself is not updated, so this scene keeps comparing against the value
        // read in Start.
        if (this.currentPageNum == 0 && this.userCommentList.Any() && this.hostUserId == SceneManager.ComManager.User.UserId)
        {
            PlayerPrefs.SetString("NewCommentId", this.userCommentList.First().CommentId.ToString());
        }

        // The draw coroutines this starts still wait for hostUserProfile, so the board can appear
        // after this method has finished.
        this.CreateComment();

        if (onFinish != null)
        {
            onFinish();
        }
        // Needs userCommentCount, which the wait above guarantees is no longer -1.
        this.UpdatePagerVisible();

        SceneManager.sceneController.DisableLoading(2932);
    }
	
	// Update is called once per frame
	public void Update()
    {
	}

    // コメントリストの生成
    public void CreateComment()
    {
        // The short list sits at y 65 and shows up to 2 comments. The long list sits at y 195,
        // shows up to 40 and receives the back-move flag.
        this.StartCoroutine(this.DrawCommentList(this.shortParentObj, 2, 65, this.shortOffsetY));
        this.StartCoroutine(this.DrawCommentList(this.longParentObj, 40, 195, this.longOffsetY, this.isBackMove));
        // The flag is cleared right after being handed to the long list, so only the redraw that
        // follows a "next" click uses it.
        this.isBackMove = false;
    }

    // プロフィールデータのセット
    private void SetProfileData() {

        this.commentTitleLabel.text = hostUserProfile.UserName + "コメント履歴";

        // Looks up the level-master row for the host's level; its FriendLimit becomes the
        // denominator of the friend label.
        var playerLevelMaster = playerLevelMasterList.Where(x => x.Level == hostUserProfile.UserLevel).First();
        // The collection total counts distinct CharacterMasterId values. For example, rows with
        // ids 1, 1 and 2 give 2.
        int maxKaiju = kaijuMasterList.Select(x => x.CharacterMasterId).Distinct().Count();

        // Indexes every label array by userNameLabel's length, so each of the other arrays needs
        // at least as many entries.
        foreach (int label in Enumerable.Range(0, this.userNameLabel.Length))
        {
            this.userNameLabel[label].text = this.hostUserProfile.UserName;
            this.levelLabel[label].text = string.Format("Lv.{0}", this.hostUserProfile.UserLevel);
            this.collectionLabel[label].text = string.Format("{0}/{1}", hostUserProfile.KaijuBookCount, maxKaiju);
            this.friendLabel[label].text = string.Format("{0}/{1}", hostUserProfile.FriendCount, playerLevelMaster.FriendLimit);
        }

        // 自分の場合ここから下はスルー
        if (SceneManager.ComManager.User.UserId == this.hostUserId)
        {
            return;
        }

        // すでにフレンドならあいさつボタンを表示
        var myFriend = friendListResult.Friends.Where(x => x.user.UserId == hostUserId);
        if(myFriend.Any())
        {
            FriendResult fr = myFriend.First();

            helloBtn.gameObject.SetActive(true);
            friendAcceptBtn.gameObject.SetActive(false);

            // The button stays visible but is clickable only when the server marks greeting as
            // available.
            helloBtn.isEnabled = fr.HelloButtonActive;

            if (drawTickers != null)
            {
                foreach (DrawTicker drawTicker in drawTickers)
                {
                    drawTicker.Property = fr.user.Name;
                }
            }
        }
        else
        {
            helloBtn.gameObject.SetActive(false);
            friendAcceptBtn.gameObject.SetActive(true);
        }

    }

    // プロフィールアイコンのセット
    private void SetProfileIcon()
    {
        // Set before the icon actually exists, which is enough to release any SetFriendIcon
        // coroutine waiting on it.
        this.isSetHostIcon = true;

        //通信中アイコン破棄 2014-04-07
        GameObject[] objs = this.iconParentObj.GetChildren();
        if (null != objs)
        {
            foreach (GameObject o in objs)
            {
                if (null != o)
                {
                    Destroy(o);
                }
            }
        }

        // Builds the host's favorite kaiju icon under iconParentObj. The callback then centres it
        // and turns off its collider and button, so the icon cannot be clicked.
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(
            this.hostUserProfile.FavoriteUserKaiju, 
            this.iconParentObj, 
            200, 
            IconFactory.KAIJU_ICON_SIZE.MIDDLE,
            (KaijuIcon2 iconObj) =>  { 
	            int iconSize = 1;
	            iconObj.SetPos(new Vector2(0, 0));
	            iconObj.SetScale(new Vector2(iconSize, iconSize));
	            BoxCollider coll = iconObj.GetComponent<BoxCollider>();
	            if( coll != null ){
	                coll.enabled = false;
	            }

	            UIButton button = iconObj.GetComponent<UIButton>();
	            if (button != null)
	            {
	                button.enabled = false;
	            }
            }
        );
    }
    
    // 子オブジェクトの削除
    private void RemoveChildren(Transform parentTrans)
    {
        // Unity's Destroy takes effect at the end of the frame, so the old children still exist
        // while the new ones are added in the same frame.
        GameObject[] objs = parentTrans.GetChildren();
        if (null != objs)
        {
            foreach (GameObject o in objs)
            {
                if (null != o)
                {
                    Destroy(o);
                }
            }
        }
    }

    // スクロールをリセット
    private void ResetScroll(UIScrollView scroll, int offsetY = 0, bool isBack = false)
    {
        if(scroll.panel != null)
        {
            // The offset is capped at 10, and a back move always uses 10. For example, 95 becomes
            // 10, while -300 is kept.
            if( isBack || 10 < offsetY)
            {
                offsetY = 10;
            }
            // The transform and clipOffset are moved in opposite directions by the same amount, so
            // the clip area follows the content. DisableSpring stops any running spring from
            // pulling it back.
            scroll.transform.localPosition = new Vector3(0, -offsetY, 0);
            scroll.panel.clipOffset = new Vector2(0, offsetY);
            scroll.DisableSpring();
        }
    }

    // コメントリスト生成処理
    private IEnumerator DrawCommentList(UIScrollView parentScroll, int length, int posY, int offsetY = 0, bool isBack = false)
    {
        // The only gate is the host profile. This coroutine reads userCommentList as it is at that
        // moment, so the caller must have loaded it first.
        while (this.hostUserProfile == null) { yield return null; }
        if (this.hostUserProfile != null)
        {
            this.RemoveChildren(parentScroll.transform);

            var userCommentList = this.userCommentList;
            // The list shows at most the given length. With 25 comments, the short list draws 2
            // and the long list draws 25.
            length = Mathf.Min(length, userCommentList.Length);
            int startPage = 0;
            int endPage = Mathf.Min(startPage + length, userCommentList.Length);

            User myProfile = SceneManager.ComManager.User;   // 自分のユーザー情報

            List<UserKaiju> kaijuList = new List<UserKaiju>();     // 怪獣情報リスト
            List<ProfileComment> profileCommentList = new List<ProfileComment>();   // プロフィールコメント

            // ユーザー情報を生成
            var myKaiju = hostUserProfile.FavoriteUserKaiju;
            kaijuList.Add(myKaiju);

            // 上記の情報を元にユーザー情報を作る
            var userProfileDic = new Dictionary<long, UserProfile>();
            // 10000 marks "no new comment found yet". Only the first comment, in drawing order,
            // with an id above lastSeeCommentId changes it.
            int addY = 10000;
            // Indices run from endPage-1 down to 0, so the last comment in the page is placed at
            // the top and each one after it goes lower.
            foreach (var i in Enumerable.Range(startPage, endPage - startPage).Reverse()) 
            {

                GameObject commentObj = this.otherCommentPf;
                if (myProfile.UserId == userCommentList[i].CommentUserId)
                {
                    commentObj = this.ownCommentPf;
                }
                GameObject commentPrf = (GameObject)Instantiate(commentObj, new Vector3(0, 0, 0), Quaternion.identity);
                commentPrf.transform.parent = parentScroll.transform;
				commentPrf.transform.SetLocalScale(1, 1, 1);
                // posY starts at the list's top and drops by each comment's Height. For example,
                // at 195 with heights of 100, comments go at 195, 95, -5 and so on.
                commentPrf.transform.SetLocalPosition(-14, posY, 0);

                ProfileComment commentScp = commentPrf.GetComponent<ProfileComment>();
                if (commentScp != null)
                {
                    commentScp.Set(userCommentList[i], loadingObj);
                    posY -= commentScp.Height;
                    profileCommentList.Add(commentScp);

                    // 「新しいコメント」
                    if (addY >= 10000 && userCommentList[i].CommentId > this.lastSeeCommentId)
                    {
                        // Records the bottom edge of that comment plus offsetY. For example, posY
                        // 95 and offsetY 0 give 95, which ResetScroll then caps to 10.
                        addY = posY + offsetY;
                    }
                }

                // コメントしたユーザID
                long userId = userCommentList[i].CommentUserId;
                // Each distinct commenter gets a null placeholder and one profile request; repeat
                // commenters reuse the first request.
                if (!userProfileDic.ContainsKey(userId))
                {
                    var tempUserId = userId;
                    userProfileDic.Add(tempUserId, null);
                    // ユーザー情報詳細取得
                    SceneManager.ComManager.GameApi.GetUserProfile(
                        tempUserId,
                        (UserProfile res) =>
                        {
                            // The reply is stored under the UserId from its favorite kaiju; the
                            // wait below ends only when no placeholder is null.
                            userProfileDic[res.FavoriteUserKaiju.UserId] = res;
                            kaijuList.Add(res.FavoriteUserKaiju);
                        },
                        (ErrorResult error) => 
                        {
                            OpenErrorDialog();
                        }
                    );
                }
            }
            // With no new comment, the list is positioned at the bottom edge of the last comment
            // drawn.
            if (addY >= 10000)
            {
                addY = posY + offsetY;
            }
            //コメントの表示位置を設定
            this.ResetScroll(parentScroll, addY, isBack);

            // ユーザの情報が全て揃うまで待機
            while (userProfileDic.ContainsValue(null))
            {
                // A failed profile request leaves its placeholder null; OpenErrorDialog then
                // handles the error while this loop keeps waiting.
                yield return null;
            }

            // An extra frame passes before the icons are built.
            yield return null;

            // プロフィールのアイコン更新
            SetProfileIcon();
            if (profileCommentList != null)
            {
                // コメントのアイコン更新
                foreach (ProfileComment loadProfile in profileCommentList)
                {
                    // Each ProfileComment's UserId is used as the key, so every drawn comment
                    // finds the profile fetched for its author.
                    var userProfile = userProfileDic[loadProfile.UserId];
                    loadProfile.UpdateIcon(userProfile);
                }
            }
        }
    }

    // フレンド情報のセット
    private void AssignFriend(GameObject friendPrefab, User friendUser, UserKaiju kaiju)
    {
        // Expects the child paths "bg_name/friendname" and "bg_lastlogin/lastlogin" under the
        // given prefab.
        var friendNameLabel = friendPrefab.transform.FindChild("bg_name").FindChild("friendname").GetComponent<UILabel>();
        var lastLoginLabel = friendPrefab.transform.FindChild("bg_lastlogin").FindChild("lastlogin").GetComponent<UILabel>();

        friendNameLabel.text = string.Format("Lv.{0} {1}", friendUser.Level, friendUser.Name);
        // The last login time is converted to local time, because TimesAgo compares it with
        // DateTime.Now; a null value leaves the text empty.
        string timeAgo = friendUser.Lastlogin != null ? TimesAgo(friendUser.Lastlogin.Value.ToLocalTime()) : string.Empty;
        lastLoginLabel.text = "最終ログイン：" + timeAgo;

        // The icon is set later, once the host icon has started, by the coroutine below.
        StartCoroutine(this.SetFriendIcon(friendPrefab, kaiju));
    }

    // アイコン取得待機処理
    private IEnumerator SetFriendIcon(GameObject friendPrefab, UserKaiju kaiju)
    {
        // Polls once per frame until SetProfileIcon has run at least once.
        while (!this.isSetHostIcon)
        {
            yield return null;
        }

        FriendIcon scr = friendPrefab.GetComponent<FriendIcon>();
        scr.SelectKaijuIcon(kaiju);
    }

    // 最終ログインを分、時間、日で表示
    private String TimesAgo(DateTime lastlogin)
    {
        TimeSpan ts = DateTime.Now - lastlogin;

        // More than 30 days is shown in 30-day months, so 75 days gives "2ヶ月前". Exactly 30 days
        // falls through to the day branch and gives "30日前".
        if (ts.Days > 30)
        {
            return ts.Days / 30 + "ヶ月前";
        }
        else if (ts.TotalHours >= 24)
        {
            // From 24 hours up to 30 days, whole days are shown.
            return ts.Days + "日前";
        }
        else if (ts.TotalMinutes >= 60)
        {
            // From 60 minutes up to 24 hours, the hours part of the span is shown; 5 hours 40
            // minutes gives "5時間前".
            return ts.Hours + "時間前";
        }
        // Under an hour, the minutes part is shown; 59 seconds gives "0分前".
        return ts.Minutes + "分前";
    }

    // フレンド申請可能か確認
    public void OnClickFriend()
    {
        // Ignores clicks until both LoadMasterData responses have arrived.
        if (hostUserProfile == null || friendListResult == null)
        {
            return;
        }

        SceneManager.sceneController.EnableLoading(2175);

        // Searches by the host's UserViewId, not hostUserId, and lets the server's Result code
        // decide what to show.
        SceneManager.ComManager.GameApi.IDSearch(
            this.hostUserProfile.UserViewId, 
            (FriendSearchResult res) => {

                SceneManager.sceneController.DisableLoading(2175);

                // Result is a numeric string; codes without a case here close the loading display
                // and show nothing.
                switch (int.Parse(res.Result))
                {
                    // 1:成功
                    case 1:
                        // Only code 1 fills friendIconObj with the found user and opens the
                        // "FriendRequest" dialog.
                        this.AssignFriend(this.friendIconObj, res.FriendUser, res.FriendKaiju);
                        DialogManager.ShowDialogAtName("FriendRequest", true, true);
                        break;

                    // 2:自分自身を指定
                    case 2:
                        DialogManager.ShowCommonDialogOneButton(
                            "フレンド申請エラー",
                            "自身のIDです",
                            null,
                            null,
                            true,
                            "はい"
                        );
                        break;

                    // 3:既に登録してあるユーザー
                    case 3:
                        DialogManager.ShowCommonDialogOneButton(
                            "フレンド申請エラー",
                            "このユーザーは既にフレンド登録されています",
                            null,
                            null,
                            true,
                            "はい"
                        );
                        break;
                    // 4:申請中のユーザー
                    case 4:
                        DialogManager.ShowCommonDialogOneButton(
                            "フレンド申請エラー",
                            "このユーザーは既にフレンド申請中です",
                            null,
                            null,
                            true,
                            "はい"
                        );
                        break;
                    // 5:拒否したユーザー
                    case 5:
                        DialogManager.ShowCommonDialogOneButton(
                            "フレンド申請エラー",
                            "このユーザーはフレンド登録を拒否しています",
                            null,
                            null,
                            true,
                            "はい"
                        );
                        break;
                    // 9:存在しないユーザー
                    case 9:
                        DialogManager.ShowCommonDialogOneButton(
                            "フレンド申請エラー",
                            "存在しないユーザーです",
                            null,
                            null,
                            true,
                            "はい"
                        );
                        break;

                    default:
                        break;
                }
            },
            (ErrorResult e) =>
            {
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton(
                    "通信失敗",
                    "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください",
                    null,
                    null,
                    true,
                    "はい"
                );
            }
        );
    }

    // フレンド申請実行
    public void RequestFriend()
    {
        SceneManager.sceneController.EnableLoading(2176);

        // Sends the request to hostUserId; the loading id 2176 is cleared on both success and
        // failure.
        SceneManager.ComManager.GameApi.SendFriendRequest(
            this.hostUserId,
            (ResultMassage info) =>
            {
                SceneManager.sceneController.DisableLoading(2176);
                DialogManager.ShowCommonDialogOneButton(
                    "フレンド申請完了",
                    "フレンド申請を行いました",
                    null,
                    null,
                    true,
                    "はい"
                );
            },
            (ErrorResult e) =>
            {
                SceneManager.sceneController.DisableLoading(2176);

                // Two server error messages get their own limit dialogs; any other message is
                // shown as a connection failure.
                if (e.ErrorMessage == "max request count")
                {
                    DialogManager.ShowCommonDialogOneButton(
                        "リクエスト上限",
                        "これ以上フレンド申請できません。",
                        null,
                        null,
                        true,
                        "はい"
                    );
                }
                else if (e.ErrorMessage == "max get request count")
                {
                    DialogManager.ShowCommonDialogOneButton(
                        "リクエスト上限",
                        "相手のフレンドがいっぱいです。",
                        null,
                        null,
                        true,
                        "はい"
                    );
                }
                else
                {
                    DialogManager.ShowCommonDialogOneButton(
                        "通信失敗",
                        "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください",
                        null,
                        null,
                        true,
                        "はい"
                    );
                }
            }
        );
    }

    // コメント入力
    public void OnClickPost()
    {
        if (this.hostUserProfile == null)
        {
            return;
        }

        // The clicked button's GameObject name is parsed as an index into inputCommentLabel. A
        // button named "1" posts the text of inputCommentLabel[1].
        var comment = this.inputCommentLabel[int.Parse(UIButton.current.name)].text;
        if (string.IsNullOrEmpty(comment))
        {
            return;
        }

        // The text read above is captured, so later edits to the input do not change what gets
        // posted after confirmation.
        DialogManager.ShowCommonDialog(
            "コメント",
            this.hostUserProfile.UserName + "さんにコメントを投稿しますか？\n" + "※一度投稿したコメントは削除出来ませんのでご注意下さい。",
            () => {
                this.PostComment(comment);
            },
            null,
            null,
            true
        );
    }

    // コメント投稿実行
    private void PostComment(string comment)
    {
        SceneManager.sceneController.EnableLoading(1402);

        SceneManager.ComManager.GameApi.PostComment(
            this.hostUserId, 
            comment,
            (ResultMassage info) => {
                
                // On success, every input label is cleared, and the board goes back to page 0 and
                // reloads from the server.
                SceneManager.sceneController.DisableLoading(1402);

                // 入力欄を空白に
                foreach (UILabel label in this.inputCommentLabel)
                {
                    label.text = string.Empty;
                }

                // 再読み込み
                this.currentPageNum = 0;
                this.userCommentList = null;
                StartCoroutine(this.LoadCommentData());
            },
            (ErrorResult error) =>
            {
                // Uses AllDisableLoading rather than the single id, so every loading display is
                // closed before a dialog opens.
                SceneManager.sceneController.AllDisableLoading();

				// An NG-word rejection shows an input error and leaves the scene as it is; any
				// other failure goes to the one-time error dialog.
				if (string.Compare(error.ErrorMessage, "comment in ng word") == 0)
				{
					DialogManager.ShowCommonDialogOneButton(
						"入力エラー",
						"使用できない文字列が含まれています。",
						() => { },
						null,
						true,
						"はい"
						);
				}
                else
                {
                    this.OpenErrorDialog();
                }

            }
        );
    }

    // 名前変更
    public void OnClickName()
    {
        DialogManager.ShowDialogAtName("NameInput", true, true);
    }

    /// <summary>
    /// Reloads the current page without changing currentPageNum.
    /// </summary>
    public void OnClickUpdateComment()
    {
        this.userCommentList = null;
        StartCoroutine(this.LoadCommentData());
    }

    // 前へボタン
    public void OnClickMoveListPrev()
    {
        // "Prev" raises the page number and refetches. UpdatePagerVisible hides this button once
        // the count shows no later page.
        this.currentPageNum += 1;
        this.userCommentList = null;
        StartCoroutine(this.LoadCommentData());
    }

    // 次へボタン
    public void OnClickMoveListNext()
    {
        // The back-move flag makes the next long-list redraw use the capped scroll offset of 10.
        this.isBackMove = true;
        if (this.currentPageNum > 0)
        {
            // The page number never goes below 0; at page 0, this still refetches page 0.
            this.currentPageNum -= 1;
        }
        this.userCommentList = null;
        StartCoroutine(this.LoadCommentData());
    }

    private void UpdatePagerVisible()
    {
        // Assumes 40 comments per page, the long list's size. With 85 comments, page 0 shows
        // "prev" because 85 > 40, and page 2 hides it because 85 <= 120.
        if (this.userCommentCount <= (this.currentPageNum + 1) * 40)
        {
            prevBtnObj.SetActive(false);
        }
        else
        {
            prevBtnObj.SetActive(true);
        }
        // "Next" is shown only when a lower page number exists.
        if (this.currentPageNum <= 0)
        {
            nextBtnObj.SetActive(false);
        }
        else
        {
            nextBtnObj.SetActive(true);
        }
    }

    public void OnClickHello(){
        SceneManager.sceneController.EnableLoading(622);
        // UnityEngine.Random.Range with ints excludes the upper bound, so the nonce is between 1
        // and 99,999,999.
        int nonce = UnityEngine.Random.Range(1,100000000);
        SceneManager.ComManager.GameApi.AddHello(this.hostUserId,
                                                 nonce,
                                                 (ResultMassage res) =>
                                                 {
                                                    // 挨拶情報が更新されているため内部のユーザー情報を更新する
                                                    SceneManager.ComManager.UpdateUser(true, (User user) =>
                                                    {
                                                        // The loading display closes and the button is
                                                        // disabled only after the user data has been
                                                        // refreshed, not right when the greeting succeeds.
                                                        SceneManager.sceneController.DisableLoading(622);
                                                        helloBtn.isEnabled = false;
                                                        DialogManager.ShowCommonDialogOneButton(
                                                            "あいさつ",
                                                            "あいさつを送信しました",
                                                            null,
                                                            null,
                                                            true,
                                                            "はい"
                                                            );
                                                    });
                                                  },
                                                 (ErrorResult e) =>
                                                  {
                                                      SceneManager.sceneController.DisableLoading(true);

                                                      // The "Not hello time." error is shown as an
                                                      // already-greeted message; every other error is
                                                      // shown as a connection failure.
                                                      if (e.ErrorMessage == "Not hello time.")
                                                      {
                                                          DialogManager.ShowCommonDialogOneButton(
                                                              "すでに挨拶済みです",
                                                              "このフレンドにはすでに挨拶を送信しています",
                                                              null,
                                                              null,
                                                              true,
                                                              "はい"
                                                              );
                                                          return;
                                                      }

                                                      DialogManager.ShowCommonDialogOneButton(
                                                              "通信失敗",
                                                              "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください",
                                                              null,
                                                              null,
                                                              true,
                                                              "はい"
                                                              );
                                                      return;
                                                  }
        );
    }
}
