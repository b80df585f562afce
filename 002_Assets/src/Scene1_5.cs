/*
 * Shows a kaiju's current status with no before/after comparison. Update waits until the user data
 * stops updating, then fills the status panel once, sets either the experience gauge or the
 * max-level markers, and calls SetKaijuSS under SSParentObj. Reset re-arms that fill and replays
 * the window slide; Release stops sound, closes dialogs and moves the window to local Y -500.
 */
using Ixvorio.GProject.Client.Models;
using System.Linq;

public class Scene1_5 : Scene
{
    public UserData_p1 userDataScript;
    public StatusDraw statusDraw;
    public UnityEngine.GameObject SSParentObj;
    public UISprite expSprite;
    public UnityEngine.GameObject[] expMaxObj;
    public TweenPosition windowTween;

    /// <summary>
    /// Set after one fill so Update does nothing more; Reset clears it.
    /// </summary>
    private bool isStatusSet;

    public override void Awake()
    {

    }

    public override void Start()
    {

    }

    public override void Update()
    {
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

            int[] status = SceneManager.SearchData.GetKaijuStatus(currentKM, currentKLM);

            // Every entry is a current value: name, experience, level, HP, attack, recovery.
            statusDraw.SetStatus(currentUK.Rank, 
                                 new string[] {
                                     currentCM.CharacterName,
                                     currentUK.Exp.ToString(),
                                     currentUK.Level.ToString(),
                                     status[0].ToString(),
                                     status[1].ToString(),
                                     status[2].ToString()
                                 },
                                 currentKM.ElementId,
                                 currentUK.AwakeCount > 0);

            //1レベルだったら初期値0固定
            int beforeExp = 0;

            // Level 1 keeps the gauge floor at 0, and higher levels use the previous level's
            // requirement.
            if (currentUK.Level > 1)
            {
                KaijuLevelMaster kaijuLevelNow = userDataScript.MonsterLevelDB.Where(x => x.AttributeId == currentKM.AttributeId && x.Level == (currentUK.Level - 1)).First();
                beforeExp = kaijuLevelNow != null ? kaijuLevelNow.Exp : 0;
            }

            //レベルが最大値に達していたら表示しないようにする
            if (currentUK.Level >= currentKM.MaxLevel)
            {
                // At max level the gauge is emptied and the expMaxObj markers are shown in its
                // place.
                expSprite.fillAmount = 0.0f;
                foreach (UnityEngine.GameObject obj in expMaxObj)
                {
                    obj.SetActive(true);
                }
            }
            else
            {
                // Fraction between the previous and current level's requirements; for example,
                // floor 100, target 300 and own 200 give 100/200 = 0.5.
                expSprite.fillAmount = (float)(currentUK.Exp - beforeExp) / (float)(currentKLM.Exp - beforeExp);
                foreach (UnityEngine.GameObject obj in expMaxObj)
                {
                    obj.SetActive(false);
                }
            }

            userDataScript.SetKaijuSS(SSParentObj.transform, currentKM, (currentUK.AwakeCount >= 1));

            isStatusSet = true;
        }
    }

    public override void Reset()
    {
        // Lets Update refill the panel on the next showing and replays the slide from the start.
        isStatusSet = false;
        windowTween.ResetToBeginning();
        windowTween.PlayForward();
    }

    public override void Release()
    {
        SoundManager.Instance.StopSE();
        DialogManager.CloseAllDialog(true);
        windowTween.transform.SetLocalPositionY(-500.0f);
    }

    public void OnClicked()
    {

    }
}
