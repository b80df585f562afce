/*
 * Shows up to five material slots for an awake pattern and works out whether the user holds enough
 * of each material. SetItem reads the pattern's five ID and count pairs and compares each with the
 * user's stock. It rebuilds the slot icon from the item master and writes an owned/required label.
 * CanAwake and IsSet expose the result, and Awake hides every slot only while nothing has been
 * set.
 */
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class AwakeItem : MonoBehaviour
{
    public GameObject[] itemImage;

    private bool isSet = false;
    public bool IsSet
    {
        get
        {
            return isSet;
        }
    }

    private bool canAwake = false;
    public bool CanAwake
    {
        get
        {
            return canAwake;
        }
    }

    public UILabel[] itemNum;

    public void Awake()
    {
        if (!isSet)
        {
            for (int i = 0; i < itemImage.Length; i++)
            {
                itemImage[i].SetActive(false);
            }
        }
    }

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void SetItem(AwakePatternMaster master, UserItemList[] userItemList, ItemMaster[] itemMasterList)
    {
        // Slot k pairs the k-th ID with the k-th count, so itemImage and itemNum need at least
        // five entries each.
        long?[] awakeItemId = { master.MaterialItemId1, master.MaterialItemId2, master.MaterialItemId3, 
            master.MaterialItemId4, master.MaterialItemId5 };

        int?[] awakeItemNum = { master.MaterialItemNum1, master.MaterialItemNum2, master.MaterialItemNum3, 
            master.MaterialItemNum4, master.MaterialItemNum5 };

        var canAwake = true;

        for (int itemCnt = 0; itemCnt < awakeItemId.Length; itemCnt++)
        {
            // A slot is used only with a positive ID and a non-null count; any other slot is
            // hidden and its label cleared.
            if (awakeItemId[itemCnt] != null && awakeItemId[itemCnt] > 0 && awakeItemNum[itemCnt] != null)
            {
                var userItem = userItemList.Where(x => x.ItemMasterId == awakeItemId[itemCnt].Value);
                var num = 0;
                if (userItem.Any())
                {
                    // Only the first matching user entry is read, and an item the user lacks
                    // counts as zero owned.
                    num = userItem.First().Num;
                }

                if (num < awakeItemNum[itemCnt].Value)
                {
                    canAwake = false;
                }

                var targetItem = itemMasterList.Where(x => x.ItemMasterId == awakeItemId[itemCnt].Value);
                if (targetItem.Any())
                {
                    // Existing children are destroyed before the new icon is made, so repeated
                    // calls replace the icon rather than add one.
                    GameObject[] childList = itemImage[itemCnt].GetChildren(true);
                    foreach (var child2 in childList)
                    {
                        Destroy(child2);
                    }

                    var awakeInfo = new AwakeItemMaster
                    {
                        AwakeItemMasterId = targetItem.First().ItemMasterId
                    };

                    SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awakeInfo, itemImage[itemCnt],
                        10, (icon) =>
                        {
                            icon.SetPos(0f, 0f);
                            icon.SetScale(1f, 1f);

                            // Collider and button are turned off so the icon only displays and
                            // takes no taps.
                            var box = icon.GetComponent<BoxCollider>();
                            if (box != null)
                            {
                                box.enabled = false;
                            }

                            var uibutton = icon.GetComponent<UIButton>();
                            if (uibutton != null)
                            {
                                uibutton.enabled = false;
                            }
                        }, null
                    );
                }

                itemImage[itemCnt].SetActive(true);

                // D2 pads to at least two digits: 3 owned of 12 needed shows "03/12", and larger
                // values are not cut.
                itemNum[itemCnt].text = string.Format("{0:D2}/{1:D2}", num, awakeItemNum[itemCnt].Value);
            }
            else
            {
                itemImage[itemCnt].SetActive(false);
                itemNum[itemCnt].text = string.Empty;
            }
        }

        isSet = true;
        // False if any used slot fell short, true when every used slot is covered or no slot is
        // used.
        this.canAwake = canAwake;
    }
}
