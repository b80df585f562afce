/*
 * Runs an item conversion screen. Reset starts LoadMasterData, which requests the user's item list
 * and three master tables at the same time. It polls every frame until both are ready, then runs
 * SetItemData. That builds one grid button per awake item on the first pass and on later passes
 * only updates the owned counts. OnClickItem selects the conversion for the tapped item,
 * UpdateChangeIcon and UpdateExeButton draw it, and OnClickExeButton sends the conversion and
 * reloads the list.
 */
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene1_11 : Scene
{
	public override void Start() { }
    IEnumerator LoadMasterData()
    {
        // The same loading id is passed to DisableLoading at the end of this coroutine, so the two
        // calls pair up.
        SceneManager.sceneController.EnableLoading(2857, 2);
        SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster>("awake_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        SceneManager.sceneManager.Comon.LoadMaster<ItemChangeMaster>("item_change_master");
        //ユーザーアイテムリスト取得
        SceneManager.ComManager.GameApi.GetUserItemList(
            (res) =>
            {
                // Only this success callback sets the list, and the wait further down depends on
                // it. The request runs alongside the cache loading.
                this.userItemList = res;
            },
            (error) =>
            {
                OpenErrorDialog();
            });
        // A cache error opens the error dialog and clears the error, but the loop keeps polling.
        while (!Cache.IsPrepared("awake_item_master", "item_master", "item_change_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                OpenErrorDialog();
            }

            yield return null;
        }
        this.awakeItemMasterList = Cache.GetMaster<AwakeItemMaster>("awake_item_master");
        this.itemMasterList = Cache.GetMaster<ItemMaster>("item_master");
        this.itemChangeMasterList = Cache.GetMaster<ItemChangeMaster>("item_change_master");
        // OnClickExeButton sets the list to null before running this coroutine again, so this loop
        // also waits for the refreshed list after a conversion.
        while (this.userItemList == null)
        { 
            yield return null;
        }
        StartCoroutine(this.SetItemData());

        SceneManager.sceneController.DisableLoading(2857);
    }

    void OpenErrorDialog()
    {
        // Once the flag is set, later calls return at once, so several failing requests open only
        // one dialog. This class never clears the flag.
        if (isErrored) return;

        isErrored = true;
        SceneManager.sceneController.AllDisableLoading();
        DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。",
        	delegate
            {
                SceneManager.sceneController.AllDisableLoading();
                SceneManager.sceneController.SetNextScene("6");   
            }, null);
    }

	// Update is called once per frame
	public override void Update () {
	}
	
	public override void Reset()
	{
        // Clearing isAssetLoaded makes UpdateChangeIcon show loading placeholders until
        // SetItemData sets it again. The cache loading state is reset before the reload starts.
        this.isAssetLoaded = false;
        exeButton.isEnabled = false;
        this.costLabel.text = "生成     0";

        Cache.ResetLoading();
        StartCoroutine(LoadMasterData());
	}
	
	public GameObject itemPf;
	public UIGrid parentGrid;
    public GameObject loadingObj;
    public UIButton exeButton;
    public UILabel costLabel;
    public Header header;
    
    public GameObject[] iconParentObj;

    private Ixvorio.GProject.Client.Models.UserItemList[] userItemList;

    public UILabel[] itemNameLabel;
    public UILabel[] itemNumLabel;

    private Ixvorio.GProject.Client.Models.ItemMaster[] itemMasterList;
    private Ixvorio.GProject.Client.Models.AwakeItemMaster[] awakeItemMasterList;
    private Ixvorio.GProject.Client.Models.ItemChangeMaster[] itemChangeMasterList;
    /// <summary>
    /// Slot 0 holds the source item of the selected conversion and slot 1 its result. Both stay
    /// null until OnClickItem runs, and UpdateChangeIcon draws nothing while either is null.
    /// </summary>
    private Ixvorio.GProject.Client.Models.ItemMaster[] currentItemMaster = new ItemMaster[2];

    /// <summary>
    /// Set once the grid is built, so later runs of SetItemData only update counts and don't create
    /// duplicate buttons.
    /// </summary>
    private bool isIconCreate = false;
    private bool isAssetLoaded;
    private bool isErrored;

	IEnumerator SetItemData()
	{
        List<ChangeItemData> changeItemDataList = new List<ChangeItemData>();
        Dictionary<long, ItemMaster> itemDict = new Dictionary<long, ItemMaster>();

        if (!isIconCreate)
        {
            // DateTime.Now shifted back nine hours is used only when ComManager or its User is
            // unavailable.
            DateTime serverTime = DateTime.Now.AddHours(-9);
            if(SceneManager.ComManager != null && SceneManager.ComManager.User != null)
            {
                serverTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
            }
            AwakeItemMaster[] items = this.awakeItemMasterList;
            for (int i = 0; i < items.Length; i++)
            {
                AwakeItemMaster awake = items[i];
                GameObject item = (GameObject)Instantiate(this.itemPf, new Vector3(0, 0, 0), Quaternion.identity);
                item.transform.parent = this.parentGrid.transform;
                item.transform.SetLocalScale(1, 1, 1);
                item.transform.SetLocalPosition(0, 0, 0);
                // The object name is the item id, and OnClickItem parses it back with Int64.Parse
                // to learn which item was tapped.
                item.name = awake.AwakeItemMasterId.ToString();
                ChangeItemData changeItemData = item.GetComponent<ChangeItemData>();
                if (changeItemData != null)
                {
                    var ret = from x in userItemList where x.ItemMasterId == awake.AwakeItemMasterId select x;
                    // Items the user owns are set from the user's entry; items the user doesn't
                    // own are set from the id alone.
                    if (ret != null && ret.Any())
                    {
                        changeItemData.Set(ret.First(), this.loadingObj, isIconCreate);
                    }
                    else
                    {
                        changeItemData.Set(awake.AwakeItemMasterId, this.loadingObj, isIconCreate);
                    }
                    if (!itemDict.ContainsKey(awake.AwakeItemMasterId))
                    {
                        // First throws if item_master has no entry with this id, so every awake
                        // item needs a matching item master.
                        itemDict.Add(awake.AwakeItemMasterId, itemMasterList.Where(x => x.ItemMasterId == awake.AwakeItemMasterId).First());
                    }
                    changeItemDataList.Add(changeItemData);
                    var btns = changeItemData.gameObject.GetComponent<UIButton>();
                    if (btns != null)
                    {
                        // The button is enabled only when some conversion entry for the item has a
                        // time window that contains serverTime.
                        if ((from x in this.itemChangeMasterList
                             where x.ItemMasterId == changeItemData.ItemMasterId
                         && Ixvorio.Core.Util.Time.IsBetween(serverTime, x.StartTime, x.EndTime) select x).Any())
                        {
                            btns.enabled = true;
                        }
                        else
                        {
                            btns.enabled = false;
                        }
                    }
                }
            }
            this.isIconCreate = true;
            // The grid is repositioned after all buttons are added. Icons and button states are
            // then set in a second pass over the same list.
            this.parentGrid.repositionNow = true;
            this.parentGrid.Reposition();
            if (changeItemDataList != null)
            {
                foreach (ChangeItemData data in changeItemDataList)
                {
                    data.SetItemIcon(itemDict[data.ItemMasterId]);
                    var btns = data.gameObject.GetComponent<UIButton>();
                    if (btns == null) continue;
                    btns.enabled = true;
                    // The component stays enabled, and isEnabled carries the result of the same
                    // time-window check used above.
                    btns.isEnabled = this.itemChangeMasterList.Any(x => x.ItemMasterId == data.ItemMasterId && Ixvorio.Core.Util.Time.IsBetween(serverTime, x.StartTime, x.EndTime));
                }
            }

            this.isAssetLoaded = true;
            // On first load no conversion is selected yet, so this call only clears the icon
            // slots.
            this.UpdateChangeIcon();
        }
        else
        {
            this.isAssetLoaded = true;
            // Later passes reuse the existing buttons. A button whose item is no longer in the
            // user list keeps its old count.
            changeItemDataList = parentGrid.GetComponentsInChildren<ChangeItemData>().ToList();
            if (changeItemDataList != null)
            {
                foreach (ChangeItemData data in changeItemDataList)
                {
                    var ret = from x in userItemList where x.ItemMasterId == data.ItemMasterId select x;
                    if (ret != null && ret.Any())
                    {
                        data.UpdateNum(ret.First().Num);
                    }
                }
            }
        }
        yield break;
	}
	
	public void OnClickItem()
	{
        long itemId = Int64.Parse(UIButton.current.name);

        // The first conversion entry for the item is used, whether or not its time window is
        // current. With no entry, the click does nothing.
        var icmList = from x in this.itemChangeMasterList where (x.ItemMasterId == itemId) select x;
        if (!icmList.Any())
        {
            return;
        }
        ItemChangeMaster icm = icmList.First();
        ItemMaster im = itemMasterList.Where(x => x.ItemMasterId == icm.ItemMasterId).First();
        this.currentItemMaster[0] = im;
        var hasItem = from x in this.userItemList where x.ItemMasterId == icm.ItemMasterId select x;
        int ownedNum = 0;
        if (hasItem.Any())
        {
            ownedNum = hasItem.First().Num;
        }
        this.itemNameLabel[0].text = im.Name;
        // Shows the owned count over the use count, for example 3/5 when 3 are owned and 5 are
        // needed.
        this.itemNumLabel[0].text = string.Format("必要数 {0}/{1}", ownedNum, icm.UseCount);

        im = itemMasterList.Where(x => x.ItemMasterId == icm.AfterItemMasterId).First();
        this.currentItemMaster[1] = im;
        hasItem = from x in this.userItemList where x.ItemMasterId == icm.AfterItemMasterId select x;
        ownedNum = 0;
        if (hasItem.Any())
        {
            ownedNum = hasItem.First().Num;
        }
        this.itemNameLabel[1].text = im.Name;
        // For the result item, only the amount produced per conversion is shown.
        this.itemNumLabel[1].text = string.Format("生成数 {0}", icm.AfterCount);
        
        this.UpdateChangeIcon();
        this.UpdateExeButton(icm);
	}

    private void UpdateChangeIcon()
    {
        // Every child under each icon slot is destroyed first, so each call redraws from empty.
        foreach (GameObject parent in this.iconParentObj)
        {
            GameObject[] childList = parent.GetChildren();
            if (childList != null)
            {
                foreach (GameObject item in childList)
                {
                    if (item != null) Destroy(item);
                }

            }
        }

        if (this.currentItemMaster[0] == null || this.currentItemMaster[1] == null)
        {
            return;
        }

        // Until SetItemData has finished, each slot gets a copy of the loading object instead of
        // an icon.
        if (!this.isAssetLoaded)
        {
            foreach (GameObject parent in this.iconParentObj)
            {
                GameObject item = (GameObject)Instantiate(this.loadingObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
                item.transform.parent = parent.transform;
                item.transform.SetLocalPosition(0f, 0f, 0f);
                item.transform.SetLocalScale(1f, 1f, 1f);
            }
        }
        else
        {
            // Evaluates to 85 / 80 / 2 = 0.53125 and is applied to both axes of each icon.
            float sizeRate = 85f / 80f / 2f;
            foreach (int i in Enumerable.Range(0, this.currentItemMaster.Length))
            {
                // A temporary AwakeItemMaster with only its id set is passed to the icon factory.
                AwakeItemMaster awake = new AwakeItemMaster()
                {
                    AwakeItemMasterId = this.currentItemMaster[i].ItemMasterId
                };
                // Slot i of iconParentObj receives the icon for currentItemMaster[i], so the array
                // needs at least two slots. The collider and button are turned off so the icon
                // doesn't react to taps.
                SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awake, this.iconParentObj[i], 20, (icon) =>
                {
                    icon.SetPos(new Vector2(0f, 0f));
                    icon.SetScale(new Vector2(sizeRate, sizeRate));
                    var boxCollider = icon.GetComponent<BoxCollider>();
                    if (boxCollider != null)
                    {
                        boxCollider.enabled = false;
                    }
                    var button = icon.GetComponent<UIButton>();
                    if (button != null)
                    {
                        button.enabled = false;
                    }
                });
            }
        }
    }

    public void OnClickExeButton()
    {
        // First throws if no conversion entry matches the selected source item. The button only
        // becomes enabled through UpdateExeButton, which runs after OnClickItem has found an
        // entry.
        ItemChangeMaster changeMaster = this.itemChangeMasterList.Where(x => x.ItemMasterId == this.currentItemMaster[0].ItemMasterId).First();

        DialogManager.ShowCommonDialog("生成", string.Format("こちらのアイテムを生成しますか？"), 
            delegate
            {
                SceneManager.sceneController.EnableLoading(8377);
                SceneManager.ComManager.GameApi.ChangeItem(changeMaster.ItemChangeMasterId,
                    (info) =>
                    {
                        
                        SceneManager.sceneController.DisableLoading(8377);
                        // Clearing the list first makes LoadMasterData and WaitForUserItems wait
                        // for the new list instead of using the old counts.
                        this.userItemList = null;
                        StartCoroutine(this.LoadMasterData());
                        this.header.SetParamWithUpdateUser(true);

                        DialogManager.ShowCommonDialogOneButton("生成",
                            string.Format("生成しました。"),
                            delegate
                            {
                                
                                // This runs when the dialog is closed, so the new item list may
                                // not have arrived yet; the refresh waits until it is present.
                                StartCoroutine(this.WaitForUserItems(() =>
                                {
                                var hasItem = from x in this.userItemList where x.ItemMasterId == changeMaster.ItemMasterId select x;
                                int ownedNum = 0;
                                if (hasItem.Any())
                                {
                                    ownedNum = hasItem.First().Num;
                                }
                                
                                this.itemNumLabel[0].text = string.Format("必要数 {0}/{1}", ownedNum, changeMaster.UseCount);
                                this.UpdateExeButton(changeMaster);
                                }));
                            },
                            null);
                    },
                    (error) =>
                    {
                        // Only this exact server message shows the capacity dialog. Any other
                        // error goes to the shared error dialog.
                        if (String.Compare(error.ErrorMessage, "change item over limit item") == 0)
                        {
                            SceneManager.sceneController.AllDisableLoading();
                            DialogManager.ShowCommonDialogOneButton("生成エラー", string.Format("これ以上所持できません。"), delegate { });
                        }
                        else
                        {
                            OpenErrorDialog();
                        }
                    });
            }, null);
    }

    private IEnumerator WaitForUserItems(Action onReady)
    {
        // Polls once per frame and calls onReady only after userItemList has been set again.
        while (this.userItemList == null)
        {
            yield return null;
        }
        onReady();
    }

    private void UpdateExeButton(ItemChangeMaster changeMaster)
    {
        var comUser = SceneManager.ComManager.UserData.User;
        UserStatus userStatus = comUser.UserStatus;
        var userHasItem = from x in this.userItemList where x.ItemMasterId == changeMaster.ItemMasterId select x;
        int hasItemNum = 0;
        var userHasAfterItem = from x in this.userItemList where x.ItemMasterId == changeMaster.AfterItemMasterId select x;
        int hasAfterItemNum = 0;
        if (userHasItem.Any())
        {
            hasItemNum = userHasItem.First().Num;
        }
        if (userHasAfterItem.Any())
        {
            hasAfterItemNum = userHasAfterItem.First().Num;
        }
        int afterItemMaxNum = itemMasterList.Where(x => x.ItemMasterId == changeMaster.AfterItemMasterId).First().MaxItemNum;

        // All three checks must pass: enough money, enough source items, and room for the result.
        // For example, a cost of 100 with 150 money, a use count of 5 with 6 owned, and a result
        // max of 99 with 98 owned enables the button. Owning 99 of the result disables it.
        if ((changeMaster.MoneyPoint <= userStatus.MoneyPoint) && (changeMaster.UseCount <= hasItemNum) && (afterItemMaxNum > hasAfterItemNum))
        {
            this.exeButton.isEnabled = true;
        }
        else
        {
            this.exeButton.isEnabled = false;
        }
        // The cost label is updated whether or not the button ends up enabled.
        this.costLabel.text = string.Format("生成     {0}", changeMaster.MoneyPoint);
    }
}
