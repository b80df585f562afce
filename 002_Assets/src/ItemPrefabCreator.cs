/*
 * Builds shop rows for an NGUI grid. A Create method clones a prefab, parents it under the grid
 * and fills its ShopItem labels. One of the three Set…Button methods then sets the row's price,
 * toggles its coin and opal icons and returns its button.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System;

public class ItemPrefabCreator : MonoBehaviour {

    [SerializeField]
    private int margin;

    [SerializeField]
    private int marginLimited;

    public void Start() {
    }

    public void Update() {
    }

    // ダイアログにSHOP_ITEMを追加する
    public static GameObject CreateItemPf(UnityEngine.Object prefab, string name, int count, int iconType, UIGrid parent, string itemNum = "") {
        // Instantiate copies the prefab's active state, so SetActive(true) makes the row visible
        // even if the template is stored inactive.
        GameObject obj = (GameObject)GameObject.Instantiate(prefab);
        obj.SetActive(true);

        ShopItem item = obj.GetComponent<ShopItem>();

        Transform t = obj.transform;
        // Parenting adds the row to the grid's child list for UIGrid layout; setting
        // Transform.parent keeps world placement, so scale and position are reset to local values
        // afterwards.
        t.parent = parent.gameObject.transform;
        t.localScale = GameConst.VEC3_ONE;
        t.localPosition = GameConst.VEC3_ZERO;

        // パラメータ設定
        item.ItemName.text = name;
        item.ItemNum.text = itemNum;

        return obj;
    }

    public static GameObject CreateLimitItemPf(UnityEngine.Object prefab, ShopDisplayMaster shop, int count, int iconType, UIGrid parent) {
        GameObject obj = (GameObject)GameObject.Instantiate(prefab);
        obj.SetActive(true);

        ShopItem item = obj.GetComponent<ShopItem>();
        // Remaining time is the end time minus the device clock; with 1 day, 3 hours and 20
        // minutes left those three parts are printed, and once the end has passed they turn
        // negative.
        TimeSpan limitTime = shop.EndTime - DateTime.Now;

        Transform t = obj.transform;
        t.parent = parent.gameObject.transform;
        t.localScale = GameConst.VEC3_ONE;

        // パラメータ設定
        item.ItemName.text = shop.ItemName;
        item.TextTime.text = "終了まであと " + limitTime.Days +"日と"+ limitTime.Hours + "時間" + limitTime.Minutes + "分";
        // SaleType 1 shows a per-day purchase limit; any other value shows a limit for the whole
        // period.
        if(shop.SaleType == 1) {
            item.TextLimit.text = "一日" + shop.SellNum + "個買えます";
        } else {
            item.TextLimit.text = "期間中 " + shop.SellNum + "個買えます";
        }

        return obj;
    }

    public static GameObject SetCoinButton(GameObject obj, int count,string price) {
        // Needs a child named "Button", or FindChild returns null and .gameObject throws; setting
        // the UIButton's name renames its GameObject to the given count.
        GameObject button = obj.transform.FindChild("Button").gameObject;
        button.GetComponent<UIButton>().name = count.ToString();

        //パラメータ設定
        ShopItem item = obj.GetComponent<ShopItem>();
        item.Price.text = price;
        // Coin shown and opal hidden; SetOpalButton swaps them, and SetPaymentButton hides both
        // for real-money prices.
        item.Coin.SetActive(true);
        item.Opal.SetActive(false);

        return button;
    }

    public static GameObject SetOpalButton(GameObject obj, int count,string price) {
        GameObject button = obj.transform.FindChild("Button").gameObject;
        button.GetComponent<UIButton>().name = count.ToString();

        //パラメータ設定
        ShopItem item = obj.GetComponent<ShopItem>();
        item.Price.text = price;
        item.Coin.SetActive(false);
        item.Opal.SetActive(true);

        return button;
    }

    public static GameObject SetPaymentButton(GameObject obj, int count,string price) {
        GameObject button = obj.transform.FindChild("Button").gameObject;
        button.GetComponent<UIButton>().name = count.ToString();

        //パラメータ設定
        ShopItem item = obj.GetComponent<ShopItem>();
        item.Price.text = price;
        item.Coin.SetActive(false);
        item.Opal.SetActive(false);

        return button;
    }
}
