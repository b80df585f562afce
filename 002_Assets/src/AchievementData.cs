/*
 * Drives one achievement reward row. A Set overload fills it from a normal or PvP master record,
 * toggles its claim buttons and puts a loading placeholder in each used slot. A SetItemIcon
 * overload later replaces those placeholders with scene-supplied icons or the row's own sprite.
 * The coroutine instead fills the slots straight from reward master data. Every path indexes the
 * parallel slot arrays by one slot number.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;


public class AchievementData : MonoBehaviour{

	public UILabel titleLabel;
	public GameObject itemIconObj;
	public GameObject[] itemParentObj;
	public UISprite[] itemSprite;
	public GameObject[] itemImageWindow1;
	public GameObject[] itemImageWindow2;
	public GameObject[] itemImageWindow3;
	public UILabel[] itemNumLabel;
	public GameObject[] getButton;

	/// <summary>
	/// Slot n's window set is itemImageWindow[n]; each Set clears and refills it, so it holds three
	/// entries however often Set runs.
	/// </summary>
	private List<GameObject[]> itemImageWindow = new List<GameObject[]>();

	private long achievementMasterId;
	private int getState;
	/// <summary>
	/// Slots in use, from Set's itemNum or the coroutine's matched count; read through GetItemNum.
	/// </summary>
	private int getItemNum;

	public void Start(){
	}

	public void Update(){

	}

	/// <summary>
	/// itemNum must not exceed three nor the itemSprite and itemParentObj lengths; with itemNum
	/// zero, loadingObj is never touched.
	/// </summary>
	public void Set(AchievementNewMaster master , int itemNum , GameObject loadingObj , int state){
		itemImageWindow.Clear();
		itemImageWindow.Add(itemImageWindow1);
		itemImageWindow.Add(itemImageWindow2);
		itemImageWindow.Add(itemImageWindow3);
		titleLabel.text	= master.AchievementText;
		achievementMasterId = master.AchievementMasterId;
		getItemNum = itemNum;
		getState = state;

		// State 0 shows only getButton[0], state 1 only getButton[1]; 2 or more leaves the buttons
		// as they were.
		if(state < 2){
			foreach (var i in Enumerable.Range( 0, getButton.Length) ){ 
				getButton[i].SetActive(state == i);
			}
		}

		// Each button's name carries the master id, as ItemListItem does for its use button.
		foreach(var button in getButton){
			button.name = achievementMasterId.ToString();
		}

		// All count labels are blanked, even past itemNum, so a reused row keeps no stale counts.
		foreach(var label in itemNumLabel){
			label.text = string.Empty;
		}

		// Each used slot hides its sprite and windows and gets a fresh placeholder at its slot's
		// local origin, until SetItemIcon clears it.
		foreach (var itemNo in Enumerable.Range( 0, itemNum) ){ 

			itemSprite[itemNo].gameObject.SetActive(false);
			foreach(var window in itemImageWindow[itemNo]){
				window.SetActive(false);
			}

			var loadingItem	= Instantiate(loadingObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			loadingItem.SetActive(true);
			loadingItem.transform.parent = itemParentObj[itemNo].transform;
			loadingItem.transform.SetLocalPosition(0, 0, 0);
			loadingItem.transform.SetLocalScale(1, 1, 1);
		}
	}




	public void Set(AchievementPvpMaster master , int itemNum , GameObject loadingObj , int state){
		itemImageWindow.Clear();
		itemImageWindow.Add(itemImageWindow1);
		itemImageWindow.Add(itemImageWindow2);
		itemImageWindow.Add(itemImageWindow3);
		titleLabel.text	= master.AchievementText;
		achievementMasterId = master.AchievementPvpMasterId;
		getItemNum = itemNum;
		getState = state;

		if(state < 2){
			foreach (var i in Enumerable.Range( 0, getButton.Length) ){ 
				getButton[i].SetActive(state == i);
			}
		}

		foreach(var button in getButton){
			button.name = achievementMasterId.ToString();
		}

		foreach(var label in itemNumLabel){
			label.text = string.Empty;
		}

		foreach (var itemNo in Enumerable.Range( 0, itemNum) ){ 

			itemSprite[itemNo].gameObject.SetActive(false);
			foreach(var window in itemImageWindow[itemNo]){
				window.SetActive(false);
			}

			var loadingItem	= Instantiate(loadingObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			loadingItem.SetActive(true);
			loadingItem.transform.parent = itemParentObj[itemNo].transform;
			loadingItem.transform.SetLocalPosition(0, 0, 0);
			loadingItem.transform.SetLocalScale(1, 1, 1);
		}
	}






	/// <summary>
	/// Fills a PvP achievement row one frame after it was placed in its grid: title, id and the
	/// reward items of its reward group as sprites with their counts (an item without an image
	/// shows its group's). The row's prefab tells claimed from claimable, so the buttons stay as
	/// the prefab has them.
	/// </summary>
	public IEnumerator KianHajimennTest(AchievementPvpMaster master, RewardItemMaster[] rewardItems, Dictionary<long, RewardGroupMaster> rewardGroups){
		yield return null;
		// Set must run first because it fills itemImageWindow, which caps the Take below at three.
		Set(master, 0, null, 2);
		// Keeps this group's items in array order; five matches show the first three and
		// getItemNum becomes 3.
		var items = rewardItems.Where(x => x.RewardGroupMasterId == master.RewardGroupMasterId).Take(itemImageWindow.Count).ToList();
		RewardGroupMaster group;
		rewardGroups.TryGetValue(master.RewardGroupMasterId, out group);
		getItemNum = items.Count;
		foreach (int no in Enumerable.Range(0, items.Count)) {
			// && binds before ?:, so the group image is used only for an empty item image name
			// when the group was found.
			itemSprite[no].spriteName = string.IsNullOrEmpty(items[no].ImageName) && group != null ? group.ImageName : items[no].ImageName;
			itemSprite[no].gameObject.SetActive(true);
			foreach(var window in itemImageWindow[no]){
				window.SetActive(true);
			}
			itemNumLabel[no].text = string.Format ("×{0}" , items[no].ItemNum);
		}
	}

	/// <summary>
	/// Needs Set to have run first, since itemImageWindow is filled there.
	/// </summary>
	public void SetItemIcon(List<RewardItemMaster> itemMasterList , Scene6_45 sceneScript){
		foreach (int no in Enumerable.Range(0 , itemMasterList.Count())) {
			// Clears the slot, including Set's placeholder, before the new icon is assigned.
			var itemDestroy = itemParentObj[no].GetChildren(true);
			foreach(GameObject child in itemDestroy){
				if(child != null){
					Destroy(child);
				}
			}

			var obj = sceneScript.AssingIcon(itemParentObj[no] , itemSprite[no] , itemMasterList[no] );
			// A returned object hides the plain sprite and windows; null shows them instead.
			if(obj != null){
				itemSprite[no].gameObject.SetActive(false);
				foreach(var window in itemImageWindow[no]){
					window.SetActive(false);
				}
			}else{
				itemSprite[no].gameObject.SetActive(true);
				foreach(var window in itemImageWindow[no]){
					window.SetActive(true);
				}
			}

			itemNumLabel[no].text = string.Format ("×{0}" , itemMasterList[no].ItemNum);

		}
	}

	/// <summary>
	/// Matches the Scene6_45 overload except the icon comes from AssignIcon.
	/// </summary>
	public void SetItemIcon(List<RewardItemMaster> itemMasterList , PvpController sceneScript){
		foreach (int no in Enumerable.Range(0 , itemMasterList.Count())) {
			var itemDestroy = itemParentObj[no].GetChildren(true);
			foreach(GameObject child in itemDestroy){
				if(child != null){
					Destroy(child);
				}
			}

			var obj = sceneScript.AssignIcon(itemParentObj[no] , itemSprite[no] , itemMasterList[no] );
			if(obj != null){
				itemSprite[no].gameObject.SetActive(false);
				foreach(var window in itemImageWindow[no]){
					window.SetActive(false);
				}
			}else{
				itemSprite[no].gameObject.SetActive(true);
				foreach(var window in itemImageWindow[no]){
					window.SetActive(true);
				}
			}

			itemNumLabel[no].text = string.Format ("×{0}" , itemMasterList[no].ItemNum);

		}
	}

	public GameObject ItemIconObj	{get{return this.itemIconObj;}}
	public long AchievementMasterId	{get{return this.achievementMasterId;}}
	public int GetItemNum	{get{return this.getItemNum;}}
}
