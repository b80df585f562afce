/*
 * Holds the UI references for one shop entry and fills them in one of two ways. SetPaymentIcon
 * shows a named payment sprite and, when both bonus and reward data are given, a sale banner with
 * the end time and the item count. SelectRewardIcon reads a numeric image name to pick the icon
 * kind. It then builds that icon through the icon factory, or falls back to a plain sprite and
 * returns null. Otherwise it returns an object whose direct children are moved to a fixed layer.
 * The three properties let callers attach payment, display and currency data to the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Models;

public class ShopItem : MonoBehaviour
{
  public const int PAYMENT = 1;
  public const int OPAL = 2;
  public const int COIN = 3;
  public UILabel ItemName;
  public UILabel Price;
  public UILabel SpecialPrice;
  public UILabel TextTime;
  public UILabel TextLimit;
  public UILabel ItemNum;
  public GameObject Coin;
  public GameObject Opal;
  public GameObject NewIcon;
  public UISprite icon;
  public UISprite iconFrame;
  public UISprite paymentIcon;
  public GameObject saleObj;
  public UILabel saleNameLabel;
  public UILabel saleDetailLabel;

  private PaymentItems.PaymentItemData payment;
  public PaymentItems.PaymentItemData PaymentData
  {
    get{ return payment; }
    set{ payment = value; }
  }

  private ShopDisplayMaster disp;
  public ShopDisplayMaster DispMaster
  {
    get{ return disp; }
    set{ disp = value; }
  }

  private int currencyType;
  public int CurrencyType
  {
    get{ return currencyType; }
    set{ currencyType = value; }
  }

  public void Start()
  {
  }

  public void Update()
  {
  }

  public void SetPaymentIcon(string name, ShopBonusMaster sbm = null, RewardItemMaster rim = null){
    // The sale banner appears only when both the bonus and the reward records are supplied;
    // otherwise it is hidden if it exists.
    if(sbm != null && rim != null){
      saleObj.SetActive(true);
      saleNameLabel.text = sbm.EndTime.ToString("MM/dd hh:mm") + "まで増量中";
      saleDetailLabel.text = rim.ItemNum.ToString();
    }else if (saleObj != null){
      saleObj.SetActive(false);
    }
    // The reward icon is hidden so that only the payment sprite shows.
    icon.gameObject.SetActive(false);
    if (paymentIcon != null){
      paymentIcon.gameObject.SetActive(true);
      paymentIcon.spriteName = name;
    }
    Debug.Log("shop:payment iconImage" + this.icon.spriteName);
    return;
  }

  public GameObject SelectRewardIcon(Dictionary<long, PowerCoreMaster> allCoreMasters, Dictionary<long, AwakeItemMaster> allAwakeMasters,
    Dictionary<long, KaijuMaster> allKaijuMasters, ShopItemGroupMaster itemMaster)
  {
    paymentIcon.gameObject.SetActive(false);
    KaijuMaster km;
    PowerCoreMaster pcm;
    AwakeItemMaster awm;
	// ImageName must be numeric; dividing it by 10000 picks the branch, for example 310005 gives
	// 31.
	long imageName = long.Parse(itemMaster.ImageName);
    int iconType = (int)(imageName / 10000L);
	// Param1 and Param2 mean different things in each branch: the kaiju level and kaiju id, or the
	// last digit of the core id.
	long reward_id = itemMaster.Param1;
    long reward_id2 = itemMaster.Param2;
    GameObject iconObj = icon.gameObject;
    Vector3 pos = iconObj.transform.localPosition;
    // Both placeholder sprites start hidden; only the default branch shows them again.
    iconObj.SetActive(false);
    iconFrame.gameObject.SetActive(false);
    switch(iconType)
    {
      case 1:
        //覚醒用
        if(allAwakeMasters.ContainsKey(imageName))
        {
          awm = allAwakeMasters[imageName];
          // The created icon reaches iconObj only through this callback. If the callback has not
          // run yet, or the key is missing, the hidden placeholder is what gets returned.
          SceneManager.sceneManager.IconFactory.CreateAwakeIcon(awm, gameObject, 115, delegate(AwakeIcon2 awakeIcon)
          {
            iconObj = awakeIcon.gameObject;
            awakeIcon.SetScale(GameConst.VEC3_ONE);
            NewIcon.SetActive(false);
          });
        }
        break;

      case 9:
        if(allKaijuMasters.ContainsKey(reward_id2))
        {
          //プニラアイコン
          km = allKaijuMasters[reward_id2];
		  SceneManager.sceneManager.IconFactory.CreateKaijuIcon(km, gameObject, 115, IconFactory.KAIJU_ICON_SIZE.MIDDLE, delegate(KaijuIcon2 kaijuIcon)
          {
            iconObj = kaijuIcon.gameObject;
            kaijuIcon.SetScale(GameConst.VEC3_ONE);
            NewIcon.SetActive(false);
            kaijuIcon.SetLevel((int)reward_id);
          });
        }
        break;

      case 30:
      case 31:
        // コアアイコン
        long coreId = imageName * 10L + reward_id;
        if(allCoreMasters.ContainsKey(coreId))
        {
          pcm = allCoreMasters[coreId];
		  SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(pcm, gameObject, 115, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, delegate(PowerCoreIcon2 powerCoreIcon)
          {
            iconObj = powerCoreIcon.gameObject;
            powerCoreIcon.SetScale(GameConst.VEC3_ONE);
            NewIcon.SetActive(false);
          });
        }
        break;

        default:
      icon.spriteName = itemMaster.ImageName;
      icon.gameObject.SetActive(true);
      iconFrame.gameObject.SetActive(true);
            Debug.Log("shop:payment iconImage" + this.icon.spriteName);
            // Returning null here skips the layer change and tells the caller that a plain sprite
            // was used.
            return null;
    }
    // Only direct children are moved to the layer; deeper descendants keep their own.
    for(int i=0 ; i < iconObj.transform.childCount ; i++)
    {
      iconObj.transform.GetChild(i).gameObject.layer = 12;
    }
    return iconObj;
  }


}
