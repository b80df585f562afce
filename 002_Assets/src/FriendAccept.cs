/*
 * Shows the friend requests as rows in a grid and sends the player's accept or reject choice for
 * each one to the server. LoadFriendRequest fetches the list. SetFriendList rebuilds the rows
 * through FriendController and wires each row's two buttons to OnClickAccept and OnClickReject.
 * Both handlers end in a dialog whose button reloads the list. Each row carries the requester's
 * user id as its GameObject name, and the handlers parse that name back into the id they send.
 */
using Assets.Scripts.lib;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System;
using System.Linq;
using UnityEngine;

public class FriendAccept : MonoBehaviour
{
    public UIGrid parent;
    public UILabel friendNum;
    public UILabel friendMaxText;
    public UIScrollView scroll;
    public GameObject friendItem;
    /// <summary>
    /// Its notification counter goes down by one on each accepted request and on each reject click.
    /// </summary>
    public Footer footer;
    public FriendAcceptController friendAcceptController;
    public FriendController friendController;

    private FriendListResult friends;

    public void Awake()
    {

    }

    public void Start()
    {

    }

    public void Update()
    {

    }

    //-------------------------------------
    //	表示処理
    //-------------------------------------

    public void LoadFriendRequest()
    {
        // This indicator is closed by DisableLoading with the same argument, either at the end of
        // SetFriendList or in the error callback.
        SceneManager.sceneController.EnableLoading(520);

        SceneManager.ComManager.GameApi.ResetUserCounter(3, null);

        // A failed fetch is treated as an empty list: the rows are cleared and the no-friend text
        // is shown.
        SceneManager.ComManager.GameApi.GetFriendList("RecvRequest",
            res =>
            {
                friends = res;
                SetFriendList(friends);

                friendAcceptController.SetNoFriendText(false);
            },
            e =>
            {
                RemoveAllChild();
                friendAcceptController.SetNoFriendText(true);

                SceneManager.sceneController.DisableLoading(520);
            }
        );
    }

    /// <summary>
    /// フレンド一覧の表示
    /// </summary>
    private void SetFriendList(FriendListResult res)
    {
        RemoveAllChild();
        // Marks the controller as showing requests, so its next OnClickTab switches to news.
        friendAcceptController.IsNews = false;

        foreach (var friend in res.Friends)
        {
            GameObject obj = (GameObject)Instantiate(friendItem);

            obj.transform.parent = parent.transform;
            obj.transform.localScale = GameConst.VEC3_ONE;

            // ユーザーIDを名前に格納
            obj.name = string.Empty + friend.user.UserId;

            friendController.AssignRequest(obj, friend.user, friend.kaijuFavoriteData, friend.friend);

            obj.GetComponent<UIDragScrollView>().scrollView = scroll;

            // 了承ボタンにコールバック設定
            Transform AcceptTransform = obj.transform.FindChild("Accept");
            // Each delegate binds to its handler by method name, and its first parameter is set to
            // the row, so the handler receives the row whose name holds the user id. Renaming
            // OnClickAccept or OnClickReject breaks these bindings without a compile error.
            EventDelegate AcceptDelegate = new EventDelegate(this, "OnClickAccept");
            AcceptDelegate.parameters[0].obj = obj;
            AcceptTransform.GetComponent<UIButton>().onClick.Add(AcceptDelegate);

            // 拒否ボタンにコールバック設定
            Transform RejectTransform = obj.transform.FindChild("Reject");
            EventDelegate RejectDelegate = new EventDelegate(this, "OnClickReject");
            RejectDelegate.parameters[0].obj = obj;
            RejectTransform.GetComponent<UIButton>().onClick.Add(RejectDelegate);
        }

        SceneManager.sceneController.DisableLoading(520);

        // Asks the grid to lay out the new rows on its next update.
        parent.repositionNow = true;
    }

    //-------------------------------------
    //	コールバック処理
    //-------------------------------------

    /// <summary>
    /// フレンド申請の了承
    /// </summary>
    public void OnClickAccept(GameObject gameObject)
    {
        SceneManager.sceneController.EnableLoading(7728, 2);

        // The row's name is parsed back into the requester's user id. A non-numeric name would
        // make long.Parse throw before the request is sent.
        SceneManager.ComManager.GameApi.SetFriendAccept(
            long.Parse(gameObject.name),
            res =>
            {
                // The notification count drops only after the server confirms the accept.
                footer.notificationFooterLoader.SubCount(1);
                SceneManager.sceneController.DisableLoading(7728);

                DialogManager.ShowCommonDialogOneButton("フレンド承認", "フレンド申請を承認しました", () =>
                    {
                        LoadFriendRequest();
                    }, null, true, "はい");
            },
            e =>
            {
                SceneManager.sceneController.DisableLoading(7728);

                User user = SceneManager.ComManager.User;
                // The server error is split on ':' so the first part names the error and an
                // optional second part carries a count. For example, "error over friend_limit:50"
                // gives ["error over friend_limit", "50"].
                string[] errorMessageArray = e.ErrorMessage.Split(':');

                //フレンドHASHエラー処理追加/サーバー側表記ゆれ
                if (string.Compare(errorMessageArray[0], "user has many friendUsers") == 0 ||
                    string.Compare(errorMessageArray[0], "error over friend_limit") == 0)
                {
                    // With a count present, such as "50" and a FriendLimit of 50, the label reads
                    // "50/50人". int.Parse throws if that part is not a whole number.
                    if (errorMessageArray.Count() >= 2)
                    {
                        friendNum.text = string.Empty + (int.Parse(errorMessageArray[1])) + "/" + user.FriendLimit + "人";
                    }
                    else
                    {
                        friendNum.text = string.Empty;
                    }
                    friendMaxText.text = "自分のフレンドが上限いっぱいのためフレンド登録できません";
                    DialogManager.ShowDialogAtName("FriendMax");
                }
                //フレンドHASHエラー処理追加/サーバー側表記ゆれ
                else if (string.Compare(errorMessageArray[0], "friend has many friendUsers") == 0 ||
                    string.Compare(errorMessageArray[0], "error over friend_limit friend") == 0)
                {
                    friendNum.text = string.Empty;
                    friendMaxText.text = "相手のフレンドが上限いっぱいのためフレンド登録できません";
                    DialogManager.ShowDialogAtName("FriendMax");
                }
                else if (string.Compare(errorMessageArray[0], "max request count") == 0)
                {
                    // This case and the next reuse the FriendMax dialog with request-limit
                    // messages. None of the matched cases reloads the list.
                    friendNum.text = string.Empty;
                    friendMaxText.text = "リクエスト送信上限に達している為、\nこれ以上リクエストを送信できません。";
                    DialogManager.ShowDialogAtName("FriendMax");
                }
                else if (string.Compare(errorMessageArray[0], "max get request count") == 0)
                {
                    friendNum.text = string.Empty;
                    friendMaxText.text = "相手がリクエスト受付上限に達している為、\nこれ以上リクエストを送信できません。";
                    DialogManager.ShowDialogAtName("FriendMax");
                }
                else
                {
                    // Any other error is shown as a connection failure, and the dialog's button
                    // reloads the list.
                    DialogManager.ShowCommonDialogOneButton("通信失敗", "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください", () =>
                        {
                            LoadFriendRequest();
                        }, null, true, "はい");
                }
            }
        );
    }

    /// <summary>
    /// フレンド申請の拒否
    /// </summary>
    public void OnClickReject(GameObject gameObject)
    {
        SceneManager.sceneController.EnableLoading(false);

        // The count is decremented before the request is sent, so it drops whether or not the
        // reject succeeds.
        footer.notificationFooterLoader.SubCount(1);

        SceneManager.ComManager.GameApi.SetFriendReject(
            long.Parse(gameObject.name),
            res =>
            {
                SceneManager.sceneController.DisableLoading(true);

                DialogManager.ShowCommonDialogOneButton("フレンド拒否", "フレンド申請を拒否しました", () =>
                    {
                        LoadFriendRequest();
                    }, null, true, "はい");
            },
            e =>
            {
                SceneManager.sceneController.DisableLoading(true);

                DialogManager.ShowCommonDialogOneButton("通信失敗", "サーバーとの通信に失敗しました。通信環境の良い場所で再度お試しください", () =>
                    {
                        LoadFriendRequest();
                    }, null, true, "はい");
            }
        );
    }

    //子を削除
    public void RemoveAllChild()
    {
        // Each child is detached before Destroy because Destroy takes effect only at the end of
        // the frame. Detaching removes the row from the grid at once, so Reposition lays out only
        // the rows still attached.
        var child = parent.GetChildList();
        foreach (Transform trans in child)
        {
            trans.gameObject.transform.parent = null;
            Destroy(trans.gameObject);
            parent.Reposition();
        }
    }

    //フレンド削除ダイアログのキャンセルボタン
    public void OnClickCancel()
    {
        DialogManager.CloseDialogAtName("FriendDelete");
    }
    // フレンドマックス表示（気になる）ダイアログの触ったら消える
    public void OnClickCloseMax()
    {
        // Closes the FriendMax dialog that the accept error cases open.
        DialogManager.CloseDialogAtName("FriendMax");
    }
}
