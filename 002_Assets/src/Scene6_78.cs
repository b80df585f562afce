/*
 * Runs the tutorial's first mission start. Start flags TutorialUserData to read the kaiju list,
 * shows the user name, and runs a navigation sequence whose finish calls EnterMission.
 * MissionDataCheck shows a loading indicator and waits for TutorialUserData to finish building the
 * party. It collects the members, waits for the reward group and point masters, and calls the
 * StartMission API. After the success callback it runs SetMissionData, then hides the loading and
 * moves to scene "3". On an API error a dialog sends the player to scene "6-75_6-78" instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using System;

using System.Linq;

public class Scene6_78 : Scene {
	public Navigation naviScript;
	public UILabel nameLabel;
	public TutorialUserData userDataScript;
	/// <summary>
	/// isReturnStartMissionApi is set only by the success callback in StartMission, and
	/// MissionDataCheck polls it.
	/// </summary>
	private bool isEntered, isReturnStartMissionApi;
	/// <summary>
	/// Filled in MissionDataCheck; SetMissionData waits until it is non-empty and uses its ids to
	/// filter skill levels.
	/// </summary>
	private List<UserKaiju> parties = new List<UserKaiju>();
	private CommunicationDataController comDataCtrl;

	public override void Awake () {
	}
	public override void Start () {
		// TutorialUserData.Update skips reading the user's kaiju list until this flag is set, so
		// the party cannot be built without it.
		userDataScript.IsPickGacha = true;
		comDataCtrl = CommunicationDataController.ComDataCtrl;
		// The [b] tags are NGUI label markup that renders the name in bold.
		SceneManager.ComManager.UpdateUser(true,(u)=>{
			nameLabel.text = "[b]" + u.Name + "[/b]";
		});
		// The finish callback is registered before StartNavi, so it is in place when the sequence
		// ends.
		naviScript.SetOnFinish (()=>{
			EnterMission();
		});
		naviScript.StartNavi ();
	}
	public override void Update () {
	}

	IEnumerator MissionDataCheck(){
		// The same id is passed to DisableLoading at the end, so the show and hide calls pair up.
		SceneManager.sceneController.EnableLoading(3215);
		// InCreateParty turns false once SetParty's first icon exists; reading PartyMember before
		// that could find it unset.
		while(userDataScript.InCreateParty){
			yield return null;
		}

		List<long> memberIds = new List<long>();
		// SetParty pads PartyMember to six entries with nulls, and nulls and non-positive ids are
		// skipped. For example, three kaiju plus three nulls give three ids.
		foreach(UserKaiju u in comDataCtrl.PartyMember){
			if(u != null && u.KaijuId > 0){
				memberIds.Add(u.KaijuId);
				parties.Add(u);
			}
		}

		// This wait runs before the API call, so no mission is started on the server until the
		// reward master is loaded.
		while(Cache.GetMaster<RewardGroupMaster>("reward_group_master")==null)
			yield return null;

		// TutorialUserData.Update fills PointMaster with the point master entry whose id is 1.
		while(comDataCtrl.PointMaster == null)
			yield return null;

		StartMission(comDataCtrl.PointMaster.PointMasterId, memberIds);
		while(!isReturnStartMissionApi)
			yield return null;

		// SetMissionData must finish before the loading is hidden and the scene changes.
		yield return StartCoroutine(SetMissionData());

		SceneManager.sceneController.DisableLoading(3215);
		SceneManager.sceneController.SetNextScene("3");
	}
	public void EnterMission(){
		StartCoroutine(MissionDataCheck());
	}
	/// <summary>
	/// The friend id string is always empty here. The success callback copies enemy waves, destroy
	/// info and result figures into comDataCtrl.
	/// </summary>
	private void StartMission(long pointMasterId, List<long> memKaijuIds){
		var gameapi = SceneManager.ComManager.GameApi;
		var fIds = string.Empty;
		gameapi.StartMission(
			pointMasterId,fIds,memKaijuIds,
			result=>{
				comDataCtrl.SetUpEnemys(
					result["waveMonsterIds"],
					result["waveEnemyMoneyPoints"],
					result["waveEnemyMonsterExps"],
					result["waveEnemySt"],
					result["waveEnemyGoldPoint"]
				);
				// destroyFlag is cast to long, and destroy info is set up only when it equals 1.
				if((long)result["destroyFlag"] == 1)
					comDataCtrl.SetUpDestroyInfo(
						result["destoryObjectMasterId"],
						result["destroyTime"]
						);
				comDataCtrl.SetDataForResultDisp(
					result["monsterExp"],
					result["goldPoint"],
					result["st"],
					result["moneyPoint"],
					result["dropRewardGroupMasterId"],
					result["userExp"]
					);
				// Set last, so MissionDataCheck resumes only after every comDataCtrl setup above
				// has run.
				isReturnStartMissionApi = true;
			},err=>{
				// Each known server message gets its own text, and every dialog button leads to
				// "6-75_6-78". The success flag stays false on this path.
				switch(err.ErrorMessage){
				case "start mission error on friends":
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不正な値が検出されました。 フレンドIDの文字列に不正な値が含まれています [" + fIds + "]",
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				case "start mission error on attackKaiju":
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不正な値が検出されました。 選択した怪獣IDの文字列に不正な値が含まれています [" + fIds + "]",
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				case "start mission point_master_id error":
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不正な値が検出されました。\n" +
						"point_master_id [" + pointMasterId + "]は不正なIDです",
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				case "start mission under st":
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不正な値が検出されました。\n" +
						"スタミナが不足しています。",
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				case "start mission monster_id error":
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不正な値が検出されました。\n" +
						"指定された怪獣は存在しません。\n" +
						(memKaijuIds == null ? string.Empty : string.Join(",", memKaijuIds.Select(id=>id.ToString()).ToArray())),
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				default:
					DialogManager.ShowCommonDialogOneButton(
						"エラー",
						"不明なエラーです。\n" +
						err.ErrorMessage,
						()=>{
							SceneManager.sceneController.SetNextScene("6-75_6-78");
						});
					break;
				}
			}
		);
	}

	/// <summary>
	/// Fills comDataCtrl.UserKaijuSkillLevelOnMission with the skill levels of the party members,
	/// once the needed lists exist.
	/// </summary>
	IEnumerator SetMissionData(){
		while(SceneManager.ComManager == null)
			yield return null;
		var comManager = SceneManager.ComManager;
		while(	parties.Count <= 0 ||
				comManager.KaijuLevelMasterList == null ||
				userDataScript.UserKaijuList == null ||
				userDataScript.UserKaijuList.UserKaijuSkillLevelList == null){
			Debug.Log("data empty");
			yield return null;
		}
		// It is built only when unset, keyed by UserKaijuId and limited to party ids. ToDictionary
		// throws if two entries share a UserKaijuId.
		if(comDataCtrl.UserKaijuSkillLevelOnMission == null){
			List<long> data = parties.Select(mem=>mem.KaijuId).ToList();
			while(userDataScript.UserKaijuList == null)
				yield return null;
			List<UserKaijuSkillLevel> uksll = userDataScript.UserKaijuList.UserKaijuSkillLevelList.ToList();
			comDataCtrl.UserKaijuSkillLevelOnMission =
				uksll.Where(x=>data.Contains(x.UserKaijuId)).ToDictionary(x=>x.UserKaijuId);
		}else{
			Debug.Log("user kaiju skill level on mission : " + comDataCtrl.UserKaijuSkillLevelOnMission);
		}
	}
}
