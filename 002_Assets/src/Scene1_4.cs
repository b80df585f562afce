/*
 * Shows a kaiju's status after a level change, comparing the stats at a set start level with the
 * current ones. Update waits until the user data stops updating. It then fills the status panel,
 * arrows and current-value labels once, hands the gauge and new stats to the level-up animation,
 * and calls SetKaijuSS under SSParentObj. Reset re-arms that one-time fill and replays the window
 * slide. Release stops sound, closes dialogs and puts the start level back to 1, so StartLevel has
 * to be set again after each Release.
 */
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using System.Linq;

public class Scene1_4 : Scene
{
    public UserData_p1 userDataScript;
    public StatusDraw statusDraw;
    public UnityEngine.GameObject SSParentObj;
    public UISprite expSprite;
    public UnityEngine.GameObject[] arrowLabel;
    public UILabel[] nowLabel;//現在のレベル、HP、攻撃力、回復力を表示
    public TweenPosition windowTween;
    public LevelUpAnime levelUpAnime;
    public Dialog2 SkillUpDialog;
    public SkillLevelUpDialogInfo SkillUpInfo;
    public CheckSkillLevelUp checkSkillLevelUp;

    /// <summary>
    /// Set once the panel has been filled, so that Update does the work only one time per Reset.
    /// </summary>
    private bool isStatusSet;
    /// <summary>
    /// Keeps ShowSkillDialog from running more than once until Reset clears it.
    /// </summary>
    private bool isShowSkillDialog;

    /// <summary>
    /// Level the comparison starts from; it is set through StartLevel and put back to 1 by Release.
    /// </summary>
    private int startLevel = 1;

    public override void Awake()
    {

    }

    public override void Start()
    {
        // Registers the skill-up dialog with DialogManager once, when the scene starts.
        DialogManager.AddDialog(SkillUpDialog, false);
    }

    public override void Update()
    {
        // Polls every frame until the user data is no longer being updated; after one fill,
        // isStatusSet stops any further work.
        if (!isStatusSet && !userDataScript.InUpdate)
        {
            UserKaiju currentUK = userDataScript.CurrentUK;
            KaijuMaster currentKM = userDataScript.CurrentKM;
            KaijuLevelMaster currentKLM = userDataScript.CurrentKLM;
            CharacterMaster currentCM = userDataScript.CurrentCM;

            //休憩所で顔アイコンをクリックしてSS確認の時にデータがないかもしれない
            //その時は休憩所に戻す
            if (currentUK == null || currentKM == null || currentKLM == null || currentCM == null)
            {
                SceneManager.sceneController.SetScene("1", false);
                return;
            }

            // Index 0, 1 and 2 hold HP, attack and recovery, as the labels below read them.
            int[] status = SceneManager.SearchData.GetKaijuStatus(currentKM, currentKLM);

            int beforeExp = 0;
            // These defaults are the current values, and they stay as they are when the level
            // equals startLevel.
            string beforeLevel = currentUK.Level.ToString();
            string beforeHp = status[0].ToString();
            string beforeAtk = status[1].ToString();
            string beforeRec = status[2].ToString();

            //開始レベルと同じなら変化がない
            if (currentUK.Level != startLevel)
            {
                KaijuLevelMaster kaijuLevelBefore = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == currentKM.AttributeId && x.Level == (currentUK.Level - 1)).First();
                if (kaijuLevelBefore != null)
                {
                    beforeExp = kaijuLevelBefore.Exp;
                }

                // The before column shows the stats at the start level; for example, with start 3
                // and now 5, level 3's values appear with the arrows shown.
                KaijuLevelMaster kaijuLevelBefore2 = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == currentKM.AttributeId && x.Level == startLevel).First();
                if (kaijuLevelBefore2 != null)
                {
                    int[] prevStatus = SceneManager.SearchData.GetKaijuStatus(currentKM, kaijuLevelBefore2);
                    beforeLevel = kaijuLevelBefore2.Level.ToString();
                    beforeHp = prevStatus[0].ToString();
                    beforeAtk = prevStatus[1].ToString();
                    beforeRec = prevStatus[2].ToString();
                }
                foreach (UnityEngine.GameObject obj in arrowLabel)
                {
                    obj.SetActive(true);
                }
            }
            else
            {
                //変化ないのでラベルを削除
                foreach (UILabel label in nowLabel)
                {
                    // With no change the current-value labels are blanked, so only the before
                    // column, which then holds the current values, is shown.
                    label.text = string.Empty;
                }
                foreach (UnityEngine.GameObject obj in arrowLabel)
                {
                    obj.SetActive(false);
                }
            }

            // At max level the gauge sprite is emptied here, while SetResultAnime still passes 100
            // to the animation.
            if (currentUK.Level >= currentKM.MaxLevel)
            {
                expSprite.fillAmount = 0.0f;
            }

            // The array order is name, experience, level, HP, attack, recovery; the last argument
            // is true once the kaiju has awakened at least once.
            statusDraw.SetStatus(currentUK.Rank,
                                 new string[] {
                                     currentCM.CharacterName,
                                     currentUK.Exp.ToString(),
                                     beforeLevel,
                                     beforeHp,
                                     beforeAtk,
                                     beforeRec
                                 },
                                 currentKM.ElementId,
                                 currentUK.AwakeCount > 0);

            SetResultAnime();

            userDataScript.SetKaijuSS(SSParentObj.transform, currentKM, (currentUK.AwakeCount >= 1));

            isStatusSet = true;
        }
    }

    /// <summary>
    /// Gives the animation its end state: the gauge percent within the current level, the level,
    /// and the three current stats.
    /// </summary>
    private void SetResultAnime()
    {
        UserKaiju currentUK = userDataScript.CurrentUK;
        KaijuMaster currentKM = userDataScript.CurrentKM;
        KaijuLevelMaster currentKLM = userDataScript.CurrentKLM;

        //現在のレベルの必要経験値から-1レベルの必要経験値引いた値が現在のゲージ加算分
        var befKLM = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == currentKM.AttributeId && x.Level == (currentUK.Level - 1));
        // Holds the requirement of the previous level, and stays 0 when no row matches.
        int befExp = 0;
        if (befKLM != null && befKLM.Any())
        {
            befExp = befKLM.First().Exp;
        }

        // Percent of the way from the previous level's requirement to this one's; for example,
        // previous 100, this 300 and own 200 give 100*100/200 = 50, computed in long.
        long expRate = ((currentUK.Exp - befExp) * 100L) / (currentKLM.Exp - befExp);

        int[] status = SceneManager.SearchData.GetKaijuStatus(currentKM, currentKLM);

        //満タンならゲージを100に
        if (currentUK.Level >= currentKM.MaxLevel)
        {
            expRate = 100;
        }

        levelUpAnime.SetEnd((int)expRate, currentUK.Level, new int[] { status[0], status[1], status[2]});
    }

    public override void Reset()
    {
        // Clearing both flags lets Update refill the panel and ShowSkillDialog run again on the
        // next showing.
        isStatusSet = false;
        isShowSkillDialog = false;
        checkSkillLevelUp.scb.enabled = false;
        // Replays the window tween from its start.
        windowTween.ResetToBeginning();
        windowTween.PlayForward();
    }

    public override void Release()
    {
        SoundManager.Instance.StopSE();
        DialogManager.CloseAllDialog(true);
        windowTween.transform.SetLocalPositionY(-500.0f);

        // If StartLevel is not set before the next showing, the comparison runs against level 1.
        startLevel = 1;
    }

    public void OnClicked()
    {

    }

    /// <summary>
    /// Write-only; Update reads the stored value to choose the before values.
    /// </summary>
    public int StartLevel
    {
        set
        {
            startLevel = value;
        }
    }

    public void ShowSkillDialog()
    {
        // Runs once per Reset: it turns on checkSkillLevelUp.scb and, only when the training
        // result reports a skill level-up, passes the before/after levels and position to
        // SkillUpInfo.
        if (isShowSkillDialog) return;

        isShowSkillDialog = true;
        checkSkillLevelUp.scb.enabled = true;

        TrainingResult result = userDataScript.trainRes.TrainingResult;

        if (result.IsSkillLevelUp)
        {
            SkillUpInfo.SetSkillLevelUpData(result.SkillLevelBeforeAfter, result.SkillUpPos, userDataScript);
        }
    }
}
