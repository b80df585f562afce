/*
 * Shows one item slot with a count label and an icon under iconParentObj. Set stores the item
 * master id and count, and can first place a loading object under the parent. SetItemIcon then
 * destroys the parent's children and asks the scene's icon factory for a new icon, which it
 * shrinks and makes inert. UpdateNum changes only the count label.
 */
using UnityEngine;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class ChangeItemData : MonoBehaviour
{
    // 親オブジェクト
    public GameObject iconParentObj;
    // 数ラベル
    public UILabel numLabel;

    long itemMasterId;
    // 初期化
    public void Start()
    {
    }

    // 更新
    public void Update()
    {
    }

    /// <summary>
    /// セット関数
    /// </summary>
    public void Set(long itemId, GameObject loadingObj, bool isCreate)
    {
        itemMasterId = itemId;

        // With no user item the count shown is 0, and the id stored just above is kept.
        Set(null, loadingObj, isCreate);
    }

    /// <summary>
    /// セット関数
    /// </summary>
    public void Set(UserItemList userItem, GameObject loadingObj, bool isCreate)
    {
        // ローディング作成
        if (!isCreate)
        {
            // A loading object is placed under the icon parent only when isCreate is false.
            GameObject anime = (GameObject)Instantiate(loadingObj, new Vector3(0, 0, 0), Quaternion.identity);
            anime.transform.parent = iconParentObj.transform;
            anime.transform.SetLocalPosition(0, 0, 0);
            anime.transform.SetLocalScale(1f, 1f, 1f);
        }

        // 数セット
        int num = 0;
        if (userItem != null)
        {
            num = userItem.Num;
            itemMasterId = userItem.ItemMasterId;
        }
        // D3 pads to at least three digits: 7 gives "×007", and 1234 gives "×1234".
        numLabel.text = string.Format("×{0:D3}", num);
    }

    // アイコン調整
    public void SetItemIcon(ItemMaster itemMaster)
    {
        // Clears the loading object from Set, or an earlier icon, before the new icon is built.
        GameObject[] objChildren = iconParentObj.GetChildren(true);
        foreach (GameObject obj in objChildren)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }

        AwakeItemMaster awakeMaster = new AwakeItemMaster() { AwakeItemMasterId = itemMaster.ItemMasterId };
        SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awakeMaster, iconParentObj, 20, (icon) =>
        {
            float scale = 0.453125f;
            icon.SetPos(0, 0);
            icon.SetScale(scale, scale);

            // The icon's own collider and button are turned off.
            BoxCollider col = icon.GetComponent<BoxCollider>();
            if (col != null)
            {
                col.enabled = false;
            }

            UIButton btn = icon.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.enabled = false;
            }

            // This object's UIButton then tweens the icon's "Objects/Main" child, so the icon must
            // have a child at that path.
            GetComponent<UIButton>().tweenTarget = icon.transform.FindChild("Objects/Main").gameObject;
        }, null);
    }

    // 数セット
    public void UpdateNum(int num)
    {
        numLabel.text = string.Format("×{0:D3}", num);
    }


    // プロパティ ---------------------------------------------------
    public long ItemMasterId
    {
        get { return itemMasterId; }
    }
}
