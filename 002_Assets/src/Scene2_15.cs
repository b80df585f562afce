/*
 * Drives a PVP achievement screen. A tab chooses which achievement grid is visible. A detail
 * button fills a dialog with the achievement text and a copy of its item icon. A get button shows
 * the icon and asks the server to grant the achievement. The handlers read the achievement id from
 * the pressed UIButton's name and look it up in pvpScript's lists. The grids and scroll view also
 * come from pvpScript. A server success closes loading, opens the get dialog and rebuilds the
 * list; a failure clears every loading indicator and shows an error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class Scene2_15 : Scene
{
	public PvpController pvpScript;
	public Tab tabType;
	public UILabel[] detailTitleLabel;
	public GameObject detailIconParent;
	public GameObject getIconParent;
	public Header header;
	
	public Scene2_15()
	{
	}

	public override void Start()
	{
		// Every tab click goes through onClickAchieveTab, which reads the tab's current index
		// itself.
		tabType.SetAction(new System.Action(onClickAchieveTab));
	}
	
	public override void Update()
	{
	}
	
	public override void Reset()
	{
	}
	
	public void onClickAchieveTab()
	{
		int selectIndex = tabType.GetIdx();                                        
		UIGrid[] parentGridObjArray = pvpScript.AchieveParentGrid;
		// Only grid i whose position equals the tab index stays active; an index outside the array
		// hides every grid.
		foreach (int i in Enumerable.Range(0, parentGridObjArray.Length))
		{
			parentGridObjArray[i].gameObject.SetActive(selectIndex == i);
		}
		UIScrollView scrollView = pvpScript.AchieveScrollView;
		// Resetting the transform and the panel clipOffset together returns the list to its
		// origin. DisableSpring keeps a running spring motion from pulling it away again.
		scrollView.transform.SetLocalPosition(0F, 0F, 0F);
		if (scrollView.panel != null)
		{
			scrollView.panel.clipOffset = new Vector2(0F, 0F);
		}
		scrollView.DisableSpring();
	}
	
	public void ChangeAchieveTab(int type)
	{
		// onClickAchieveTab is called directly after SetIdx so the grids and scroll position
		// follow the new index.
		tabType.SetIdx(type);
		onClickAchieveTab();
	}

	public void OnClickDetail()
	{
		// The button's object name must be a number; any other name makes Int64.Parse throw.
		long id = Int64.Parse(UIButton.current.name);

		IEnumerable<AchievementPvpMaster> achievementPvpMasterListEnum = pvpScript.AchievementPvpMasterList.Where(x => x.AchievementPvpMasterId == id);
		// With no matching master entry the title, icon and dialog stay unchanged.
		if (!achievementPvpMasterListEnum.Any())
		{
			return;
		}
		AchievementPvpMaster achievementPvpMaster = achievementPvpMasterListEnum.First();
		detailTitleLabel[0].text = achievementPvpMaster.AchievementText;


		IEnumerable<AchievementData> achievementDataListEnum = pvpScript.AchievementDataList.Where(x => x.AchievementMasterId == id);
		// If the master entry exists but no data entry does, the title is already updated while
		// the old icon stays and no dialog opens.
		if (!achievementDataListEnum.Any())
		{
			return;
		}
		AchievementData data = achievementDataListEnum.First();

		GameObject iconObj = data.ItemIconObj;

		// Old icons are removed first so the parent holds only the new copy. Destroy takes effect
		// at the end of the frame.
		GameObject[] delIconArray = detailIconParent.GetChildren(true);
		foreach (GameObject delIcon in delIconArray)
		{
			if (delIcon != null)
			{
				Destroy(delIcon);
			}
		}
		
		// After reparenting, the local position and scale are reset so the copy sits at the
		// parent's origin at unit size.
		GameObject icon = (GameObject)Instantiate(iconObj, new Vector3(0, 0, 0), Quaternion.identity);
		icon.transform.parent = detailIconParent.transform;
		icon.transform.SetLocalPosition (0f, 0f, 0f);
		icon.transform.SetLocalScale (1f, 1f, 1f);

		DialogManager.ShowDialogAtName("DialogDetail", true, true);
	}
	
	public void OnClickGet()
	{
		long achievementId;
		achievementId = Int64.Parse(UIButton.current.name);

		IEnumerable<AchievementData> achievementDataListEnum = pvpScript.AchievementDataList.Where(x => x.AchievementMasterId == achievementId);
		if (!achievementDataListEnum.Any())
		{
			return;
		}
		AchievementData data = achievementDataListEnum.First();
		
		GameObject iconObj = data.ItemIconObj;
		
		GameObject[] delIconArray = getIconParent.GetChildren(true);
		foreach (GameObject delIcon in delIconArray)
		{
			if (delIcon != null)
			{
				Destroy(delIcon);
			}
		}

		GameObject icon = (GameObject)Instantiate(iconObj, new Vector3(0, 0, 0), Quaternion.identity);
		icon.transform.parent = getIconParent.transform;
		icon.transform.SetLocalPosition(0f, 0f, 0f);
		icon.transform.SetLocalScale(1f, 1f, 1f);

		// The loading indicator uses id 7014, the same id OpenGetDialog passes to DisableLoading
		// on success.
		SceneManager.sceneController.EnableLoading(7014, 2, true);


		// The tab index picks the server call: 0 overall, 1 daily, 2 event. Any other index shows
		// the error dialog without contacting the server, but the loading indicator turned on
		// above is still cleared there.
		switch (tabType.GetIdx())
		{
		case 1:
			SceneManager.ComManager.GameApi.AddPvpDayAchievement(new List<long> { achievementId }
			                                                     , delegate (ResultMassage info)
			                                                     {
																	OpenGetDialog();
			                                                     }
		    , (ErrorResult error) => 
		                                                     {
																	OpenGetErrorDialog();
		                                                     });
			break;
		case 0:
			SceneManager.ComManager.GameApi.AddPvpAchievement(new List<long> { achievementId }, delegate (ResultMassage info)
			                                                  {
																	OpenGetDialog();
			                                                  }, (ErrorResult error) => 
			                                                  {
																	OpenGetErrorDialog();
			                                                  });
			break;
		case 2:
			SceneManager.ComManager.GameApi.AddPvpEventAchievement(new List<long> { achievementId }, delegate (ResultMassage info)
			                                                       {
																		OpenGetDialog();
			                                                       }, (ErrorResult error) => 
			                                                       {
																		OpenGetErrorDialog();
			                                                       });
			break;
		default:
			OpenGetErrorDialog();
			break;
		}
	}

	private void OpenGetDialog()
	{
		// Runs on a successful grant, refreshing the header from user data before the dialog
		// opens.
		header.SetParamWithUpdateUser(false);
		
		SceneManager.sceneController.DisableLoading(7014);
		DialogManager.ShowDialogAtName("DialogGet", true, true);
		// Rebuilds the achievement list as a coroutine, so the received state shows after the
		// grant.
		StartCoroutine(pvpScript.CreateAchievementList(true));
	}

	private void OpenGetErrorDialog()
	{

		SceneManager.sceneController.AllDisableLoading();
		// The dialog's button callback clears all loading again when it is pressed.
		DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nアイテムを受け取れませんでした。",
		                                        delegate() {
       		                                    	SceneManager.sceneController.AllDisableLoading();
       		                                    }, null, true, "はい"); 
	}

}
