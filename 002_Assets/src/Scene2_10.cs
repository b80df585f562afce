/*
 * Shows the detail screen for one user kaiju. The caller sets CurrentUK, CurrentKM, CurrentKLM and
 * CurrentCM, and sets pvpController when coming from PVP or sceneScript otherwise. The next Update
 * fills every label once, and isStatusSet guards it; Reset clears the flag so the following frame
 * rebuilds everything. Master lists, favorite and lock ids and skill dictionaries are always read
 * from pvpController when it is set, otherwise from sceneScript. The favorite and lock handlers
 * send requests through SceneManager.ComManager and update the cached ids and buttons in the
 * callback. OnClickedSkill fills the skill labels for the pressed slot and opens the "SkillData"
 * dialog.
 */
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene2_10 : Scene
{
    public PvpController pvpController;

    /// <summary>
    /// PVPから来ている場合は null、2-2から来ている場合 = 2-2のオブジェクト
    /// </summary>
    public Scene2_2 sceneScript;
    
    /// <summary>
    /// 怪獣パラメータ表示制御
    /// </summary>
    public StatusDraw statusDraw;

    /// <summary>
    /// 立ち絵セットするオブジェクト
    /// </summary>
    public GameObject SSParentObj;

    /// <summary>
    /// お気に入りボタン
    /// </summary>
    public UIButton favoriteBtn;

    /// <summary>
    /// 鍵ボタン
    /// </summary>
    public UIButton lockBtn;

    /// <summary>
    /// 鍵アイコン
    /// </summary>
    public UISprite lockImage;

    /// <summary>
    /// 怪獣説明文表示用ラベル
    /// </summary>
    public UILabel kaijuDesc;

    /// <summary>
    /// スキルボタンオブジェクト（最大4個）
    /// </summary>
    public GameObject[] skillBtn;

    /// <summary>
    /// スキルデータセッターオブジェクト
    /// </summary>
    public SkillData skillData;

    #region raw

    /// <summary>
    /// スキル名
    /// </summary>
    public UILabel skillTitle;

    /// <summary>
    /// スキル説明文
    /// </summary>
    public UILabel skillBody;

    /// <summary>
    /// スキル発動ターン数
    /// </summary>
    public UILabel skillTurn;

    /// <summary>
    /// スキル持続時間
    /// </summary>
    public UILabel skillDuration;

    #endregion

    #region raw

    /// <summary>
    /// 経験値ゲージ
    /// </summary>
    public UISprite expSprite;

    /// <summary>
    /// 経験値Max時に表示するオブジェクト
    /// </summary>
    public GameObject[] expMaxObj;

    /// <summary>
    /// 矢印ラベルのオブジェクト
    /// </summary>
    public GameObject[] arrowLabel;

    /// <summary>
    /// 現状のステータス情報ラベル
    /// </summary>
    public UILabel[] nowLabel;
    
    /// <summary>
    /// 進化していたら表示するエフェクト
    /// </summary>
    public GameObject[] awakenAuras;
    
    #endregion

    /// <summary>
    /// ユーザー怪獣
    /// </summary>
    UserKaiju currentUk;

    /// <summary>
    /// 怪獣Master
    /// </summary>
    KaijuMaster currentKm;

    /// <summary>
    /// 怪獣レベルMaster
    /// </summary>
    KaijuLevelMaster currentKlm;

    /// <summary>
    /// キャラクターマスター
    /// </summary>
    CharacterMaster currentCm;

    /// <summary>
    /// 怪獣SSオブジェクト
    /// </summary>
    GameObject SSObj;

    /// <summary>
    /// Statusセット済み
    /// </summary>
    bool isStatusSet = false;

    /// <summary>
	/// 処理開始前初期化用関数
    /// </summary>
    public override void Awake()
    {

	}

    /// <summary>
	/// 初期化用関数
    /// </summary>
    public override void Start(){

	}
    
    /// <summary>
	/// 毎フレーム呼び出される関数
    /// </summary>
    public override void Update(){

        // The display is built at most once per Reset; nothing below runs again until Reset clears
        // the flag.
        if (isStatusSet == false)
        {
            var uk = currentUk;
            var km = currentKm;
            var klm = currentKlm;
            var cm = currentCm;

            // If any of the four inputs is missing, the scene changes to "2-13" and isStatusSet
            // stays false, so this check repeats on later frames.
            if (uk == null || km == null || klm == null || cm == null)
            {
                SceneManager.sceneController.SetScene("2-13", false);
                return;
            }
            
            // The six values are used in order as hp, atk, def, natk, slv and sdef.
            int[] status = SceneManager.SearchData.GetKaijuStatus(km, klm);

            // exp stays 0 at level 1, so the gauge is then measured from zero.
            int exp = 0;
            var lv = uk.Level.ToString();
            var hp = status[0].ToString();
            var atk = status[1].ToString();
            var def = status[2].ToString();
            var natk = status[3].ToString();
            var slv = status[4].ToString();
            var sdef = status[5].ToString();

            // "0" is what is shown when no matching gwave master is found.
            var gwaveHard = "0";
            
            var GwaveMaster = (pvpController != null) ? pvpController.KaijuGwaveMasterList.Where<KaijuGwaveMaster>(x => x.KaijuGwaveMasterId == km.KaijuGwaveMasterId).ToArray<KaijuGwaveMaster>() :
                    sceneScript.KaijuGwaveMasterList.Where<KaijuGwaveMaster>(x => x.KaijuGwaveMasterId == km.KaijuGwaveMasterId).ToArray<KaijuGwaveMaster>();
            if (GwaveMaster.Any())
            {
                // Only the first matching master's TypeId is used.
                gwaveHard = GetGwaveHard(GwaveMaster.First().TypeId);
            }

            var growType = GetGrowType(km.AttributeId);
            
            // Lvが1の時には過去分はなし
            if (uk.Level > 1)
            {
                // The previous level's Exp is the threshold already passed and becomes the lower
                // bound of the experience gauge.
                KaijuLevelMaster beforeKlm = (pvpController != null) ? pvpController.KaijuLevelMasterList.Where<KaijuLevelMaster>(x => x.AttributeId == km.AttributeId && x.Level == uk.Level - 1).First() :
                sceneScript.KaijuLevelMasterList.Where<KaijuLevelMaster>(x => x.AttributeId == km.AttributeId && x.Level == uk.Level - 1).First();
                if (beforeKlm != null) { exp = beforeKlm.Exp; }

                KaijuLevelMaster firstKlm = (pvpController != null) ? pvpController.KaijuLevelMasterList.Where<KaijuLevelMaster>(x => x.AttributeId == km.AttributeId && x.Level == 1).First() :
                sceneScript.KaijuLevelMasterList.Where<KaijuLevelMaster>(x => x.AttributeId == km.AttributeId && x.Level == 1).First();

                if (firstKlm != null)
                {
                    int[] firstStatus = SceneManager.SearchData.GetKaijuStatus(km, firstKlm);

                    // The current values go into nowLabel before the variables are overwritten
                    // with level-1 values. statusDraw then shows level 1, and nowLabel shows the
                    // current values with the arrows between them.
                    nowLabel[0].text = lv; nowLabel[1].text = hp; nowLabel[2].text = atk; nowLabel[3].text = def; nowLabel[4].text = natk; nowLabel[5].text = slv; nowLabel[6].text = sdef;

                    lv = firstKlm.Level.ToString();
                    hp = firstStatus[0].ToString();
                    atk = firstStatus[1].ToString();
                    def = firstStatus[2].ToString();
                    natk = firstStatus[3].ToString();
                    slv = firstStatus[4].ToString();
                    sdef = firstStatus[5].ToString();
                }

                foreach (GameObject obj in arrowLabel)
                {
                    obj.SetActive(true);
                }
            }
            else
            {
                // At level 1 there is no growth to show, so the current-value labels are cleared
                // and the arrows are hidden.
                foreach (var v in nowLabel)
                {
                    v.text = string.Empty;
                }

                foreach (GameObject obj in arrowLabel)
                {
                    obj.SetActive(false);
                }
            }

			// At or above the max level the gauge is emptied and the max markers are shown
			// instead.
			if (uk.Level >= km.MaxLevel) {
                
                expSprite.fillAmount = 0;

                foreach (GameObject obj in expMaxObj) {
                    obj.SetActive (true);
                }
            }
            else {
				// The fill is the progress between the previous and current level thresholds.
				// Example: previous Exp 100, klm.Exp 300 and uk.Exp 200 give (200-100)/(300-100) =
				// 0.5.
				expSprite.fillAmount = (float)(uk.Exp - exp) / (float)(klm.Exp - exp);

                foreach (GameObject obj in expMaxObj) {
                    obj.SetActive (false);
                }
            }
            
            // The array is positional: name, current exp, level, hp, atk, def, natk, grow type,
            // gwave rating, slv, sdef. The last argument is true once the kaiju has awakened at
            // least once.
            statusDraw.SetStatus(uk.Rank,
                new string[] { cm.CharacterName, uk.Exp.ToString(), lv, hp, atk, def, natk, growType, gwaveHard, slv, sdef }, km.ElementId, (uk.AwakeCount > 0));

            // The previous model is destroyed first, so a rebuild after Reset does not stack
            // models under SSParentObj.
            if (SSObj != null)
            {
                Destroy(SSObj);
            }

            // Auras are requested when AwakeCount is at least 1, matching the awakened flag passed
            // to statusDraw.
            SSObj = (pvpController != null) ? pvpController.GetKaijuSS(uk.KaijuMasterId, SSParentObj.transform, awakenAuras, uk.AwakeCount >= 1):
                sceneScript.GetKaijuSS(uk.KaijuMasterId, SSParentObj.transform, awakenAuras, uk.AwakeCount >= 1);

            // The master text holds a literal backslash followed by n, which is turned into a real
            // line break here.
            kaijuDesc.text = cm.Description.Replace("\\n", "\n");

            // お気に入りボタン選択中の判定
            if (((pvpController != null) ? pvpController.FavoriteUserKaijuId : sceneScript.FavoriteUserKaijuId) == uk.KaijuId)
            {
                // Disabled while this kaiju is already the favorite; a successful
                // OnClickedFavorite disables it the same way.
                favoriteBtn.isEnabled = false;
            }
            else
            {
                favoriteBtn.isEnabled = true;
            }

            // 鍵ボタン選択中の判定
            var lockKaijuId = (pvpController != null) ? pvpController.LockUserKaijuId : sceneScript.LockUserKaijuId;
            // A null lock list is treated as unlocked.
            if (lockKaijuId != null && lockKaijuId.Any(x => x == uk.KaijuId))
            {
                SetLockImage(true);
            }
            else
            {
                SetLockImage(false);
            }

            var skillListMasterList = (pvpController != null) ? pvpController.SkillListMasterList : sceneScript.SkillListMasterList;

            if (skillListMasterList != null)
            {
                // Selects the skill list entries for this kaiju master and the user's skill levels
                // for this kaiju.
                var sLM = (pvpController != null) ? pvpController.SkillListMasterList.Where<SkillListMaster>(x => x.SkillListMasterId == km.SkillListId).ToArray<SkillListMaster>() :
                    sceneScript.SkillListMasterList.Where<SkillListMaster>(x => x.SkillListMasterId == km.SkillListId).ToArray<SkillListMaster>();
                var skillLvMasterList = (pvpController != null) ? pvpController.UserKaijuList.UserKaijuSkillLevelList.Where<UserKaijuSkillLevel>(x => x.UserKaijuId == uk.KaijuId).ToArray<UserKaijuSkillLevel>() :
                    sceneScript.UserKaijuList.UserKaijuSkillLevelList.Where<UserKaijuSkillLevel>(x => x.UserKaijuId == uk.KaijuId).ToArray<UserKaijuSkillLevel>();

                // The skill panel is set only when both are found; otherwise skillData keeps
                // whatever it held before.
                if (sLM.Any() && skillLvMasterList.Any())
                {
                    // The fourth argument is 0 once AwakeCount has reached AwakeMax, otherwise 2
                    // when Rank is 5 or more, otherwise 1. Example: AwakeCount 1 and AwakeMax 1
                    // give 0 whatever the rank is.
                    skillData.Set(sLM.First(), (pvpController != null) ? pvpController.DownloadListMasterList.Values.ToArray() : sceneScript.DownloadListMasterList.Values.ToArray(),
                        uk.AwakeRank >= 5 ? 3 : uk.AwakeCount > 0 ? 2 : 1, //0が過去形態、1セカンド、2サード(EX15)、3ファイナル(EX30)
                        uk.AwakeCount >= km.AwakeMax ? 0 : uk.Rank >= 5 ? 2 : 1,
                        skillLvMasterList.First());
                }
            }

            // The flag is set only after the whole pass, so the early return above leaves it
            // false.
            isStatusSet = true;
        }
    }
    
    /// <summary>
    /// Maps the gwave TypeId to a rating: 2 or below gives 低め, 3 to 4 gives 普通, and anything higher
    /// gives 強め. Example: TypeId 5 gives 強め.
    /// </summary>
    private string GetGwaveHard(int typeId)
    {
        //　1:初級　2:上級　3:特級　4:ハンター　5:エリュー　6:EX追加ワーヴ

        if (typeId <= 2)
        {
            return "低め";
        }
        else if (typeId <= 4)
        {
            return "普通";
        }

        return "強め";
    }
    
    /// <summary>
    /// 属性の成長方式を取得
    /// </summary>
    /// <returns></returns>
    public static string GetGrowType(int attributeId)
    {
        // Only the last digit of attributeId decides the type. Example: 23 gives 3 and 防御型, while
        // 20 or 15 give an empty string. A negative id leaves a non-positive remainder and also
        // gives empty.
        int num = attributeId % 10;
        switch (num)
        {
            case 1:
                return "体力型";
            case 2:
                return "攻撃型";
            case 3:
                return "防御型";
            case 4:
                return "猛攻撃型";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// クラス情報初期化
    /// </summary>
    public override void Reset()
    {
        // Clearing the flag makes the next Update rebuild the whole display from the current
        // properties.
        isStatusSet = false;
    }

    /// <summary>
    /// お気に入りボタン選択時
    /// </summary>
    public void OnClickedFavorite()
    {
        var comManager = SceneManager.ComManager;
        // Returns silently when there is no communication manager or no selected kaiju.
        if (comManager == null || currentUk == null) return;
        
        // The cached favorite id and the button change only inside the callback, so the screen
        // changes only when the request reports back.
        comManager.SetFavoriteUserKaijuId(currentUk.KaijuId, (result) => {

            if (pvpController != null)
            {
                pvpController.FavoriteUserKaijuId = currentUk.KaijuId;
            }
            else
            {
                sceneScript.FavoriteUserKaijuId = currentUk.KaijuId;
            }
            favoriteBtn.isEnabled = false;
        });
        
    }

    /// <summary>
    /// 鍵ボタン選択時
    /// </summary>
    public void OnClickedLock()
    {
        var uk = currentUk;
        var lockUserKaijuId = (pvpController != null) ? pvpController.LockUserKaijuId : sceneScript.LockUserKaijuId;
        // With no lock list there is nothing to toggle, so no request and no loading indicator.
        if (uk == null || lockUserKaijuId == null)
        {
            return;
        }

        // The loading indicator is shown here and hidden with the same id in each callback.
        SceneManager.sceneController.EnableLoading(7961);
        
        //外すとき
        if (lockUserKaijuId.Any(x => x == uk.KaijuId))
        {
            // The API takes an array, so the single id is wrapped in a one-element array.
            SceneManager.ComManager.GameApi.DeleteLockKaiju(new long[] { uk.KaijuId }, (result) => {

                SceneManager.sceneController.DisableLoading(7961);

                if (pvpController != null)
                {
                    // The cached list is updated to match the server, so the next Update or click
                    // sees the new state.
                    pvpController.LockUserKaijuId.Remove(uk.KaijuId);
                }
                else
                {
                    sceneScript.LockUserKaijuId.Remove(uk.KaijuId);
                }
                SetLockImage(false);
            });
        }
        else
        {
            SceneManager.ComManager.GameApi.AddLockKaiju(new long[] { uk.KaijuId }, (result) =>
            {
                SceneManager.sceneController.DisableLoading(7961);

                if (pvpController != null)
                {
                    pvpController.LockUserKaijuId.Add(uk.KaijuId);
                }
                else
                {
                    sceneScript.LockUserKaijuId.Add(uk.KaijuId);
                }
                SetLockImage(true);
            });
        }
    }

    /// <summary>
    /// ロック時のスプライトセット
    /// </summary>
    /// <param name="isLock"></param>
    void SetLockImage(bool isLock)
    {
        if (isLock)
        {
            // The chained assignment gives the button's normal sprite and the icon the same sprite
            // name.
            lockBtn.normalSprite = lockImage.spriteName = "btn_protect_on";
        }
        else
        {
            lockBtn.normalSprite = lockImage.spriteName = "btn_protect_off";
        }
    }

    /// <summary>
    /// スキルボタン押下
    /// </summary>
    public void OnClickedSkill()
    {
        int skillSlotNum = 0;
        // Finds the index of the pressed button among skillBtn; if none matches, slot 0 is used.
        for (int i = 0; i < skillBtn.Length; i++)
        {
            // 押下されたボタンと同一オブジェクト
            if (skillBtn[i] == UIButton.current.gameObject)
            {
                skillSlotNum = i;
            }
        }

        // Masterの番号が割り振られている
        SkillListMaster SLM = skillData.SkillListMaster;
        // The skill list master comes from the last skillData.Set call made in Update.
        long skillId = skillData.GetSkillId(SLM, skillSlotNum); //skillDataのなかで扱ってるやつ（sceneScript参照）

        // マスターデータからスキルマスターを探し、スキルの属性で検索をかける
        SkillStatusMaster skillStatus = ((pvpController != null) ? pvpController.SkillStatusDic[skillId] : sceneScript.SkillStatusDic[skillId]);
        // maxLevel is used only to decide whether the level label reads MAX.
        int maxLevel = skillStatus.MaxLevel;
        
        // 現在のスキルLvを取得。Lvが0だったら空の文字列。Lvと最大Lvの数値が一致していたら最大Lv。それ以外はLvを数値そのままで表示
        int skillLevel = skillData.GetSkillLevel(skillSlotNum);
        // Example: level 0 gives an empty suffix, level 5 with max 5 gives " Lv.MAX", and level 3
        // gives " Lv.3".
        string lvString = skillLevel == 0 ? string.Empty : skillLevel == maxLevel ? " Lv.MAX" : " Lv." + skillLevel;

        // スキル詳細ラベル2種
        SkillLevelMaster lv = ((pvpController != null) ? pvpController.SkillLevelDic[string.Format("{0}-{1}", skillStatus.SkillAttributeId, skillLevel)] : sceneScript.SkillLevelDic[string.Format("{0}-{1}", skillStatus.SkillAttributeId, skillLevel)]);
        int duration = SceneManager.sceneManager.Comon.GetSkillDuration(skillStatus, lv);
        string skillStandTurn = string.Format("発動ターン数:{0}", SceneManager.sceneManager.Comon.GetSkillStandbyTurn(skillStatus, lv));
        // A duration of 0 is shown as "-" instead of a number.
        string skillActiveTurn = string.Format("持続ターン数:{0}", duration == 0 ? "-" : (string.Empty + duration));


        // 発生するスキル名/スキル詳細文/スキル発動ターン数/スキル持続時間
        skillTitle.text = skillData.GetSkillName(SLM, skillSlotNum) + lvString; //ラベルに対して左から順に反映させる
        // The name, detail and turn labels are filled before the dialog opens, so it shows this
        // slot's data.
        skillBody.text = skillData.GetSkillDetail(SLM, skillSlotNum);
        skillTurn.text = skillStandTurn;
        skillDuration.text = skillActiveTurn;

        // スキル詳細表示ダイアログ
        DialogManager.ShowDialogAtName("SkillData");
    }

    /// <summary>
    /// 現在選択している怪獣のユーザー怪獣
    /// </summary>
    public UserKaiju CurrentUK
    {
        get
        {
            return this.currentUk;
        }
        // The setters only store the value; the screen changes only after Reset clears isStatusSet
        // and Update runs again.
        set
        {
            this.currentUk = value;
        }
    }

    /// <summary>
    /// 現在選択している怪獣の怪獣マスター
    /// </summary>
    public KaijuMaster CurrentKM
    {
        get
        {
            return this.currentKm;
        }
        set
        {
            this.currentKm = value;
        }
    }

    /// <summary>
    /// 現在選択している怪獣の怪獣レベルマスター
    /// </summary>
    public KaijuLevelMaster CurrentKLM
    {
        get
        {
            return this.currentKlm;
        }
        set
        {
            this.currentKlm = value;
        }
    }

    /// <summary>
    /// 現在選択中のキャラクターマスター
    /// </summary>
    public CharacterMaster CurrentCM
    {
        get
        {
            return this.currentCm;
        }
        set
        {
            this.currentCm = value;
        }
    }
    
}
