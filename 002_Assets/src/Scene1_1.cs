/*
 * Drives a kaiju enhance and evolve screen. The player picks a base kaiju into slot 0 and material
 * kaiju into the other slots; the screen shows the base's stats, exp bar and costs, then asks
 * userDataScript to run enhancement or evolution. Start loads two master tables through Cache, and
 * Update polls ComManager each frame for cost rates and power cores. The first Update calls Reset,
 * which starts SetMonsterData to wait for the user's kaiju data and fill the base slot. List
 * clicks (OnClickedMonster) and slot clicks (OnClickedCustom) change setCustomId, which
 * SetSelected, UpdateExeButton, GetCost and GetMatId all read, and each click ends by rebuilding
 * the list after a short delay and refreshing both execute buttons. At max level, whether baseBg
 * is drawn decides evolution mode, and UpdateUserKaijuEnable and UpdateMaterialForLevelMax decide
 * which list entries stay selectable.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Ixvorio.GProject.Client.Models;

public class Scene1_1 : Scene
{
    public UserData_p1 userDataScript;
    public Scene1_4 resultScript;
    public UIScrollView scrollScript;
    public GameObject parentObj;
    /// <summary>
    /// Slot widgets: index 0 holds the base kaiju and every higher index holds one material;
    /// customLen and the parallel slot arrays below follow this array's length.
    /// </summary>
    public GameObject[] customObj;
    /// <summary>
    /// Index 0 is the enhance button and index 1 the evolve button; UpdateExeButton enables them,
    /// and OnClickedExe tells the clicked one apart by its name, "Custom" or "Evolve".
    /// </summary>
    public UIButton[] exeButton;
    public UILabel[] exeLabel;
    public StatusDraw baseStatus;
    public TutorialDialog tutoCustom;
    public UISprite expSprite;
    public GameObject[] expMaxObj;
    public GameObject[] arrowLabel;
    public UILabel[] nowLabel;
    public UILabel[] coreLabel;
    public UILabel maxLabel;
    public SortDialog sortDialog;
    public SetElementIcon baseShadow;
    public SetBaseBg baseBg;
    public LevelUpAnime levelUpAnime;
    /// <summary>
    /// One effect object per rank; Evolve activates only the one at index Rank - 1.
    /// </summary>
    public GameObject[] evolLevelEff;

    /// <summary>
    /// Rows per rank giving the base enhance and evolve costs; Update copies them from ComManager
    /// once the request status is non-negative, and GetCost reads them.
    /// </summary>
    Ixvorio.GProject.Client.Models.CostRankRateMaster[] costRankRateList;

    //--------------
    //First
    //--------------
    Ixvorio.GProject.Client.Models.UserPowerCore[] userPowerCoreList;
    /// <summary>
    /// Filled lazily by Update from userDataScript; passed with the bonus pattern master to
    /// GetPlusRatePowerCore when the core bonus labels are shown.
    /// </summary>
    Ixvorio.GProject.Client.Models.PowerCoreMaster[] coreMasterList;
    Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster[] coreBonusPatMasterList;
    /// <summary>
    /// Kaiju listed here are kept out of slot 0 by SetMonsterData, which also waits until this list
    /// is loaded.
    /// </summary>
    Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster[] kaijuMatExpMasterList;

    GameObject[] customIcon;    // SortDialogICONのGameObject
    int customLen;  // customObjの(配列の)大きさ
    long[] setCustomId; // customObj(UI)の中にある怪獣の番号(SortDialogICONのWidget)
    UIButton[] customButton;    // customObjのUIButton

    /// <summary>
    /// Keeps OpenErrorDialog to a single dialog even though Update may call it on every frame.
    /// </summary>
    bool isErrored;
    /// <summary>
    /// Set by SetMonsterData while the tutorial preference is 0; Update shows the dialog once and
    /// clears it.
    /// </summary>
    bool isTutorial;
    /// <summary>
    /// False until the first Update, which calls Reset to start loading the base data.
    /// </summary>
    bool isUpdate;

    /// <summary>
    /// True while the base kaiju is at its max level; switches slot clicks and material checks to
    /// the evolution rules.
    /// </summary>
    bool isLevelMax;
    /// <summary>
    /// Last list state built by UpdateParent, so the list is rebuilt only when that state changes.
    /// </summary>
    bool isDrawExtraMat;

    /// <summary>
    /// Sizes the per-slot arrays from customObj, marks every slot empty with -1, and wires each
    /// slot's button to OnClickedCustom, which finds the slot from the clicked button.
    /// </summary>
    public override void Awake()
    {
        // 左側(狩猟画面のリスト左下)(ベース選択時)
        customLen = customObj.GetLength(0);
        customIcon = new GameObject[customLen];
        setCustomId = new long[customLen];
        customButton = new UIButton[customLen];

        // customObjの中の怪獣の番号(SortDialogICONのWidget)を-1にする。(一応初期化)
        // customObj(UI)にUIButtonされるのがOnClickedCustomであることをリスナー追加によって設定する。
        for(int i = 0; i < customLen; i++) {
            setCustomId[i] = -1;
            
            customButton[i] = customObj[i].GetComponent<UIButton>();
            // The EventDelegate refers to the method by name, so OnClickedCustom must keep that
            // name.
            customButton[i].onClick.Add(new EventDelegate(this, "OnClickedCustom"));
            
        }
    }
    

    public override void Start()
    {
        // Only starts the master load and does not wait for it, so SetMonsterData polls
        // kaijuMatExpMasterList before using it.
        StartCoroutine(LoadMasterData());
    }

    /// <summary>
    /// Requests the bonus pattern and material extra-rate masters and polls Cache every frame until
    /// both are ready. It then stores them, closes loading id 212 and calls onFinish if one was
    /// given.
    /// </summary>
    private IEnumerator LoadMasterData(Action onFinish = null)
    {
        // Shared button action for the error dialog: closes loading and moves to scene "6".
        DialogManager.Action acTmp = () =>
        {
            SceneManager.sceneController.DisableLoading(true);
            SceneManager.sceneController.SetNextScene("6");
        };
        SceneManager.sceneController.EnableLoading(212, 2, true);

        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");
        SceneManager.sceneManager.Comon.LoadMaster<Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster>("kaiju_material_exp_extra_rate_master");

        while (!Cache.IsPrepared("power_core_bonus_pattern_master", "kaiju_material_exp_extra_rate_master"))
        {
            // On a cache error the flag is reset and a dialog is shown, but the loop keeps
            // waiting; the screen is left only through the dialog's button.
            if(Cache.HasError)
            {
                Cache.ResetError();
                SceneManager.sceneController.DisableLoading(true);
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", acTmp, null, true, "はい");
            }
            yield return null;
        }
        coreBonusPatMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.PowerCoreBonusPatternMaster>("power_core_bonus_pattern_master");
        kaijuMatExpMasterList = Cache.GetMaster<Ixvorio.GProject.Client.Models.KaijuMaterialExpExtraRateMaster>("kaiju_material_exp_extra_rate_master");

        SceneManager.sceneController.DisableLoading(212);

        if (onFinish != null)
        {
            onFinish();
        }
    }

    //--------------
    //Final
    //--------------
    public override void Update()
    {
        if(isTutorial)  // 最初は強化するベース怪獣選択。
        {
            // Clearing the flag right after showing dialog index 9 keeps it from reopening on
            // every frame.
            DialogManager.ShowDialogAtIndex(9);
            isTutorial = false;
        }
        if (!isUpdate)
        {
            // Runs only on the first frame, because Reset sets isUpdate; it starts SetMonsterData.
            Reset();
        }
        if (coreMasterList == null)
        {
            // Copied from userDataScript on each frame until it is non-null.
            coreMasterList = userDataScript.PowerCoreMasterList;
        }
        if (costRankRateList == null)
        {
            // Copied only once ComManager reports a non-negative status for the request that
            // SetMonsterData sends; a null or negative status opens the error dialog.
            CommunicationManager.StatusParam stat = SceneManager.ComManager.GetStatus("costRankRateMasterList");
            if (stat != null && stat.status >= 0)
            {
                costRankRateList = SceneManager.ComManager.CostRankRateMasterList;
            }
            else
            {
                OpenErrorDialog();
            }
        }
        if (userPowerCoreList == null)
        {
            CommunicationManager.StatusParam stat = SceneManager.ComManager.GetStatus("userPowerCoreList");
            if (stat != null && stat.status >= 0)
            {
                // A success status with no list yet leaves userPowerCoreList null, so the next
                // frame checks again; SetMonsterData waits on this field.
                if (SceneManager.ComManager.UserPowerCoreList != null)
                {
                    userPowerCoreList = SceneManager.ComManager.UserPowerCoreList.UserPowerCoreData;
                }
            }
            else
            {
                OpenErrorDialog();
            }
        }
    }

    /// <summary>
    /// Shows at most one communication error dialog for the screen's lifetime; its button moves to
    /// scene "6".
    /// </summary>
    private void OpenErrorDialog()
    {
        if (!isErrored)
        {
            DialogManager.Action acTmp = () =>
            {
                SceneManager.sceneController.DisableLoading(true);
                SceneManager.sceneController.SetNextScene("6");
            };
            SceneManager.sceneController.DisableLoading(true);
            DialogManager.ShowCommonDialogOneButton("通信エラー", "トップに戻ります。", acTmp, null, true, "OK");
            isErrored = true;
        }
    }

    /// <summary>
    /// Clears the power core list so Update fetches it again, restarts the base load in
    /// SetMonsterData, and refreshes userDataScript's new-kaiju count.
    /// </summary>
    public override void Reset()
    {
        isUpdate = true;
        userPowerCoreList = null;
        StartCoroutine(SetMonsterData());// 怪獣ベースデータ
        userDataScript.UpdateNewNumKaiju();
    }

    public override void Release()
    {
        // Stops every coroutine, so SetMonsterData and icon creation stop waiting once the screen
        // is released.
        StopAllCoroutines();

        userDataScript.UpdateNewNumKaiju();
        userDataScript.DeleteNewIconObj();
    }
    /// <summary>
    /// No-parameter form used by Invoke("UpdateParent", 0.1f), which calls a method by name without
    /// arguments.
    /// </summary>
    private void UpdateParent()
    {
        UpdateParent(false);
    }

    /// <summary>
    /// Rebuilds the kaiju list under parentObj through userDataScript.SetParent, passing the
    /// extra-rate master only while no below-max base is chosen; without isInit the rebuild is
    /// skipped unless that choice changed.
    /// </summary>
    private void UpdateParent(bool isInit)  // 素材怪獣選択
    {
        Ixvorio.GProject.Client.Models.UserKaiju baseUk = userDataScript.CurrentUK;
        Ixvorio.GProject.Client.Models.KaijuMaster baseKm = userDataScript.CurrentKM;

        UIGrid grid = parentObj.GetComponent<UIGrid>();

        KaijuMaterialExpExtraRateMaster[] kaijuMatExpes = kaijuMatExpMasterList;

        // Example: a base at Level 40 with MaxLevel 60 gives null here, so nowDrawExtraMat is
        // true; clearing the base or reaching max level passes the master again.
        if (setCustomId[0] > 0 && baseUk.Level < baseKm.MaxLevel) // 素材怪獣経験値ボーナスx
        {
            kaijuMatExpes = null;

        }
        bool nowDrawExtraMat = (kaijuMatExpes == null); // 素材怪獣経験値ボーナスx
        if(!isInit && isDrawExtraMat == nowDrawExtraMat)   // 状態が変わらなければ更新しない
        {
            return;
        }

        if (userDataScript.NewKaijuNum > 0) // 新規怪獣あり
        {
            // While new kaiju exist, the sort dialog's choice is replaced by sort index 4 with
            // IsMax true.
            userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript, sortDialog.GetRankIdx(), 4, true, null, true);
        }
        else
        {
            
            userDataScript.SetParent(parentObj.transform, new EventDelegate(this, "OnClickedMonster"), scrollScript, sortDialog.GetRankIdx(), sortDialog.GetSortIdx(), sortDialog.IsMax, kaijuMatExpes, true); // 素材怪獣の並び順
        }

        // Reposition lays the newly parented icons out in the grid.
        grid.Reposition();

        isDrawExtraMat = nowDrawExtraMat;
        
    }

    //--------------
    private IEnumerator SetMonsterData()
    {
        // Fills the base slot in several steps. It waits for userDataScript and the extra-rate
        // master, builds the list, and puts the current kaiju in slot 0 unless it is in the
        // extra-rate master. It then waits for power cores, shows the base stats, clears every
        // material slot, requests the cost rates and closes loading id 179.
        SceneManager.sceneController.EnableLoading(179, 2, true);

        // 以下待ち
        while (userDataScript.InUpdate || userDataScript.UserMonsterDB == null || userDataScript.UserMonsterLen <= 0  
            || userDataScript.InIconCreate || userDataScript.MonsterObj == null || kaijuMatExpMasterList == null)
            yield return null;
        
        // 以下OK
        UpdateParent(true); // 素材怪獣選択

        Ixvorio.GProject.Client.Models.UserKaiju baseUk = userDataScript.CurrentUK;   // ユーザーから見た怪獣だよ
        Ixvorio.GProject.Client.Models.KaijuMaster baseKm = userDataScript.CurrentKM;
        Ixvorio.GProject.Client.Models.KaijuLevelMaster baseKlm = userDataScript.CurrentKLM;
        Ixvorio.GProject.Client.Models.CharacterMaster baseCm = userDataScript.CurrentCM;

        //--------------
        //First
        //--------------

        if (baseKm != null && baseUk != null && baseKlm != null && baseCm != null)
        {
            // A kaiju with a row in the extra-rate master is left out of slot 0.
            if (Enumerable.Any(kaijuMatExpMasterList,
                    (skm) => (skm.KaijuMasterId == baseUk.KaijuMasterId))) // KaijuMaterialExpExtraRateMasterが存在する怪獣は
            {
                setCustomId[0] = -1;    // ベースとして選択しない
            }
            else
            {
                setCustomId[0] = baseUk.KaijuId;
            }
        }
        //--------------

        if (setCustomId[0] >= 0) // 強化進化対象のベース
        {
            // Update fills userPowerCoreList after Reset cleared it; UpdateBaseData needs it for
            // the core bonus labels.
            SceneManager.sceneController.EnableLoading(827, 2, false);
            // こっちが終わるまで待つ。
            while (userPowerCoreList == null)
                yield return null;

            SceneManager.sceneController.DisableLoading(827);

            UpdateBaseData(baseUk); // ここで基礎データが得られてる

            // Selecting after UpdateBaseData grays out the base's own list entry and draws its
            // image in slot 0.
            SetSelected(0, true);
        }
        else
        {
            // Slot 0 holds -1 here, so SetSelected only clears any icon before ResetBaseKaiju
            // blanks the display.
            SetSelected(0, false);
            ResetBaseKaiju();
        }

        // Every material slot starts empty each time the base is loaded.
        int i = 1;
        while (i < customLen)
        {
            SetSelected(i, false);
            i++;
        }

        UpdateExeButton();
        if (PlayerPrefs.GetInt("TutorialCustom", 0) == 0)
            isTutorial = true;

        // Starts the cost-rate request whose status Update watches in order to fill
        // costRankRateList.
        SceneManager.ComManager.GetCostRankRateMasterList(null, false);
        SceneManager.sceneController.DisableLoading(179);
    }

    /// <summary>
    /// Blanks the base stats, exp bar, labels and background, and clears the current monster. It
    /// then re-enables every list entry except those still placed in a slot (ids above 0) and
    /// leaves level-max mode.
    /// </summary>
    private void ResetBaseKaiju()
    {
        baseStatus.SetStatus(0, new string[] { string.Empty, "0", "0", "0", "0", "0" }, 1, false);
        expSprite.fillAmount = 0;
        foreach (GameObject obj in expMaxObj)
        {
            obj.SetActive(false);
        }
        foreach (UILabel label in nowLabel)
        {
            label.text = string.Empty;
        }
        foreach (UILabel label in coreLabel)
        {
            label.text = string.Empty;
        }
        maxLabel.text = string.Empty;
        foreach (GameObject obj in arrowLabel)
        {
            obj.SetActive(false);
        }
        userDataScript.SetCurrentMonster(-1);

        baseShadow.gameObject.SetActive(false);
        baseBg.Set(false, 0);

        userDataScript.SetButtonEnableAll(true);
        // Materials still placed are disabled again so they cannot be picked twice.
        foreach (long id in setCustomId)
        {
            if (id > 0)
            {
                userDataScript.SetButtonEnable(id,false,0);
            }
        }

        userDataScript.DisableKaijuSS();

        isLevelMax = false;
    }

    /// <summary>
    /// Stores the tutorial's checkbox; SetMonsterData sets isTutorial only while this value is 0.
    /// </summary>
    public void CloseTutorialCustom()
    {
        PlayerPrefs.SetInt("TutorialCustom", tutoCustom.IsChecked ? 1 : 0);
    }

    /// <summary>
    /// Updates slot customIdx. Selecting disables the list entry for its id; slot 0 then draws the
    /// base image, and other slots start an icon coroutine. Clearing re-enables the entry, destroys
    /// the slot icon and sets the id to -1. Out-of-range indices do nothing.
    /// </summary>
    private void SetSelected(int customIdx, bool selected)
    {
        //--------------
        //First
        //--------------
        if (customIdx >= 0 && customIdx < customLen)
        {
            // This runs before the id is reset below, so a cleared slot re-enables the right list
            // entry.
            if (setCustomId[customIdx] >= 0)
            {
                userDataScript.SetButtonEnable(setCustomId[customIdx], !selected, 0); // 素材怪獣選択欄で怪獣が点灯する。怪獣ベース欄が暗い。
            }
            if (!selected) // 選択解除
            {
                if (customIcon[customIdx] != null)
                    Destroy(customIcon[customIdx]);

                customIcon[customIdx] = null;
                setCustomId[customIdx] = -1;
            }
            else if (setCustomId[customIdx] >= 0)
            {
                UserKaiju uk = userDataScript.GetUserMonster(setCustomId[customIdx]);
                if (customIdx >= 1)
                {
                    if (uk != null)
                    {
                        StartCoroutine(CreateKaijuIcon(customIdx, uk)); // 進化強化する怪獣のアイコンが設置される。
                    }
                }
                else
                {
                    Ixvorio.GProject.Client.Models.KaijuMaster km = userDataScript.CurrentKM;

                    if (km != null)
                    {
                        if (customIcon[customIdx] != null)                      // CreateKaijuIcon(idx, uk)で生んだオブジェクト
                            Destroy(customIcon[customIdx]);

                        // Slot 0 shows the base through SetKaijuSS with an awakened flag
                        // (AwakeCount of at least 1) instead of an icon.
                        userDataScript.SetKaijuSS(customObj[customIdx].transform, km, uk.AwakeCount >= 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places a material icon in slot idx. If userDataScript is already creating icons, a loading
    /// placeholder appears and the coroutine waits, then swaps in the real icon; otherwise the icon
    /// is created at once and stored by its callback.
    /// </summary>
    private IEnumerator CreateKaijuIcon(int idx, UserKaiju uk) // 進化強化する怪獣のアイコンが設置される。
    {
        if (uk == null)
            yield break;

        if (customIcon[idx] != null)
        {
            Destroy(customIcon[idx]);
            customIcon[idx] = null;
        }
        bool isWait = false;
        if (userDataScript.InIconCreate)
        {
            isWait = true;
            // The placeholder sits at the slot's origin at scale 1 until the real icon's callback
            // destroys it.
            customIcon[idx] = Instantiate(userDataScript.LoadingObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            customIcon[idx].SetActive(true);
            customIcon[idx].transform.parent = customObj[idx].transform;
            customIcon[idx].transform.SetLocalPosition(0, 0, 0);
            customIcon[idx].transform.SetLocalScale(1, 1, 1);
        }
        else
        {
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, customObj[idx], 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
            new Action<KaijuIcon2>((KaijuIcon2 icon) =>
            {
                customIcon[idx] = icon.gameObject;
                icon.SetPos(new Vector2(0, 0));
                icon.SetScale(new Vector2(1, 1));
            }));
        }

        while (userDataScript.InIconCreate)
        {
            yield return null;
        }
        if (isWait)
        {
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, customObj[idx], 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
            new Action<KaijuIcon2>((KaijuIcon2 icon) =>
            {
                // Kept hidden until positioned so it does not appear in the wrong place;
                // SetActiveAfterSetPos shows it again after the placeholder is destroyed.
                icon.SetActive(false);
                icon.SetPos(new Vector2(0, 0));
                icon.SetScale(new Vector2(1, 1));
                Destroy(customIcon[idx]);

                icon.SetActiveAfterSetPos(true);

                customIcon[idx] = icon.gameObject;
            }));
        }
    }

    /// <summary>
    /// Handles a tap on a slot: finds the slot by the clicked GameObject and empties it. Slot 0
    /// resets the whole base. A material slot in level-max mode recomputes which list entries may
    /// be chosen and re-runs the evolution-mode check. Sound, the delayed list rebuild and the
    /// button refresh run even when no slot matched.
    /// </summary>
    public void OnClickedCustom()
    {
        int idx = Array.IndexOf(customObj, UIButton.current.gameObject);
        
        if (idx >= 0 && idx < customLen)
        {
            SetSelected(idx, false);    // 中に入ってるやつ

            if (idx == 0)
            {
                ResetBaseKaiju();
            }
            else if (isLevelMax)
            {
                UserKaiju currentUk = userDataScript.CurrentUK;
                UserKaiju[] kaijus = userDataScript.UserMonsterDB;
                KaijuMaster[] kmList = userDataScript.MonsterDB;
                KaijuMaster currentKm = userDataScript.CurrentKM;

                UpdateUserKaijuEnable(kaijus, kmList, currentUk, currentKm);

                // UpdateUserKaijuEnable may enable kaiju that are still placed, so those are
                // disabled again.
                foreach (long id in setCustomId)
                {
                    if (id > 0)
                    {
                        userDataScript.SetButtonEnable(id, false, 0);
                    }
                }

                // 最大レベル時の素材チェック
                UpdateMaterialForLevelMax();
            }
        }
        SoundManager.Instance.PlaySE("10001");
        Invoke("UpdateParent", 0.1f);
        UpdateExeButton();
    }

    /// <summary>
    /// Sets the selectable state of every owned kaiju against the base. While the base's skills are
    /// not maxed, same character and same rank gives mode 1; otherwise same rank and level with a
    /// base rank of at most 5 gives mode 2; all others are disabled. Example: a rank-3 level-50
    /// base with maxed skills enables only rank-3 level-50 kaiju, with mode 2.
    /// </summary>
    private void UpdateUserKaijuEnable(UserKaiju[] kaijus, KaijuMaster[] kmList, UserKaiju baseUk, KaijuMaster baseKm)
    {
        bool isSkillMax = IsBaseKaijuSkillMax();

        foreach (UserKaiju uk in kaijus)
        {
            // First needs each owned kaiju's master id to be present in kmList.
            if (!isSkillMax && Enumerable.Where(kmList, (km) => (km.KaijuMasterId == uk.KaijuMasterId)).First().CharacterMasterId == baseKm.CharacterMasterId
                && uk.Rank == baseUk.Rank)
            {
                userDataScript.SetButtonEnable(uk.KaijuId, true, 1);
            }
            else if (uk.Rank == baseUk.Rank && uk.Level == baseUk.Level && baseUk.Rank <= 5)
            {
                userDataScript.SetButtonEnable(uk.KaijuId, true, 2);
            }
            else
            {
                userDataScript.SetButtonEnable(uk.KaijuId, false, 0);
            }
        }
    }

    /// <summary>
    /// Places the tapped list kaiju into the first empty slot, using the button's name as its kaiju
    /// id. Slot 0 becomes the base and shows its data. Other slots reject favorite, defence-deck
    /// and locked kaiju with a dialog. If every slot is full, nothing is placed.
    /// </summary>
    public void OnClickedMonster()
    {
        //--------------
        //First
        //--------------
        int i = 0;
        while (i < customLen)
        {
            // 空いている枠に怪獣を配置する。
            if (setCustomId[i] < 0)
            {
                // long.Parse throws on a non-numeric name, so list buttons must be named by kaiju
                // id.
                setCustomId[i] = long.Parse(UIButton.current.name); // UIにされている文字(怪獣ID)

                if (i == 0) // ベース怪獣であれば、
                {
                    userDataScript.SetCurrentMonster(setCustomId[i]);
                    UserKaiju uk = userDataScript.GetUserMonster(setCustomId[i]);
                    UpdateBaseData(uk); // ここで基礎値が表示される。
                }
                else// 素材怪獣だったら、
                {
                    // お気に入りは素材にできない
                    if (userDataScript.FavoriteUserKaijuId == setCustomId[i])
                    {
                        setCustomId[i] = -1;
                        DialogManager.ShowCommonDialogOneButton("選択エラー", "お気に入り怪獣は素材にできません。", null, null, true, "はい");
                        // These early returns skip the sound, list rebuild and button refresh
                        // after a rejected pick.
                        return;
                    }
                    // 防衛に設定されている怪獣は素材にできない
                    if (userDataScript.DefenceDeck != null && Enumerable.Any(userDataScript.DefenceDeck, (x)=> (x != null && x.KaijuId == setCustomId[i])))
                    {
                        setCustomId[i] = -1;
                        DialogManager.ShowCommonDialogOneButton("選択エラー", "防御パーティ編成中の怪獣は\n素材にできません。", null, null, true, "はい");
                        return;
                    }
                    // 保護されている怪獣
                    if (userDataScript.LockUserKaijuId != null && Enumerable.Any(userDataScript.LockUserKaijuId, (x) => (x == setCustomId[i])))
                    {
                        setCustomId[i] = -1;
                        DialogManager.ShowCommonDialogOneButton("選択エラー", "保護されている怪獣のため素材に使用できません。\n素材として使用するには詳細画面より保護を解除してください。", null, null, true, "はい");
                        return;
                    }
                }
                SetSelected(i, true);


                if (isLevelMax)
                {
                    // Counts slots with an id above 0, slot 0 included.
                    int filledSlots = 0;
                    foreach (long id in setCustomId)
                    {
                        if (id > 0)
                        {
                            filledSlots++;
                        }
                    }

                    // If evolution mode still holds and the number of materials is at least the
                    // base rank, the whole list is locked. Example: a rank-2 base plus two
                    // materials gives filledSlots 3, and 2 <= 3 - 1 holds.
                    if (!UpdateMaterialForLevelMax() && userDataScript.CurrentUK.Rank <= filledSlots - 1)
                    {
                        userDataScript.SetButtonEnableAll(false);
                    }
                }

                break;
            }
            i++;
        }
        //--------------
        //Final
        //--------------

        SoundManager.Instance.PlaySE("10001");
        Invoke("UpdateParent", 0.1f);
        UpdateExeButton();
    }

    /// <summary>
    /// Shows the base's level, attack, HP, defence, max level, core bonuses and exp bar. If any
    /// base data is missing, it only hides the base art and re-enables the list except placed
    /// materials. At max level it enters level-max mode, clears the material slots and filters the
    /// list through UpdateUserKaijuEnable.
    /// </summary>
    private void UpdateBaseData(UserKaiju baseUk)
    {
        KaijuMaster baseKm = userDataScript.CurrentKM;
        KaijuLevelMaster klm = userDataScript.CurrentKLM;
        CharacterMaster cm = userDataScript.CurrentCM;

        if (baseKm == null || baseUk == null || klm == null || cm == null)
        {
            baseShadow.gameObject.SetActive(false);
            baseBg.Set(false,0);

            userDataScript.SetButtonEnableAll(true);
            foreach (long id in setCustomId)
            {
                if (id > 0)
                {
                    userDataScript.SetButtonEnable(id, false, 0);
                }
            }
            return;
        }

        int[] status = SceneManager.SearchData.GetKaijuStatus(baseKm, klm);

        int pastExp = 0;
        if (baseUk.Level > 1)
        {
            // pastExp is the exp threshold of the previous level for the base's attribute; First
            // needs that row to exist.
            KaijuLevelMaster nowKLM = Enumerable.Where(userDataScript.MonsterLevelDB, (x) => (x.AttributeId == baseKm.AttributeId && x.Level == baseUk.Level - 1)).First();
            if (nowKLM != null)
            {
                pastExp = nowKLM.Exp;
            }
        }
        string level = baseUk.Level.ToString();
        string atk = status[0].ToString();
        string hp = status[1].ToString();
        string def = status[2].ToString();

        nowLabel[0].text = level;
        nowLabel[1].text = atk;
        nowLabel[2].text = hp;
        nowLabel[3].text = def;
        maxLabel.text = string.Format("(MAXLv.{0})", baseKm.MaxLevel);

        if (userPowerCoreList != null)
        {
            int[] plusRate = SceneManager.SearchData.GetPlusRatePowerCore(baseUk, Enumerable.ToDictionary(userPowerCoreList, (x) => (x.PowerCoreId)), coreMasterList,coreBonusPatMasterList);
            for (int i = 0; i < 3; i++)
            {
                // plusRate holds one percent per stat. Example: attack 1200 with rate 15 shows
                // (+180), and a rate of 0 leaves the label empty.
                coreLabel[i].text = plusRate[i] > 0 ? string.Format("(+{0})", status[i] * plusRate[i] / 100) : string.Empty;
            }
        }

        if (baseUk.Level >= baseKm.MaxLevel)
        {
            expSprite.fillAmount = 0;
            foreach (GameObject obj in expMaxObj)
            {
                obj.SetActive(true);
            }
            isLevelMax = true;
        }
        else
        {
            // Shows progress within the current level. Example: pastExp 1000, klm.Exp 1500 and Exp
            // 1200 give 200 / 500 = 0.4.
            expSprite.fillAmount = (float)(baseUk.Exp - pastExp) / (klm.Exp - pastExp);
            foreach (GameObject obj in expMaxObj)
            {
                obj.SetActive(false);
            }
            isLevelMax = false;
        }

        baseStatus.SetStatus(baseUk.Rank, new string[] { cm.CharacterName, baseUk.Exp.ToString(), level, atk, hp, def }, baseKm.ElementId, baseUk.AwakeCount > 0);
        baseShadow.gameObject.SetActive(true);
        baseShadow.ChangeIcon((Monster.ELEMENT)baseKm.ElementId);
        // The background is drawn only at max level, and UpdateExeButton treats its drawn state as
        // evolution mode.
        baseBg.Set(isLevelMax, baseUk.Rank);

        if (isLevelMax)
        {
            for (int i = 1; i < customLen; i++)
            {
                SetSelected(i, false);
            }
            UpdateExeButton();

            UserKaiju[] kaijus = userDataScript.UserMonsterDB;
            KaijuMaster[] kmList = userDataScript.MonsterDB;

            UpdateUserKaijuEnable(kaijus, kmList, baseUk, baseKm);
        }
    }

    /// <summary>
    /// At max level, decides between enhance and evolution and returns true for enhance. That
    /// happens when the base rank is above 5 or a placed material has the base's character without
    /// matching its rank and level. Otherwise it turns the background on, first clearing material
    /// slots and recomputing list states if it was off.
    /// </summary>
    private bool UpdateMaterialForLevelMax()
    {
        UserKaiju currentUk = userDataScript.CurrentUK;
        KaijuMaster currentKm = userDataScript.CurrentKM;
        UserKaiju[] kaijus = userDataScript.UserMonsterDB;
        KaijuMaster[] kmList = userDataScript.MonsterDB;

        bool isCheckParam = false;

        if (currentUk.Rank <= 5)
        {
            for (int idx = 1; idx < customLen; idx++)
            {
                if (setCustomId[idx] > 0)
                {
                    UserKaiju uk = Enumerable.Where(kaijus, (x) => x.KaijuId == setCustomId[idx]).First();
                    // A material matching the base's rank and level is skipped before the
                    // character test, so it never forces enhance mode.
                    if (uk.Rank == currentUk.Rank && uk.Level == currentUk.Level)
                    {
                        continue;
                    }
                    if (Enumerable.Where(kmList, (x) => (x.KaijuMasterId == uk.KaijuMasterId)).First().CharacterMasterId == currentKm.CharacterMasterId)
                    {
                        isCheckParam = true;
                        break;
                    }
                }
            }
        }
        else
        {
            isCheckParam = true;
        }

        if (isCheckParam)
        {
            baseBg.Set(false, 0);
        }
        else
        {
            bool isDraw = baseBg.IsDraw;
            if (!isDraw)
            {
                for (int i = 1; i < customLen; i++)
                {
                    SetSelected(i, false);
                }
                UpdateUserKaijuEnable(kaijus, kmList, currentUk, currentKm);
                foreach (long id in setCustomId)
                {
                    if (id > 0)
                    {
                        userDataScript.SetButtonEnable(id, false, 0);
                    }
                }
            }
            baseBg.Set(true, currentUk.Rank);
        }

        return isCheckParam;
    }

    /// <summary>
    /// Returns true when every unlocked skill of the base that has a skill id is at its master
    /// MaxLevel, and false when data is missing or any such skill is below max. One skill is
    /// unlocked by default, 2 once awakened, and 3 when AwakeRank is 5 or more. Example: AwakeCount
    /// 1 with AwakeRank 2 checks only Skill0 and Skill1.
    /// </summary>
    private bool IsBaseKaijuSkillMax()
    {
        UserKaiju baseUk = userDataScript.CurrentUK;
        KaijuMaster baseKm = userDataScript.CurrentKM;
        UserKaijuSkillLevel[] skills = userDataScript.UserKaijuSkillLevelList;

        if (baseUk == null || baseKm == null || skills == null)
        {
            return false;
        }

        IEnumerable<SkillListMaster> skl = userDataScript.SkillListMasterList.Where((x) => (x.SkillListMasterId == baseKm.SkillListId));
        if (skl == null || !skl.Any())
        {
            return false;
        }

        int unlockEnd = 1;
        if (baseUk.AwakeRank >= 5)
        {
            unlockEnd = 3;
        }
        else if (baseUk.AwakeCount > 0)
        {
            unlockEnd = 2;
        }

        SkillListMaster mSkl = skl.First();
        // Indexes skill status masters by id; ToDictionary needs those ids to be unique.
        Dictionary<long, SkillStatusMaster> sklLength = Enumerable.ToDictionary(userDataScript.SkillStatusMasterList, (x) => (x.SkillStatusMasterId));

        // First needs a skill-level row for the base's KaijuId.
        UserKaijuSkillLevel ukSkill = Enumerable.Where(skills, (x) => (x.UserKaijuId == baseUk.KaijuId)).First();
        if (mSkl.SkillId0 != null)
        {
            if (sklLength[(long)mSkl.SkillId0].MaxLevel > ukSkill.Skill0)
            {
                return false;
            }
        }

        if (unlockEnd <= 1)
        {
            return true;
        }

        if (mSkl.SkillId1 != null)
        {
            if (sklLength[(long)mSkl.SkillId1].MaxLevel > ukSkill.Skill1)
            {
                return false;
            }
        }

        if (unlockEnd <= 2)
        {
            return true;
        }

        if (mSkl.SkillId2 != null)
        {
            if (sklLength[(long)mSkl.SkillId2].MaxLevel > ukSkill.Skill2)
            {
                return false;
            }
        }

        if (unlockEnd <= 3)
        {
            return true;
        }

        if (mSkl.SkillId3 != null)
        {
            if (sklLength[(long)mSkl.SkillId3].MaxLevel > ukSkill.Skill3)
            {
                return false;
            }
        }

        if (unlockEnd <= 4)
        {
            return true;
        }

        if (mSkl.SkillId4 != null)
        {
            if (sklLength[(long)mSkl.SkillId4].MaxLevel > ukSkill.Skill4)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Enhance needs a base, the background off and at least one placed material. Evolve needs the
    /// background on and exactly Rank materials, each at the base's rank and its own max level; for
    /// example, a rank-3 base needs three max-level rank-3 materials. Either button is also
    /// disabled when its cost is 0 or above the user's money.
    /// </summary>
    private void UpdateExeButton()
    {
        bool isEnableCustom = true;
        bool isEnableEvolve = true;

        User user = SceneManager.ComManager.User;
        if (user == null)
        {
            isEnableCustom = false;
            isEnableEvolve = false;
        }
        UserKaiju baseUk = userDataScript.CurrentUK;
        KaijuMaster baseKm = userDataScript.CurrentKM;
        if (baseUk == null || baseKm == null)
        {
            isEnableCustom = false;
            isEnableEvolve = false;
        }

        if (isEnableCustom || isEnableEvolve)
        {
            if (setCustomId[0] < 0)
            {
                isEnableCustom = false;
                isEnableEvolve = false;
            }
            else
            {
                if (!baseBg.IsDraw)  // 強化の時
                {
                    isEnableEvolve = false;
                }
                else    // 進化の時
                {
                    isEnableCustom = false;
                }
            }
        }

        if (isEnableCustom || isEnableEvolve)   // 強化系OKならば、ここの分岐が実行される。
        {
            bool isSelected = false;
            int matCnt = 0;

            KaijuMaster[] monsterDB = userDataScript.MonsterDB;
            for (int i = 1; i < customLen; i++) // 強化の材料の数
            {
                if (setCustomId[i] >= 0)
                {
                    isSelected = true;
                    if (isEnableEvolve)
                    {
                        UserKaiju matUk = userDataScript.GetUserMonster(setCustomId[i]);
                        KaijuMaster matKm = Enumerable.Where(monsterDB, (x) => (x.KaijuMasterId == matUk.KaijuMasterId)).First();

                        // Any material of another rank or below its max level blocks evolution.
                        if (baseUk.Rank != matUk.Rank || matKm.MaxLevel > matUk.Level)
                        {
                            isEnableEvolve = false;
                        }
                    }
                    matCnt++;
                }
            }

            if (!isSelected)
            {
                isEnableCustom = false;
                isEnableEvolve = false;
            }
            else
            {
                if (isEnableEvolve && baseUk.Rank != matCnt)
                {
                    isEnableEvolve = false;
                }
            }
        }

        // Costs are computed even for disabled buttons, so the labels always show the current
        // totals.
        int[] cost = GetCost();

        // Button有効化
        exeButton[0].isEnabled = isEnableCustom;


        // 枠の色を灰色に変更
        UIWidget[] widgets = exeButton[0].GetComponentsInChildren<UIWidget>(true);

        //--------------
        if (!isEnableCustom)
        {
            
            // Gray frames mark a disabled button; white restores an enabled one.
            foreach (UIWidget widget in widgets)
            {
                widget.color = Color.gray;
            }

        }
        else
        {
            foreach (UIWidget widget in widgets)
            {
                widget.color = Color.white;
            }
        }
        //--------------
        exeButton[1].isEnabled = isEnableEvolve;

        //--------------
        UIWidget[] widgets2 = exeButton[1].GetComponentsInChildren<UIWidget>(true);
        //--------------
        if (!isEnableEvolve)
        {

            foreach (UIWidget widget in widgets2)
            {
                widget.color = Color.gray;
            }
        }
        else
        { 
            foreach(UIWidget widget in widgets2)
            {
                widget.color = Color.white;
            }
        }
        //--------------
       

        exeLabel[0].text = "強化     " + cost[0].ToString();
        exeLabel[1].text = "進化     " + cost[1].ToString();

        // With no user loaded, the money point counts as zero.
        long moneyPoint = user != null ? user.UserStatus.MoneyPoint : 0;

        for (int i = 0; i < 2; i++)
        {
            // A zero cost or a cost above the user's money disables the button after its color was
            // already set above.
            if (cost[i] <= 0 || moneyPoint < cost[i])
            {
                exeButton[i].isEnabled = false;

            }
        }
    }

    /// <summary>
    /// Returns [enhance, evolve]. Enhance is the rank's TrainingCostBase times the level rate over
    /// 100, plus each material's MaterialCostBase, rounded down to a hundred. Evolve is
    /// EvolutionCostBase times EvolutionCostRate over 10000, times 100. Both base costs stay 0 when
    /// costRankRateList or the base is missing.
    /// </summary>
    private int[] GetCost()
    {
        int[] cost = new int[2];
        if (costRankRateList != null)
        {
            UserKaiju baseUk = userDataScript.CurrentUK;
            KaijuMaster baseKm = userDataScript.CurrentKM;
            KaijuLevelMaster baseKlm = userDataScript.CurrentKLM;

            if (baseUk != null && baseKm != null && baseKlm != null)
            {
                Dictionary<int, CostRankRateMaster> data = Enumerable.Where(costRankRateList, (x) => (x.Rank == baseUk.Rank)).ToDictionary((x) => (x.Rank));
                if (data != null)
                {
                    KeyValuePair<int, CostRankRateMaster>[] costData = data.ToArray();
                    if (costData != null)
                    {
                        // Example: TrainingCostBase 1000 with rate 150 gives 1500; integer
                        // division drops any remainder.
                        cost[0] = costData[0].Value.TrainingCostBase * baseKlm.TrainingCostRate / 100;
                        // Example: 5000 * 250 = 1,250,000, / 10000 = 125, * 100 = 12500, so the
                        // result is always a multiple of 100.
                        cost[1] = costData[0].Value.EvolutionCostBase * baseKm.EvolutionCostRate / 10000 * 100;
                    }
                }
            }
        }
        UserKaiju[] kaijus = userDataScript.UserMonsterDB;
        KaijuMaster[] kms = userDataScript.MonsterDB;
        KaijuLevelMaster[] klms = userDataScript.MonsterLevelDB;
        long[] matId = GetMatId();

        if (kaijus.Length > 0 && kms.Length > 0 && klms.Length > 0 && matId.Length > 0)
        {
            Dictionary<long, UserKaiju> matUkDic = Enumerable.Where(kaijus, (x) => matId.Contains(x.KaijuId)).ToDictionary((x) => x.KaijuId);
            List<long> kmIdList = new List<long>();
            foreach (KeyValuePair<long, UserKaiju> kv in matUkDic)
            {
                kmIdList.Add(kv.Value.KaijuMasterId);
            }
            // MonsterDB is deduplicated by KaijuMasterId because the ToDictionary below rejects
            // duplicate keys.
            List<KaijuMaster> kmList = new List<KaijuMaster>();
            foreach (KaijuMaster data in kms)
            {
                if (!kmList.Any((x) => (x.KaijuMasterId == data.KaijuMasterId)))
                {
                    kmList.Add(data);
                }
            }     
            kmIdList = kmIdList.Distinct().ToList();
            Dictionary<long, KaijuMaster> matkmDic = Enumerable.Where(kmList, (x) => kmIdList.Contains(x.KaijuMasterId)).ToDictionary((x) => x.KaijuMasterId);
            // Each material's master must be in MonsterDB, or the dictionary lookup throws.
            foreach (long id in matId)
            {
                long kmId = matUkDic[id].KaijuMasterId;
                // Example: a base cost of 1500 plus materials of 230 and 340 gives 2070, which the
                // next step cuts to 2000.
                cost[0] += matkmDic[kmId].MaterialCostBase;
            }
            // 100未満は切り捨て
            cost[0] = cost[0] - (cost[0] % 100);
        }

        return cost;
    }

    /// <summary>
    /// Collects placed material ids from slot 1 onward in slot order, skipping empty slots.
    /// </summary>
    private long[] GetMatId()
    {
        List<long> matIdDynamic = new List<long>();
        for (int i = 1; i < customLen; i++)
        {
            if (setCustomId[i] >= 0) matIdDynamic.Add(setCustomId[i]);
        }

        long[] matId = new long[matIdDynamic.Count];
        for (int i = 0; i < matId.Length; i++)
        {
            matId[i] = matIdDynamic[i];
        }

        return matId;
    }

    /// <summary>
    /// Takes the material ids at click time and runs Custom or Evolve according to the clicked
    /// button's name. If any material carries a power core, a warning dialog always asks first;
    /// otherwise a final confirmation appears only when GetIsConf is true.
    /// </summary>
    public void OnClickedExe()
    {
        long[] matId = GetMatId();
        if (userDataScript.CheckSetPowerCore(matId))   // 能力コアがセットされた素材があればtrue
        {
            if (string.Compare(UIButton.current.name, "Custom") == 0)
            {
                DialogManager.Action onPress = () =>
                {
                    Custom(matId);
                };

                string str = "能力コアがセットされた怪獣が素材に含まれています。\n強化しますか？";
                str += "\n\n※素材の怪獣にセットされている能力コアは無くなりますのでご注意ください。";
                DialogManager.ShowCommonDialog("強化", str, onPress, null, null, true, "はい", "いいえ");
            }
            else if (string.Compare(UIButton.current.name, "Evolve") == 0)
            {
                DialogManager.Action ac = () =>   // 能力コアが素材に含まれているとき、ボタンが呼び出し
                {
                    Evolve(matId);
                };

                string str = "能力コアがセットされた怪獣が素材に含まれています。\n進化しますか？";
                str += "\n\n※素材の怪獣にセットされている能力コアは無くなりますのでご注意ください。";
                DialogManager.ShowCommonDialog("進化", str, ac, null, null, true, "はい", "いいえ");  // OKを押すと進化

                
            }
        }
        else  // 能力コアが素材に含まれていないとき、ボタンが呼び出し
        {
            if (string.Compare(UIButton.current.name, "Custom") == 0)   // 強化
            {// ------------------------------
                if (GetIsConf()) // 強化確認あり
                {
                    DialogManager.ShowCommonDialog("最終確認", "本当に強化してもよろしいですか？",
                        () =>
                    {
                        Custom(matId);
                    },
                    null, null, true, "はい", "いいえ");
                }
                else // 強化確認なし
                {
                    Custom(matId);
                }
            }
            else if (string.Compare(UIButton.current.name, "Evolve") == 0)  // 進化
            {
                if (GetIsConf())  // 進化確認あり
                {
                    DialogManager.ShowCommonDialog("最終確認", "本当に進化してもよろしいですか？", () =>
                    {
                        Evolve(matId);
                    },
                    null, null, true, "はい", "いいえ");
                }
                else // 進化確認オフ
                {
                    Evolve(matId);
                }
            }
            
        }
    }

    /// <summary>
    /// Records the base level and sets up the level-up animation from the current exp before the
    /// request, then asks userDataScript to enhance; the callback clears every placed material
    /// slot.
    /// </summary>
    private void Custom(long[] matId)
    {
        resultScript.StartLevel = userDataScript.CurrentUK.Level;   // ベースの怪獣のレベル。

        SetResultAnime();

        userDataScript.Custom(
            setCustomId[0], matId,
            () =>
            {
                for (int idx = 1; idx < customLen; idx++)
                {
                    if (setCustomId[idx] >= 0)
                    {
                        SetSelected(idx, false);
                    }
                }
            }
        );
    }

    private void Evolve(long[] matId)
    {
        UserKaiju uk = userDataScript.CurrentUK;

        if (uk == null)
            return;

        // Example: a rank-3 base shows only evolLevelEff[2].
        for (int i = 0; i < evolLevelEff.Count(); i++)
        {
            evolLevelEff[i].SetActive( i == uk.Rank - 1 );
        }

        // As in Custom, the placed material slots are cleared once userDataScript calls back.
        userDataScript.Evolve(
            setCustomId[0], matId,
            () =>
            {
                for (int idx = 1; idx < customLen; idx++) { 
                    if (setCustomId[idx] >= 0) { 
                        SetSelected(idx, false); 
                    } 
                }
            }
        );
    }

    /// <summary>
    /// Feeds the level-up animation the base's percent progress within its level, its level,
    /// attack, HP and defence, and whether it is at max level. Example: pastExp 1000, klm.Exp 1500
    /// and Exp 1250 give 250 * 100 / 500 = 50. At level 1 no previous row exists, so pastExp stays
    /// 0.
    /// </summary>
    private void SetResultAnime()
    {
        UserKaiju uk = userDataScript.CurrentUK;
        KaijuMaster km = userDataScript.CurrentKM;
        KaijuLevelMaster klm = userDataScript.CurrentKLM;

        IEnumerable<KaijuLevelMaster> p_klm = Enumerable.Where(userDataScript.MonsterLevelDB, (x) => (x.AttributeId == km.AttributeId && x.Level == uk.Level - 1));
        int pastExp = 0;

        if (p_klm != null && p_klm.Any())
        {
            pastExp = p_klm.First().Exp;
        }

        long percent = (uk.Exp - pastExp) * 100L / (klm.Exp - pastExp);
        int[] status = SceneManager.SearchData.GetKaijuStatus(km, klm);

        levelUpAnime.SetStart((int)percent, uk.Level, new int[] { status[0], status[1], status[2] }, km.MaxLevel == uk.Level);
    }


    /// <summary>
    /// Forces a list rebuild with the current sort choice, stores the dialog's indices and closes
    /// all open dialogs.
    /// </summary>
    public void OnClickSort()
    {
        UpdateParent(true);
        sortDialog.UpdateIdx();
        DialogManager.CloseAllDialog(true, false);
    }

    /// <summary>
    /// Reads the sort dialog's setting that makes OnClickedExe ask for final confirmation when no
    /// material carries a power core.
    /// </summary>
    public bool GetIsConf()
    {
        return sortDialog.IsConf;
    }
}
