/*
 * Drives the home scene's status display: it shows the kaiju box count together with tooltip texts
 * for an active training event, and a beginner-event banner for three days after the user's
 * tutorial ended. Start requests the tutorial end time from the game API, and Update launches
 * SetBeginnerEvent once user data is ready. That coroutine waits for the time before deciding
 * whether the banner shows. Reset clears isSet so the display is rebuilt on the next ready frame.
 */
using UnityEngine;
using System;
using System.Collections;

public class Scene1 : Scene
{
	private enum SCHEDULE_TYPE
	{
		ALLWEEKDAY_ALLTIME = 1,		// 一日中、全曜日 →　00:00:00-23:59:59
		ALLWEEKDAY_LIMITTIME,		// 一定時間、全曜日 →　00:00:00-11:59:59
		SPECIFICWEEKDAY_ALLTIME,	// 一日中、特定曜日 →　00:00:00-23:59:59
		SPECIFICWEEKDAY_LIMITTIME	// 一定時間、特定曜日 →　00:00:00-11:59:59
	}

	public UserData_p1 userDataScript;
	public StatusDraw statusDraw;

	public GameObject[] customEventObj;

	public GameObject beginnerEventObj;
	public UILabel beginnerEventTimeLabel;

	/// <summary>
	/// Null until the API call returns; on error it becomes default(DateTime), whose year fails the
	/// check in SetBeginnerEvent, so the banner stays hidden.
	/// </summary>
	private DateTime? userTutorialEnd;
	private bool isSet = false;

	public override void Awake()
	{
		
	}

	public override void Start()
	{
		LoadUserTutorialEnd ();
		userDataScript.TimeId = ProcessingTimeTest.Start();
		foreach (GameObject obj in customEventObj) {
			obj.SetActive (false);
		}
	}

	private void LoadUserTutorialEnd() {
		SceneManager.ComManager.GameApi.GetUserTutorialEndUnixTime (
			(long res) => {
				userTutorialEnd = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)
					.AddSeconds (res)
					.ToLocalTime ();
				if (userTutorialEnd == null) {
					userTutorialEnd = default(DateTime);
				}
			},
			(Ixvorio.GProject.Client.Messages.ErrorResult error) => {
				userTutorialEnd = default(DateTime);
			}
		);
	}

	public override void Update()
	{
        // isSet is set inside SetCustomEvent before the coroutine's first yield, so only one
        // coroutine starts per Reset.
        if (!isSet
            && userDataScript.BoxLimit > 0
            && !userDataScript.InUpdate
            && userDataScript.UserMonsterLen > 0
            && userDataScript.KaijuEventCheck != null)
        {
			StartCoroutine (SetBeginnerEvent());
		}
	}

	private IEnumerator SetBeginnerEvent()
	{
		SetCustomEvent ();

		var nowTime = DateTime.Now.AddHours (-9);
		if (SceneManager.ComManager != null && SceneManager.ComManager.User != null) {
			var user = SceneManager.ComManager.User;

			// ユーザーチュートリアル終了日時が取得できるまで待つ
			while (userTutorialEnd == null) {
				yield return null;
			}
			if (userTutorialEnd.Value.Year > 2010) {
				nowTime = user.CurrentServerTime.ToLocalTime ();
				int endDays = 3; // 3日間期間限定イベント
				// With the tutorial ending at day D 10:00, the banner shows until D+3 10:00 with
				// the remaining time as its label.
				var endTime = userTutorialEnd.Value.AddDays (endDays);
				if (nowTime < endTime) {
					beginnerEventObj.SetActive (true);
					beginnerEventTimeLabel.text = GetEndTime (endTime - nowTime);
					isSet = true;
					yield break;
				}
			}
		}
		beginnerEventObj.SetActive(false);
    }

	private void SetCustomEvent()
	{
		string toolTipStr1 = string.Empty;
		string toolTipStr2 = string.Empty;
		if (userDataScript.KaijuEventCheck.Count > 0) {

          var eventMaster = userDataScript.KaijuEventCheck[0];
          // Event types 1 to 3 replace this rate with a fixed label, and other types keep it;
          // SuccessRate 150 gives "1.5".
          toolTipStr1 = (eventMaster.SuccessRate / 100f).ToString ();

          foreach (GameObject obj in customEventObj) {
              obj.SetActive(true);
          }

          switch(eventMaster.EventType) {
          case 1:
              toolTipStr1 = "成功率アップ";
              break;
          case 2:
              toolTipStr1 = "怪獣EXPアップ";
              break;
          case 3:
              toolTipStr1 = "成功率＆怪獣EXPアップ";
              break;
          }

          toolTipStr2 = SetEventTime (eventMaster);
        }

		int boxMonsterCnt = userDataScript.UserMonsterLen;
		int boxLimit = userDataScript.BoxLimit;
		// Over the limit, the count is wrapped in color tags to show red; D3 pads the numbers, so
		// 7 of 50 reads 007/050.
		if (boxMonsterCnt <= boxLimit) {
			var strArray = new string[]{   // 所持怪獣数
					string.Format ("所持怪獣 : {0:D3}/{1:D3}", boxMonsterCnt, boxLimit),
					toolTipStr1,toolTipStr2
				};
			statusDraw.SetStatus (0, strArray, 1, false);
		} else {
			var strArray = new string[]{   // 所持怪獣数
					string.Format ("所持怪獣 : [ff0000]{0:D3}[-]/{1:D3}", boxMonsterCnt, boxLimit),
					toolTipStr1,toolTipStr2
				};
			statusDraw.SetStatus (0, strArray, 1, false);
		}

		isSet = true;
	}

	/// <summary>
	/// All-day, all-week events give an absolute date one millisecond before EndTime plus EndHour.
	/// Other kinds give the time left until EndHour today, or until EndHour tomorrow for all-day
	/// events on a specific weekday.
	/// </summary>
	private string SetEventTime(Ixvorio.GProject.Client.Models.EventTrainingMaster eventMaster)
	{
		switch (CheckScheduleType(eventMaster)) {
		case SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME:
			var startDate = eventMaster.EndTime.ToLocalTime().AddHours(eventMaster.EndHour).AddMilliseconds(-1);
			return startDate.ToString ("M/d  H:m まで");

		case SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME:
		case SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME:
			var resultTime = DateTime.Today.AddHours (eventMaster.EndHour) - DateTime.Now;
			return GetEndTime (resultTime);
		case SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME:
			var resultTime2 = DateTime.Today.AddDays (1).AddHours (eventMaster.EndHour) - DateTime.Now;
			return GetEndTime (resultTime2);


		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Weekday -1 selects the all-weekday kinds, and equal start and end hours select the all-day
	/// kinds.
	/// </summary>
	private SCHEDULE_TYPE CheckScheduleType(Ixvorio.GProject.Client.Models.EventTrainingMaster eventMaster)
	{
		if (eventMaster.Weekday == -1) {          // 全曜日
			if (IsOneDay (eventMaster)) {             // 0時00分〜0時00分
				return SCHEDULE_TYPE.ALLWEEKDAY_ALLTIME;
			} else {                                  // 限定時間
				return SCHEDULE_TYPE.ALLWEEKDAY_LIMITTIME;
			}
		} else {                              // 特定曜日
			if (IsOneDay (eventMaster)) {             // 0時00分〜0時00分
				return SCHEDULE_TYPE.SPECIFICWEEKDAY_ALLTIME;
			} else {                                  // 限定時間
				return SCHEDULE_TYPE.SPECIFICWEEKDAY_LIMITTIME;
			}
		}
	}

	private bool IsOneDay(Ixvorio.GProject.Client.Models.EventTrainingMaster eventMaster)
	{
		if (eventMaster.StartHour == eventMaster.EndHour) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// An hour or more shows whole hours plus the minute part, so 90 minutes gives "あと1時間30分";
	/// shorter spans show minutes only, so 45 minutes gives "あと45分".
	/// </summary>
	private string GetEndTime(System.TimeSpan endTime)
	{
		var endTimeStr = string.Empty;
		if (endTime.TotalMinutes >= 60) {
			endTimeStr = string.Format ("あと{0}時間{1}分", (int)endTime.TotalHours, endTime.Minutes);
		} else {
			endTimeStr = string.Format ("あと{0}分", endTime.Minutes);
		}
		return endTimeStr;
	}

	/// <summary>
	/// Hides the event objects and lets Update rebuild the status on its next ready frame.
	/// </summary>
	public override void Reset()
	{
		isSet = false;
		foreach (GameObject obj in customEventObj) {
			obj.SetActive (false);
		}
	}

	public override void Release()
	{
		
	}

	public void ResetTutorial()
	{
		// Zeroes three tutorial flags stored in PlayerPrefs.
		PlayerPrefs.SetInt ("TutorialCustom", 0);
		PlayerPrefs.SetInt ("TutorialAwake", 0);
		PlayerPrefs.SetInt ("TutorialCore", 0);
	}
}
