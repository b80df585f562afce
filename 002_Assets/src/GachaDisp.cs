/*
 * Fills a gacha detail panel from a GachaMaster and wires its roll button. Set is a coroutine. It
 * writes the title, banner, description and cost, then picks the cost icon and the owned-amount
 * row by the master's ItemMasterId, waiting for sceneScript.ItemMasterData for some ids. It then
 * chooses the button handler from messageType and the remaining-roll display from rollNum, and
 * finally opens dialog index 0. The master is kept in dispItemData so NotEnoughDialog can later
 * choose its message from the same ItemMasterId.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models.Gacha;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System;


public class GachaDisp : MonoBehaviour
{
    public Scene4 sceneScript;

    public UILabel titleText;
    public UISprite banner;
    public UILabel commentText;
    public UILabel numText;
    public UILabel costText;
    public UISprite costIcon;
    public GameObject rollObj;
    public UILabel rollText;
    public UIButton gachaButton;

    public UILabel friendPointLabel;
    public UISprite userCostItemIcon;
    public UILabel userCostItemnameLabel;

    public GameObject[] gachaBtnObj;

    public UILabel numTypeLabel;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Last master passed to Set, including null; NotEnoughDialog reads it when the button fires.
    /// </summary>
    private GachaMaster dispItemData = null;

    /// <summary>
    /// Must be run with StartCoroutine, since some branches yield until scene data arrives.
    /// messageType 1 and 2 route the button to an error dialog, 3 disables it, and any other value
    /// runs sceneScript.ExeGacha. rollNum above zero shows the remaining count, below zero marks
    /// the limit as reached, and zero hides the row.
    /// </summary>
    public IEnumerator Set(GachaMaster mas, int count, int rollNum, int messageType)
    {
        dispItemData = mas;
        // A null master leaves every label as the previous call set it and opens no dialog.
        if (mas == null)
        {
            yield break;
        }

        titleText.text = mas.GachaName;
        banner.spriteName = mas.ImgPath02;
        commentText.text = mas.TextLong;

        numText.text = count.ToString();
        // IsVariable 0 shows Price as a flat cost; any other value scales it by count, e.g. Price
        // 300 with count 10 shows 3000.
        if (mas.IsVariable == 0)
        {
            costText.text = mas.Price.ToString();
        }
        else
        {
            costText.text = (mas.Price * count).ToString();
        }

        // Defaults reset on every call: the owned-amount row is hidden, the unit is 個 and the
        // owned-item icon is shown. The branches below turn the row back on where they have a
        // count to show, so nothing from an earlier gacha lingers.
        friendPointLabel.transform.parent.gameObject.SetActive(false);
        numTypeLabel.text = "個";
        userCostItemIcon.gameObject.SetActive(true);
        // Ids 20001 and 30001 only change the cost icon and never wait; every other id also fills
        // the owned-amount row or clears it.
        switch (dispItemData.ItemMasterId)
        {
            case (long)20001:
                costIcon.spriteName = "Gopal_small";
                break;
            case (long)30001:
                costIcon.spriteName = "Gcoin_small";
                break;
            case (long)40001:
                // The owned amount comes from the user's status rather than from sceneScript, so
                // this branch does not wait for item data.
                friendPointLabel.text = string.Empty + SceneManager.ComManager.User.UserStatus.FriendPoint;
                userCostItemnameLabel.text = "所持フレンドP:";
                costIcon.spriteName
                = userCostItemIcon.spriteName
                = "FriendP_small";
                friendPointLabel.transform.parent.gameObject.SetActive(true);
                numTypeLabel.text = "P";
                break;
            case (long)80001://ガチャメダル　常設ガチャ
                // Yields one frame at a time until the scene has loaded its item master list; the
                // coroutine stays suspended here for as long as that list is null.
                while (sceneScript.ItemMasterData == null)
                {
                    yield return null;
                }
                costIcon.spriteName
                    = userCostItemIcon.spriteName
                    = "Gachamedal_small";
                // Expects ItemMasterData to hold an entry with this id; indexing an empty result
                // with [0] throws.
                userCostItemnameLabel.text = "所持"
                    + (from x in sceneScript.ItemMasterData
                       where x.ItemMasterId == dispItemData.ItemMasterId
                       select x).ToArray()[0].Name + ":";
                friendPointLabel.text = string.Empty + sceneScript.GetItemNum(mas.ItemMasterId);

                friendPointLabel.transform.parent.gameObject.SetActive(true);
                break;
            case (long)80101://ゴジラメダル　限定ガチャ
                while (sceneScript.ItemMasterData == null)
                {
                    yield return null;
                }
                costIcon.spriteName
                    = userCostItemIcon.spriteName
                    = "GodzzilaGachamedal_small";
                userCostItemnameLabel.text = "所持"
                    + (from x in sceneScript.ItemMasterData
                       where x.ItemMasterId == dispItemData.ItemMasterId
                       select x).ToArray()[0].Name + ":";
                friendPointLabel.text = string.Empty + sceneScript.GetItemNum(mas.ItemMasterId);

                friendPointLabel.transform.parent.gameObject.SetActive(true);
                break;
            case (long)80102://バトスピメダル　限定ガチャ
                while (sceneScript.ItemMasterData == null)
                {
                    yield return null;
                }
                costIcon.spriteName
                    = userCostItemIcon.spriteName
                    = "BattGodziGachamedal_small";
                userCostItemnameLabel.text = "所持"
                    + (from x in sceneScript.ItemMasterData
                       where x.ItemMasterId == dispItemData.ItemMasterId
                       select x).ToArray()[0].Name + ":";
                friendPointLabel.text = string.Empty + sceneScript.GetItemNum(mas.ItemMasterId);

                friendPointLabel.transform.parent.gameObject.SetActive(true);
                break;
            default:

                // Other ids get no icon, and get the owned row only when the id is found in the
                // item master list.
                while (sceneScript.ItemMasterData == null)
                {
                    yield return null;
                }
                costIcon.spriteName
                    = userCostItemIcon.spriteName
                    = string.Empty;
                userCostItemIcon.gameObject.SetActive(false);
                var masters = (from x in sceneScript.ItemMasterData
                               where x.ItemMasterId == dispItemData.ItemMasterId
                               select x).ToArray();
                if (masters != null && masters.Length >= 1)
                {
                    userCostItemnameLabel.text = "所持" + masters[0].Name + ":";

                    friendPointLabel.transform.parent.gameObject.SetActive(true);
                    long itemNum = -1;
                    // Calls GetItemNum repeatedly within the same frame, without yielding, until
                    // it returns zero or more.
                    while (itemNum < 0)
                    {
                        itemNum = sceneScript.GetItemNum(mas.ItemMasterId);
                    }
                    friendPointLabel.text = string.Format("{0}", itemNum);

                    friendPointLabel.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    // No master entry for this id, so the owned-item name and count are blanked
                    // and the row stays hidden.
                    userCostItemnameLabel.text = string.Empty;
                    friendPointLabel.transform.parent.gameObject.SetActive(false);
                    friendPointLabel.text = string.Empty;
                    friendPointLabel.transform.parent.gameObject.SetActive(false);
                }
                break;
        }

        // Handlers from a previous Set are removed first so a click never fires a handler left by
        // an earlier gacha. The button and its decorations are re-enabled before messageType
        // decides again.
        gachaButton.onClick.Clear();
        gachaButton.isEnabled = true;
        foreach (var obj in gachaBtnObj)
        {
            obj.SetActive(true);
        }
        switch (messageType)
        {
            case 1:
                gachaButton.onClick.Add(new EventDelegate(NotEnoughDialog));
                break;
            case 2:
                gachaButton.onClick.Add(new EventDelegate(KaijuOverDialog));
                break;
            case 3:
                gachaButton.isEnabled = false;
                foreach (var obj in gachaBtnObj)
                {
                    obj.SetActive(false);
                }
                break;
            default:
                // An EventDelegate built from a target and a method name calls ExeGacha on
                // sceneScript by name when clicked.
                gachaButton.onClick.Add(new EventDelegate(sceneScript, "ExeGacha"));
                break;
        }
        if (rollNum > 0)
        {
            rollText.text = "残り実施可能数:" + rollNum;
            rollObj.SetActive(true);
        }
        else if (rollNum < 0)
        {
            // Cuts the description from the last occurrence of 価格 to the end, e.g. "Text 価格:300"
            // becomes "Text ". This cut and the disabled button apply even when messageType chose
            // a handler above.
            int costIdx = commentText.text.LastIndexOf("価格");
            if (costIdx >= 0)
            {
                commentText.text = commentText.text.Remove(costIdx);
            }
            gachaButton.isEnabled = false;
            foreach (var obj in gachaBtnObj)
            {
                obj.SetActive(false);
            }
            rollText.text = "残り実施可能数:[ff0000]上限に到達しました！[-]";
            rollObj.SetActive(true);
        }
        else
        {
            rollObj.SetActive(false);
        }
        // The dialog is opened only after every label is filled, including after any frames spent
        // waiting above.
        DialogManager.ShowDialogAtIndex(0);
    }


    public void KaijuOverDialog()
    {
        DialogManager.ShowDialogAtName("BoxLimitDialog", true, true);
    }

    /// <summary>
    /// Reads the master stored by the last Set. Id 20001 offers to move to scene 6-50; any other id
    /// shows a one-button notice whose callback does nothing.
    /// </summary>
    public void NotEnoughDialog()
    {
        if (dispItemData.ItemMasterId == 20001)
        {
            DialogManager.ShowCommonDialog(
                "ガチャエラー",
                "Gオパールが不足しています。\nGオパールを購入しますか？",
                () =>
                {
                    SceneManager.sceneController.SetNextScene("6-50");
                }
                , null,
                null,
                true, "はい", "いいえ");
        }
        else
        {
            DialogManager.ShowCommonDialogOneButton(
                "ガチャエラー",
                "アイテムが不足しています。",
                () => { }
                , null,
                true, "OK");
        }
    }
}
