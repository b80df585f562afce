/*
 * Fills one area entry in the raid list with its name, its icon and, for event areas, a
 * remaining-time label. SetData picks a schedule type from the event's weekday and hour fields
 * through CheckScheduleType and IsOneDay. It then shows either an absolute end time or a countdown
 * text built by GetEndTime. Nothing here hides the end-time label; the code only switches it on.
 */
using System;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

/// <summary>
/// 襲撃先一覧に表示しているAreaアイコンのクラス
/// </summary>
public class AreaDisp : MonoBehaviour
{
    /// <summary>
    /// スケジュールの種類
    /// </summary>
    public enum SCHEDULE_TYPE
    {
        /// <summary>
        /// 全曜日/全時間
        /// </summary>
        ALLWEEKDAY_ALLTIME = 1,
        /// <summary>
        /// 全曜日/時間制限
        /// </summary>
        ALLWEEKDAY_LIMITTIME = 2,
        /// <summary>
        /// 曜日指定/全時間
        /// </summary>
        SPECIFICWEEKDAY_ALLTIME = 3,
        /// <summary>
        /// 曜日指定/時間制限
        /// </summary>
        SPECIFICWEEKDAY_LIMITTIME = 4,
    }

    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UISprite iconSprite;

    /// <summary>
    /// 終了までの時間
    /// </summary>
    [SerializeField]
    private UILabel endTimeLabel;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void SetData(AreaMaster master, AreaEventMaster eventMaster = null)
    {
        this.nameLabel.text = master.Name;
        // A null ImageName falls back to a fixed sprite name.
        this.iconSprite.spriteName = master.ImageName ?? "bg_mission_black";

        // BlockMasterIdが100のエリアだったら
        if (master.BlockMasterId == 100 && eventMaster != null && eventMaster.EndDate < new DateTime(2030, 1, 1))
        {
            // Reached only with an event master whose EndDate is before the fixed cutoff in the
            // condition; for any other area the label keeps whatever state the prefab gave it.
            this.endTimeLabel.gameObject.SetActive(true);
            switch (CheckScheduleType(eventMaster))
            {
                case SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME:
                    // The absolute end is the local EndDate plus EndHour, minus 1 ms, so an end
                    // exactly on the hour shows the minute before. With EndDate at local midnight
                    // and EndHour 0, the label reads 23:59 of the previous day. H and m are not
                    // zero-padded, so 9:05 shows as 9:5.
                    DateTime endDateTime = eventMaster.EndDate.ToLocalTime().AddHours(eventMaster.EndHour).AddMilliseconds(-1);
                    this.endTimeLabel.text = endDateTime.ToString("M/d  H:m まで");
                    break;
                case SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME:
                case SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME:
                    // Counts down to EndHour today. Once that hour has passed, the span is
                    // negative and falls into the minutes-only branch of GetEndTime.
                    TimeSpan endTime = DateTime.Today.AddHours(eventMaster.EndHour) - DateTime.Now;
                    this.endTimeLabel.text = GetEndTime(endTime);
                    break;
                case SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME:
                    // An all-day event on set weekdays counts down to EndHour tomorrow; with
                    // EndHour 4 at 22:30 that is 5h30m, shown as あと5時間30分.
                    TimeSpan time = DateTime.Today.AddDays(1).AddHours(eventMaster.EndHour) - DateTime.Now;
                    this.endTimeLabel.text = GetEndTime(time);
                    break;
            }
        }
    }

    /// <summary>
    /// スケジュールタイプを取得する
    /// </summary>
    /// <param name="eventMaster"></param>
    /// <returns></returns>
    private SCHEDULE_TYPE CheckScheduleType(AreaEventMaster eventMaster)
    {
        // Weekday -1 is the every-day case; any other value is treated as a specific weekday.
        if (eventMaster.Weekday == -1)
        {
            if (this.IsOneDay(eventMaster))
            {
                return SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME;
            }

            return SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME;
        }
        else if (this.IsOneDay(eventMaster))
        {
            return SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME;
        }

        return SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME;
    }

    /// <summary>
    /// 全時間かどうか
    /// </summary>
    /// <param name="eventMaster"></param>
    /// <returns></returns>
    private bool IsOneDay(AreaEventMaster eventMaster)
    {
        // Equal start and end hours mean the event runs all day rather than within a time window.
        if (eventMaster.StartHour == eventMaster.EndHour)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 終了までの時間を整えて返す
    /// </summary>
    /// <param name="endTime"></param>
    /// <returns></returns>
    private string GetEndTime(TimeSpan endTime)
    {
        string endTxt = string.Empty;
        if (endTime.TotalMinutes >= 60)
        {
            // TotalHours is truncated to whole hours, so spans of a day or more keep their days; 25h10m
            // shows as 25 hours 10 minutes.
            endTxt = string.Format("あと{0}時間{1}分", (int)endTime.TotalHours, endTime.Minutes);
        }
        else
        {
            // Under an hour only the Minutes part is shown and the seconds are dropped, so 59m30s
            // reads あと59分.
            endTxt = string.Format("あと{0}分", endTime.Minutes);
        }

        return endTxt;
    }
}
