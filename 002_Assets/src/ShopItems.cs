/*
 * Builds a scrollable shop screen from five cached master tables and handles purchases from it.
 * Start asks the cache to load the masters, and GetMasterData polls each frame until they are
 * ready, then fills the shared arrays and lookup dictionaries. ShowItemsForTab clears the current
 * rows and, once the masters exist, groups display entries by tab and builds one row per priced
 * currency: normal items go into shopList, and limited items go into shopLimitedList after a
 * server buy-count check. Row objects and their entries sit in two parallel lists that RemoveItems
 * empties. Clicks open a confirm dialog that calls the buy API and refreshes the user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.Core.Util;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class ShopItems : MonoBehaviour
{
	/// <summary>
	/// These category numbers match the cases GetMasterData gets by dividing an item group's
	/// numeric ImageName by 10000.
	/// </summary>
	private const int AWAKE_ICON = 1;

	private const int KAIJU_ICON = 9;

	private const int POWER_CORE_ICON = 30;

	private const int POWER_CORE_ICON_2 = 31;

	/// <summary>
	/// Prefab cloned for each normal-tab row; ShopItemLimitPF below is the limited-tab counterpart.
	/// </summary>
	public UnityEngine.Object ShopItemPF;

	public UnityEngine.Object ShopItemLimitPF;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UIGrid shopList;

	public UIGrid shopLimitedList;

	/// <summary>
	/// Parallel to displayDataList: index i in both refers to the same built row, since they are
	/// always appended together and cleared together.
	/// </summary>
	private List<GameObject> displayObjectList = new List<GameObject>();

	private List<ShopDisplayMaster> displayDataList = new List<ShopDisplayMaster>();

	private ShopDisplayMaster[] shopDisplayMaster;

	private ShopItemGroupMaster[] shopItemGroupMaster;

	/// <summary>
	/// Keyed by PowerCoreMasterId * 10 + Level, so id 3 at level 2 is stored under 32.
	/// </summary>
	private Dictionary<long, PowerCoreMaster> PowerCoreMasterDic;

	private Dictionary<long, AwakeItemMaster> AwakeItemMasterDic;

	private Dictionary<long, KaijuMaster> KaijuMasterDic;

	/// <summary>
	/// Set by ShowItemsForTab before any rebuilding starts.
	/// </summary>
	private int currentTab;

	public void Awake()
	{
	}

	public void Start()
	{
		// Loading state is reset before the five requests, so IsPrepared in GetMasterData waits
		// for this batch.
		Cache.ResetLoading();
		SceneManager.sceneManager.Comon.LoadMaster<ShopDisplayMaster>("shop_display_master");
		SceneManager.sceneManager.Comon.LoadMaster<ShopItemGroupMaster>("shop_item_group_master");
		SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster>("power_core_master");
		SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
		SceneManager.sceneController.EnableLoading(false, 0);
		// The loading overlay shown just before stays up until the coroutine's callback hides it.
		StartCoroutine(GetMasterData(delegate
		{
			SceneManager.sceneController.DisableLoading();
		}));
	}

	/// <summary>
	/// Polls once per frame until every named master is prepared, then caches them and runs
	/// onFinish; if the masters never become ready, onFinish is never called.
	/// </summary>
	private IEnumerator GetMasterData(Action onFinish = null)
	{
		while (!Cache.IsPrepared("shop_display_master", "shop_item_group_master", "power_core_master", "awake_item_master", "kaiju_master"))
		{
			// The error flag is cleared after the dialog is shown, so the dialog appears once per
			// error while polling goes on.
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", delegate
				{
					SceneManager.sceneController.DisableLoading();
					// The dialog's button sends the player to scene "6".
					SceneManager.sceneController.SetNextScene("6");
				});
			}
			yield return null;
		}
		shopDisplayMaster = Cache.GetMaster<ShopDisplayMaster>("shop_display_master");
		shopItemGroupMaster = Cache.GetMaster<ShopItemGroupMaster>("shop_item_group_master");
		// Uses the same id * 10 + level key as the lookup in the power core case below; a
		// duplicate key makes ToDictionary throw.
		PowerCoreMasterDic = Enumerable.ToDictionary(Cache.GetMaster<PowerCoreMaster>("power_core_master"), (PowerCoreMaster x) => x.PowerCoreMasterId * 10 + x.Level);
		AwakeItemMasterDic = Enumerable.ToDictionary(Cache.GetMaster<AwakeItemMaster>("awake_item_master"), (AwakeItemMaster x) => x.AwakeItemMasterId);
		KaijuMasterDic = Enumerable.ToDictionary(Cache.GetMaster<KaijuMaster>("kaiju_master"), (KaijuMaster x) => x.KaijuMasterId);
		List<KaijuMaster> kaijuMasterList = new List<KaijuMaster>();
		List<AwakeItemMaster> awakeItemMasterList = new List<AwakeItemMaster>();
		List<PowerCoreMaster> powerCoreMasterList = new List<PowerCoreMaster>();
		bool isNotSupportOnClientVersion = false;
		ShopDisplayMaster[] array = shopDisplayMaster;
		foreach (ShopDisplayMaster shop in array)
		{
			isNotSupportOnClientVersion = false;
			// Display entries whose group id has no match in the group master are skipped.
			ShopItemGroupMaster shopItemGroupMaster = Enumerable.FirstOrDefault(this.shopItemGroupMaster, (ShopItemGroupMaster x) => x.ShopItemGroupMasterId == shop.ShopItemGroupMasterId);
			if (shopItemGroupMaster == null)
			{
				continue;
			}
			// The integer part of ImageName / 10000 picks the category; for example "300012" gives
			// 30, a power core. A non-numeric ImageName makes long.Parse throw.
			long masterId = long.Parse(shopItemGroupMaster.ImageName) / 10000;
			switch (masterId)
			{
			default:
				isNotSupportOnClientVersion = true;
				break;
			case 1L:
				if (AwakeItemMasterDic.ContainsKey(shopItemGroupMaster.ItemMasterId))
				{
					awakeItemMasterList.Add(AwakeItemMasterDic[shopItemGroupMaster.ItemMasterId]);
				}
				break;
			case 30L:
			case 31L:
				if (PowerCoreMasterDic.ContainsKey(shopItemGroupMaster.ItemMasterId))
				{
					// Builds the composite key from the item id and Param1, the same scheme as the
					// dictionary key; for example item 3 with Param1 2 gives 32.
					long data = shopItemGroupMaster.ItemMasterId * 10 + shopItemGroupMaster.Param1;
					powerCoreMasterList.Add(PowerCoreMasterDic[data]);
				}
				break;
			case 9L:
				// Kaiju rows are looked up by Param2, not by ItemMasterId.
				if (KaijuMasterDic.ContainsKey(shopItemGroupMaster.Param2))
				{
					kaijuMasterList.Add(KaijuMasterDic[shopItemGroupMaster.Param2]);
				}
				break;
			}
			if (isNotSupportOnClientVersion)
			{
				continue;
			}
		}
		if (onFinish != null)
		{
			onFinish();
		}
	}

	public void Update()
	{
	}

	/// <summary>
	/// Scroll and old rows are cleared first. If masters have not loaded yet, the tab is built from
	/// the coroutine's callback; otherwise it is built at once.
	/// </summary>
	public void ShowItemsForTab(int type)
	{
		scroll.ResetPosition();
		RemoveItems();
		currentTab = type;
		if (shopDisplayMaster == null)
		{
			StartCoroutine(GetMasterData(delegate
			{
				tabChange(type);
			}));
		}
		else
		{
			tabChange(type);
		}
	}

	private void tabChange(int type)
	{
		// Groups display entries by TabType and sorts each group by ItemSortId. Keys are TabType -
		// 1, so tab argument 1 shows TabType 2 and argument 2 shows TabType 3. Indexing a tab with
		// no entries throws KeyNotFoundException.
		Dictionary<int, ShopDisplayMaster[]> dictionary = Enumerable.ToDictionary(Enumerable.GroupBy(this.shopDisplayMaster, (ShopDisplayMaster x) => x.TabType), (IGrouping<int, ShopDisplayMaster> x) => x.Key - 1, (IGrouping<int, ShopDisplayMaster> x) => Enumerable.ToArray(Enumerable.OrderBy(x, (ShopDisplayMaster v) => v.ItemSortId)));
		switch (type)
		{
		case 1:
			ShowItems(dictionary[1]);
			break;
		case 2:
			ShowLimitedItems(dictionary[2]);
			break;
		}
	}

	/// <summary>
	/// Builds up to two rows per entry, one for an opal price (CurrencyType 2) and one for a coin
	/// price (CurrencyType 3). num counts only the rows actually created and is passed as each
	/// row's index.
	/// </summary>
	private void ShowItems(ShopDisplayMaster[] shopDisplayMaster)
	{
		string[] array = PlayerPrefs.GetString("shopNewIcon", "0").Split(',');
		int num = 0;
		ShopDisplayMaster[] displayMasters = shopDisplayMaster;
		foreach (ShopDisplayMaster item in displayMasters)
		{
			if (item.OpalPrice > 0)
			{
				GameObject gameObject = ItemPrefabCreator.CreateItemPf(ShopItemPF, item.ItemName, num, 0, shopList);
				if (gameObject != null)
				{
					GameObject opalButton = ItemPrefabCreator.SetOpalButton(gameObject, num, string.Empty + item.OpalPrice);
					// The click delegate carries the row object itself, so OnClickItem can read
					// that row's ShopItem.
					EventDelegate eventDelegate = new EventDelegate(this, "OnClickItem");
					eventDelegate.parameters[0].obj = gameObject;
					opalButton.GetComponent<UIButton>().onClick.Add(eventDelegate);
					ShopItem component = gameObject.GetComponent<ShopItem>();
					component.DispMaster = item;
					component.Price.text = string.Empty + item.OpalPrice;
					component.ItemName.text = item.ItemName;
					component.CurrencyType = 2;
					// The matching item group chooses the reward icon; FirstOrDefault hands null
					// on when no group matches.
					GameObject opalRewardIcon = component.SelectRewardIcon(PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic, Enumerable.FirstOrDefault(shopItemGroupMaster, delegate(ShopItemGroupMaster x)
					{
						long shopItemGroupMasterId = x.ShopItemGroupMasterId;
						long offeredGroupMasterId = item.ShopItemGroupMasterId;
						return shopItemGroupMasterId == offeredGroupMasterId;
					}));
					displayDataList.Add(item);
					displayObjectList.Add(gameObject);
					num++;
				}
			}
			if (item.CoinPrice > 0)
			{
				GameObject coinItem = ItemPrefabCreator.CreateItemPf(ShopItemPF, item.ItemName, num, 0, shopList);
				if (coinItem != null)
				{
					GameObject coinButton = ItemPrefabCreator.SetCoinButton(coinItem, num, string.Empty + item.CoinPrice);
					EventDelegate coinClick = new EventDelegate(this, "OnClickItem");
					coinClick.parameters[0].obj = coinItem;
					coinButton.GetComponent<UIButton>().onClick.Add(coinClick);
					ShopItem coinShopItem = coinItem.GetComponent<ShopItem>();
					coinShopItem.DispMaster = item;
					coinShopItem.Price.text = string.Empty + item.CoinPrice;
					coinShopItem.ItemName.text = item.ItemName;
					coinShopItem.CurrencyType = 3;
					GameObject coinRewardIcon = coinShopItem.SelectRewardIcon(PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic, Enumerable.FirstOrDefault(shopItemGroupMaster, delegate(ShopItemGroupMaster x)
					{
						long shopItemGroupMasterId = x.ShopItemGroupMasterId;
						long offeredGroupMasterId = item.ShopItemGroupMasterId;
						return shopItemGroupMasterId == offeredGroupMasterId;
					}));
					displayDataList.Add(item);
					displayObjectList.Add(coinItem);
					num++;
				}
			}
		}
		BoxCollider listCollider = shopList.GetComponent<BoxCollider>();
		// The collider is fitted to the row count. Integer division sets the centre: 5 rows give
		// -(5/2) = -2 cell heights, and the height is 5 cell heights.
		listCollider.center = new Vector3(0f, -(float)(shopList.GetChildList().Count / 2) * shopList.cellHeight, 0f);
		listCollider.size = new Vector3(shopList.cellWidth, (float)shopList.cellHeight * (float)shopList.GetChildList().Count);
		shopList.repositionNow = true;
		shopList.Reposition();
		scroll.ResetPosition();
	}

	private void ShowLimitedItems(ShopDisplayMaster[] shopDisplayMaster)
	{
		string[] array = PlayerPrefs.GetString("shopNewIcon", "0").Split(',');
		int count = 0;
		// Server time is converted to local time before the sale-window check against StartTime
		// and EndTime.
		DateTime utc = SceneManager.ComManager.UserData.User.CurrentServerTime.ToLocalTime();
		ShopDisplayMaster[] displayMasters = shopDisplayMaster;
		foreach (ShopDisplayMaster sdm in displayMasters)
		{
			if (!utc.IsBetween(sdm.StartTime, sdm.EndTime))
			{
				continue;
			}
			// One buy-count request per entry that is in its sale window. Rows appear only when
			// the callback reports fewer purchases than SellNum, so row order follows callback
			// arrival, and count is shared by all callbacks.
			SceneManager.ComManager.GameApi.GetBuyCount(sdm.ShopDisplayMasterId, null, delegate(long buyCount)
			{
				if (sdm.SellNum > buyCount)
				{
					if (sdm.OpalPrice > 0)
					{
						GameObject gameObject = ItemPrefabCreator.CreateLimitItemPf(ShopItemLimitPF, sdm, count, 0, shopLimitedList);
						if (gameObject != null)
						{
							GameObject opalButton = ItemPrefabCreator.SetOpalButton(gameObject, count, string.Empty + sdm.OpalPrice);
							EventDelegate eventDelegate = new EventDelegate(this, "OnClickItemLimited");
							eventDelegate.parameters[0].obj = gameObject;
							opalButton.GetComponent<UIButton>().onClick.Add(eventDelegate);
							ShopItem component = gameObject.GetComponent<ShopItem>();
							component.DispMaster = sdm;
							component.Price.text = string.Empty + sdm.OpalPrice;
							// Limited rows also show a special price, and OnClickItemLimited
							// quotes that price in its confirm prompt.
							component.SpecialPrice.text = string.Empty + sdm.OpalSpecialPrice;
							component.ItemName.text = sdm.ItemName;
							component.CurrencyType = 2;
							GameObject opalRewardIcon = component.SelectRewardIcon(PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic, Enumerable.FirstOrDefault(shopItemGroupMaster, (ShopItemGroupMaster x) => x.ShopItemGroupMasterId == sdm.ShopItemGroupMasterId));
							displayDataList.Add(sdm);
							displayObjectList.Add(gameObject);
							count++;
						}
					}
					if (sdm.CoinPrice > 0)
					{
						GameObject coinItem = ItemPrefabCreator.CreateLimitItemPf(ShopItemLimitPF, sdm, count, 0, shopLimitedList);
						if (coinItem != null)
						{
							GameObject coinButton = ItemPrefabCreator.SetCoinButton(coinItem, count, string.Empty + sdm.CoinPrice);
							EventDelegate coinClick = new EventDelegate(this, "OnClickItemLimited");
							coinClick.parameters[0].obj = coinItem;
							coinButton.GetComponent<UIButton>().onClick.Add(coinClick);
							ShopItem coinShopItem = coinItem.GetComponent<ShopItem>();
							coinShopItem.DispMaster = sdm;
							coinShopItem.Price.text = string.Empty + sdm.CoinPrice;
							coinShopItem.SpecialPrice.text = string.Empty + sdm.CoinSpecialPrice;
							coinShopItem.ItemName.text = sdm.ItemName;
							coinShopItem.CurrencyType = 3;
							GameObject coinRewardIcon = coinShopItem.SelectRewardIcon(PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic, Enumerable.FirstOrDefault(shopItemGroupMaster, (ShopItemGroupMaster x) => x.ShopItemGroupMasterId == sdm.ShopItemGroupMasterId));
							displayDataList.Add(sdm);
							displayObjectList.Add(coinItem);
							count++;
						}
					}
				}
				// Layout and scroll are recomputed in every callback, even when that entry added
				// no row, so the grid fits the rows built so far.
				BoxCollider listCollider = shopLimitedList.GetComponent<BoxCollider>();
				listCollider.center = new Vector3(0f, -(float)(shopLimitedList.GetChildList().Count / 2) * shopLimitedList.cellHeight, 0f);
				listCollider.size = new Vector3(shopLimitedList.cellWidth, (float)shopLimitedList.cellHeight * (float)shopLimitedList.GetChildList().Count);
				shopLimitedList.repositionNow = true;
				shopLimitedList.Reposition();
				scroll.ResetPosition();
			});
		}
	}

	public void RemoveItems()
	{
		// With no rows nothing is destroyed; otherwise every row object is destroyed and both
		// parallel lists are emptied.
		if (displayObjectList.Count == 0)
		{
			return;
		}
		foreach (GameObject displayObject in displayObjectList)
		{
			UnityEngine.Object.Destroy(displayObject);
		}
		displayObjectList.Clear();
		displayDataList.Clear();
	}

	public void OnClickItem(GameObject obj)
	{
		ShopItem shopItem = obj.GetComponent<ShopItem>();
		// shopNewIcon holds a comma-separated list of clicked display ids, starting from "0"; the
		// id is appended only when the string does not already contain it.
		string text = PlayerPrefs.GetString("shopNewIcon", "0");
		long shopDisplayMasterId = shopItem.DispMaster.ShopDisplayMasterId;
		if (!text.Contains(string.Empty + shopDisplayMasterId))
		{
			text = text + "," + shopDisplayMasterId;
			PlayerPrefs.SetString("shopNewIcon", text);
		}
		// The prompt quotes the row's own Price text; the purchase runs only if the player
		// confirms.
		DialogManager.ShowCommonDialog("購入しますか？", shopItem.ItemName.text + "を" + shopItem.Price.text + "で購入しますか？", delegate
		{
			// On success the user data is refreshed before the completion dialog; on failure
			// loading is hidden and a connection-error dialog leads to scene "6".
			SceneManager.ComManager.GameApi.BuyItem(shopItem.DispMaster.ShopDisplayMasterId, shopItem.CurrencyType, delegate
			{
				SceneManager.ComManager.UpdateUser(true, delegate
				{
					DialogManager.ShowCommonDialogOneButton("購入", "購入しました。");
				});
			}, delegate
			{
				SceneManager.sceneController.DisableLoading();
				DialogManager.ShowCommonDialogWithConnectionErrorTemplate(delegate
				{
					SceneManager.sceneController.DisableLoading();
					SceneManager.sceneController.SetNextScene("6");
				});
			});
		});
	}

	public void OnClickItemLimited(GameObject obj)
	{
		ShopItem shopItem = obj.GetComponent<ShopItem>();
		string text = PlayerPrefs.GetString("shopNewIcon", "0");
		long shopDisplayMasterId = shopItem.DispMaster.ShopDisplayMasterId;
		if (!text.Contains(string.Empty + shopDisplayMasterId))
		{
			text = text + "," + shopDisplayMasterId;
			PlayerPrefs.SetString("shopNewIcon", text);
		}
		DialogManager.ShowCommonDialog("購入しますか？", shopItem.ItemName.text + "を" + shopItem.SpecialPrice.text + "で購入しますか？", delegate
		{
			SceneManager.ComManager.GameApi.BuyItem(shopItem.DispMaster.ShopDisplayMasterId, shopItem.CurrencyType, delegate
			{
				SceneManager.ComManager.UpdateUser(true, delegate
				{
					// The limited tab is rebuilt after purchase so the buy counts and SellNum
					// limits are checked again.
					ShowItemsForTab(2);
					DialogManager.ShowCommonDialogOneButton("購入", "購入しました。");
				});
			}, delegate(ErrorResult e)
			{
				SceneManager.sceneController.DisableLoading();
				// Three known server messages (outside sale period, purchase limit reached,
				// ShortOfStone) each show a one-button dialog and stay on the screen; any other
				// error falls through to the connection-error path to scene "6".
				switch (e.ErrorMessage)
				{
				case "outside the specified period":
					DialogManager.ShowCommonDialogOneButton("エラー", "販売期間外です。", delegate
					{
					});
					break;
				case "Item exceeds a predetermined number of times.":
					DialogManager.ShowCommonDialogOneButton("エラー", "既に購入上限に達しているため購入できません。", delegate
					{
					});
					break;
				case "ShortOfStone":
					DialogManager.ShowCommonDialogOneButton("エラー", "購入に必要なアイテムが足りません。", delegate
					{
					});
					break;
				default:
					DialogManager.ShowCommonDialogWithConnectionErrorTemplate(delegate
					{
						SceneManager.sceneController.DisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					});
					break;
				}
			});
		});
	}
}
