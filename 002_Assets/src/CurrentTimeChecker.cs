/*
 * Compares the static lastLoginBonusTime with server time to detect an unclaimed login bonus or a
 * change of day. ChackDateAndTime chains two user refreshes: CheckLoginBonusTime runs first and
 * sends the player to scene "6" with a dialog when the last bonus time falls before the cutoff
 * from GetLastTime. Otherwise CheckDateChange runs and sends the player to scene "2" when the day
 * of the month differs. Only when neither applies does the scene action run. CheckDateAndTimeOnly
 * makes the same checks against a given user with no dialogs and records the result in ErrorType.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.Core.Util;
using System;

public class CurrentTimeChecker : MonoBehaviour
{

    public void Start()
    {
    }

    public void Update()
    {

    }
    /// <summary>
    /// Codes: -1 means not checked yet, 0 means pass, 1 means no user or a year before 2000, 2
    /// means before the cutoff, and 3 means a different day.
    /// </summary>
    private int errorType = -1;


    /// <summary>
    /// サーバーの日付とタイムを取得しなければならないシーンで使うメソッド
    /// </summary>
    /// <param name="sceneAction">日付けが変わってなかったならこのアクションを実行（略可能）</param>
    public void ChackDateAndTime(System.Action sceneAction = null)
    {
        if (sceneAction == null)
        {
            sceneAction = () => { };
        }
        CheckLoginBonusTime(() =>
        {
            CheckDateChange(sceneAction);
        } );
    }
    /// <summary>
    /// ダイアログは飛ばし、正常かエラーかを返すメソッド
    /// </summary>
    public void CheckDateAndTimeOnly(User user,System.Action sceneAction = null,System.Action errorAction =null)
    {
        if (sceneAction == null)
        {
            sceneAction = () => { };
        }
        if (errorAction == null)
        {
            errorAction = () => { };
        }

        if (user == null)
        {
            errorType = 1;
            errorAction();
            return;
        }



        // Before anything assigns it, the static field holds the default DateTime with year 1, so
        // this check reports code 1.
        DateTime baseLastLoginTime = lastLoginBonusTime;
        int lastGetDay = baseLastLoginTime.Day;
        int lastGetTimeYear = baseLastLoginTime.Year;

        DateTime serverTime = user.CurrentServerTime.ToLocalTime();

        if (lastGetTimeYear < 2000 || serverTime.Year < 2000)
        {
            errorType = 1;
            errorAction();
            return;
        }

        DateTime r = Ixvorio.Core.Util.Time.GetLastTime(serverTime, 5);

        // Both failing branches store the current server time as the new baseline before they
        // report.
        if (baseLastLoginTime < r)
        {
            lastLoginBonusTime = serverTime;
            errorType = 2;
            errorAction();
            return;
        }
        else if (lastGetDay != serverTime.Day)
        {
            lastLoginBonusTime = serverTime;
            errorType = 3;
            errorAction();
            return;
        }

        errorType = 0;
        sceneAction();
    }

    private void CheckDateChange(System.Action sceneAction)
    {
        // The same id pairs EnableLoading with DisableLoading for this request.
        int id = 1030;

        SceneManager.sceneController.EnableLoading(id, 2, false);
        SceneManager.ComManager.GameApi.UpdateUser((user) =>
        {
            SceneManager.sceneController.DisableLoading(id);

            // A missing user or unset times let the scene continue rather than block it.
            if (user == null)
            {
                sceneAction();
                return;
            }

            DateTime baseLastLoginTime = lastLoginBonusTime;
            int lastGetDay = baseLastLoginTime.Day;
            int lastGetTimeYear = baseLastLoginTime.Year;

            DateTime serverTime = user.CurrentServerTime.ToLocalTime();

            if (lastGetTimeYear < 2000 || serverTime.Year < 2000)
            {
                sceneAction();
                return;
            }
            if (lastGetDay != serverTime.Day)
            {
                SceneManager.sceneController.AllDisableLoading();
                lastLoginBonusTime = serverTime;

                DialogManager.ShowCommonDialogOneButton(
                   string.Empty, "曜日が変わりました。"
                    , () =>
                    {
                        SceneManager.sceneController.SetNextScene("2");
                            }, null, true, "はい");
            }
            else
            {
                sceneAction();
            }

        }, (error) =>
        {
            Debug.LogError("ErrorResult  " + error.ErrorMessage);
            SceneManager.sceneController.DisableLoading(true);
        }
        );
    }

    /// <summary>
    /// Sends the player to scene "6" when the stored bonus time is before the cutoff; in every
    /// other outcome, including errors, it calls onAlraedyGet.
    /// </summary>
    private void CheckLoginBonusTime(System.Action onAlraedyGet)
    {

        int id = 1031;

        SceneManager.sceneController.EnableLoading(id, 2, false);
        SceneManager.ComManager.GameApi.UpdateUser((user) =>
        {
            SceneManager.sceneController.DisableLoading(id);

            if (user == null)
            {
                onAlraedyGet();
                return;
            }

            DateTime baseLastLoginTime = lastLoginBonusTime;
            int lastGetDay = baseLastLoginTime.Day;
            int lastGetTimeYear = baseLastLoginTime.Year;

            DateTime serverTime = user.CurrentServerTime.ToLocalTime();

            if (lastGetTimeYear < 2000 || serverTime.Year < 2000)
            {
                onAlraedyGet();
                return;
            }

            DateTime r = Ixvorio.Core.Util.Time.GetLastTime(serverTime, 5);


            if (lastLoginBonusTime < r)
            {
                SceneManager.sceneController.AllDisableLoading();
                lastLoginBonusTime = serverTime;

                DialogManager.ShowCommonDialogOneButton(
                   string.Empty, "未受け取りのログインボーナスがあります。"
                    , () =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                            }, null, true, "はい");
            }
            else
            {
                onAlraedyGet();
            }

        }, (error) =>
        {
            Debug.LogError("ErrorResult  " + error.ErrorMessage);
            SceneManager.sceneController.DisableLoading(id);
            onAlraedyGet();
        }
        );
    }

    public int ErrorType
    {
        get { return errorType; }
    }
    /// <summary>
    /// A static field, so every instance and every scene share it until the process ends.
    /// </summary>
    public static DateTime lastLoginBonusTime;

}
