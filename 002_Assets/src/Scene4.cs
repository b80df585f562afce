/*
 * Runs the gacha screen. It asks for the gacha, limit, kaiju, character, item, skill, download and
 * recommendation master tables, and reads each from Cache once it is prepared. It then fetches the
 * user, their items, their kaiju count and the remaining roll limit of each gacha, and only then
 * hands the tables to gachaController. A draw runs through ExeGacha, then WaitGachaRoll, then one
 * of three server roll calls chosen by GachaType; each success refreshes the user and the header
 * before SetResult passes the drawn kaiju to the effect and result scripts. Because master and
 * user data arrive asynchronously, coroutines poll fields every frame until they are filled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models.Gacha;

public class Scene4 : Scene {
    /// <summary>
    /// WaitGachaRoll compares GachaType against these values to pick the roll API: 1 calls
    /// GachaRoll by master id, 2 calls GachaRollSpecial and 3 calls GachaRollWithItem, both by
    /// ApiMethod name.
    /// </summary>
    private const int GACHA_TYPE_NORMAL = 1;
    private const int GACHA_TYPE_SPECIAL = 2;
    private const int GACHA_TYPE_WHITH_ITEM = 3;

    //ガチャタブタイプ.
    public Tab gachaTabType = null;

    // ガチャ選択範囲.
    public ButtonList gachaList;

    // ガチャ選択範囲オブジェクト.
    public GameObject itemPf;

    // ガチャ演出スクリプト.
    public Scene4_1 effectScript;

    // ガチャ結果表示スクリプト.
    public Scene4_2 resultScript;

	// ガチャ用
	public int offset;
	public UIScrollView scroll;

    public GameObject itemPfNormal;
    public GameObject itemPfMedal;

    public GachaDisp gachaDisp;

    public Dialog2 []dialogs;
    public Header header;

    public LimitBox limitDialog;

    public GachaController gachaController;

    public GameObject p4KaijuViewObj;

    // プロパティ.
    public GachaMaster[] gachaMasterData {
		get;
		private set;
	}

    public GachaLimitDayMaster[] gachaLimitDayMasterData
    {
        get;
        private set;
    }

    public GachaLimitMaster[] gachaLimitMasterData {
		get;
		private set;
	}

    public GachaLimitedOpenMaster[] gachaLimitedOpenMasterData
    {
        get;
        private set;
    }

    public KaijuMaster[] kaijuMasterData {
		get;
		private set;
	}

	public KaijuLevelMaster[] kaijuLevelMasterData {
		get;
		private set;
	}

	public CharacterMaster[] characterMasterData {
		get;
		private set;
	}

	public ItemMaster[] itemMasterData {
		get;
		private set;
	}

	public SkillListMaster[] skillListMasterList {
		get;
		private set;
	}

    public DownloadList2Master[] downloadListMaster
    {
        get;
        private set;
    }

	public GachaMonsterMaster[] GachaMonsterMasters
	{
        get;
		private set;
	}

	public GachaRecommendMaster[] GachaRecommendMasters
	{
		get;
		private set;
	}

	public User user {
		get;
		private set;
	}
	/// <summary>
	/// Remaining rolls per gacha master id, rebuilt on each GetUserData run. A limit with
	/// LimitCount 10 and a server count of 3 is stored as 7.
	/// </summary>
	public Dictionary<int, int> userRollLimit {
		get;
		private set;
	}

	 // member.
	private GameObject parentObj;
	private GameObject[] itemObj;
    private int itemLen;

    private KaijuMaster[] kaijuMasterArray;
	/// <summary>
	/// Stays null until GetUserItemList replies, and GetItemNum returns -1 while it is null.
	/// </summary>
	private UserItemList[] userItemList = null;
	/// <summary>
	/// Stays 0 until GetUserKaijuCount replies, so GetRollCount(gacha) counts the whole box as free
	/// until then.
	/// </summary>
	private long userKaijuCount = 0;
	private int selectItemIdx = -1;

	private bool isGotRollLimit = false;

	private int waitGachaTabType = -1;

    /// <summary>
    /// Counts outstanding per-gacha limit requests; GetUserData waits for it to fall below 1. It is
    /// reset to 0 at the start of each GetUserData run.
    /// </summary>
    private int gachaLimitCheckWaitCounter = 9999;

    private IEnumerator SetGachaListCor = null;

    // for result.
    private UserKaiju[] gachaResultKaiju = null;
    /// <summary>
    /// Keeps the last item-gacha reply, stored in both the success and the failure path of the user
    /// refresh.
    /// </summary>
    private GachaWithItemResult gachaWithItem = null;

	 // method.
	public override void Awake () {
		// The GameObject of the gacha ButtonList is cached here, before Start runs.
		parentObj = gachaList.gameObject;
	}

	/// <summary>
	/// Refreshes the user, then queries roll limits for every gacha and calls onFinish once all
	/// limit-master queries have answered. The item list and kaiju count requests are fired without
	/// waiting, so their fields may still hold old values when onFinish runs.
	/// </summary>
	IEnumerator GetUserData(System.Action onFinish) {
		SceneManager.ComManager.GameApi.UpdateUser(delegate(User u) {user = u;}, null);
		// Update also fills user from ComManager.User, so this wait can end without the UpdateUser
		// reply. If user is still set from an earlier run, it ends at once.
		while ( user == null ) {
            yield return null;
        }

		SceneManager.sceneManager.GameApi.GetUserItemList(delegate (UserItemList[] result) {userItemList = result;},delegate (ErrorResult error) {} );
		SceneManager.sceneManager.GameApi.GetUserKaijuCount(delegate (long result) {userKaijuCount = result;},delegate (ErrorResult error) {} );
		isGotRollLimit = false;
		userRollLimit = new Dictionary<int, int>();
		gachaLimitCheckWaitCounter = 0;

		// The first pass only counts the gachas that have a limit-master row, so the counter is
		// complete before any reply can decrement it.
		if ( gachaMasterData != null )	{
			foreach (var gacha in gachaMasterData) {
				var limits = from x in gachaLimitMasterData where x.GachaMasterId == gacha.GachaMasterId select x;
				if ( limits.Any() ) {
					gachaLimitCheckWaitCounter++;
				}
			}

			foreach( GachaMaster gacha in gachaMasterData ) {
				bool isLimit = false;
                // A gacha with a limit-master row uses only that check; the day limit below is
                // consulted only when no such row matched.
                if (gachaLimitMasterData != null)
                {
                    // Gacha Limit
                    var limits = from x in gachaLimitMasterData where x.GachaMasterId == gacha.GachaMasterId select x;
                    if (limits.Any())
                    {
                        GachaLimitMaster l = limits.First();
                        isLimit = true;
                        // The loading indicator is keyed by the gacha master id, so each request's
                        // Enable is paired with the Disable in its own callback.
                        SceneManager.sceneController.EnableLoading(l.GachaMasterId);
                        SceneManager.sceneManager.GameApi.GetUserGachaLimitCount(l.GachaMasterId, (limNum) =>
                        {
                            // The reply carries its own gachaMasterId, so the matching row is
                            // looked up again instead of relying on the captured loop variable.
                            GachaLimitMaster ll = gachaLimitMasterData.First(x => x.GachaMasterId == limNum["gachaMasterId"]);
                            userRollLimit.Add(ll.GachaMasterId, ll.LimitCount - limNum["limit"]);
                            isGotRollLimit = true;
                            gachaLimitCheckWaitCounter--;
                            SceneManager.sceneController.DisableLoading(ll.GachaMasterId);
                        },
                        (error) =>
                        {
                            GachaLimitMaster l2 = gachaLimitMasterData.First(x => x.GachaMasterId == (int)error["gachaMasterId"]);
                            if (!userRollLimit.ContainsKey(l2.GachaMasterId))
                            {
                                // If the server reports that no limit record exists yet, the user
                                // still has the full LimitCount. Any other error leaves 0 rolls.
                                userRollLimit.Add(l2.GachaMasterId, ((ErrorResult)error["error"]).ErrorMessage == "user_gacha_limit is null" ? l2.LimitCount : 0);
                            }
                            isGotRollLimit = true;
                            gachaLimitCheckWaitCounter--;
                            SceneManager.sceneController.DisableLoading(l2.GachaMasterId);
                        });
                    }
                }
				if ( ! isLimit && gachaLimitDayMasterData != null) {
                    // Gacha Limit Day
                    GachaLimitDayMaster[] gachaLimitDays = gachaLimitDayMasterData.Where(x => x.GachaMasterId == gacha.GachaMasterId).ToArray();
                    if (gachaLimitDays.Any())
                    {
                        GachaLimitDayMaster gl = gachaLimitDays.First();
                        isLimit = true;

                        System.DateTime gachaDate;
                        // When no server time is available, local time shifted back nine hours is
                        // used instead.
                        gachaDate = System.DateTime.Now.AddHours(-9.0);
                        if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
                        {
                           gachaDate = SceneManager.ComManager.User.CurrentServerTime;
                        }

                        string gachaTime;

                        gachaTime = gachaDate.ToString();

                        SceneManager.sceneController.EnableLoading(gl.GachaMasterId);
                        // Day-limit replies do not touch gachaLimitCheckWaitCounter, so the final
                        // wait does not cover them. userRollLimit may gain these entries after
                        // onFinish has run.
                        SceneManager.sceneManager.GameApi.GetUserGachaLimitDayCount(gl.GachaMasterId, gachaTime, delegate(long limNum) {
                            userRollLimit.Add(gl.GachaMasterId, gl.LimitDayCount - (int)limNum);
                            SceneManager.sceneController.DisableLoading(gl.GachaMasterId);
                            isGotRollLimit = true;
                        }, delegate(ErrorResult error) {
                            SceneManager.sceneController.DisableLoading(gl.GachaMasterId);
                            isGotRollLimit = true;                            
                            if (!userRollLimit.ContainsKey(gl.GachaMasterId))
                            {
                                // As above, a missing day record means the full LimitDayCount is
                                // left, and any other error gives 0.
                                userRollLimit.Add(gl.GachaMasterId, error.ErrorMessage == "user_gacha_limit_day is null" ? gl.LimitDayCount : 0);
                            }
                        });
                    }
				}
			} // foreach
		} // if master not null

		// Waits for the user and for every limit-master reply. Each reply's success and error
		// callbacks both decrement the counter.
		while ( user == null || gachaLimitCheckWaitCounter >= 1 ) {
			yield return null;
		}

        onFinish();
	}
	// Use this for initialization
	public override void Start () {
        StartCoroutine(LoadMasterDataAndUserData());

        foreach ( Dialog2 dialog in dialogs )
        {
          DialogManager.AddDialog(dialog);
        }

        if (limitDialog == null)
        {
          return;
        }
        limitDialog.onFinishAction = UpdateUserAndInitGacha;
        limitDialog.CheckBoxLimit();
    }


    /// <summary>
    /// Requests all masters up front, then waits for them in stages so that the gacha and limit
    /// tables, then items, then the limited-open table, then the kaiju-related tables are read as
    /// soon as each group is ready.
    /// </summary>
    IEnumerator LoadMasterDataAndUserData()
    {
        SceneManager.sceneController.EnableLoading(7429, 0, true);

        Cache.ResetLoading();

        SceneManager.sceneManager.Comon.LoadMaster<GachaMaster>("gacha_master");

        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitDayMaster>("gacha_limit_day_master");
        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitMaster>("gacha_limit_master");

        SceneManager.sceneManager.Comon.LoadMaster<GachaLimitedOpenMaster>("gacha_limited_open_master");

        SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
        SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>("kaiju_level_master");
        SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>("character_master");
        SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
        SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>("skill_list_master");
        SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");

        SceneManager.sceneManager.Comon.LoadMaster<GachaMonsterMaster>("gacha_monster_master");

        SceneManager.sceneManager.Comon.LoadMaster<GachaRecommendMaster>("gacha_recommend_master");

        // On a cache error, the error flag is cleared and a dialog saying a communication error
        // occurred and the app is returning to the top page is shown. The loop keeps polling;
        // scene "6" is only loaded when the dialog's button is pressed.
        while (!Cache.IsPrepared("gacha_master", "gacha_limit_day_master", "gacha_limit_master", "gacha_monster_master", "gacha_recommend_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();

                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }

            yield return null;
        }

        gachaMasterData = Cache.GetMaster<GachaMaster>("gacha_master");
        gachaLimitDayMasterData = Cache.GetMaster<GachaLimitDayMaster>("gacha_limit_day_master");
        gachaLimitMasterData = Cache.GetMaster<GachaLimitMaster>("gacha_limit_master");

        while (!Cache.IsPrepared("item_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();

                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }

            yield return null;
        }

        itemMasterData = Cache.GetMaster<ItemMaster>("item_master");

        // The loading indicator is released here, before the limited-open and kaiju tables are
        // ready. WaitGachaRoll later waits for the kaiju tables itself.
        SceneManager.sceneController.DisableLoading(7429);

        while (!Cache.IsPrepared("gacha_limited_open_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();

                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }

            yield return null;
        }

        gachaLimitedOpenMasterData = Cache.GetMaster<GachaLimitedOpenMaster>("gacha_limited_open_master");

        while (!Cache.IsPrepared("kaiju_master", "kaiju_level_master", "character_master", "skill_list_master", "download_list_2_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();

                DialogManager.ShowCommonDialogOneButton(
                    "エラー",
                    "通信エラーが発生しました。\nトップページに戻ります。",
                    () =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }

            // wait until loading is end.
            yield return null;
        }

        kaijuMasterData = Cache.GetMaster<KaijuMaster>("kaiju_master");
        kaijuLevelMasterData = Cache.GetMaster<KaijuLevelMaster>("kaiju_level_master");
        characterMasterData = Cache.GetMaster<CharacterMaster>("character_master");
        skillListMasterList = Cache.GetMaster<SkillListMaster>("skill_list_master");
        downloadListMaster = Cache.GetMaster<DownloadList2Master>("download_list_2_master");
        GachaRecommendMasters = Cache.GetMaster<GachaRecommendMaster>("gacha_recommend_master");
        GachaMonsterMasters = Cache.GetMaster<GachaMonsterMaster>("gacha_monster_master");
        // The user and limit data are fetched only after every master is read, because GetUserData
        // looks up rows in gachaLimitMasterData and gachaLimitDayMasterData.
        UpdateUserAndInitGacha();
    }

    /// <summary>
    /// Shared by the end of loading, limitDialog's finish action and Reset. Each call starts a
    /// fresh GetUserData coroutine that rebuilds userRollLimit.
    /// </summary>
    private void UpdateUserAndInitGacha()
    {
        StartCoroutine(
            GetUserData(
                delegate
                {
                    // Start 前にガチャの更新を
                    gachaController.Initialize(gachaMasterData, GachaMonsterMasters, GachaRecommendMasters, gachaLimitedOpenMasterData, downloadListMaster);

                    Resources.UnloadUnusedAssets();
                }
            )
        );
    }

	// Update is called once per frame
	public override void Update () {
        // Takes the cached user from ComManager while user is still null, which can also release
        // the first wait in GetUserData.
        if ( user == null ) {
			user = SceneManager.ComManager.User;
		}
	}

	/// <summary>
	/// Runs again when the scene is shown. It re-checks the box limit, shows the kaiju view that
	/// SetResult hid, and refreshes user data only when the five tables passed to gachaController
	/// are already loaded. Otherwise, loading will refresh the data itself when it finishes.
	/// </summary>
	public override void Reset() {
		if (limitDialog != null) {
			limitDialog.CheckBoxLimit();
		}

        p4KaijuViewObj.SetActive(true);

        if (gachaMasterData == null || GachaMonsterMasters == null || GachaRecommendMasters == null || gachaLimitedOpenMasterData == null || downloadListMaster == null)
        {
            return;
        }

        UpdateUserAndInitGacha();
	}

    public void OnClickTab()
    {
        SelectGachaList();
    }

    /// <summary>
    /// Stops the coroutine held in SetGachaListCor, if any, so that two list setups never run at
    /// once.
    /// </summary>
    private void SelectGachaList()
    {
        if (SetGachaListCor != null)
        {
            StopCoroutine(SetGachaListCor);
        }
    }

    /// <summary>
    /// Returns 0 when a roll is possible. For variable gachas it returns 2 when the box has no free
    /// slot and 3 when the currency covers no roll; for fixed gachas it returns 1 when the currency
    /// falls short of Price. A GetItemNum result of -1 gives ItemNum 0 and so counts as too little
    /// currency.
    /// </summary>
    private int GetGachaErrorMessageType(GachaMaster gacha)
    {
        int StockNum = GetRollCount(gacha);
        int ItemNum = GetRollCount(gacha, GetItemNum(gacha.ItemMasterId));
        
        if (gacha.IsVariable == 1L)
            // 可変
        {
            // 個数について条件を満たさない
            if (StockNum == 0)
            {
                return 2;
            }

            // 持っているアイテムが足りない
            if (ItemNum == 0)
            {
                return 3;
            }
        }
        else
            // 固定
        {
            // 持っているアイテムが足りない
            if (ItemNum == 0)
            {
                return 1;
            }
        }

        return 0;
    }

    private void SetLimitedGachaDisp(GachaMaster gacha, int count, int rollNum, int messageType)
    {
        // Zero or negative roll counts are passed on as -1.
        rollNum = rollNum > 0 ? rollNum : -1;

        StartCoroutine(gachaDisp.Set(gacha, count, rollNum, messageType));        

        SceneManager.sceneController.DisableLoading(8329);
    }

	public void ExeGacha (GachaMaster gacha, bool isOne)
	{
        // gacha_master_id.
		int gachaMasterId = gacha.GachaMasterId;

		// number of roll.
		int count = gacha.RollCount;
		// Fixed gachas always roll RollCount. Variable gachas roll once when isOne is set, and
		// otherwise roll as many times as GetMaxRollCount allows.
		if (gacha.IsVariable == 1L && !isOne) {
			count = GetMaxRollCount(gacha);
		}
        else if (gacha.IsVariable == 1L && isOne)
        {
            count = 1;
        }

		// Unity's integer Random.Range excludes its upper bound, so the nonce is at most 99999998.
		int nonce = Random.Range(0, 99999999);

        StartCoroutine(WaitGachaRoll(gacha, count, nonce));
        
        // This runs after WaitGachaRoll has reached its first yield. If the kaiju tables were
        // already loaded, that coroutine has finished its body, and this value replaces the one it
        // set; otherwise the coroutine later resets the value to false, and to true for item
        // gachas.
        resultScript.IsShowItem = IsShowItem(gacha);
    }

    /// <summary>
    /// Matches ApiMethod ordinally against four roll method names. These gachas load items in the
    /// draw effect as well.
    /// </summary>
    private static bool IsShowItem(GachaMaster gacha)
    {
        // ガチャを回した時に演出でアイテムもロードしたほうが良いものは、ここでわかるようにしておく
        return string.CompareOrdinal(gacha.ApiMethod, "RollBonus") == 0 || string.CompareOrdinal(gacha.ApiMethod, "RollLimitBonus") == 0 || string.CompareOrdinal(gacha.ApiMethod, "RollLimitDayBonus") == 0 || string.CompareOrdinal(gacha.ApiMethod, "RollBeginnerBonus") == 0;
    }

    IEnumerator WaitGachaRoll(GachaMaster gacha, int count, long nonce)
    {
        // Loading 928 stays shown until SetResult's effect callback releases it, or until an error
        // path releases all loading.
        DialogManager.CloseAllDialog(true, false);

        SceneManager.sceneController.EnableLoading(928, 0, true);

        // wait...
        while (kaijuMasterData == null || kaijuLevelMasterData == null || characterMasterData == null )
        {
            yield return null;
        }

        resultScript.IsShowItem = false;

        // exec
        switch (gacha.GachaType)
        {
            case (GACHA_TYPE_NORMAL):
				ExecGachaRoll (gacha.GachaMasterId, count, nonce);
                break;
            case (GACHA_TYPE_SPECIAL):
                ExecGachaRollSpecial(count, gacha.ApiMethod, nonce);
                break;
            case (GACHA_TYPE_WHITH_ITEM):
                ExecGachaRollWithItem(count, gacha.ApiMethod, nonce);
                resultScript.IsShowItem = true;
                break;
        }
    }

    /// <summary>
    /// A variable gacha costs Price per roll and a fixed gacha costs Price once. For example, Price
    /// 50 and count 3 give 150 for a variable gacha and 50 for a fixed one.
    /// </summary>
    static int GetPrice(GachaMaster gachaMaster, int count)
	{
		int price = 0;

		if (gachaMaster.IsVariable == 1L) {
			price = gachaMaster.Price * count;
		} else {
			price = gachaMaster.Price;
		}

		return price;
	}

	/// <summary>
	/// For variable gachas, returns the smaller of the free box space and the affordable rolls,
	/// each capped at RollCount. For example, a box of 100 holding 95 kaiju gives 5, 120 currency
	/// at price 50 gives 2, and the result is 2.
	/// </summary>
	public int GetMaxRollCount(GachaMaster gachaMaster)
	{
		if (gachaMaster.IsVariable != 1L)
		{
			return gachaMaster.RollCount;
		}

		long itemNum = 0L;
		int retval = 0;

		itemNum = GetItemNum(gachaMaster.ItemMasterId);
		int rollCount1 = GetRollCount(gachaMaster);
		int rollCount2 = GetRollCount(gachaMaster, itemNum);

		retval = Mathf.Min(rollCount1, rollCount2);

		return retval;
	}

    /// <summary>
    /// Counts only affordable rolls and ignores both the box space and the IsVariable flag.
    /// </summary>
    public int GetMaxRollCountWithNoVariable(GachaMaster gachaMaster)
    {
        long itemNum = 0L;
        int retval = 0;

        itemNum = GetItemNum(gachaMaster.ItemMasterId);
        int rollCount2 = GetRollCount(gachaMaster, itemNum);

        retval = rollCount2;

        return retval;
    }

    /// <summary>
    /// Returns -1 until both the user and the item list are loaded. IDs 20001, 30001 and 40001 read
    /// the gold, money and friend points from the user status; any other ID returns the Num of the
    /// first matching owned item, or 0 if none matches.
    /// </summary>
    public long GetItemNum(long itemId)
	{
		if ((userItemList == null) || (user == null))
		{
			return -1L;
		}
		switch (itemId) {
		case 20001L:
			return (long)user.UserStatus.GoldPoint;

		case 30001L:
			return (long)user.UserStatus.MoneyPoint;

		case 40001L:
			return (long)user.UserStatus.FriendPoint;

		case 80001L:
		case 80101L:
		default:
			var result = from x in userItemList where x.ItemMasterId == itemId select x;
			if (result.Count() <= 0)
			{
				return 0L;
			}

			var num = result.Select (x => x.Num);
			if((num != null) && (num.Count() >= 1))
			{
				return (long)result.Select (x => x.Num).First ();
			}

			break;
		}

		return 0L;
	}

	/// <summary>
	/// Floors holdings divided by price, caps the result at RollCount and clamps it at 0. For
	/// example, a holding of 12 at price 5 with RollCount 10 gives floor(2.4) = 2, and a holding of
	/// -1 gives 0.
	/// </summary>
	public int GetRollCount(GachaMaster gachaMaster, long holdCount)
	{
		int price = gachaMaster.Price;
		double realCount = (double)holdCount / (double)price;
		int purchasableCount = (int)System.Math.Floor(realCount);
		int retval = System.Math.Min(purchasableCount, gachaMaster.RollCount);
		return (retval < 0) ? 0 : retval;
	}

	/// <summary>
	/// Free box space is TotalBoxLimit minus the owned kaiju count, capped at RollCount and clamped
	/// at 0. user must already be set, since it is read without a check.
	/// </summary>
	public int GetRollCount(GachaMaster gachaMaster)
	{
		long stockMax = (long)user.TotalBoxLimit;
		long stockNum = userKaijuCount;
		long stockRemain = stockMax - stockNum;
		int retval = (int)System.Math.Min(stockRemain, gachaMaster.RollCount);
		return (retval < 0) ? 0 : retval;
	}

	//ガチャ実行
	void ExecGachaRoll(int gachaMasterId, int count, long nonce)
	{
		SceneManager.sceneManager.GameApi.GachaRoll(gachaMasterId, count, nonce, (kaiju) => 
		{
			// After a successful draw, the user is fetched again so the header shows the spent
			// currency. Results are shown after that, and are still shown without the refresh
			// if UpdateUser fails.
			SceneManager.sceneManager.GameApi.UpdateUser((res) =>
			{
                var userData = SceneManager.sceneManager.GameApi.userData;

                // In this method the user is stored through the UserData component, whereas the
                // other two roll methods assign it directly on userData.
                UserData userDataComponent = userData.GetComponent<UserData>();

				//続けてSceneManagerに保存しているUserデータ更新用.
				userDataComponent.User = res;

				// The header is looked up by the object name "Header" and does not use the header
				// field.
				GameObject headerObj = GameObject.Find ("Header");
				Header header = headerObj.GetComponent<Header>();
				header.SetParamWithUpdateUser(true);

                SetResult(kaiju);

            }, (error) =>
            {
                SetResult(kaiju);
            });

        }, (error) =>
		{
			// A failed roll releases every loading indicator and shows dialog 5, and no result is
			// set.
			Debug.Log("" + error.ErrorMessage);
			SceneManager.sceneController.DisableLoading(true);
			DialogManager.ShowDialogAtIndex(5);
		});
	}

	void ExecGachaRollSpecial(int count, string apiMethod, long nonce)
	{
		SceneManager.sceneManager.GameApi.GachaRollSpecial(count, apiMethod, nonce, (kaiju) =>
		{
			// Same flow as ExecGachaRoll, but the roll is chosen by ApiMethod instead of by a
			// master id.
			SceneManager.sceneManager.GameApi.UpdateUser((res) =>
			{
				var userData = SceneManager.sceneManager.GameApi.userData;
				
				//続けてSceneManagerに保存しているUserデータ更新用.
				userData.User = res;

				GameObject headerObj = GameObject.Find ("Header");
				Header header = headerObj.GetComponent<Header>();
				header.SetParamWithUpdateUser(true);

                SetResult(kaiju);

            }, (error) =>
            {
                SetResult(kaiju);
            });

        }, (error) =>
        {
            Debug.Log("" + error.ErrorMessage);
            SceneManager.sceneController.DisableLoading(true);
            DialogManager.ShowDialogAtIndex(5);
        });
	}

	void ExecGachaRollWithItem(int count, string apiMethod, long nonce)
	{
		// The reply bundles the kaiju with item rewards. Its kaiju list, item list and over-limit
		// item IDs go to SetResult whether or not the user refresh succeeds.
		SceneManager.sceneManager.GameApi.GachaRollWithItem(count, apiMethod, nonce, (result) =>
        {
			SceneManager.sceneManager.GameApi.UpdateUser((res) =>
            {
				var userData = SceneManager.sceneManager.GameApi.userData;
				
				//続けてSceneManagerに保存しているUserデータ更新用.
				userData.User = res;

				GameObject headerObj = GameObject.Find ("Header");
				Header header = headerObj.GetComponent<Header>();
				header.SetParamWithUpdateUser(true);

                // 引数の代入！
                gachaWithItem = result;
                long baseId = gachaWithItem.rewardGroupMasterId;
                var uks = gachaWithItem.userKaijuList;
                var items = gachaWithItem.itemList;
                var itemover = gachaWithItem.overLimitItemIds;

                SetResult(uks, items, itemover);

            }, (error) =>
            {
                gachaWithItem = result;
                SetResult(gachaWithItem.userKaijuList, gachaWithItem.itemList, gachaWithItem.overLimitItemIds);
            });

        },
        (error) =>
        {
            Debug.Log("" + error.ErrorMessage);
            SceneManager.sceneController.DisableLoading(true);
			DialogManager.ShowDialogAtIndex(5);
        });
	}

	/// <summary>
	/// Gathers the master row of each distinct drawn kaiju and the level rows matching each kaiju's
	/// attribute and level, then hands them to the effect and result scripts. items and itemover
	/// stay null for gachas without items.
	/// </summary>
	void SetResult(UserKaiju[] uks, List<Dictionary<string, long>> items = null, List<long> itemover = null)
	{
		gachaResultKaiju = uks;

        var klm_ids = new List<int[]>();

        // Keyed by KaijuMasterId, so two draws of the same kaiju share one entry. Every drawn
        // kaiju must have a master row, or the indexer below throws.
        var kaijuMsters = kaijuMasterData.Where(x => uks.Select(y => y.KaijuMasterId).Contains(x.KaijuMasterId)).ToDictionary(x => x.KaijuMasterId);


        foreach ( var uk in uks )
        {
            // Each pair is attribute ID and level. For example, a kaiju whose master has
            // AttributeId 3, drawn at level 1, adds {3, 1}, which then selects every
            // KaijuLevelMaster row with AttributeId 3 and Level 1.
            klm_ids.Add(new int[] { kaijuMsters[uk.KaijuMasterId].AttributeId, uk.Level });
        }

        List<KaijuLevelMaster> all_klm = kaijuLevelMasterData.Where(x => klm_ids.Any(y => y[0] == x.AttributeId && y[1] == x.Level)).ToList();


		// When the effect finishes, its callback releases loading 928, hides the kaiju view (Reset
		// shows it again) and switches to scene "4-1" without reloading.
		effectScript.SetSSObjData(gachaResultKaiju, kaijuMsters.Values.ToArray(), all_klm.ToArray(), delegate(){
            SceneManager.sceneController.DisableLoading(928);
            p4KaijuViewObj.SetActive(false);
			SceneManager.sceneController.SetScene("4-1", false);
		});

		// The result script receives the same arrays as the effect script, and is set up while the
		// effect is still running.
		resultScript.SetResultData(gachaResultKaiju, kaijuMsters.Values.ToArray(), all_klm.ToArray());

        resultScript.ResultItemList = items;
        resultScript.ResultItemOverList = itemover;
	}

	/// <summary>
	/// Read-only PascalCase accessors that return the same arrays as the auto-properties above.
	/// </summary>
	public CharacterMaster[] CharacterMasterData {
		get {
			return characterMasterData;
		}
	}

	public ItemMaster[] ItemMasterData {
		get {
			return itemMasterData;
		}
	}

	public SkillListMaster[] SkillListMasterList {
		get {
			return skillListMasterList;
		}
	}

    public DownloadList2Master[] DownloadListMaster
    {
        get {
            return downloadListMaster;
        }
    }
}
