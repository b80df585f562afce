/*
 * Controls the battle tutorial: it decides whether the tutorial is active from the user's tutorial
 * state and whether to show the intro dialog from two PlayerPrefs flags. It then locks or unlocks
 * the pause and auto buttons. The static flag stays true while the intro dialog is open, so other
 * code can check it.
 */
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class BattleTutorialController : MonoBehaviour
{
    [SerializeField]
    private Dialog2 tutorialDialog;

    [SerializeField]
    private UIButton pauseButton;

    [SerializeField]
    private UIButton autoButton;

    [SerializeField]
    private GameObject autoBtnNormalObj;

    [SerializeField]
    private GameObject pauseBtnNormalObj;

    [SerializeField]
    private GameObject autoBtnOffObj;

    [SerializeField]
    private GameObject pauseBtnOffObj;

    public static bool isOnBattleTutrialAction;

    /// <summary>
    /// Resets the static flag when a new controller wakes, so a value from an earlier battle does
    /// not carry over.
    /// </summary>
    public void Awake()
    {
        BattleTutorialController.isOnBattleTutrialAction = false;
    }

    /// <summary>
    /// Pause starts disabled in every battle until CheckAndStartTutrial runs. Auto is disabled only
    /// during the tutorial.
    /// </summary>
    public void Start()
    {
        this.pauseButton.isEnabled = false;
        if (BattleTutorialController.CheckTutrialEnable())
        {
            this.autoButton.isEnabled = false;
            this.autoBtnNormalObj.SetActive(false);
            this.autoBtnOffObj.SetActive(true);
        }
        DialogManager.AddDialog(this.tutorialDialog, false);
    }

    public void Update()
    {
    }

    /// <summary>
    /// The tutorial counts as active while the user's tutorial state is below 6.
    /// </summary>
    public static bool CheckTutrialEnable()
    {
        int tutorialState = SceneManager.ComManager.UserData.User.UserStatus.TutorialState;
        return tutorialState < 6;
    }

    public void CheckAndStartTutrial()
    {
        bool tutorialEnabled = BattleTutorialController.CheckTutrialEnable();
        // The dialog shows if "isBattleAccessed" is unset or zero, or if "isAccessedOn2.0" is not
        // positive.
        bool showDialog = PlayerPrefs.GetInt("isBattleAccessed", 0) <= 0;
        showDialog = (showDialog || !(PlayerPrefs.GetInt("isAccessedOn2.0", 0) > 0));
        BattleTutorialController.isOnBattleTutrialAction = showDialog;
        if (showDialog)
        {
            this.tutorialDialog.OnFinish = delegate ()
            {
                BattleTutorialController.isOnBattleTutrialAction = false;
            };
            DialogManager.ShowDialogAtName(this.tutorialDialog.DialogName, true, true);
        }
        this.pauseButton.isEnabled = !tutorialEnabled;
        this.pauseBtnNormalObj.SetActive(!tutorialEnabled);
        this.pauseBtnOffObj.SetActive(tutorialEnabled);
        // While auto mode is on, the auto button's current state is kept.
        if (Grader2AttackBtn.IsAutoMode)
        {
            return;
        }
        this.autoBtnNormalObj.SetActive(!tutorialEnabled);
        this.autoButton.isEnabled = !tutorialEnabled;
        this.autoBtnOffObj.SetActive(tutorialEnabled);
    }

    /// <summary>
    /// Sets only the "isBattleAccessed" flag.
    /// </summary>
    public void ClearTutrial()
    {
        PlayerPrefs.SetInt("isBattleAccessed", 1);
    }
}
