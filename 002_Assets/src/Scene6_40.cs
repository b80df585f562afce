/*
 * Loads the item master and the user's items at once, waits for both, then builds one row per
 * fixed id. The dictionaries it fills are shared with the click handler. After a confirmed use,
 * one of two APIs is called depending on the id range, and the loader runs again so the counts
 * refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class Scene6_40 : Scene {
	public GameObject itemPf;
	public Transform parentTrans;
	public UIScrollView scrollView;
	public Header header;

	Dictionary<long, ItemMaster> itemMasterList;
	Dictionary<long, UserItemList> userItemList;
	/// <summary>
	/// Rows appear in this order, and each id must exist in the item master because the builder
	/// indexes it unchecked.
	/// </summary>
	long[] show_item_ids = new long[] {
		50101,
		50201,
		60101,
		60201,
	};

	public override void Awake()
	{
	}

	public override void Start()
	{
		StartCoroutine(LoadMasterData());
	}

	/// <summary>
	/// onFinish runs once both data sets are ready, before the rows are built; Start passes none.
	/// </summary>
	private IEnumerator LoadMasterData(System.Action onFinish = null)
	{
		Cache.ResetLoading();
		SceneManager.sceneController.EnableLoading(1948);
		SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");

		while (SceneManager.ComManager == null){
			yield return null;
		}
		
		var gameApi = SceneManager.ComManager.GameApi;
		// Null means no reply yet; both callbacks set a value, which ends the later wait.
		userItemList = null;
		gameApi.GetUserItemList(
			list => {
				userItemList = list.ToDictionary(x => x.ItemMasterId);
			},
			error => {
				// After a failure, an empty dictionary makes every row show zero with a disabled
				// button.
				userItemList = new Dictionary<long, UserItemList>();
				SceneManager.sceneController.DisableLoading(1948);
			}
		);

		while (!Cache.IsPrepared(new string[] { "item_master" })){
			if (Cache.HasError){
				// Resetting the error shows the dialog once per error while polling continues; its
				// button moves to scene 6.
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading(true);
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
					SceneManager.sceneController.DisableLoading(true);
					SceneManager.sceneController.SetNextScene("6");
				});
			}
			yield return null;
		}
		// ToDictionary throws if two master rows share an id.
		itemMasterList	= Cache.GetMaster<ItemMaster>("item_master").ToDictionary(x => x.ItemMasterId);
		
		while (userItemList == null) {
			yield return null;
		}

		if (onFinish != null){
			onFinish();
		}
		// Waits for the rows before hiding the loading indicator.
		yield return StartCoroutine(CreateItemList());
		SceneManager.sceneController.DisableLoading(1948);
	}

	private IEnumerator CreateItemList()
	{
		// Removes rows from an earlier load so a reload does not duplicate them.
		GameObject[] childObj	= parentTrans.GetChildren();
		foreach (GameObject child in childObj) {
			Destroy(child);
		}
		UIGrid grid				= parentTrans.gameObject.GetComponent<UIGrid>();
		grid.repositionNow		= true;
		grid.Reposition();

		foreach (var itemId in show_item_ids){
			GameObject obj	= Instantiate(itemPf, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			obj.transform.parent		= parentTrans;
			obj.transform.localPosition	= new Vector3(0, 0, 0);
			obj.transform.localScale	= new Vector3(1, 1, 1);
			obj.name					= itemId.ToString();
			obj.SetActive(true);
			obj.GetComponent<UIDragScrollView>().scrollView	= scrollView;

			// No user record passes null, which the row shows as zero.
			var userItem	= userItemList.ContainsKey(itemId) ? userItemList[itemId] : null;
			obj.GetComponent<ItemListItem>().Set(itemMasterList[itemId], userItem);
		}			

		// Repositions after adding the rows, then scrolls back to the top without spring motion.
		grid.repositionNow	= true;
		grid.Reposition();
		if (scrollView != null && scrollView.panel != null){
			scrollView.transform.localPosition	= new Vector3(0, 0, 0);
			scrollView.panel.clipOffset			= new Vector2(0, 0);
			scrollView.DisableSpring();
		}

		yield break;
	}

	
	public override void Update()
	{
	}

	public void OnClickUseItem()
	{
		// The id comes from the button name that ItemListItem.Set assigned.
		var itemId	= long.Parse(UIButton.current.name);
		var item	= itemMasterList.ContainsKey(itemId) ? itemMasterList[itemId] : null;
		// アイテムが無い場合は何もしない
		if (item == null){
			return;
		}
		DialogManager.ShowCommonDialog("アイテム使用", string.Format("{0}を使用しますか？", item.Name), () => {
			SceneManager.sceneController.EnableLoading(7914);
			var gameApi	= SceneManager.ComManager.GameApi;
			// 使い捨てアイテムの場合は古方式で
			if (itemId >= 50000 && itemId < 60000){
				gameApi.UseItem(
					itemId,
					info => {
						header.SetParamWithUpdateUser(true);	// ユーザーデータ更新
						DialogManager.ShowCommonDialogOneButton("アイテム使用", string.Format("{0}を使用しました。", item.Name), () => {
							// Success and failure both reload the data after their dialog is
							// closed.
							StartCoroutine(LoadMasterData());
						});
						SceneManager.sceneController.DisableLoading(7914);
					},
					error => {
						DialogManager.ShowCommonDialogOneButton("アイテム使用", "アイテムの使用に失敗しました。", () => {
							StartCoroutine(LoadMasterData());
						});
						SceneManager.sceneController.DisableLoading(7914);
					}
				);
			}
			// それ以外のアイテムは新方式で
			else{
				gameApi.UseItemNew(
					itemId,
					1,
					info => {
						header.SetParamWithUpdateUser(true);	// ユーザーデータ更新
						DialogManager.ShowCommonDialogOneButton("アイテム使用", string.Format("{0}を使用しました。", item.Name), () => {
							StartCoroutine(LoadMasterData());
						});
						SceneManager.sceneController.DisableLoading(7914);
					},
					error => {
						DialogManager.ShowCommonDialogOneButton("アイテム使用", "アイテムの使用に失敗しました。", () => {
							StartCoroutine(LoadMasterData());
						});
						SceneManager.sceneController.DisableLoading(7914);
					}
				);
			}
		});
	}
}
