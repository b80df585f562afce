/*
 * Fills the skill list for one player monster and runs its normal attack. Setup must run before
 * the dialog is shown. It sets a long tap on each skill icon to open the monster's detail dialog
 * and a normal tap to invoke that skill, and it points the attack button back at this dialog.
 * Pressing attack prepares the grader and spawns a charge effect tinted by element. It then chains
 * the catch effect into the grader's standby, switches the battle state and closes all dialogs.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;
using System;

public class SkillListDialog : Dialog2
{
    [SerializeField]
    private LongTapButton[] iconArray;

    [SerializeField]
    private UITexture[] iconTexArray;

    [SerializeField]
    private float detailDialogOpenTime;

    [SerializeField]
    private BattleController battleController;

    [SerializeField]
    private UIButton normalAttackButton;

    [SerializeField]
    private GameObject turnMarkPl;

    [SerializeField]
    private CatchWaitEffect catchEffect;

    [SerializeField]
    private Grader2AttackBtn gRader;

    [SerializeField]
    private UISprite elementIconSprite;

    [SerializeField]
    private UILabel kaijuNameLabel;

    [SerializeField]
    private GameObject noromalAttackOffObj;

    [SerializeField]
    private GameObject chargeEffectPref;

    [SerializeField]
    private Color[] effectColors;

    [SerializeField]
    private GameObject tutrialGuide;

    [SerializeField]
    private GameObject attackBtnEffectObj;

    [SerializeField]
    private UILabel[] notActiveSkillTurnLabels;

    [SerializeField]
    private GameObject[] activeSkillEffectObjs;

    [SerializeField]
    private GameObject[] notAactiveSkillEffectObjs;

    private Texture2D atlas;
    private Dictionary<string, Rect> uvMap;

    public override void Awake()
    {
        base.Awake();
        IsCloseOnTapBg = true;
    }

    private void SetIconTex(string fileName, int idx)
    {
        // An empty name leaves that slot's previous texture in place. Otherwise the UV rect is
        // looked up in the battle controller's atlas under "skill_" plus the name, e.g.
        // "skill_fire" for "fire".
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }

        iconTexArray[idx].mainTexture = battleController.Atlas;
        iconTexArray[idx].uvRect = battleController.UvMap[string.Format("skill_{0}", fileName)];
    }

    public void Setup(PlayerMonster m)
    {
        tutrialGuide.SetActive(false);
       
        // Icon, label and effect arrays are indexed in step with SkillArray, so each must be at
        // least as long as it.
        Skill[] skillArray = m.SkillArray;
        int c = 0;

        SkillListMaster mast = m.SkillList;

        SetIconTex(mast.SkillIconFileName0, 0);
        SetIconTex(mast.SkillIconFileName1, 1);
        SetIconTex(mast.SkillIconFileName2, 2);
        SetIconTex(mast.SkillIconFileName3, 3);
        SetIconTex(mast.SkillIconFileName4, 4);

        // c advances for null slots too, keeping icon slots aligned with skill slots.
        foreach (Skill sk in skillArray)
        {
            if (sk != null)
            {
                iconArray[c].ApparButton();
                iconArray[c].IsLongTap = false;
                iconArray[c].Setup(detailDialogOpenTime, m.OpenSkillDetailDialog);

                EventDelegate open = new EventDelegate(m, "InvokeSkillOnIconTap");
                open.parameters[0].obj = iconArray[c].gameObject;
                iconArray[c].SetNormalButtonAction(open);

                bool b = SkillManager.instance.CheckSkillCanInvoke(sk);
                // Shows the running standby counter when it is 0 or more, otherwise the skill's
                // base standby turn.
                notActiveSkillTurnLabels[c].text = string.Format("{0}", (sk.StandbyTurnCounter >= 0) ? sk.StandbyTurnCounter : sk.GetStandbyTurn());
                notAactiveSkillEffectObjs[c].SetActive(!b);
                activeSkillEffectObjs[c].SetActive(b);
            }
            else
            {
                iconArray[c].HideButton();
            }

            c++;
        }

        elementIconSprite.spriteName = SelectElementIconName(m.Element);
        kaijuNameLabel.text = m.MonsterName;

        // An inactive monster gets the disabled attack graphic. The method returns before the turn
        // mark and tutorial guide are set, so the guide stays hidden.
        if (!m.IsActive())
        {
            noromalAttackOffObj.SetActive(true);
            normalAttackButton.gameObject.SetActive(false);
            attackBtnEffectObj.SetActive(false);
            return;
        }

     
        noromalAttackOffObj.SetActive(false);
        normalAttackButton.gameObject.SetActive(true);
        attackBtnEffectObj.SetActive(true);

        EventDelegate alphaUnDisplay = new EventDelegate(this, "OnToucthNormalAttackButton");
        alphaUnDisplay.parameters[0].obj = m.gameObject;
        // Set replaces earlier onClick handlers, so repeated Setup calls do not stack attack
        // actions.
        EventDelegate.Set(normalAttackButton.onClick, alphaUnDisplay);

        SetTurnMarkPos(m);

        tutrialGuide.SetActive(BattleTutorialController.CheckTutrialEnable());
    }

    private string SelectElementIconName(Monster.ELEMENT element)
    {
        switch (element)
        {
            case Monster.ELEMENT.BERSERK:
                return "red";
            case Monster.ELEMENT.CAREFULLY:
                return "green";
            case Monster.ELEMENT.CUNNING:
                return "blue";
            case Monster.ELEMENT.NOBLE:
                return "yellow";
            case Monster.ELEMENT.WILD:
                return "purple";
        }

        // Any element outside the five cases yields an empty sprite name.
        return string.Empty;
    }

    private void SetTurnMarkPos(Monster m)
    {
        Transform ssObjTrf = m.SsObject.transform;
        if (ssObjTrf == null)
        {
            throw new NullReferenceException("ssObjTrf is Null");
        }

        Transform groundPart = ssObjTrf.GetComponentInChildren<Script_SpriteStudio_PartsRoot>().transform;

        if (groundPart == null)
        {
            throw new NullReferenceException("groundPart is Null");
        }

        Vector3 groundPos = groundPart.localPosition;
        // Scales the ground part's local position by the sprite object's scale and halves y:
        // groundPos (10, 40, 5) with scale (2, 2, 1) gives (20, 40, 5).
        Vector3 destPos = new Vector3(groundPos.x * ssObjTrf.localScale.x, groundPos.y * ssObjTrf.localScale.y * 0.5f, groundPos.z);
        turnMarkPl.GetComponent<MonsterStatusUI>().Activate(m.gameObject.transform, destPos);
    }

    public override void Close()
    {
        // Besides closing, resets the skill flag, hides the turn mark and makes the battle
        // controller re-check its state.
        base.Close();
        SkillManager.instance.ChangeOnSkill(false);
        turnMarkPl.SetActive(false);
        battleController.CheckState();
    }

    public void CloseWithNoFlagChange()
    {
        // Closes without those steps and removes this dialog from the manager's open-dialog list
        // itself.
        base.Close();
        DialogManager.RemoveDialogFromOpendDialogs(this);
    }

    public void OnToucthNormalAttackButton(GameObject monsterObj)
    {
        PlayerMonster playerMon = monsterObj.GetComponent<PlayerMonster>();
        Ixvorio.GProject.Client.Models.KaijuGwaveMaster m = playerMon.GWaveMaster;

        // Without a wave master the grader gets fixed fallback arguments.
        if (m == null)
        {
            gRader.Setup(1, 500f, 50f);
        }
        else
        {
            gRader.Setup(m);
        }

        SoundManager.Instance.PlaySE("30027", null);
        GameObject pref = ((GameObject)Instantiate(chargeEffectPref));
        Transform charge = pref.transform.Find("charge");
        Transform center = pref.transform.Find("center");
        // Both particle systems of the charge effect take the monster's element colour.
        charge.GetComponent<ParticleSystem>().startColor = SelectColor(playerMon.Element);
        center.GetComponent<ParticleSystem>().startColor = SelectColor(playerMon.Element);

        // Parented to the monster's UI at its local origin so the effect moves with it.
        pref.transform.parent = playerMon.Ui.gameObject.transform;
        pref.transform.localPosition = GameConst.VEC3_ZERO;
        pref.SetActive(true);

        // After a one-second delay the catch effect plays at the monster's original position, and
        // its finish callback puts the grader into standby.
        StartGRaderAction(playerMon, 1f);

        playerMon.Ui.SetMonsterActivateSign(false);
        battleController.currentActiveMonster = playerMon;
        // The battle then waits for the user's attack action, and every dialog, this one included,
        // is closed.
        BattleController.battleState = BattleController.BATTLE_STATE.WAITING_GWAVE_USER_ACTION;
        DialogManager.CloseAllDialog(true, false);
    }

    private Color SelectColor(Monster.ELEMENT element)
    {
        switch (element)
        {
            case Monster.ELEMENT.BERSERK:
                return effectColors[0];
            case Monster.ELEMENT.CAREFULLY:
                return effectColors[1];
            case Monster.ELEMENT.CUNNING:
                return effectColors[2];
            case Monster.ELEMENT.NOBLE:
                return effectColors[3];
            case Monster.ELEMENT.WILD:
                return effectColors[4];
        }

        // effectColors needs six entries; index 5 covers any other element.
        return effectColors[5];
    }

    private void StartGRaderAction(PlayerMonster actionMonster, float delay)
    {
        catchEffect.SetOnFinish(gRader.StandBy);
        catchEffect.SetUp(actionMonster.OrgPos, actionMonster.Element, delay);
    }
}
