/*
 * Collects the friend screen's dialogs and fills friend and request rows with name, level, a
 * relative time and a favorite icon. It also opens the store and copies text to the Android
 * clipboard. Start registers with DialogManager every Dialog2 found under Dialogs, inactive ones
 * included, and hides each of them. TimesAgo turns a timestamp into the relative text that
 * AssignFriend and AssignRequest put on each row.
 */
using Assets.Scripts.lib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendController : MonoBehaviour
{
    public GameObject Dialogs;
    public GameObject RequestFriendItem;
    public GameObject DeleteFriendItem;
    public GameObject InviteButton;

    private List<Dialog2> dialogList = new List<Dialog2>();
    private List<string> dialogNames = new List<string>();

    public void Start()
    {
        if (Options.Is("ringo"))
        {
            InviteButton.SetActive(false);
        }
        // Dialogs is activated only while its dialogs are collected and individually hidden, then
        // the container is hidden again.
        Dialogs.SetActive(true);
        dialogList.AddRange(Dialogs.GetComponentsInChildren<Dialog2>(true));
        foreach (var item in dialogList)
        {
            item.gameObject.SetActive(false);
        }
        DialogManager.AddRangeDialog(dialogList);
        dialogNames.AddRange((from x in dialogList select x.name).ToList());
        Dialogs.SetActive(false);

        // Tells a NewsList under this object, if there is one, that it runs inside the friend
        // scene.
        NewsList newsList = GetComponentInChildren<NewsList>();
        if (newsList != null)
        {
            newsList.IsFriendScene = true;
        }
    }

    public void Update()
    {
    }

    public void SetNoAcceptText(bool flag)
    {
    }

    /// <summary>
    /// Formats elapsed time relative to local now: more than 30 days as whole 30-day months,
    /// otherwise days from 24 hours, hours from 60 minutes, else minutes. For example 45 days
    /// gives "1ヶ月前", 90 minutes gives "1時間前" and exactly 60 minutes gives "1時間前".
    /// </summary>
    public string TimesAgo(DateTime lastlogin)
    {
        // A time later than now gives a negative span, which fails every check and falls through
        // to the minute branch.
        TimeSpan span = (DateTime.Now - lastlogin);
        if (span.Days > 30)
        {
            return span.Days / 30 + "ヶ月前";
        }
        else
        {
            if (span.TotalHours >= 24)
            {
                return span.Days + "日前";
            }
            else if (span.TotalMinutes >= 60)
            {
                return span.Hours + "時間前";
            }

            return span.Minutes + "分前";
        }
    }

    public void AssignFriend(GameObject friendPrefab, Ixvorio.GProject.Client.Models.User friendUser, Ixvorio.GProject.Client.Models.UserKaiju kaiju)
    {
        UILabel name = friendPrefab.transform.FindChild("bg_name").FindChild("friendname").GetComponent<UILabel>();
        UILabel lastlogin = friendPrefab.transform.FindChild("bg_lastlogin").FindChild("lastlogin").GetComponent<UILabel>();
        name.text = string.Format("Lv.{0} {1}", friendUser.Level, friendUser.Name);

        // Last login is converted to local time first because TimesAgo measures against local now.
        // Without a value, the text ends after the label.
        string last = friendUser.Lastlogin.HasValue ? TimesAgo(friendUser.Lastlogin.Value.ToLocalTime()) : string.Empty;
        lastlogin.text = "最終ログイン：" + last;

        // お気に入りモンスターアイコンセット
        FriendIcon friendIcon = friendPrefab.GetComponent<FriendIcon>();
        friendIcon.SelectKaijuIcon(kaiju);
    }

    public void AssignRequest(GameObject friendPrefab, Ixvorio.GProject.Client.Models.User friendUser, Ixvorio.GProject.Client.Models.UserKaiju kaiju, Ixvorio.GProject.Client.Models.UserFriend uf)
    {
        UILabel name = friendPrefab.transform.FindChild("bg_name").FindChild("friendname").GetComponent<UILabel>();
        name.text = string.Format("Lv.{0} {1}", friendUser.Level, friendUser.Name);

        UILabel time = friendPrefab.transform.FindChild("bg_lastlogin").FindChild("lastlogin").GetComponent<UILabel>();
        // The received time is the friend record's Updated value, passed as it is.
        string last = TimesAgo(uf.Updated);
        time.text = "受信日：" + last;
        FriendIcon friendIcon = friendPrefab.GetComponent<FriendIcon>();
        friendIcon.SelectKaijuIcon(kaiju);
    }

    //-------------------------------------
    //	その他処理
    //-------------------------------------
    #region その他処理
    /// <summary>
    /// ストア画面を開く
    /// </summary>
    public void OpenStore()
    {
        Application.OpenURL(Options.MarketUrl);
    }

    public void OnCopy(String CopyText)
    {
        if (CopyText == null) return;
        else
        {
            try
            {
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                // The clipboard calls are posted to the Android UI thread. The confirmation dialog
                // is shown right after posting, not after they finish.
                activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    var cm = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
                    var clipData = new AndroidJavaClass("android.content.ClipData");
                    var danum = clipData.CallStatic<AndroidJavaObject>("newPlainText", "simple text", CopyText);
                    cm.Call("setPrimaryClip", danum);
                }));

                DialogManager.ShowCommonDialogOneButton(string.Empty, "クリップボードにコピーしました", null, null, true, "はい");
            }
            catch (Exception e)
            {
                Assets.Scripts.lib.Debug.LogException(e);
            }
        }
    }
    #endregion
}
