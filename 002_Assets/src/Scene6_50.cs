/*
 * Runs a shop scene that only shows items once the user's age is known. Start asks the game API
 * for the stored birthday and for the monthly spend at the same time, then starts a coroutine that
 * waits until loading and dialogs are clear and the birthday request has answered. A known
 * birthday goes straight to InitShopItem. An unknown one opens an age dialog whose three scroll
 * lists feed OnClickBirthDay, which checks, confirms and saves the date and then starts the shop.
 * Tab changes clear both lists and refill either the payment list (index 0) or the shop items for
 * that tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;

public class Scene6_50 : Scene
{
  [SerializeField] private PaymentItems paymentItems;
  [SerializeField] private ShopItems shopItems;
  [SerializeField] private Tab shopType;
  public GameObject scrollObj;
  public ScrollList[] scrollList;

  /// <summary>
  /// Zero means the API has not answered yet, -1 means unknown or failed, and any other value is
  /// the packed yyyymmdd date; OpenAgeDialog waits while it is zero.
  /// </summary>
  private int birthday;
  private int userAge;
  /// <summary>
  /// Stays 0 if the monthly request fails, and is passed unchanged to paymentItems.Init.
  /// </summary>
  private long useMonthly;

  public override void Awake()
  {
  }

  public override void Start()
  {
    SceneManager.ComManager.GameApi.GetUserBirthday(delegate(long res)
    {
      // Non-positive results become -1, so they cannot be confused with the 0 that means no answer
      // yet.
      birthday = ((res <= 0) ? (-1) : ((int)res));
    }, delegate(ErrorResult error)
    {
      birthday = -1;
    });
    SceneManager.sceneController.EnableLoading(8266);
    SceneManager.ComManager.GameApi.GetCoinMonthly(delegate(long res)
    {
      SceneManager.sceneController.DisableLoading(8266);
      useMonthly = res;
    }, delegate
    {
      SceneManager.sceneController.AllDisableLoading();
      DialogManager.ShowCommonDialogWithConnectionErrorTemplate();
    });
    StartCoroutine(OpenAgeDialog());
  }

  private IEnumerator OpenAgeDialog()
  {
    scrollObj.SetActive(false);
    
    while(SceneManager.sceneController.IsLoading() || DialogManager.CheckAnyDialogShowing())
      yield return null;
    // The check is repeated after a one-frame gap, so a loading indicator or dialog raised during
    // that frame is also waited out.
    yield return null;
    while(SceneManager.sceneController.IsLoading() || DialogManager.CheckAnyDialogShowing())
      yield return null;
    while (birthday == 0)
      yield return null;
    if (birthday < 0)
    {
      DialogManager.ShowDialogAtName("ageDialog", true);
      Invoke("ShowScrollObj", 0.2f);//ここでshowしとかないダイアログが開ききったところで開かれるように見える
    }
    else
    {
      userAge = GetAgeFromBirthday(birthday);
      InitShopItem();
    }
  }

  private void ShowScrollObj()
  {
    scrollObj.SetActive(true);
  }

  public override void Update()
  {
    
  }

  public void onClickTab()
  {
    paymentItems.RemoveItems();
    shopItems.RemoveItems();
    if (shopType.GetIdx() == 0)
    {
      paymentItems.ShowPaymentItems();
    }
    else
    {
      shopItems.ShowItemsForTab(shopType.GetIdx());
    }
  }

  /// <summary>
  /// Unlike onClickTab, this sets the tab index itself, so code can switch tabs; both methods clear
  /// both lists before filling one.
  /// </summary>
  public void ChangeTab(int type)
    {
	paymentItems.RemoveItems();
    shopItems.RemoveItems();
	shopType.SetIdx(type);
    if (shopType.GetIdx() == 0)
    {
      paymentItems.ShowPaymentItems();
    }
    else
    {
      shopItems.ShowItemsForTab(shopType.GetIdx());
    }
	
	}
  
  public void OnClickBirthDay()
  {
    DialogManager.CloseDialogAtName("ageDialog", true);
    // The lists' current values must parse as integers. The invalid-date, cancel and save-failure
    // paths all restart OpenAgeDialog, where birthday is still -1, so the dialog opens again.
    int year = int.Parse(scrollList[0].CurrentData);
    int month = int.Parse(scrollList[1].CurrentData);
    int day = int.Parse(scrollList[2].CurrentData);
    if (!CheckDate(year, month, day))
    {
      DialogManager.ShowCommonDialogOneButton("年齢確認", "存在しない日付です。", delegate
      {
        StartCoroutine(OpenAgeDialog());
      });
    }
    else
    {
      int age = GetAgeFromBirthday(year, month, day);
      DialogManager.ShowCommonDialog("年齢確認", string.Format("{0}/{1}/{2}     {3}歳\n\nでよろしいでしょうか？", year, month, day, age), delegate
      {
        SceneManager.sceneController.EnableLoading(9514, 2);
        // Packs the date as yyyymmdd, for example 1990, 7, 4 becomes 19900704; the one-argument
        // GetAgeFromBirthday reverses this with /10000, /100%100 and %100.
        int input = year * 10000 + month * 100 + day;
        SceneManager.ComManager.GameApi.SetUserBirthday(input, delegate
        {
          // birthday and userAge change only after the server accepts the value.
          birthday = input;
          userAge = age;
          SceneManager.sceneController.DisableLoading(9514);
          InitShopItem();
        }, delegate
        {
          SceneManager.sceneController.DisableLoading(9514);
          DialogManager.ShowCommonDialogWithConnectionErrorTemplate(delegate
          {
            StartCoroutine(OpenAgeDialog());
          });
        });
      }, delegate
      {
        StartCoroutine(OpenAgeDialog());
      });
    }
  }

  private int GetAgeFromBirthday(int date)
  {
    int year = date / 10000;
    int month = date / 100 % 100;
    int day = date % 100;
    return GetAgeFromBirthday(year, month, day);
  }

  private int GetAgeFromBirthday(int year, int month, int day)
  {
    DateTime currentServerTime;
    currentServerTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
    // Someone born 20 years before the current year, one day later in the same month, gets 20 here
    // and then 19 after the check below.
    int age = currentServerTime.Year - year;
    if (currentServerTime.Month < month || ((currentServerTime.Month == month) && (currentServerTime.Day < day)))
    {
      age--;
    }
    return age;
  }

  private bool CheckDate(int year, int month, int day)
  {
    // Year 2000 passes both tests and is accepted, 1900 fails the 400 test, and 29 February in a
    // year not divisible by 4 falls through to the table's 28 and fails.
    if (month == 2 && day == 29 && year % 4 == 0)
    {
      if (year % 100 != 0 || year % 400 == 0)
      {
        return true;
      }
      return false;
    }
    Dictionary<int, int> monthDays = new Dictionary<int, int>
    {
      {1, 31},
      {2, 28},
      {3, 31},
      {4, 30},
      {5, 31},
      {6, 30},
      {7, 31},
      {8, 31},
      {9, 30},
      {10, 31},
      {11, 30},
      {12, 31}
    };
    // The lookup needs month to be in the range 1 to 12.
    if (monthDays[month] >= day)
    {
      return true;
    }
    return false;
  }

  public void InitShopItem()
  {
	// The tab handler is attached only here, once the age is known.
	shopType.SetAction(new Action(onClickTab));
Debug.Log("payment_init");
    paymentItems.Init(userAge, useMonthly);
  }
}
