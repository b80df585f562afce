/*
 * Builds the achievement serial-code screen. A coroutine starts the master-data load and the
 * history request together, keeps only masters whose start-to-end window contains the server time,
 * waits for both results, then fills the grid with one row per master. Clicking a row opens a
 * dialog that shows the serial if the user has a history entry for that master. When that entry's
 * IsRead is 0, the server is first told the serial was read. The mail and password buttons then
 * send or copy the shown serial, and the mail button's enabled state also gates copying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class AchievementSerialController : MonoBehaviour
{
    public GameObject achieveSerialPf;
    public UIGrid parentGrid;
    public DrawTicker ticker;
    public UILabel bodyLabel;
    public UILabel limitLabel;
    public UILabel passwordLabel;
    public UIButton mailButton;

    private AchievementSerialMaster[] achieveSerialMasterList;
    private UserAchievementSerialHistory[] userAchieveHistoryList;
    /// <summary>
    /// Row components keyed by master ID, filled in CreateAchievementList, so that a read
    /// confirmation can update the matching row's label.
    /// </summary>
    Dictionary<long,AchievementSerialData> achieveDataList = new Dictionary<long, AchievementSerialData>();

    /// <summary>
    /// Set on the first failure, so later failures from the cache, the history call or the read
    /// call open no second dialog.
    /// </summary>
    bool isErrored;
    // Use this for initialization
    public void Start()
    {
        // When the option named "ringo" is on, the screen only shows the ticker text and never
        // loads data, so every list stays null.
        if (Assets.Scripts.lib.Options.Is ("ringo")) {
            SceneManager.sceneController.DisableLoading (true);
            ticker.Set ("現在発行出来るシリアルコードはありません。");
            return;
        }
        StartCoroutine(LoadMasterData());
    }
    private void OpenErrorDialog()
    {
        if (isErrored)
            return;
        isErrored = true;
        SceneManager.sceneController.DisableLoading(true);
        var text = "通信エラーが発生しました。\n" + "トップページに戻ります。";
        DialogManager.ShowCommonDialogOneButton("エラー", text,
            () =>
            {
                SceneManager.sceneController.DisableLoading(true);
                // Confirming the dialog leaves this screen for scene "6".
                SceneManager.sceneController.SetNextScene("6");
            }, null, true);
    }

    /// <summary>
    /// マスターデータ読み込み
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadMasterData()
    {
      // 進捗表示ローディング開始
      SceneManager.sceneController.EnableLoading(7104);

      // Starts the cache load without waiting; the loop below polls Cache.IsPrepared each frame
      // until it finishes.
      SceneManager.sceneManager.Comon.LoadMaster<AchievementSerialMaster>("achievement_serial_master");
        // Runs alongside the master load; the callback only stores the result, which the coroutine
        // picks up later.
        SceneManager.ComManager.GameApi.GetAchievementSerialData(
        (res) =>
        {
            userAchieveHistoryList = res;
        },
        (error) =>
        {
            OpenErrorDialog();
        }
        );

        while (!Cache.IsPrepared(new string[] { "achievement_serial_master" }))
        {
          if (Cache.HasError)
          {
            // Clears the cache's error flag, then the coroutine stops so the list is never built.
            Cache.ResetError();
            OpenErrorDialog();
            yield break;
          }

          yield return null;
        }
        while (SceneManager.ComManager.User == null)
        {
            yield return null;
        }
        // The server time is converted to local time before it is compared with each master's
        // StartTime and EndTime.
        var nowTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();

        achieveSerialMasterList = Cache.GetMaster<AchievementSerialMaster>("achievement_serial_master").Where(x => Ixvorio.Core.Util.Time.IsBetween(nowTime, x.StartTime, x.EndTime)).ToArray();

        // Waits until the history callback has stored its result.
        while (userAchieveHistoryList == null)
        {
            yield return null;
        }
        
        CreateAchievementList();

        // 進捗表示ローディング終了
        SceneManager.sceneController.DisableLoading(7104);
    }


    // Update is called once per frame
    public void Update()
    {

    }

    private void CreateAchievementList()
    {
        //加工したマスターデータからリスト生成
        foreach (AchievementSerialMaster asm in achieveSerialMasterList)
        {
            GameObject dummy = (GameObject)Instantiate(achieveSerialPf
              , new Vector3(0, 0, 0), Quaternion.identity);
            // Reparenting keeps the world transform, so scale and position are reset to the grid's
            // local space next.
            dummy.transform.parent = parentGrid.transform;

            //スケール補正
            dummy.transform.SetLocalScale(1, 1, 1);
            //座標補正
            dummy.transform.SetLocalPosition(0, 0, 0);
            var data = dummy.GetComponent<AchievementSerialData>();
            if (data != null)
            {
                // If two masters share an ID, only the first row is stored, so read updates reach
                // that row only.
                if (!achieveDataList.ContainsKey(asm.AchievementSerialMasterId)) {
                    achieveDataList.Add (asm.AchievementSerialMasterId, data);
                }
                // Every row gets the whole history array and finds its own entry in it.
                data.Set(asm, userAchieveHistoryList);
            }
        }
        // Setting repositionNow and calling Reposition lays the rows out immediately.
        parentGrid.repositionNow = true;
        parentGrid.Reposition();
    }

    public void OnClickAchieve()
    {
        // AchievementSerialData.Set names each row's buttons with the master ID, so the clicked
        // button's name recovers the ID; long.Parse throws on a non-numeric name.
        var masterId = long.Parse(UIButton.current.name);
        OpenSerialDialog(achieveSerialMasterList.Where(x => x.AchievementSerialMasterId == masterId).First());
    }

    private void OpenSerialDialog(AchievementSerialMaster asm)
    {
        // Becomes true only when a history entry exists and its IsRead is 0, meaning the serial is
        // being shown for the first time.
        bool flag = false;
        bodyLabel.text = asm.AchievementTextBody;
        limitLabel.text = asm.EndTime.ToString("yyyy/MM/ddまで");
        var uashList = userAchieveHistoryList.Where(x => x.AchievementSerialMasterId == asm.AchievementSerialMasterId);
        if (uashList.Any()) {
            // The mail button's enabled state also tells OnClickPassword whether a real serial is
            // on the label.
            mailButton.isEnabled = true;
            passwordLabel.text = uashList.First().AchievementSerial.ToString();
            if (uashList.First().IsRead == 0) {
                flag = true;
            }
        } else {
            mailButton.isEnabled = false;
            passwordLabel.text = "条件を満たしておりません" ;
        }
       
        if (flag) {
            SceneManager.sceneController.EnableLoading (2971);
            // The dialog opens only after the server accepts the read; on failure the error dialog
            // is shown instead.
            SceneManager.ComManager.GameApi.ReadAchievementSerial(asm.AchievementSerialMasterId,
                (info) =>
                {
                    SceneManager.sceneController.DisableLoading (2971);
                    DialogManager.ShowDialogAtName ("AchievementSerialDialog", true, true);
                    // This indexer relies on CreateAchievementList having stored a row for this
                    // ID.
                    achieveDataList[asm.AchievementSerialMasterId].UpdateExeButton();

                },
                (error) =>
                {
                    OpenErrorDialog ();
                });
        } else {
            DialogManager.ShowDialogAtName ("AchievementSerialDialog", true, true);
        }
    }

    public void OnClickMail()
    {
        var subject = "「ゴジラ 怪獣コレクション」達成パスワード";
        var body = passwordLabel.text;
        var msgSubject = EscapeForMail(subject);
        var msgBody = EscapeForMail(body);
        // The mailto link has no recipient, so the mail app opens with only the subject and body
        // filled.
        Application.OpenURL("mailto:?subject=" + msgSubject + "&body=" + msgBody);
    }
    string EscapeForMail(string msg)
    {
        return WWW.EscapeURL(msg).Replace("+", "%20");
    }

    public void OnClickPassword()
    {
        // Copies only when OpenSerialDialog found a serial; otherwise the label holds the
        // not-achieved message.
        if (!mailButton.isEnabled)
            return;
        OnCopy(passwordLabel.text);
    }
    void OnCopy(string CopyText)
    {
        if (CopyText == null)
        {
            return;
        }
        try
        {
            // Reaches the Android clipboard through JNI, by way of the current Unity activity.
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // this is the crucial bit - for this to work we've got to run the call on the UI thread
            var activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                var clipboard = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
                var clipdata = new AndroidJavaClass("android.content.ClipData");
                AndroidJavaObject obj = clipdata.CallStatic<AndroidJavaObject>("newPlainText", "simple text", CopyText);
                clipboard.Call("setPrimaryClip", obj);
            }));
            // Shown as soon as the runnable is posted, so it does not wait for the clipboard write
            // to happen.
            DialogManager.ShowCommonDialogOneButton(string.Empty, "クリップボードにコピーしました");
        }
        catch (System.Exception e)
        {
            // Any JNI failure is only logged, and the confirmation is skipped when the failure
            // comes before it.
            Debug.LogException(e);
        }
    }
}
