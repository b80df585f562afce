/*
 * Drives a paged present inbox screen. On start it requests six master tables, polls the cache
 * until all are ready, and indexes them into dictionaries. It then loads the present count and one
 * page of presents from the game API, building one row per present with icons for its reward
 * group's items. Claiming a present calls AddPresent and shows either the reward dialog or, on an
 * item-cap error, a limit dialog. The page, pageMax, presents, presentCount and isAllGet fields
 * are shared state that the paging and claim handlers read and adjust before each reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

using Dictionary4DataMaster = System.Collections.Generic.Dictionary<string, int>;


public class PresentList : MonoBehaviour {
	//アイコン用の定数
	private const int AWAKE_ICON = 1;
	/// <summary>
	/// Item type codes compared against ItemMasterId / 10000; for example id 90012 gives 90012 /
	/// 10000 = 9, a kaiju icon.
	/// </summary>
	private const int KAIJU_ICON = 9;
	private const int POWER_CORE_ICON = 30;
	private const int POWER_CORE_ICON_2 = 31;
	
	/// <summary>
	/// Page size used by GetPager for skip and take; lastPage there divides by a literal 10.0, so
	/// both must change together.
	/// </summary>
	private const int OnePageContents = 10;

	public Dialog2 PresentResult;//表示用のダイアログ
	
	public UIButton Next;
	public UIButton Back;
	public UILabel PageText;
	public UILabel NoPresent;
	public GameObject presentItem;

	public Header header;
	public UIScrollView scrollView;
	public UIGrid parent;

	public UIButton allGetButton;

	public UILabel limitDialogText;
	public GameObject[] limitDialogIconObj;
	public GameObject[] limitDialogIconParent;
	public UISprite[] limitDialogSprite;
	public UILabel[] limitDialogItemNum;
	/// <summary>
	/// 1-based current page; pageMax comes from GetPager's lastPage on every reload.
	/// </summary>
	private int page = 1;
	private int pageMax = 1;
	
	/// <summary>
	/// The current page exactly as the API returned it, or null when the total count is zero;
	/// presentCount is the total across all pages.
	/// </summary>
	private UserPresent[] presents;
	private int presentCount;
	
	private RewardGroupMaster[] rewardGroupMasters;
	private Dictionary<long, RewardGroupMaster> RewardGroupMasterDic;
	private Dictionary<long, ItemMaster> ItemMasterDic;
	private Dictionary<long, RewardItemMaster> RewardItemMasterDic;
	/// <summary>
	/// Keyed by PowerCoreMasterId * 10 + Level, so id 300001 at level 3 is 3000013; distinct keys
	/// rely on Level staying within 0 to 9.
	/// </summary>
	private Dictionary<long, PowerCoreMaster> PowerCoreMasterDic;
	private Dictionary<long, AwakeItemMaster> AwakeItemMasterDic;
	private Dictionary<long, KaijuMaster> KaijuMasterDic;
	/// <summary>
	/// Item ids parsed from an item-cap error; ItemLimitDialog removes the first entry each time it
	/// shows the dialog.
	/// </summary>
	private List<long> limitItems;

	private GameObject selectPresent;//選択したプレゼント
	
	private bool isAllGet;//一括受取か
	/// <summary>
	/// Index into presents for the present being claimed while isAllGet chains dialogs through
	/// ShowDialog.
	/// </summary>
	private int currentGetIdx;//現在受け取ってるindex
	/// <summary>
	/// Number of outstanding AddPresent callbacks that GetAllItem waits on; each callback
	/// decrements it.
	/// </summary>
	private int waitCount;
	private bool isGetItem;//一つでも受け取れているか
	private bool isErrored;
	
	/// <summary>
	/// Unity runs every Awake before any Start, so the result dialog is registered, hidden, before
	/// anything can open or close it.
	/// </summary>
	public void Awake() {
		//ダイアログをnotactiveで登録しておく
		DialogManager.AddDialog(PresentResult, false);
	}
	
	// Use this for initialization
	public void Start()
	{
		// Paging buttons stay hidden until SetPageButton runs after the first page arrives.
		Next.gameObject.SetActive(false);
		Back.gameObject.SetActive(false);
		
		Cache.ResetLoading();
		SceneManager.sceneController.EnableLoading(false, 0);

		
		// These table names must match the ones GetMasterData polls with Cache.IsPrepared, or the
		// wait loop never ends.
		SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>("item_master");
		SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster> ("reward_item_master");
		SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster> ("reward_group_master");
		SceneManager.sceneManager.Comon.LoadMaster<PowerCoreMaster> ("power_core_master");
		SceneManager.sceneManager.Comon.LoadMaster<AwakeItemMaster> ("awake_item_master");
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>("kaiju_master");
		//ローディング開始
		SceneManager.sceneController.EnableLoading(671);
		
		// Loading 671 is cleared only after the dictionaries are built and the first list request
		// has been issued.
		StartCoroutine(GetMasterData(() => {
			SceneManager.sceneController.DisableLoading(671);
		}));
	}
	
	/// <summary>
	/// Polls once per frame until every listed table is cached, then indexes them and starts the
	/// list. On a cache error it shows a dialog but keeps looping.
	/// </summary>
	IEnumerator GetMasterData(Action onFinish = null) {
		// 最低限必要なマスターデータが行き渡るまでループ
		while(!Cache.IsPrepared(new string[] { "item_master", "reward_item_master", "reward_group_master", "power_core_master", "awake_item_master", "kaiju_master" }))
		{
			// Clearing the error flag makes the dialog appear once per error instead of every
			// frame.
			if(Cache.HasError)
			{
				Cache.ResetError();
				// ダイアログです
				SceneManager.sceneController.DisableLoading();
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () => {
					SceneManager.sceneController.DisableLoading();
					SceneManager.sceneController.SetNextScene("6");
				});
			}
			yield return null;
		}

		rewardGroupMasters = Cache.GetMaster<RewardGroupMaster>("reward_group_master");
		// LINQ ToDictionary throws ArgumentException on duplicate keys, so each master id must be
		// unique in its table.
		RewardGroupMasterDic = rewardGroupMasters.ToDictionary(x => x.RewardGroupMasterId);
		ItemMasterDic = Cache.GetMaster<ItemMaster>("item_master").ToDictionary(x => x.ItemMasterId);
		RewardItemMasterDic = Cache.GetMaster<RewardItemMaster>("reward_item_master").ToDictionary(x=>x.RewardItemId);
		PowerCoreMasterDic = Cache.GetMaster<PowerCoreMaster>("power_core_master").ToDictionary(x => x.PowerCoreMasterId*10+x.Level);
		AwakeItemMasterDic = Cache.GetMaster<AwakeItemMaster> ("awake_item_master").ToDictionary(x => x.AwakeItemMasterId);
		KaijuMasterDic = Cache.GetMaster<KaijuMaster> ("kaiju_master").ToDictionary (x => x.KaijuMasterId);
		
		// Must run after the dictionaries exist, because SetPresentList and AssignPresent index
		// them directly.
		InitPresentList();
		
		if (onFinish != null) onFinish();
	}

	/// <summary>
	/// For each reward group it takes the reward item with the smallest key, classifies it by type
	/// code, and collects the matching master into a local list. It then calls onFinish
	/// synchronously, so the rows are built inside the same SetPresentList call.
	/// </summary>
	void CreateIcon (RewardGroupMaster[] rewards, Action onFinish) {
		//生成する大型怪獣のリスト
		List<KaijuMaster> bigList = new List<KaijuMaster> ();
		List<AwakeItemMaster> normalAwakeList = new List<AwakeItemMaster> ();
		List<PowerCoreMaster> powerCoreList = new List<PowerCoreMaster> ();
		
		bool isOther = false;
		foreach (var reward in rewards) {
			isOther = false;
			//RewardItemMasterを順次取り出す
			
			//この報酬に含まれるrewardItemMasterを全て取ってきたから
			//KeyはRewardItemMasterのKeyとなっているから
			//そのままKeyを参照してあげたら参照できる
			var items = RewardItemMasterDic.Where(x => x.Value.RewardGroupMasterId == reward.RewardGroupMasterId);
			// Min on an empty sequence of longs throws InvalidOperationException, so every reward
			// group on the page needs at least one reward item.
			var firstId = items.Min(x => x.Key);
			// Non-positive reward item keys are skipped.
			if(firstId <= 0) continue;
			RewardItemMaster itemMaster = RewardItemMasterDic[firstId];
			
			//各それぞれにこれを与えていけば多分アイコンを作れる
			long itemMasterId = itemMaster.ItemMasterId;
			int itemType = (int)(itemMasterId / 10000);
			long masterParam1 = itemMaster.Param1;
			long param2 = itemMaster.Param2;
			
			switch(itemType) {
			case 30:
			case 31:
				// Same key scheme as PowerCoreMasterDic: item id * 10 + level taken from Param1.
				long powerCoreMasterId = itemMasterId * 10 +  masterParam1;
				if(PowerCoreMasterDic.ContainsKey(powerCoreMasterId)) {
					powerCoreList.Add(PowerCoreMasterDic[powerCoreMasterId]);
				}
				break;
			case 1 :
				if(AwakeItemMasterDic.ContainsKey(itemMasterId)) {
					normalAwakeList.Add(AwakeItemMasterDic[itemMasterId]);
				}
				break;
			case KAIJU_ICON :
				if(KaijuMasterDic.ContainsKey(param2)) {
					bigList.Add(KaijuMasterDic[param2]);
				}
				break;
			default:
				isOther = true;
				break;
			}
			if(isOther) continue;
		}
		
		onFinish();
	}

	/// <summary>
	/// Hides the placeholder sprite and asks IconFactory to build a prefab icon under iconParent,
	/// placed at the sprite's position and scaled to its width. The callback reassigns iconObj, so
	/// the return value is the new icon only if the factory calls back before returning; otherwise
	/// it is the hidden placeholder. Unhandled types reuse the sprite and return null.
	/// </summary>
	public GameObject AssingIcon(GameObject iconParent, UISprite sprite, RewardItemMaster itemMaster, int depth) {
		//アイコンを作るのに必要な情報収集
		long itemMasterId = itemMaster.ItemMasterId;
		int itemType = (int)(itemMasterId / 10000);
		long masterParam1 = itemMaster.Param1;
		long param2 = itemMaster.Param2;
		
		GameObject iconObj = sprite.gameObject;
		// The position is read before deactivation so the generated icon lands exactly where the
		// placeholder was.
		Vector3 iconPos = iconObj.transform.localPosition;
		
		//一旦非有効にして子供の位置を移動する特性を消す
		iconObj.SetActive(false);
		
		switch(itemType) {
		case AWAKE_ICON:
			if(AwakeItemMasterDic.ContainsKey(itemMasterId)) {
				AwakeItemMaster masterObj = AwakeItemMasterDic[itemMasterId];
				SceneManager.sceneManager.IconFactory.CreateAwakeIcon(masterObj, iconParent, depth, icon => {
					iconObj = icon.gameObject;
					SetIconScale(icon, sprite.localSize.x);
					icon.SetPos(iconPos);
					iconObj.name = sprite.name;
				});
			}
			break;
			
		case KAIJU_ICON:
			// Kaiju rewards look up the master by Param2, and Param1 becomes the displayed level.
			if(KaijuMasterDic.ContainsKey(param2)) {
				KaijuMaster masterObj = KaijuMasterDic[param2];
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(masterObj, iconParent, depth, IconFactory.KAIJU_ICON_SIZE.MIDDLE, icon => {
					iconObj = icon.gameObject;
					icon.SetLevel((int)masterParam1);
					SetIconScale(icon, sprite.localSize.x);
					icon.SetPos(iconPos);
					iconObj.name = sprite.name;
				});
			}
			break;
			
		case POWER_CORE_ICON:
		case POWER_CORE_ICON_2:
			long pid = itemMasterId * 10 + masterParam1;
			if(PowerCoreMasterDic.ContainsKey(pid)) {
				var powerCoreMaster = PowerCoreMasterDic[pid];
				SceneManager.sceneManager.IconFactory.CreatePowerCoreIcon(powerCoreMaster, iconParent, depth, IconFactory.POWER_CORE_ICON_TYPE.NORMAL, icon => {
					iconObj = icon.gameObject;
					SetIconScale(icon, sprite.localSize.x);
					icon.SetPos(iconPos);
					iconObj.name = sprite.name;
				});
			}
			break;
			
		// Other item types show the master's ImageName on the existing sprite and re-enable it, so
		// no prefab is created.
		default:
			sprite.spriteName = itemMaster.ImageName;
			iconObj.SetActive(true);
			return null;
		}
		
		return iconObj;
	}

	//レアリティを参照して適切なサイズに変更する
	private void SetIconScale(Icon obj, float iconSize) {
		// Scale is the placeholder width divided by the prefab's native size. For example, a
		// 94-wide slot with a "_M_" kaiju gives 94 / 110 ≈ 0.85. Unrecognised names keep a scale
		// of 1.
		float size = 1F;
		// Unity appends "(Clone)" to instantiated object names, so it is removed before the prefix
		// checks.
		string objName = obj.name.Replace("(Clone)", string.Empty);
		if(objName.StartsWith("KaijuIcon2")) {
			if(objName.Contains("_L_")) {
				size = iconSize / 188F;
			} else if (objName.Contains("_M_")) {
				size = iconSize / 110F;
			} else if (objName.Contains("_S_")) {
				size = iconSize / 80F;
			}
		} else if(objName.StartsWith("PowerCoreIcon2")) {
			size = iconSize / 64F;
			
		} else if(objName.StartsWith("AwakeIcon2")) {
			size = iconSize / 128F;
		}

		obj.SetScale(new Vector2(size, size));
	}

	// Update is called once per frame
	public void Update () 
	{				
	}


	#region プレゼント受け取りための関数
	
	//プレゼント一通り
	public void InitPresentList()
	{
		// Always restart from the first page.
		page = 1;
		LoadPresentList();
	}
	/// <summary>
	/// プレゼントリストを読み込む
	/// </summary>
	public void LoadPresentList()
	{	
		// Loading 672 is cleared on the success paths; the error paths clear every loading layer
		// instead.
		SceneManager.sceneController.EnableLoading(672);
		SceneManager.ComManager.GameApi.GetPresentCount(result => {
			presentCount = (int)result;
			
			// With nothing to show, the rows are cleared, "1 / 1" is displayed, claim-all is
			// disabled, and GetPresentList is never called.
			if(presentCount == 0 ) {
				RemoveAllChild();
				PageText.text = "" + 1 + " / " + 1;
				NoPresent.gameObject.SetActive(true);
				SceneManager.sceneController.DisableLoading(672);
				presents = null;
				allGetButton.isEnabled = false;
				return;
			}
			
			allGetButton.isEnabled = true;
			Dictionary4DataMaster pagerParams = GetPager(page, presentCount);
			pageMax = pagerParams["lastPage"];
			
			SceneManager.ComManager.GameApi.GetPresentList(page, pagerParams["take"], res => {	
				
				SetPageButton();
				// Math.Max keeps the label from showing a total below the current page; page 2
				// with pageMax 1 reads "2 / 2".
				PageText.text = "" + page + " / " + Math.Max(pageMax, page);

				// Stored in API order; ShowDialog indexes this array, not the sorted row order.
				presents = res;
				SetPresentList(res);
				NoPresent.gameObject.SetActive(false);
				SceneManager.sceneController.DisableLoading(672);
			}, error => {
				// ローディングを消して
				// ダイアログ出して
				// ボタンを押されたらトップにとばす
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
					SceneManager.sceneController.AllDisableLoading();
					SceneManager.sceneController.SetNextScene("6");
				});
			});
		}, error => {
			// ローディングを消して
			// ダイアログ出して
			// ボタンを押されたらトップにとばす
			SceneManager.sceneController.AllDisableLoading();
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
				SceneManager.sceneController.AllDisableLoading();
				SceneManager.sceneController.SetNextScene("6");
			});
		});
	}



	//プレゼントリストを更新する
	private void SetPresentList(UserPresent[] res) {
		//先に消しておくんじゃぞ
		RemoveAllChild();
		//ダイアログ用のマスタを集める
		RewardGroupMaster[] rewards = res.Select(x => RewardGroupMasterDic[x.RewardGroupMasterId]).ToArray();
		
		// The row building runs inside CreateIcon's callback.
		CreateIcon(rewards, () => {
			// Rows are built latest deadline first.
			UserPresent[] limitOrder = res.OrderByDescending(x => x.LimitTime).ToArray();
			int idx = 0;
			
			foreach(UserPresent presentObj in limitOrder) {

				//プレゼント一つ毎の処理
				GameObject pre = (GameObject)Instantiate(presentItem);
				pre.transform.parent = parent.transform;
				pre.transform.localScale = GameConst.VEC3_ONE;
				// The manual 40-unit offset is overridden when the grid repositions at the end.
				pre.transform.position = pre.transform.position + new Vector3(0, (40 * idx), 0);
				// The row's name is the present id; OnClickShowDialog reads it back as the id to
				// claim.
				pre.name = "" + presentObj.PresentId;
				//プレゼントウインドウをアサインする
				AssignPresent(pre, presentObj);
				//ダイアログのデータアサイン
				AssignPresentDialog(pre, presentObj);
				//ボタンの設定をする
				// オリジナルのスクリプトを、onClickで呼び出したい場合は、こうやって実装する
				UIButton Button = pre.GetComponent<PresentInfo>().Button;
				// NGUI binds the handler by method name string, so renaming OnClickShowDialog
				// breaks the click silently; parameters[0] receives the row object.
				EventDelegate ed = new EventDelegate(this, "OnClickShowDialog");
				ed.parameters[0].obj = pre;
				Button.onClick.Add(ed);
				
				idx++;
			}
			// Resets the scroll view to the top and stops its spring before the grid lays out the
			// new rows.
			scrollView.transform.localPosition = new Vector3(0,0,0);
			scrollView.panel.clipOffset = new Vector2(0,0);
			scrollView.DisableSpring();
			parent.repositionNow = true;
		});
	}


	
	//プレゼント1つ1つをアサインしていく
	private void AssignPresent(GameObject present, UserPresent presentData) {
		PresentInfo pre = present.GetComponent<PresentInfo>();
		
		//プレゼントを発行するためのグループマスタ
		RewardGroupMaster rewardMaster = RewardGroupMasterDic[presentData.RewardGroupMasterId];
		//マスタから情報を持ってくる
		IEnumerable<KeyValuePair<long, RewardItemMaster>> items =
			RewardItemMasterDic.Where(x => x.Value.RewardGroupMasterId == rewardMaster.RewardGroupMasterId);
		//文字とかのマスタの文章をアサインする
		pre.MainText.text = rewardMaster.RewardTitle;
		pre.From.text = "運営事務局";
		// LimitTime is converted to local time before formatting the remaining time.
		pre.Limit.text = TimesAgo(presentData.LimitTime.ToLocalTime());
		//アイコンをアサインする
		int iconNum = pre.IconObj.Count();
		int i = 0;
		
		foreach(KeyValuePair<long, RewardItemMaster> keyvalue in items) {
			// Reward items beyond the row's icon slots are dropped.
			if(i >= iconNum) break;
			//ここのkeyvalue.Keyはいらない
			RewardItemMaster itemMaster = RewardItemMasterDic[keyvalue.Key];
			//ここでアイコンをアサインする
			AssingIcon(pre.IconObj[i], pre.IconSample[i], itemMaster, 125);
			pre.SetNum(i, string.Format("×{0}", itemMaster.ItemNum));
			++i;
		}
		
		// Slots left after the last reward item are hidden, so stale icons from the prefab do not
		// show.
		if(pre.IconObj == null) return;
		for(; i < iconNum; ++i) {
			pre.IconObj[i].SetActive(false);
		}
	}
	//期限の書き方を変える
	private string TimesAgo(DateTime LimitTime)
	{
		// A 30-hour gap gives TotalHours 30 and returns one day; 90 minutes returns one hour; 45
		// minutes returns 45 minutes.
		var diff = LimitTime.ToLocalTime() - DateTime.Now;
		//24時間以上あるとき
		if(diff.TotalHours >= 24) {
			return string.Format("あと{0}日", diff.Days);
		} else if(diff.TotalMinutes > 60) {
			return string.Format("あと{0}時間", diff.Hours);
		} else {
			return string.Format("あと{0}分", diff.Minutes);
		}
	}
	
	
	//プレゼント用初期化(ダイアログにはrewardMaster入れてないので)
	private void AssignPresentDialog(GameObject present, UserPresent presentData) {
		PresentInfo pre = present.GetComponent<PresentInfo>();
		// First throws InvalidOperationException if the present's group is not in the master.
		pre.RewardGroup = rewardGroupMasters.First(x => x.RewardGroupMasterId == presentData.RewardGroupMasterId);
	}

	#endregion

	#region ダイアログを定義する関数
	//プレゼント全部取得
	public void OnClickGetAll()
	{
		// Set before the coroutine so OnClickGetPresent and ShowDialog follow the batch path.
		isAllGet = true;
		StartCoroutine(GetAllItem());
	}
	
	//全アイテム取得
	private IEnumerator GetAllItem()
	{
		//プレゼントは一括なので、ローディング減らしていいです
		SceneManager.sceneController.EnableLoading(6221);
		// Reset to 1 for every present, so the loop sends one AddPresent and waits for its
		// callback before sending the next.
		waitCount = presents.Length;
		isGetItem = false;
		isErrored = false;
		
		//一個一個クエリ飛ばしてる
		foreach(UserPresent present in presents) {
			waitCount = 1;
			SceneManager.ComManager.GameApi.AddPresent(new List<string>(){present.PresentId.ToString()}, res => {
				waitCount--;
				isGetItem = true;
			}, e => {
				waitCount--;
				//エラー時はreturn
				if(isErrored) return;
				// Only these two messages set isErrored; any other error just counts as finished.
				switch(e.ErrorMessage) {
				case "present error user_id":
					isErrored = true;
					SceneManager.sceneController.AllDisableLoading();
					DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーです。\nトップに戻ります。", () => {
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					});
					break;
				case "pressent time over":
					isErrored = true;
					SceneManager.sceneController.AllDisableLoading();
					DialogManager.ShowCommonDialogOneButton("エラー", "保存期間を過ぎてしまったため削除されました。", () => {
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					});
					break;
				}
			});
			
			while(waitCount > 0) {
				yield return null;
			}
		}
		
		// Waits for any callback still outstanding after the loop ends.
		while(waitCount > 0) {
			yield return null;
		}
		//全部取った後の処理
		LoadPresentList();
		// Its own loading layer is released after the reload starts, then it waits until the
		// reload's loading layer clears before showing the result.
		SceneManager.sceneController.DisableLoading(6221);
		while(SceneManager.sceneController.IsLoading()){
			yield return null;
		}
		// isGetItem is true if at least one AddPresent succeeded.
		if(isGetItem) {
			header.SetParamWithUpdateUser(false);
			DialogManager.ShowCommonDialogOneButton("プレゼント取得", "プレゼントを一括で\n受け取りました。", () => {
			});
		} else {
			DialogManager.ShowCommonDialogOneButton("エラー", "プレゼントを\n受け取れませんでした。", () => {
			});
		}
	}
	
	//個別に表示する
	private void ShowDialog(int idx)
	{
		// An index past the end of presents ends the chain: it steps back a page if the current
		// one is empty, then reloads.
		if(false == (presents != null && presents.Length > idx))
		{
			Dictionary4DataMaster pager = GetPager(page, presentCount);
			//全部とっていいです
			if(isAllGet && ((presentCount - pager["skip"]) <= 0) && page > 1) {
				page--;
			}
			LoadPresentList();
			return;
		}
		
		currentGetIdx = idx;
		RewardGroupMaster rewardMaster = rewardGroupMasters.First(x=>x.RewardGroupMasterId == presents[idx].RewardGroupMasterId);
		// onFinish is only passed on to ItemLimitDialog, so the chain continues from the limit
		// dialog path or from OnClickGetPresent.
		ShowPresentDialog(presents[idx].PresentId.ToString(), rewardMaster, () => {
			//再帰的にダイアログを出しまくってます
			if(isAllGet) ShowDialog(currentGetIdx+1);
		});
		
	}


	//プレゼント選択ダイアログを表示
	#region イベントハンドラ
	
	public void OnClickShowDialog(GameObject pre)
	{
		// Clearing isAllGet makes OnClickGetPresent take the single-claim reload path.
		isAllGet = false;
		//名前をはぎ取にいく
		ShowPresentDialog(pre.name, pre.GetComponent<PresentInfo>().RewardGroup);
	}
	
	//プレゼントを取得する関数
	private void ShowPresentDialog(string presentId, RewardGroupMaster rgm, Action onFinish = null) {
		SceneManager.sceneController.EnableLoading();
		//クエリ飛ばす
		SceneManager.ComManager.GameApi.AddPresent(new List<string>(){presentId}, res => {
			header.SetParamWithUpdateUser(true);
			//ダイアログをアサインする
			RewardDialog rewardDialog = PresentResult.GetComponent<RewardDialog>();
			//マスタデータを渡す
			rewardDialog.Assing(rgm, RewardItemMasterDic.Values.ToList(), ItemMasterDic, PowerCoreMasterDic, AwakeItemMasterDic, KaijuMasterDic);
			rewardDialog.ShowRewardDialog();
			
			SceneManager.sceneController.DisableLoading();
		}, e => {
			// ローディング消して
			// ダイアログ出して
			SceneManager.sceneController.DisableLoading();
			//errorを拾ってダイアログ出してる
			switch(e.ErrorMessage) {
			// A user id error leaves the scene without a dialog.
			case "present error user_id":
				SceneManager.sceneController.DisableLoading();
				SceneManager.sceneController.SetNextScene("6");
				break;
			case "pressent time over":
				DialogManager.ShowCommonDialogOneButton("エラー", "保存期間を過ぎてしまったため削除されました。", () => {
					SceneManager.sceneController.DisableLoading();
					SceneManager.sceneController.SetNextScene("6");
				});
				break;
			}
			// The message is the prefix followed by comma-separated item ids; "item max
			// error:101,205" yields [101, 205]. long.Parse throws FormatException on a non-numeric
			// entry.
			if(e.ErrorMessage.StartsWith("item max error:")) {  //上限到達えらー
				string overMessage = e.ErrorMessage;
				overMessage = overMessage.Replace("item max error:", string.Empty);
				limitItems = overMessage.Split(',').Select(x => long.Parse(x)).ToList();
				ItemLimitDialog(rgm, limitItems, ItemMasterDic, onFinish);
			}
		});
	}
	
	/// <summary>
	/// Rebuilds the limit dialog's icons from the group's reward items and names the first capped
	/// item, then removes that id from the list. When the list is empty or null, it calls onFinish
	/// instead.
	/// </summary>
	private void ItemLimitDialog (RewardGroupMaster rgm, List<long> limitItems, Dictionary<long, ItemMaster> ItemMasterDic, Action onFinish) 
	{
		if(limitItems != null && limitItems.Count > 0) {
			var items = RewardItemMasterDic.Where(x => x.Value.RewardGroupMasterId == rgm.RewardGroupMasterId);
			
			int iconNum = limitDialogIconObj.Count();
			int i = 0;
			
			foreach(KeyValuePair<long, RewardItemMaster> keyvalue in items) {
				if(i >= iconNum) break;
				//先にアイコンのリセットを掛けておく
				GameObject[] delete = limitDialogIconParent[i].GetChildren();
				if(delete != null) {
					foreach(GameObject child in delete) {
						if(child != null)
							Destroy(child);
					}
				}
				
				AssingIcon(limitDialogIconParent[i], limitDialogSprite[i], keyvalue.Value, 125);
				limitDialogItemNum[i].text = string.Format("×{0}", keyvalue.Value.ItemNum);
				
				limitDialogIconObj[i].SetActive(true);
				++i;
			}
			for(; i < iconNum; ++i) {
				limitDialogIconObj[i].SetActive(false);
			}
			// Releases assets no longer referenced by the icons destroyed above.
			Resources.UnloadUnusedAssets();
			//持ってるアイテム+入手するアイテムが上限を超えてしまうアイテムで上限を超えた時に表示されるダイアログです
			//limitItemsに入ってるアイテムは取得が上限に達したアイテムです
			long target = limitItems.First();
			// ItemMasterDic[target] throws KeyNotFoundException if the capped id is missing from
			// the item master.
			limitDialogText.text = string.Format("[c][ff0000]【{0}】[-][/c]は所持上限に達しているため受け取れません。\n受け取るには所持数を減らしてからお受け取りください。", ItemMasterDic[target].Name);
			limitItems.RemoveAt(0);
			DialogManager.ShowDialogAtName("LimitDialog", true, true);
		} else if(onFinish != null) onFinish();
	}
	
	//アイテム獲得OK
	public void OnClickGetPresent()
	{
		//受け取るを押したらダイアログを閉じます
		DialogManager.CloseDialogAtName(PresentResult.name);
		
		//一括のためなら、
		//再帰的に発火させている
		if(isAllGet) {
			// Decremented before ShowDialog so its page check sees the reduced total.
			presentCount--;
			ShowDialog(currentGetIdx+1);
		} else {
			Dictionary4DataMaster pager = GetPager(page, presentCount);
			// The count still includes the claimed present, hence <= 1. With 11 presents on page
			// 2, skip is 10 and 11 - 10 = 1, so it returns to page 1.
			if(((presentCount - pager["skip"]) <= 1) && page > 1) {
				page--;
			}
			//受け取った奴をlistに表示
			LoadPresentList();
		}
	}
	
	//リストを更新するたびに全部消す
	private void RemoveAllChild() {
		// Each child is detached before Destroy, because Unity only destroys objects at the end of
		// the frame and Reposition would otherwise still lay it out.
		List<Transform> child = parent.GetChildList();
		foreach(Transform t in child) {
			t.gameObject.transform.parent = null;
			Destroy(t.gameObject);
			parent.Reposition();
		}
	}
	#endregion
	#endregion
	public void OnClickNext() {
		// Guards against going past the last page known from the previous reload.
		if (page >= pageMax)
			return;
		page++;
		LoadPresentList();
	}
	
	public void OnClickBack() {
		if (page == 1)
			return;
		page--;
		LoadPresentList();
	}
	///ページング様のボタンを表示する
	private void SetPageButton() {
		// For example, page 3 of 3 shows only Back, and page 2 of 3 shows both buttons.
		if(page == pageMax && page == 1) {
			Next.gameObject.SetActive(false);
			Back.gameObject.SetActive(false);
		} else if(page == 1 && page < pageMax) {
			Next.gameObject.SetActive(true);
			Back.gameObject.SetActive(false);
		} else if(page >= pageMax) {
			Next.gameObject.SetActive(false);
			Back.gameObject.SetActive(true);
		} else {
			Next.gameObject.SetActive(true);
			Back.gameObject.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// ページングのためのデータをすくいとるもの
	/// </summary>
	/// <returns>The pager.</returns>
	/// <param name="page">Page.</param>
	/// <param name="allCount">全個数</param>
	private Dictionary<string, int> GetPager(int page, int allCount) {
		// For 23 presents on page 3: skip 20, take 10, lastPage = ceil(2.3) = 3 and isLast 1. Take
		// stays 10 even on a short last page.
		int skip = (page - 1)*OnePageContents;
		int take = OnePageContents;
		//一ページでのコンテンツの数
		double fMaxPage = allCount / 10.0;
		//切り上げ
		double CountCeil =  Math.Ceiling(fMaxPage);
		//最後のページかを見る
		int isLast = CountCeil == page ? 1 : 0;

		Dictionary<string, int> pager = new Dictionary<string, int>() {
			{"skip", skip},
			{"take", take},
			{"lastPage", (int)CountCeil},
			{"isLast", isLast}
		};
		return pager;
	}
}
