/*
 * Builds the PvP party screen: the player fills six slots from their owned kaiju, the choice is
 * saved in PlayerPrefs under keys "PvpPartyPlayer0" to "PvpPartyPlayer5", the chosen opponent's
 * deck is shown, and a match is started. Reset fetches the opponent deck with GetDeck, and
 * CreateParty builds the slot objects from saved ids or from an automatic pick. SetMonster and
 * ResetParty edit slots, and UpdateParty saves them after each change. OnClickExe checks the
 * leader, animates BP use and calls UpdateUser, whose callback starts checks that each append a
 * status to comStatus. EnterMission then waits until no status is 0 and either changes scene or
 * shows a dialog for the first error.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class Scene2_12 : Scene {

    /// <summary>
    /// Number of party slots. CreateParty and SetMonster also use the literal 6 for array sizes and
    /// bounds, so those values and this constant must stay equal.
    /// </summary>
    private const int memberMax = 6;

    /// <summary>
    /// Supplies the selected opponent icon; LoadEnemyKaiju parses that icon's GameObject name as
    /// the enemy user id.
    /// </summary>
    public Scene2_11 enemySelectScene;
    public GameObject memberPf;
    public GameObject lockPf;
    public PvpController pvpController;
    public GameObject[] partyParentObj;
    public KaijuSelect kaijuSelectScript;
    /// <summary>
    /// Index 0 is shown when the selected kaiju is not in the party, and index 1 when it already
    /// is, so the detail dialog offers either setting or unsetting it.
    /// </summary>
    public GameObject[] setKaijuButton;
    public Scene2_10 detailScript;
    public PartyStatus partyStatus;

    public StatusDraw statusDraw;
    public GameObject iconParent;
    public PertyAnimationController pertyAnimationController;
    /// <summary>
    /// One parent per opponent deck position. Every LoadEnemyKaiju call destroys the children of
    /// each parent and fills them again.
    /// </summary>
    public GameObject[] enemyParentObj;
    /// <summary>
    /// Activated in Reset and deactivated in Release, so these objects are visible only while this
    /// scene is current.
    /// </summary>
    public GameObject[] dialogObj;
    public Header header;
    public GameObject bpEffectObj;
    public CurrentTimeChecker currentTimeChecker;
    public GameObject loadingObj;

    /// <summary>
    /// Every slot object that CreateParty instantiates is added here, and ResetEmptyTween replays
    /// the tweens on all of them.
    /// </summary>
    private List<GameObject> emptyIcons = new List<GameObject>();
    /// <summary>
    /// One entry per check started after UpdateUser: 0 while the check runs, 1 when it passes, and
    /// a negative error code when it fails. WaitEnterMission reads the list.
    /// </summary>
    private List<int> comStatus = new List<int>();

    private GameObject[] partyObj;
    private GameObject[] selected;
    /// <summary>
    /// Owned kaiju per slot, or null when the slot is empty. Kept in step with memberSetId.
    /// </summary>
    private UserKaiju[] memberData;
    private UIButton[] memberButton;
    private GameObject[] iconObj;
    /// <summary>
    /// Slot picked through OnClickParty. SetMonster uses it when it gets no index, and ResetParty
    /// sets it to -1.
    /// </summary>
    private int selectMemberIdx;

    /// <summary>
    /// Kaiju picked in the list or detail dialog. Values above 0 are treated as a real kaiju, and
    /// OnClickUnsetMonsterDialog sets it to -1 so SetMonster empties a slot.
    /// </summary>
    private long selectKaijuId;
    /// <summary>
    /// Kaiju id per slot, with -1 for an empty slot. UpdateParty writes this array to PlayerPrefs,
    /// and MissionDataCheck sends a copy of it to StartPvp.
    /// </summary>
    private long[] memberSetId;
    private long enemyUserId;
    private GameObject dialogIconObj;

    /// <summary>
    /// Tweeners found on bpEffectObj in Start. EnableBpEffect plays them and DisableBpEffect hides
    /// their objects.
    /// </summary>
    private UITweener[] bpEffect;

    public override void Start()
    {
        this.bpEffect = this.bpEffectObj.GetComponents<UITweener>();
    }

    // Update is called once per frame
    public override void Update () {
	}

    /// <summary>
    /// Each entry into the scene starts two coroutines that wait on their own conditions, shows the
    /// dialog objects and requests the opponent deck. None of these waits for the others.
    /// </summary>
    public override void Reset()
    {
        StartCoroutine(this.StartCrashAnimation());
        StartCoroutine(this.SetKaijuNum());
        foreach (var item in this.dialogObj)
        {
            item.SetActive(true);
        }
        this.LoadEnemyKaiju();
    }

    private IEnumerator SetKaijuNum()
    {
        // Waits frame by frame until both the user and the owned kaiju list exist, because both
        // are read below.
        while (SceneManager.ComManager.User == null || this.pvpController.UserKaijuList == null)
        {
            yield return null;
        }
        this.kaijuSelectScript.HaveNum = this.pvpController.UserKaijuList.UserKaiju.Length;

        UserStatus userStatus = SceneManager.ComManager.User.UserStatus;
        // The box limit shown is the base limit plus the added limit; for example 100 + 20 gives
        // 120.
        this.kaijuSelectScript.BoxLimit = userStatus.BoxLimit + userStatus.BoxLimitAdd;
    }

    private void LoadEnemyKaiju()
    {
        GameObject selectObj = this.enemySelectScene.SelectEnemyIcon;
        // long.Parse throws if the icon name is not a plain number.
        this.enemyUserId = long.Parse(selectObj.name);

        // The success callback rebuilds the opponent slots in two passes. The first pass clears
        // each slot, places a loading object in each filled deck position and records that kaiju
        // in kaijuDict. The second pass clears the slots again and requests an icon for each
        // recorded position.
        SceneManager.ComManager.GameApi.GetDeck(this.enemyUserId, 1, (list) => {

            Dictionary<int, UserKaiju> kaijuDict = new Dictionary<int, UserKaiju>();

            foreach (int i in Enumerable.Range(0, this.enemyParentObj.Length))
            {
                GameObject[] gos = enemyParentObj[i].GetChildren();
                foreach (var item in gos)
                {
                    if (item != null)
                    {
                        Destroy(item);
                    }
                }

                // Deck positions past the end of KaijuDatas, or without a kaiju, stay empty. For
                // example, a deck of 3 shown on 5 parents fills only positions 0 to 2.
                if (list.KaijuDatas.Length <= i || list.KaijuDatas[i].userKaiju == null)
                {
                    continue;
                }
                GameObject tmpLoading = (GameObject)Instantiate(this.loadingObj, new Vector3(0, 0, 0), Quaternion.identity);
                tmpLoading.transform.parent = this.enemyParentObj[i].transform;
                tmpLoading.transform.SetLocalPosition(0, 0, 0);
                tmpLoading.transform.SetLocalScale(1, 1, 1);

                kaijuDict.Add(i, list.KaijuDatas[i].userKaiju);
            }
            // This pass destroys the loading objects placed above before requesting each icon.
            foreach (int cnt in Enumerable.Range(0, this.enemyParentObj.Length))
            {
                // Copied so that each icon callback keeps the index of its own slot.
                int memCnt = cnt;
                GameObject[] gos = enemyParentObj[memCnt].GetChildren();
                if (gos != null)
                {
                    foreach (var item in gos)
                    {
                        if (item != null)
                        {
                            Destroy(item);
                        }
                    }
                }

                if (!kaijuDict.ContainsKey(memCnt))
                {
                    continue;
                }

                SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kaijuDict[memCnt], enemyParentObj[memCnt], 200, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (KaijuIcon2 kaijuIcon) =>
                {
                    int scale = 1;
                    kaijuIcon.SetScale(new Vector2(scale, scale));
                    kaijuIcon.SetPos(new Vector2(0, 0));
                    // The icon's own collider and button are turned off so the icon does not take
                    // input, and the parent slot button is pointed at the icon's main part as its
                    // tween target.
                    BoxCollider box = kaijuIcon.GetComponent<BoxCollider>();
                    if(box != null)
                    {
                        box.enabled = false;
                    }
                    UIButton button = kaijuIcon.GetComponent<UIButton>();
                    if(button != null)
                    {
                        button.enabled = false;
                    }
                    UIButton parentButton = enemyParentObj[memCnt].GetComponent<UIButton>();
                    if(parentButton != null)
                    {
                        parentButton.tweenTarget = kaijuIcon.transform.FindChild("Objects/Main").gameObject;
                    }
                    GameObject mainObj = kaijuIcon.FindDeep("Objects/Main");
                    if(mainObj == null)
                    {
                        return;
                    }
                    // Turning the main part 180 degrees about Y mirrors the opponent's icon.
                    mainObj.transform.SetLocalEulerAnglesY(180);
                });
            }
        }, (error) =>
        {
            // If the deck cannot be fetched, loading is hidden and a dialog offers to return to
            // scene "6".
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("通信エラー", "トップに戻ります。", ()=>{
                SceneManager.sceneController.AllDisableLoading();
                SceneManager.sceneController.SetNextScene("6");
            }, null, true, "OK");
        });
    }

    public override void Release() {
        foreach (var item in this.dialogObj)
        {
            item.SetActive(false);
        }
        // Clears the controller's IsLastSceneDef flag when the scene is left.
        this.pvpController.IsLastSceneDef = false;
    }

    private IEnumerator StartCrashAnimation()
    {
        // Waits until scene loading has finished so the crash animation is not played behind the
        // loading screen.
        while (SceneManager.sceneController.IsLoading())
        {
            yield return null;
        }
        this.pertyAnimationController.StartPertyCrashAnimation();
    }
    // PVPスタートボタンクリック時の処理
    public void OnClickExe()
    {
        // Only an empty leader slot (index 0, id -1) stops the start here. Empty non-leader slots
        // are turned into 0 later in MissionDataCheck.
        List<long> memberSetIdList = this.memberSetId.ToList();
        foreach (int cnt in Enumerable.Range(0, memberSetIdList.Count()))
        {
            if (memberSetIdList[cnt] == -1 && cnt == 0)
            {
                // リーダー怪獣が設定されていませんよアラートを出して処理しゅうりょー
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("編成エラー", "リーダー怪獣を設定して下さい。",
                    () => {
                    // The OK callback only closes the dialog.
                    return;
                    }, null, true, "OK");
                // Returns before the loading indicator, the BP animation or any request is
                // started.
                return;
            }
        }

        // ロード開始
        SceneManager.sceneController.EnableLoading(2690, 3, true);

        // BP処理
        StartBpAnimation(this.header.GetCurrentHeaderBp(), this.header.GetCurrentHeaderBp() - 1);
        // The header BP was just animated from its current value to one less, before the server
        // has confirmed anything. If a check fails, WaitEnterMission puts the gauge and text back.
        SoundManager.Instance.PlaySE("10017");

        // On success the status list is cleared, then the time check and the BP check each append
        // one entry. The BP check may start the data check, which appends a third entry.
        SceneManager.ComManager.GameApi.UpdateUser((user) =>
        {
            this.comStatus.Clear();
            // 日時チェック
            CheckDateAndTime(user);
            // PVP状態チェック
            MissionBpCheck(user);
        }, (error) => {
            // If the user refresh fails, loading is hidden and the connection-error dialog leads
            // to scene "6".
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>{
                SceneManager.sceneController.SetNextScene("6");
            });
        });
    }

    private void StartBpAnimation(int from, int to)
    {
        // iTween counts from from to to over one second. It calls UpdateBpLabel with each value
        // along the way and calls ActivateBpEffect at the end; for example, 5 to 4 moves the label
        // from 5 to 4.
        iTween.ValueTo(this.gameObject, iTween.Hash("time", 1f, "delay", 0f, "from", from, "to", to, "onUpdate", "UpdateBpLabel", "onComplete", "ActivateBpEffect", "onCompleteTarget", this.gameObject));
    }

    private void UpdateBpLabel(int value)
    {
        this.header.SetBpText(value);
    }

    private void ActivateBpEffect()
    {
        // Moves the gauge to the header BP minus one, the same value the label ended on.
        StartCoroutine(this.header.MoveBpGauge(this.header.GetCurrentHeaderBp()-1));
        this.EnableBpEffect();
    }

    public void OnFinishBpEffect()
    {
    }

    private void EnableBpEffect()
    {
        foreach (UITweener comp in this.bpEffect)
        {
            // The tween is reset before the object is activated, so the effect plays from its
            // start each time.
            comp.ResetToBeginning();
            comp.gameObject.SetActive(true);
            comp.PlayForward();
        }
    }

    private void DisableBpEffect()
    {
        foreach (UITweener comp in this.bpEffect)
        {
            // Only hides the objects. The tweens are reset the next time EnableBpEffect runs.
            comp.gameObject.SetActive(false);
        }
    }

    private void CheckDateAndTime(User user)
    {
        // 通信チェックフラグを設定 0:確認中 1:確認OK -1:エラー
        comStatus.Add(0);
        // The index is stored so the callback writes to its own entry even after later checks have
        // appended theirs.
        int timeCheckIdx = comStatus.Count() - 1;

        // 日時チェック
        currentTimeChecker.CheckDateAndTimeOnly(user, () => {
            // 正常
            comStatus[timeCheckIdx] = 1;
        }, () => {
            // エラー
            comStatus[timeCheckIdx] = (-currentTimeChecker.ErrorType);
        });
    }
    // PVP状態チェック
    private void MissionBpCheck(User user)
    {
        // 通信チェックフラグを設定 0:確認中 1:確認OK -1:エラー
        this.comStatus.Add(0);
        // The BP check fails with -5 when PvpSt plus OverPvpSt is below 1, for example 0 + 0.
        int checkBpIdx = this.comStatus.Count() - 1;

        // BP消費
        if (user.UserStatus.PvpSt + user.UserStatus.OverPvpSt < 1)
        {
            // BP不足
            comStatus[checkBpIdx] = (-5); // 5
        }
        else {
            // At least one point across both values, for example 0 + 1, passes. Only then is the
            // data check started, so a BP shortage leaves two entries and a pass leaves three.
            comStatus[checkBpIdx] = 1; // 1
            
            // データをチェックするメソッドへ 
            MissionDataCheck();
        }
    }

    /// <summary>
    /// Appends its own status entry, sends a copy of the party with empty slots filled in, and sets
    /// the entry from the StartPvp response. It is also called again after a BP recovery in
    /// DownloadByItemMaster.
    /// </summary>
    private void MissionDataCheck()
    {
        // 通信チェックフラグを設定 0:確認中 1:確認OK -1:エラー
        this.comStatus.Add(0);
        int dataCheckIdx = this.comStatus.Count() - 1;

        List<long> memberSetIdList = this.memberSetId.ToList();
        foreach (int cnt in Enumerable.Range(0, memberSetIdList.Count()))
        {
            if (memberSetIdList[cnt] == -1)
            {
                if (cnt == 0)
                {
                    // リーダー怪獣が設定されていませんよアラートを出して処理しゅうりょー
                    this.comStatus[dataCheckIdx] = (-8); // 8
                    return;
                }
                else
                {
                    // Empty non-leader slots are sent as 0; for example [12, -1, 34, -1, -1, -1]
                    // is sent as [12, 0, 34, 0, 0, 0]. memberSetId itself is not changed, because
                    // ToList makes a new list.
                    memberSetIdList[cnt] = 0;
                }
            }
        }
        // The opponent id is stored on the controller before the request is sent.
        this.pvpController.SetPvpEnemyUserId(this.enemyUserId);
        SceneManager.ComManager.GameApi.StartPvp(this.enemyUserId, 1, memberSetIdList, (info) =>
        {
            // On success the scene parameter is set to "pvp" and the controller gets the party
            // data and the response. Then the entry is set to 1 so WaitEnterMission can go on.
            SceneManager.sceneManager.ChangeParam = "pvp";

            this.pvpController.StartPvp(this.memberData, info);
            // 通信チェックフラグを正常で設定して通信終了
            this.comStatus[dataCheckIdx] = 1;
        }, (error) =>
        {
            // Only this exact server message gives -7, which shows the out-of-period dialog. Every
            // other error gives -1, which reaches the default connection-error case.
            if (string.Compare(error.ErrorMessage, "start pvp not start pvp") == 0)
            {
                this.comStatus[dataCheckIdx] = -7;
            }
            else
            {
                this.comStatus[dataCheckIdx] = -1;
            }
        });
    }

    // ミッションへ入るボタンをタッチしたときの処理
    public void EnterMission()
    {
        // Hides the loading indicator that OnClickExe started under the same id, 2690, and then
        // waits for the checks.
        SceneManager.sceneController.DisableLoading(2690);
        StartCoroutine(this.WaitEnterMission());
    }

    private IEnumerator WaitEnterMission()
    {
        // Polls once per frame while any status is still 0, so a check that never reports keeps
        // this coroutine waiting.
        SceneManager.sceneController.EnableLoading(1391, 2, true);
        // 通信チェックが正常化確認するまで待機
        while (this.comStatus.Any(x => (x == 0)))
        {
            yield return null;
        }
        SceneManager.sceneController.DisableLoading(1391);

        // 画面切換前なので、BPエフェクト停止
        this.DisableBpEffect();
        // Stops any BP value tween still running on this object before the screen changes or an
        // error is shown.
        iTween.Stop(this.gameObject);

        // エラー有無をチェックして、画面切換かエラーダイアログ
        IEnumerable<int> status = this.comStatus.Where(x => x < 0);
        // First takes the earliest error in the order the checks were appended: time, then BP,
        // then data. For example [-3, -5] shows the day-changed dialog, not the BP flow.
        if (status != null && status.Any())
        {
            // Puts the gauge and label back to the current header BP, undoing the minus-one
            // animation.
            StartCoroutine(this.header.MoveBpGauge(this.header.GetCurrentHeaderBp()));
            this.header.SetBpText(this.header.GetCurrentHeaderBp());
            SceneManager.sceneController.AllDisableLoading();
            switch (status.First())
            {
                // Pvp 怪獣情報エラー 存在しない
                case (-16):
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n指定された怪獣は存在しません。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // Pvp 怪獣情報エラー スタミナ不足
                case (-15):
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\nスタミナが不足しています。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // エリア情報エラー 存在しない
                case (-14):
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。\n指定されたエリアは存在しません。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // Pvp 怪獣情報エラー ノーマル
                case (-13):
                    DialogManager.ShowCommonDialogOneButton("エラー", "不正な値が検出されました。 選択した怪獣に不正な値が含まれています",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // Pvp 怪獣情報エラー サーバに送った情報とキャッシュにあるデータが不整合
                case (-11):
                    DialogManager.ShowCommonDialogOneButton("エラー", "不明なエラーです。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // データ有効期限エラー
                case (-7):
                    DialogManager.ShowCommonDialogOneButton("エラー", "現在開催期間外です。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "OK");
                    break;
                // リーダー怪獣未設定
                case (-8):
                    DialogManager.ShowCommonDialogOneButton("編成エラー", "リーダー怪獣を設定して下さい。",
                    () =>
                    {
                        // For a missing leader the dialog only closes, so the player stays on this
                        // screen to fix the party.
                        return;
                    }, null, true, "OK");
                    break;
                // BP不足
                case (-5):
                    // A BP shortage shows no error dialog here. DownloadByItemMaster offers a
                    // recovery instead.
                    StartCoroutine(this.DownloadByItemMaster());
                    break;
                // ログインボーナス状態
                case (-3):
                    DialogManager.ShowCommonDialogOneButton("", "曜日が変わりました。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("2");
                        }, null, true, "はい");
                    break;
                // ログインボーナス未受取
                case (-2):
                    DialogManager.ShowCommonDialogOneButton("", "未受け取りのログインボーナスがあります。",
                        () =>
                        {
                            SceneManager.sceneController.SetNextScene("6");
                        }, null, true, "はい");
                    break;
                // Covers -1 and any code without its own case.
                default:
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=>{
                        SceneManager.sceneController.SetNextScene("6");
                    });
                    break;
            }
        }
        else
        {
            // Reached only when every entry is 1.
            SceneManager.sceneController.SetNextScene("3");
        }
    }

    /// <summary>
    /// Waits for the cached item master. On a cache error it shows the connection dialog, clears
    /// the error and keeps waiting.
    /// </summary>
    private IEnumerator DownloadByItemMaster()
    {
        while (!Cache.IsPrepared("item_master"))
        {
            if (Cache.HasError)
            {
                Cache.ResetError();
                DialogManager.ShowCommonDialogWithConnectionErrorTemplate(()=> {
                        SceneManager.sceneController.SetNextScene("6");
                    });
            }
            yield return null;
        }

        // The item names used in the recovery dialog come from this master.
        ItemMaster[] itemMaster = Cache.GetMaster<ItemMaster>("item_master");
        GameApi api = SceneManager.ComManager.GameApi;
        // Without a GameApi the recovery cannot run, so a dialog leads to scene "6" and the
        // coroutine ends.
        if (api == null)
        {
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            }, null, true, "はい");
            yield break;
        }
        SceneManager.sceneController.EnableLoading(3371, 2, true);
        api.GetUserItemList((res) =>
        {
            UserItemList[] itemList = res;
            List<UserItemList> list = itemList.ToList();

            // Owned items whose master id is in the range 60000 up to but not including 70000 are
            // offered for BP recovery. The lowest such id is used; for example, if 60003 and 60001
            // are held, 60001 is offered.
            if (list.Any(x => 60000 <= x.ItemMasterId && x.ItemMasterId < 70000))
            {
                long itemId = list.Where(x => 60000 <= x.ItemMasterId && x.ItemMasterId < 70000).Select(x => x.ItemMasterId).Min();
                UserItemList item = list.First(x => x.ItemMasterId == itemId);

                SceneManager.sceneController.AllDisableLoading();
                // In the format, {0} is the count held, {1} the item name and {2} the count after
                // use; for example 3 becomes 2.
                DialogManager.ShowCommonDialog("BPが不足しています。",
                    string.Format("{1}を一つ消費して\nBPを回復しますか？\n（所持数：{0}個→[DDDD05]{2}[-]個）", item.Num,
                         itemMaster.First(x => x.ItemMasterId == itemId).Name, item.Num - 1),
                () =>
                {
                    SceneManager.sceneController.EnableLoading(6241, 2, true);
                    // Uses one of the item. After the confirmation dialog the header is refreshed
                    // and MissionDataCheck runs again, which appends a new status entry and sends
                    // StartPvp once more.
                    api.UseItemNew(itemId, 1, (result) =>
                    {
                        SceneManager.sceneController.DisableLoading(6241);
                        this.header.SetParamWithUpdateUser(false);
                        DialogManager.ShowCommonDialogOneButton("BP回復", "BPを回復しました。", 
                            () => {
                                this.MissionDataCheck();
                            }, null, true, "はい");
                    }, (error) =>
                    {
                        SceneManager.sceneController.AllDisableLoading();

                        DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。", () =>
                        {
                            SceneManager.sceneController.SetNextScene("6");
                        }, null, true, "はい");
                    });
                }, null, null, true, "はい", "いいえ");
            }
            else if (SceneManager.ComManager.User.UserStatus.GoldPoint >= 10)
            {
                // This branch is reached only when no recovery item is held and GoldPoint is at
                // least 10. The dialog shows the count before and after, for example 25 becoming
                // 15.
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialog("BPが不足しています。",
                    "回復アイテムなし\nGオパールを10個消費して\nBPを全回復しますか？\n（所持数：" + SceneManager.ComManager.User.UserStatus.GoldPoint + "個→[DDDD05]" + (SceneManager.ComManager.User.UserStatus.GoldPoint - 10) + "[-]個）",
                () =>
                {
                    SceneManager.sceneController.EnableLoading(8335, 2, true);
                    // On success the same refresh-and-retry path as the item branch runs; on
                    // failure a dialog leads to scene "6".
                    api.PvpStRecoverByStone((user) =>
                    {
                        SceneManager.sceneController.DisableLoading(8335);
                        this.header.SetParamWithUpdateUser(false);
                        DialogManager.ShowCommonDialogOneButton("BP回復", "BPを回復しました。",
                            () => {
                                this.MissionDataCheck();
                            }, null, true, "はい");
                    }, (error) =>
                    {
                        SceneManager.sceneController.AllDisableLoading();

                        DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。", () =>
                        {
                            SceneManager.sceneController.SetNextScene("6");
                        }, null, true, "はい");
                    });
                }, null, null, true, "はい", "いいえ");
            }
            else
            {
                // With neither an item nor 10 GoldPoint, the player can choose to go to scene
                // "6-50" or stay.
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialog("BPが不足しています。", "BPが足りないので実行できません。\nショップで回復アイテムを購入しますか？",
                    () =>
                    {
                        SceneManager.sceneController.SetNextScene("6-50");
                    }, null, null, true, "はい", "いいえ");
            }
        }, (e) =>
        {
            // If the item list cannot be fetched, a dialog leads to scene "6".
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("Error", "実行に失敗しました。\nトップへ戻ります。", () =>
            {
                SceneManager.sceneController.SetNextScene("6");
            }, null, true, "はい");
        });
    }


    public void OnClickKaiju()
    {
        // The pressed button's name is parsed as a kaiju id. Ids above 0 open the detail dialog;
        // other ids go straight to the set action, which uses the current selection.
        selectKaijuId = int.Parse(UIButton.current.name);
        if (selectKaijuId > 0)
        {
            CreateMonsterData();
            // A kaiju that is not in any slot gets the set button, and one already placed gets the
            // unset button.
            if (GetSetMonsterIdx(selectKaijuId) < 0)
            {
                setKaijuButton[0].SetActive(true);
                setKaijuButton[1].SetActive(false);
            }
            else
            {
                setKaijuButton[0].SetActive(false);
                setKaijuButton[1].SetActive(true);
            }
            DialogManager.ShowDialogAtName("MonsterDialog", true, true);
        }
        else
        {
            OnClickSetMonsterDialog();
        }
    }
    public void OnClickParty()
    {
        // The pressed button's name is parsed as the slot index.
        selectMemberIdx = int.Parse(UIButton.current.name);

        int checkIdx = selectMemberIdx - 3;
        // Slots 0 to 2 always open the list. Slots 3 to 5 open it only when the slot three places
        // earlier is filled; for example, slot 4 needs slot 1.
        if (checkIdx < 0 || this.memberSetId[checkIdx] > 0)
        {
            // The slot buttons are disabled while the list is open, and ActivateMemberButton or a
            // successful SetMonster enables them again.
            this.UpdateScrollEnable(this.selectMemberIdx);
            SetMemberButtonEnable(false);
            this.kaijuSelectScript.Open();
        }
    }
    public void OnClickClose()
    {
        this.kaijuSelectScript.Close();
    }
    public void ActivateMemberButton()
    {
        SetMemberButtonEnable(true);
    }

    /// <summary>
    /// Reads six saved ids, with "-1" as the default. When all of them are negative, it builds a
    /// default party: the favorite kaiju first, then owned kaiju in SortKaiju order, skipping the
    /// favorite and any character already chosen, up to six. The result is padded with -1 and
    /// saved. Then the slot objects are built from the saved ids.
    /// </summary>
    public void CreateParty()
    {
        List<long> setDatas = new List<long>();
        for (int i = 0; i < 6; i++)
        {
            setDatas.Add(long.Parse(PlayerPrefs.GetString("PvpPartyPlayer" + i, "-1")));
        }

        // True both when nothing was saved and when every saved slot is empty.
        if (setDatas.All(x => x < 0))
        {
            setDatas.Clear();
            List<int> sortIdx = SortKaiju();
            long favKaijuId = this.pvpController.FavoriteUserKaijuId;
            UserKaiju[] kaijuList = this.pvpController.UserKaijuList.UserKaiju;

            if (favKaijuId > 0)
            {
                setDatas.Add(favKaijuId);
            }

            int sortCnt = sortIdx.Count();
            int memCnt = 0;
            for (; memCnt < sortCnt; memCnt++)
            {
                if (6 <= setDatas.Count())
                {
                    break;
                }
                if (favKaijuId == kaijuList[sortIdx[memCnt]].KaijuId)
                {
                    continue;
                }
                // Skips a kaiju whose CharacterMasterId matches one already chosen, so the default
                // party holds no two kaiju of the same character.
                if (setDatas.Any(x => kaijuList.Where(y => y.KaijuId == x).First().CharacterMasterId == kaijuList[sortIdx[memCnt]].CharacterMasterId))
                {
                    continue;
                }
                setDatas.Add(kaijuList[sortIdx[memCnt]].KaijuId);
            }
            // Fills the remaining slots with -1; for example, 4 chosen kaiju get two -1 entries.
            while (setDatas.Count() < memberMax)
            {
                setDatas.Add(-1);
            }
            memCnt = 0;
            while (memCnt < memberMax)
            {
                PlayerPrefs.SetString("PvpPartyPlayer" + memCnt, setDatas[memCnt].ToString());
                memCnt++;
            }
        }

        this.partyObj = new GameObject[6];
        this.memberData = new UserKaiju[6];
        this.memberSetId = new long[6];
        this.selected = new GameObject[6];
        this.memberButton = new UIButton[6];
        this.iconObj = new GameObject[6];

        foreach (int cnt in Enumerable.Range(0, memberMax))
        {
            this.memberSetId[cnt] = -1;
            this.partyObj[cnt] = (GameObject)Instantiate(this.memberPf, new Vector3(0, 0, 0), Quaternion.identity);
            this.partyObj[cnt].transform.parent = this.partyParentObj[cnt].transform;
            this.partyObj[cnt].transform.SetLocalPosition(0, 0, 0);
            this.emptyIcons.Add(this.partyObj[cnt]);
            
            this.partyObj[cnt].transform.localScale = new Vector3(1, 1, 1);
            this.selected[cnt] = this.partyObj[cnt].transform.Find("Selected").gameObject;
            this.memberButton[cnt] = this.partyParentObj[cnt].GetComponent<UIButton>();
            this.partyObj[cnt].GetComponent<UIButton>().isEnabled = false;
            // The -1 set above is replaced by the saved id for this slot.
            this.memberSetId[cnt] = long.Parse(PlayerPrefs.GetString("PvpPartyPlayer" + cnt, "-1"));
            GameObject emptyIcon = this.partyObj[cnt].transform.Find("EmptyIcon").gameObject;
            // A saved id that is no longer owned is reset to -1 and its stats are zeroed. An owned
            // one gets an icon and stats, and is turned off in the monster list.
            if (this.memberSetId[cnt] >= 0)
            {
                this.memberData[cnt] = GetPlayerData(this.memberSetId[cnt]);
                if (this.memberData[cnt] != null)
                {
                    this.pvpController.MonsterScroll[0].SetEnable(this.memberSetId[cnt], false);
                }
                else
                {
                    this.memberSetId[cnt] = -1;
                }

                if (this.memberData[cnt] != null)
                {
                    SetIconChild(cnt);
                    emptyIcon.SetActive(false);
                    SetKaijuStatus(cnt, this.memberData[cnt]);
                }
                else
                {
                    DeleteIconObj(cnt);
                    emptyIcon.SetActive(true);
                    SetKaijuStatus(cnt);
                }
            }
            else
            {
                DeleteIconObj(cnt);
                emptyIcon.SetActive(true);
            }
            // Non-leader slots hide their background sprite and move the empty label to y 0. The
            // leader slot keeps its background.
            if (cnt != 0)
            {
                GameObject bg = this.partyObj[cnt].transform.Find("BgWindow").gameObject;
                if (bg != null)
                {
                    UISprite sprite = bg.GetComponent<UISprite>();
                    if (sprite != null)
                    {
                        sprite.enabled = false;
                    }
                }
                emptyIcon.GetComponentsInChildren<UILabel>(true)[0].transform.SetLocalPositionY(0);
            }
        }

        // UpdateParty then writes the checked ids back, so saved ids that are no longer owned are
        // stored as -1.
        this.UpdateScrollEnable(this.selectMemberIdx);
        UpdateParty();
    }

    /// <summary>
    /// Returns the Level of the first PlayerLevelMaster whose MissionMonsterLimit equals idx + 1;
    /// for example, idx 3 looks for a limit of 4. Returns 0 when there are no masters or no match.
    /// </summary>
    private int GetUnlockLevel(int idx)
    {
        PlayerLevelMaster[] masters = this.pvpController.PlayerLevelMasterList;
        if (masters == null)
        {
            return 0;
        }
        IEnumerable<PlayerLevelMaster> lockMasters = masters.Where(x => x.MissionMonsterLimit == idx + 1);
        if (lockMasters.Count() <= 0)
        {
            return 0;
        }
        return lockMasters.First().Level;
    }

    /// <summary>
    /// Fills the detail dialog for selectKaijuId. Inside the master-dictionary callback it looks up
    /// the character, the kaiju master and the level master that matches both attribute and level.
    /// If any of these is missing, it returns without changing the dialog.
    /// </summary>
    private void CreateMonsterData()
    {
        UserKaiju uk = null;
        KaijuMaster km = null;

        uk = GetPlayerData(this.selectKaijuId);
        if (uk == null)
        {
            return;
        }
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary((kaiju)=> {
        var characters = this.pvpController.CharacterMasterList.Where(x => (x.CharacterMasterId == uk.CharacterMasterId));
        if (!kaiju.ContainsKey(uk.KaijuMasterId) || characters == null || !characters.Any())
        {
            return;
        }
        km = kaiju[uk.KaijuMasterId];

        IEnumerable<KaijuLevelMaster> levels = this.pvpController.KaijuLevelMasterList.Where(x => (x.AttributeId == km.AttributeId && x.Level == uk.Level));
        if (levels == null || !levels.Any())
        {
            return;
        }

        KaijuLevelMaster klm = levels.First();
        CharacterMaster cm = characters.First();

        if (uk != null && km != null && klm != null && cm != null)
        {
            this.detailScript.CurrentUK = uk;
            this.detailScript.CurrentKM = km;
            this.detailScript.CurrentKLM = klm;
            this.detailScript.CurrentCM = cm;
            // HP, attack and defense come from the computed status array, while speed is read
            // straight from the kaiju master.
            int[] status = SceneManager.SearchData.GetKaijuStatus(km, klm);

            this.statusDraw.SetStatus(uk.Rank, new string[]{
                cm.CharacterName,
                "HP：" + status[(int)UserKaiju.KaijuStatus.Hp],
                "攻撃力：" + status[(int)UserKaiju.KaijuStatus.Attack],
                "防御力：" + status[(int)UserKaiju.KaijuStatus.Defense],
                "素早さ：" + km.Speed,
            }, km.ElementId, (uk.AwakeCount > 0));

            // The previous dialog icon is destroyed so only one icon is shown.
            if (this.dialogIconObj != null)
            {
                Destroy(this.dialogIconObj);
                this.dialogIconObj = null;
            }
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, this.iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icons)=>
            {
            this.dialogIconObj = icons.gameObject;
            icons.SetPos(new Vector2(0, 0));
            icons.SetScale(new Vector2(1, 1));
            });
        }
        else
        {
            Debug.Log("kaiju data get error");
        }
    });        
    }

    /// <summary>
    /// Returns the first slot holding kaijuId, or -1 when no slot holds it.
    /// </summary>
    private int GetSetMonsterIdx(long kaijuId)
    {
        for (int i = 0; i < memberMax; i++)
        {
            if (this.memberSetId[i] == kaijuId)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Linear search of the owned list by KaijuId. Returns the first match, or null when the kaiju
    /// is not owned.
    /// </summary>
    public UserKaiju GetPlayerData(long id)
    {
        UserKaiju[] kaiju = this.pvpController.UserKaijuList.UserKaiju;
        int length = kaiju.Length;
        for (int i = 0; i < length; i++)
        {
            if (kaiju[i].KaijuId == id)
            {
                return kaiju[i];
            }
        }
        return null;
    }


    public void OnClickSetMonsterDialog()
    {
        // Passing -2 for both arguments makes SetMonster use selectMemberIdx and the current
        // selectKaijuId.
        this.ResetEmptyTween();
        SetMonster(-2, -2);
    }
    public void OnClickUnsetMonsterDialog()
    {
        // Finds the slot of the selected kaiju and clears the selection to -1, so SetMonster
        // empties that slot. If the kaiju is in no slot, idx is -1 and SetMonster only refreshes
        // the list and saves.
        int idx = GetSetMonsterIdx(this.selectKaijuId);
        this.selectKaijuId = -1;
        SetMonster(idx, -2);
    }

    private void ResetEmptyTween()
    {
        foreach (GameObject obj in this.emptyIcons)
        {
            // The true argument also includes tweens on inactive children.
            UITweener[] tweens = obj.GetComponentsInChildren<UITweener>(true);
            foreach (UITweener tween in tweens)
            {
                tween.ResetToBeginning();
                tween.enabled = true;
                tween.PlayForward();
            }
        }
    }

    // パーティ自動編成
    public void OpenAutoSelectDialog()
    {
        DialogManager.ShowDialogAtName("AutoSelectDialog");
    }
    public void SetAutoPartySelect()
    {
        // The controller receives ResetParty and SetMonster as callbacks for building the
        // automatic party.
        this.pvpController.SetAutoPartySelect(() => {
            this.ResetParty();
        }, (int idx, long id) => { 
            this.SetMonster(idx, id);
        });
    }

    // パーティ編成
    public void SetMonster(int idx = -2, long kaijuId = -2)
    {
        // -2 is the marker for "not given": the slot falls back to selectMemberIdx and the kaiju
        // to selectKaijuId.
        if (idx <= -2)
        {
            idx = this.selectMemberIdx;
        }

        // 選択したモンスターがある場合、モンスターを詰め、選択したモンスターをセット
        if (kaijuId > -2)
        {
            // An explicit -1 counts as given, so it clears the selection and the slot is emptied.
            this.selectKaijuId = kaijuId;
        }

        // idがない場合は現在空いているところを探す
        if (this.selectKaijuId >= 0 && idx < 0)
        {
            // When a kaiju is chosen but no slot is, the first empty slot is used; for example [5,
            // -1, ...] gives idx 1. If every slot is full, idx stays negative and nothing is
            // placed.
            for (int i = 0; i < memberMax; i++)
            {
                if (this.memberSetId[i] < 0)
                {
                    idx = i;
                    break;
                }
            }
        }

        if (idx >= 0 && idx < 6)
        {
            // 同種怪獣を被せた場合は処理しない
            if (this.selectKaijuId > 0 && CheckSameCharacter(this.selectKaijuId, idx))
            {
                // The error dialog is shown 0.1 seconds later through Invoke, and the slot is left
                // unchanged.
                Invoke("ShowSameKaijuError", 0.1f);
                return;
            }

            // The old icon is removed before either branch runs.
            DeleteIconObj(idx);

            if (this.selectKaijuId > 0)
            {
                this.memberData[idx] = GetPlayerData(this.selectKaijuId);
			    // When the kaiju is not owned, the method returns before memberSetId is changed
			    // and before the party is saved.
			    if (this.memberData[idx] == null)
			    {
				    return;
			    }
                SetIconChild(idx);
                this.partyObj[idx].transform.Find("EmptyIcon").gameObject.SetActive(false);
                this.ResetEmptyTween();
                // Must run before memberSetId[idx] is overwritten, because it returns the slot's
                // previous kaiju to the monster list.
                this.SetScrollEnable(idx);
                this.pvpController.MonsterScroll[0].SetEnable(this.selectKaijuId, false);

                this.memberSetId[idx] = this.selectKaijuId;
                SetKaijuStatus(idx, this.memberData[idx]);
                this.kaijuSelectScript.Close();
                SetMemberButtonEnable(true);
                StartCoroutine(this.pertyAnimationController.StartKaijuSetEffect(1f, this.partyObj[idx].transform, GameConst.VEC3_ZERO));

            }
            // セット解除
            else
            {
                // Returns the kaiju being removed to the monster list while its id is still in the
                // slot.
                this.SetScrollEnable(idx);
                this.partyObj[idx].transform.Find("EmptyIcon").gameObject.SetActive(true);
                this.ResetEmptyTween();
                this.memberSetId[idx] = -1;
                this.memberData[idx] = null;
                SetKaijuStatus(idx);
            }
        }

        // Every path that reaches this point refreshes the list and saves all six slots.
        this.UpdateScrollEnable(this.selectMemberIdx);
        UpdateParty();
    }

    private void ShowSameKaijuError()
    {
        DialogManager.ShowCommonDialogOneButton("編成エラー", "同種の怪獣は編成できません", () => { }, null, true, "OK");
    }

    // パーティ編成の初期化
    public void ResetParty()
    {
        // Empties every slot and returns each of its kaiju to the list. ResetEmptyTween runs on
        // each pass, so the empty-slot tweens restart six times.
        for (int i = 0; i < memberMax; i++)
        {
            this.partyObj[i].transform.Find("EmptyIcon").gameObject.SetActive(true);
            this.ResetEmptyTween();
            this.DeleteIconObj(i);
            this.SetScrollEnable(i);
            this.memberSetId[i] = -1;
            this.memberData[i] = null;
            SetKaijuStatus(i);
        }
        // With no slot selected, UpdateScrollEnable checks slot 2 for its flag.
        this.selectMemberIdx = -1;
        this.UpdateScrollEnable(this.selectMemberIdx);
        UpdateParty();
    }

    /// <summary>
    /// Writes every slot, including empty ones as "-1", so the next CreateParty reads the same
    /// party back.
    /// </summary>
    private void UpdateParty()
    {
        foreach (int cnt in Enumerable.Range(0, memberSetId.Length))
        {
            PlayerPrefs.SetString("PvpPartyPlayer" + cnt, this.memberSetId[cnt].ToString());
        }
    }

    /// <summary>
    /// An empty slot shows zeros. Otherwise the stats are computed from the kaiju master and from
    /// the level master matching the kaiju's level and attribute.
    /// </summary>
    private void SetKaijuStatus(int idx, UserKaiju uk = null)
    {
        if (uk == null)
        {
            partyStatus.SetHp(idx, 0);
            partyStatus.SetAttack(idx, 0);
            partyStatus.SetDefence(idx, 0);
            partyStatus.SetSpeed(idx, 0);
        }
        else
        {
            KaijuMaster km = this.pvpController.UserKaijuList.KaijuMasterList.Where(x => (x.KaijuMasterId == uk.KaijuMasterId)).First();
            KaijuLevelMaster klm = this.pvpController.KaijuLevelMasterList.Where(x => (x.Level == uk.Level && x.AttributeId == km.AttributeId)).First();
            int[] status = SceneManager.SearchData.GetKaijuStatus(km, klm);

            partyStatus.SetHp(idx, status[(int)UserKaiju.KaijuStatus.Hp]);
            partyStatus.SetAttack(idx, status[(int)UserKaiju.KaijuStatus.Attack]);
            partyStatus.SetDefence(idx, status[(int)UserKaiju.KaijuStatus.Defense]);
            partyStatus.SetSpeed(idx, status[(int)UserKaiju.KaijuStatus.Speed]);
        }
    }

    private void DeleteIconObj(int idx)
    {
        // Out-of-range indexes, such as the -1 passed for an empty slot, are ignored.
        if (0 <= idx && idx < memberMax)
        {
            if (this.iconObj[idx] != null)
            {
                Destroy(this.iconObj[idx]);
                this.iconObj[idx] = null;
            }
        }
    }

    public void SetIconChild(int idx)
    {
        if (0 <= idx && idx < memberMax)
        {
            // The icon is stored in iconObj when the factory callback runs, so DeleteIconObj can
            // only remove it after that.
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(this.memberData[idx], this.partyObj[idx], 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icon) =>
            {
                iconObj[idx] = icon.gameObject;
                icon.SetScale(new Vector2(1, 1));
                icon.SetPos(new Vector2(0, 0));
                // Layer 12 is set on the icon and on the children returned by GetChildren.
                iconObj[idx].layer = 12;
                GameObject[] gos = iconObj[idx].GetChildren();
                foreach (GameObject child in gos)
                {
                    child.layer = 12;
                }
                BoxCollider box = this.iconObj[idx].GetComponent<BoxCollider>();
                if (box != null)
                {
                    box.enabled = false;
                }
                UIButton button = this.iconObj[idx].GetComponent<UIButton>();
                if (button != null)
                {
                    button.enabled = false;
                }

            });
        }
    }

    // 編成可能なモンスターリスト
    private void UpdateScrollEnable(int selIdx)
    {
        // Collects the ids of filled slots (ids above 0) and adjusts the count for the selected
        // slot to decide whether the list can still be used. A filled non-leader slot being
        // replaced counts one less, an empty leader counts one more, and a selected leader counts
        // one less. For example, [10, 11, 12, -1, -1, -1] with slot 2 selected gives 3, then 2;
        // since that is below 6, the list is enabled with those ids.
        long[] ids = new long[memberMax];
        int idCnt = 0;
        foreach (int cnt in Enumerable.Range(0, memberMax))
        {
            if (this.memberSetId[cnt] <= 0)
            {
                continue;
            }
            if (idCnt >= ids.Length)
            {
                this.ResetParty();
                return;
            }
            ids[idCnt] = this.memberSetId[cnt];
            idCnt++;
        }

        bool bFup = true;

        // bFup is false when the slot three places after the selected one is filled; for example,
        // selecting slot 1 checks slot 4.
        int checkIdx = selIdx + 3;
        if (checkIdx < memberMax && this.memberSetId[checkIdx] > 0)
        {
            bFup = false;
        }

        if (selIdx > 0)
        {
            if (this.memberSetId[selIdx] > 0)
            {
                idCnt--;
            }
            if (this.memberSetId[0] <= 0)
            {
                idCnt++;
            }
        }
        else if (selIdx == 0)
        {
            idCnt--;
        }


        if (memberMax > idCnt)
        {
            this.pvpController.MonsterScroll[0].SetEnable(true, ids, bFup);
        }
        else
        {
            // When the adjusted count reaches 6, for example six filled slots with nothing
            // selected, the list is disabled.
            this.pvpController.MonsterScroll[0].SetEnable(false, null, bFup);
        }        
    }

    private void SetScrollEnable(int idx)
    {
        // Returns the kaiju in this slot to the monster list. Empty slots are skipped.
        if (0 <= idx && idx < memberMax && this.memberSetId[idx] > 0)
        {
            this.pvpController.MonsterScroll[0].SetEnable(this.memberSetId[idx], true);
        }
    }

    private void SetMemberButtonEnable(bool b)
    {
        foreach (UIButton button in this.memberButton)
        {
            button.isEnabled = b;
        }
    }

    /// <summary>
    /// True when any slot other than setIdx holds a kaiju with the same CharacterMasterId. Because
    /// setIdx is skipped, replacing a slot with another kaiju of its own character is allowed.
    /// </summary>
    private bool CheckSameCharacter(long monsterId, int setIdx = -1)
    {
        for (int i = 0; i < memberMax; i++)
        {
            if (this.memberData[i] == null || i == setIdx || this.memberData[i].KaijuId <= 0)
            {
                continue;
            }

            UserKaiju uk = this.GetPlayerData(monsterId);
            if (uk.CharacterMasterId == this.memberData[i].CharacterMasterId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Insertion sort of indexes into the owned list, ordered by rank from highest, then level from
    /// highest. Each kaiju is inserted before the first kaiju it beats; ties go after earlier ones.
    /// For example, A (rank 3), then B (rank 5, level 10), then C (rank 5, level 20) give [0], then
    /// [1, 0], then [2, 1, 0].
    /// </summary>
    private List<int> SortKaiju()
    {
        UserKaiju[] userKaijus = this.pvpController.UserKaijuList.UserKaiju;
        List<int> sortIdx = new List<int>();

        int userKaijuLength = userKaijus.Length;
        for (int i = 0; i < userKaijuLength; i++)
        {
            bool insertFlag = false;
            int sortCnt = sortIdx.Count();
            for (int j = 0; j < sortCnt; j++)
            {
                if (this.IsInsertSort(userKaijus[sortIdx[j]], userKaijus[i]))
                {
                    sortIdx.Insert(j, i);
                    insertFlag = true;
                    break;
                }
            }

            if (!insertFlag)
            {
                sortIdx.Add(i);
            }
        }

        return sortIdx;
    }

    /// <summary>
    /// True when desc has a higher rank than src, or the same rank and a higher level.
    /// </summary>
    private bool IsInsertSort(UserKaiju src, UserKaiju desc)
    {
        if (src.Rank < desc.Rank)
        {
            return true;
        }
        if (src.Rank == desc.Rank && src.Level < desc.Level)
        {
            return true;
        }
        return false;
    }
}
