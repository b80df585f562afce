/*
 * Lists in-app purchase products under an age-based monthly spending cap and runs purchases. Init
 * stores the age, the monthly spend and the callbacks, then starts a coroutine. The coroutine
 * waits for five master tables, has loadPaymentItems fetch store products into PaymentItemData
 * sorted by master sort id, and then has ShowPaymentItems build one grid row per affordable
 * product, with campaign bonus icons. A row's button reaches ExePayment, which purchases, syncs
 * with the server, refreshes the user and rebuilds the list. displayObjectList holds the rows on
 * screen, and RemoveItems empties it before each rebuild.
 */
using Assets.Plugins.Iap;
using Assets.Scripts.Iap;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine;

public class PaymentItems : MonoBehaviour {

    public UnityEngine.Object ShopItemPF;

    [SerializeField]
    private UIScrollView scroll;

    [SerializeField]
    private UIGrid shopList;

    #region  Private Fields

    StorePlugin storePlugin;
    /// <summary>
    /// Init replaces a missing close callback with a no-op, so the cancel and failure paths can
    /// call it directly; it stays null until Init runs.
    /// </summary>
    private Action OnClose;
    private Action ShowDialogFunc;
    private Action CancelShowFunc;
    private List<GameObject> displayObjectList = new List<GameObject>();
    private List<PaymentItemData> paymentItemList = new List<PaymentItemData>();
    private ShopBonusDetailMaster[] shopBonusDetailList;
    private ShopBonusMaster[] shopBonusList;
    private RewardGroupMaster[] rewardGroupList;
    private RewardItemMaster[] rewardItemList;
    private int userAge;
    /// <summary>
    /// Amount already spent this month; ExePayment adds each completed purchase so the next
    /// GetLimitMoney call returns a smaller cap.
    /// </summary>
    private long useMonthly;

    #endregion

    /// <summary>
    /// Immutable row model built from a store product plus its master entry; sortId orders the list
    /// and opalNum becomes the "+N" label.
    /// </summary>
    public class PaymentItemData {
        public readonly int sortId;
        public readonly int itemType;

        public readonly string name;
        public readonly string formatPrice;
        public readonly int price;
        public readonly string productId;

        public readonly int opalNum;
        private readonly long coinNum;

        public PaymentItemData(int id, string name, int itemType, string formatPrice = null, int price = 0, int opalNum = 0, long coinNum = 0, string productId = null) {
            this.sortId = id;
            this.name = name;
            this.itemType = itemType;
            this.formatPrice = formatPrice;
            this.price = price;
            this.productId = productId;

            this.opalNum = opalNum;
            this.coinNum = coinNum;
        }
    }



    public void Awake() {
    }

    public void Start() {
    }
    public void OnClickPaymentTest() {
    }

    public void OnCancel() {
        // Throws NullReferenceException if Init was never called, because OnClose is only assigned
        // there.
        OnClose();
		Dialog2 dialog = base.gameObject.GetComponent<Dialog2>();
		if (dialog) {
			DialogManager.CloseDialogAtName(dialog.DialogName);
		}
    }
	
    public void Init(int age, long use, Action onClose = null, Action showFunc = null, Action cancelFunc = null) {
        userAge = age;
        useMonthly = use;
        // reset callback.
        onClose = onClose ?? (() => { });
        OnClose = onClose;
        ShowDialogFunc = showFunc;
        CancelShowFunc = cancelFunc;

        // Loading is asynchronous: rows appear only after the coroutine's store callback finishes.
        StartCoroutine(GetMasterData());
    }

    // Update is called once per frame
    public void Update() {
    }

    IEnumerator GetMasterData(Action onFinish = null) {
        SceneManager.sceneController.EnableLoading(6511);
        // load master data.
        Cache.ResetLoading();
        SceneManager.sceneManager.Comon.LoadMaster<PaymentItemMaster>("payment_item_master");
        SceneManager.sceneManager.Comon.LoadMaster<ShopBonusDetailMaster>("shop_bonus_detail_master");
        SceneManager.sceneManager.Comon.LoadMaster<ShopBonusMaster>("shop_bonus_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster>("reward_group_master");
        SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster>("reward_item_master");

        // Polls once per frame until all five tables are cached. On an error the flag is reset and
        // a dialog leading to scene "6" is shown, but polling continues, so a later error shows
        // another dialog.
        while(!Cache.IsPrepared("payment_item_master",
            "shop_bonus_detail_master",
            "shop_bonus_master",
            "reward_group_master",
            "reward_item_master"))
        {
            if(Cache.HasError) {
                Cache.ResetError();
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
                    SceneManager.sceneController.AllDisableLoading();
                    SceneManager.sceneController.SetNextScene("6");
                });
            }
            yield return null;
        }
        Debug.Log("shop:payment load");
        shopBonusDetailList = Cache.GetMaster<ShopBonusDetailMaster>("shop_bonus_detail_master");
        shopBonusList = Cache.GetMaster<ShopBonusMaster>("shop_bonus_master");
        rewardGroupList = Cache.GetMaster<RewardGroupMaster>("reward_group_master");
        rewardItemList = Cache.GetMaster<RewardItemMaster>("reward_item_master");

        // get payment info.
        PaymentItemMaster[] paymentItems = Cache.GetMaster<PaymentItemMaster>("payment_item_master");
        // Rows are built only inside the store callback; existing rows are removed first so a
        // repeated load doesn't duplicate them.
        loadPaymentItems(paymentItems, () => {
            scroll.ResetPosition();
            RemoveItems();
            Debug.Log("shop:payment loaded");
            Debug.Log("shop:payment onFinish call");
            ShowPaymentItems();

            SceneManager.sceneController.DisableLoading(6511);
        });



    }

    private void loadPaymentItems(ICollection<PaymentItemMaster> paymentItems, Action onFinish) {
        // ToDictionary throws if two master rows share a ProductId.
        var map = paymentItems.ToDictionary(x => x.ProductId);
        storePlugin = GetComponent<StorePlugin>();
        storePlugin.ProductIds = paymentItems.Select(item => item.ProductId).ToArray();
        #region #AD-COIN
        // GameApi.IsSandbox picks which configured callback URL the plugin uses.
        storePlugin.callbackUrl = Config.parameter[GameApi.IsSandbox ? "PaymentSandboxCallbackUrl" : "PaymentCallbackUrl"];
        #endregion

		Ixvorio.GProject.Client.Models.User user = SceneManager.ComManager.User;
		if (user == null) {
			// The store plugin is initialized with the user id, so a missing user aborts loading
			// with an exception.
			throw new Exception("shop:User not found");
		}
        storePlugin.Initialize(user.UserId.ToString());
        storePlugin.GetProducts((products) => {
            // With no products the loading indicator is cleared but onFinish never runs, so no
            // rows are built and neither the show nor the cancel callback fires.
            if(products == null || products.Length == 0) {
                Debug.LogError("shop:No Item Found.");
                SceneManager.sceneController.DisableLoading(6511);
                return;
            }

            paymentItemList = products.Select(x => {
                var productId = x.productIdentifier;
                // Products missing from the master get sort id 99 and an opal count of 1; master
                // sort ids 1 and 2 plus one unmatched product order as 1, 2, 99.
                var sortId = map.ContainsKey(productId) ? map[productId].SortId : 99;
                var title = x.localizedTitle;
                var type = 1; //use for multi type item.
                var formatPrice = x.formatPrice;
                var price = x.price;
                var num = map.ContainsKey(productId) ? map[productId].Num : 1;
                var coin = 0;
                var remotePId = productId;
                return new PaymentItemData(sortId, title, type, formatPrice, price, num, coin, remotePId);
            }).OrderBy(x => x.sortId).ToList();

            onFinish();
        });
    }

    public void ShowPaymentItems() {
        Debug.Log("payment show call");

        // キャンペーンボーナスを取得
        System.DateTime dtNow = DateTime.Now;
        // Without a logged-in user the device clock moved back nine hours is used; otherwise the
        // user's server time in local time. Campaigns active at that time are keyed by id, and a
        // duplicate id makes ToDictionary throw.
        System.DateTime nowTime = dtNow.AddHours(-9);
        if(SceneManager.ComManager != null && SceneManager.ComManager.User != null) {
            System.DateTime userNowTime = SceneManager.ComManager.User.CurrentServerTime;
            nowTime = userNowTime.ToLocalTime();
        }

        // 処理時点のキャンペーン一覧
        Dictionary<long, ShopBonusMaster> sbList = shopBonusList.Where(x => x.StartTime <= nowTime && x.EndTime >= nowTime).ToDictionary(x => x.ShopBonusMasterId);
        // 取得できた時だけ
        ShopBonusDetailMaster[] sbdList = sbList.Any() ? shopBonusDetailList.Where(x => sbList.Keys.Contains(x.ShopBonusMasterId)).ToArray() : null;

        User user = SceneManager.ComManager.User;

        // shop-----------------------------------------
        long limitMoney = GetLimitMoney();
        // Index is the position in the sorted list, not among shown rows, so it skips values when
        // products are filtered out.
        var paymentList = paymentItemList.Select((x, i) => new { Item = x, Index = i, });
        foreach (var item in paymentList) {
            var payItem = item.Item;

            // 年齢制限・月額利用制限にかかれば追加しない
            if(limitMoney >= 0 && payItem.price > limitMoney) {
                continue;
            }

            PaymentItemData sort = item.Item;
            // prefab生成
            GameObject obj = null;
            obj = ItemPrefabCreator.CreateItemPf(ShopItemPF, sort.name, item.Index, 0, shopList, "+" + sort.opalNum);

            if(obj != null) {
                // for display item.
                GameObject buyBtn = ItemPrefabCreator.SetPaymentButton(obj, item.Index, sort.formatPrice);
                // EventDelegate binds by method name, so renaming OnClickGoldPointItem breaks the
                // button; the row is its single parameter so the click can read that row's
                // PaymentData.
                EventDelegate eventDelegate = new EventDelegate(this, "OnClickGoldPointItem");
                eventDelegate.parameters[0].obj = obj;
                buyBtn.GetComponent<UIButton>().onClick.Add(eventDelegate);

                ShopItem item1 = obj.GetComponent<ShopItem>();
                item1.PaymentData = sort;
                item1.Price.text = sort.formatPrice;
                // Keeps the text before the first "(", so "100 Opal (bonus)" becomes "100 Opal ".
                item1.ItemName.text = sort.name.Split(new char[] { '(' })[0];
                item1.NewIcon.SetActive(false);

                // 設定、該当キャンペーンを検索
                ShopBonusDetailMaster[] sbdm = sbdList != null ? sbdList.Where(x => string.Compare(x.ProductId, payItem.productId) == 0).ToArray(): null      ;
                // 取得できた時だけ
                ShopBonusMaster sbm = (sbdm != null && sbdm.Any()) ? sbList[sbdm.First().ShopBonusMasterId] : null;
                // 該当キャンペーン報酬情報を検索
                RewardGroupMaster[] rgm = (sbdm != null && sbdm.Any()) ? rewardGroupList.Where(x => x.RewardGroupMasterId == sbdm.First().RewardGroupMasterId).ToArray() : null;
                RewardItemMaster[] rim = (rgm != null && rgm.Any()) ? rewardItemList.Where(x => x.RewardGroupMasterId == rgm.First().RewardGroupMasterId).ToArray() : null;

                // Looks up detail rows for this product id, then the first row's campaign and
                // reward group, then that group's items; only the first match at each step is
                // used, and a missing step passes null.
                item1.SetPaymentIcon(payItem.productId, sbm, ((rim != null && rim.Any()) ? rim.First() : null));

                displayObjectList.Add(obj);
            }
        }

        // With nothing shown and a cancel callback set, it is called and layout is skipped; with
        // no cancel callback the method goes on to size the collider for an empty grid.
        if(displayObjectList.Count() > 0) {
            if(ShowDialogFunc != null) {
                ShowDialogFunc();
            }
        } else {
            // リストに表示するものがない場合ダイアログを閉じる
            if(CancelShowFunc != null) {
                CancelShowFunc();

                return;
            }
        }

        // boxCollider修正
        BoxCollider box = shopList.GetComponent<BoxCollider>();
        // Five children with cellHeight 100: integer 5/2 = 2 gives center y -200 and height 500;
        // every grid child is counted.
        box.center = new Vector3(0, -(shopList.GetChildList().Count / 2 * shopList.cellHeight), 0);
        box.size = new Vector3(shopList.cellWidth, shopList.cellHeight * shopList.GetChildList().Count);

        // 配置再起動
        shopList.repositionNow = true;
        // Repositioning right away lays the rows out before the scroll view resets to the top.
        shopList.Reposition();
        scroll.ResetPosition();

        foreach (GameObject obj in displayObjectList) {
            Debug.Log("=======" + obj.transform.localPosition.x + "  " + obj.transform.localPosition.y + "  " + obj.transform.localPosition.z);
        }
    }

    private long GetLimitMoney() {
        long limitMoney = 0;
		// 20歳以上は支払い額無制限
		if (userAge >= 20) {
			// -1 stands for no cap and is checked as such in ShowPaymentItems.
			return -1;
		}
		// 16～19歳は20,000円まで
		else if (userAge >= 16) {
            limitMoney = 20000;
        // それ未満は5千円まで
        } else {
            limitMoney = 5000;
        }

        // 月額利用額より制限額から引く
        limitMoney = Math.Max(limitMoney - useMonthly, 0);

        return limitMoney;
    }

    public void ExePayment(PaymentItemData payment) {
        if(payment == null) {
            Debug.Log("ExcPayment : no data.");
            return;
        }

        PaymentItemData selItem = payment;
        Debug.Log("ArtSdk:price=" + selItem.formatPrice);
        // Keeps only digits, so "¥1,200" becomes "1200" and "$0.99" becomes "99"; a price with no
        // digits leaves an empty string, and int.Parse throws before the purchase starts.
        string normalPrice = Regex.Replace(selItem.formatPrice, @"[^\d]", string.Empty);
        Debug.Log("ArtSdk:normalPrice=" + normalPrice); //日本円ならそのまま。
        if(normalPrice.Contains(" ")) {
            Debug.Log("ArtSdk:priceContainsSpace");
        }
        int normalPriceInt = int.Parse(normalPrice);
        Debug.Log("ArtSdk:normalPriceInt=" + normalPriceInt);

        SceneManager.sceneController.EnableLoading(651);
        storePlugin.Purchase(selItem.productId, (result) => {
            // Only the exact string "completed" continues; "Cancel" closes all dialogs without a
            // message, and any other result shows the failure dialog.
            if(result != "completed") {
                if(result == "Cancel") {
                    SceneManager.sceneController.DisableLoading(651);
                    DialogManager.CloseAllDialog();
                    return;
                }
                Debug.Log("shop:購入失敗");
                Debug.Log("shop:error1 " + result);
                SceneManager.sceneController.DisableLoading(651);
                DialogManager.ShowCommonDialogOneButton("ERROR。", "購入に失敗しました。",
                    () => { OnClose(); });
                return;
            }
            var api = SceneManager.ComManager.GameApi;
            api.Sync(result2 => {
                // The purchase counts only if the server sync reports a result containing "OK".
                if(result2.Result.Contains("OK") == false) {
                    Debug.Log("shop:error2");
                    SceneManager.sceneController.DisableLoading(651);
                    DialogManager.ShowCommonDialogOneButton("ERROR。", "購入に失敗しました。",
                        () => { OnClose(); });
                    return;
                }

                // 月額利用更新
                useMonthly += (long)selItem.price;

                // UpdateUser is asynchronous; the code below runs without waiting, while the
                // loading indicator and success dialog come from this callback.
                api.UpdateUser(user => {
                    SceneManager.ComManager.UserData.User = user;
                    GameObject headerObj = GameObject.Find("Header");
                    if(headerObj != null) {
                        Header headerLogic = headerObj.GetComponent<Header>();
                        headerLogic.SetParamWithUpdateUser(true);
                    }
                    SceneManager.sceneController.DisableLoading(651);
                    DialogManager.ShowCommonDialogOneButton("購入が完了しました。", "購入されたアイテムは自動で反映されています。",
                        () => { OnClose(); });
                });
                SceneManager.sceneManager.ArtSdkLtvCode.Payment(selItem.price, selItem.productId);

                Debug.Log("購入成功");
                // The rebuild calls ShowDialogFunc or CancelShowFunc again, depending on whether
                // any product is still affordable.
                RemoveItems();
                ShowPaymentItems();
            });
        });
    }
    //=========shop button action
    public void OnClickGoldPointItem(GameObject obj) {
        // obj is the row set as the EventDelegate parameter in ShowPaymentItems.
        ShopItem shopItem = obj.GetComponent<ShopItem>();
        ExePayment(shopItem.PaymentData);
    }

    public void RemoveItems() {
        if(displayObjectList == null || displayObjectList.Count == 0) {
            return;
        }

        foreach(GameObject obj in displayObjectList) {
            // Destroy takes effect only at frame end, so rows are detached first; otherwise the
            // grid's child list would still count them when ShowPaymentItems sizes the collider
            // and repositions.
            obj.transform.parent = null;
            Destroy(obj);
        }
        displayObjectList.Clear();
    }
}
