/*
 * Shows a queue of skill level-up results, one dialog at a time. SetSkillLevelUpData stores two
 * parallel lists (level changes as "before-after" strings and skill slot positions) together with
 * the user data, then calls SetData. SetData reads the head of both lists and resolves the skill
 * through the current kaiju's skill list master. It fills the name, description, level labels and
 * turn-change messages, removes the head entries and opens the dialog. OnClickClose closes the
 * dialog and calls SetData again while entries remain, so both lists are consumed in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class SkillLevelUpDialogInfo : MonoBehaviour {
    public GameObject SkillLevelUp;
    public GameObject SkillLevelMax;

    public UILabel LvBeforeLabel;
    public UILabel LvAfterLabel;
    public UILabel LvMaxLabel;

    public UILabel SkillNameLabel;
    public UILabel SkillDescriptionLabel;

    public UILabel SkillTrunLabel;
    public UILabel SkillDurationLabel;

    /// <summary>
    /// Each SkillLevelList entry is "before-after", e.g. "3-4", and SkillPosList holds the slot
    /// index (0 to 4) for the entry at the same index. The caller's list objects are kept, so the
    /// removals in SetData also shrink them.
    /// </summary>
    List<string> SkillLevelList;
    List<int> SkillPosList;

    KaijuMaster kaijuMaster;
    UserData_p1 userDataScript;

    // スキルレベルアップ
    void AssignSkillLevelUp(int before, int after) {
        // Switches to the level-up panel and hides the max-level panel, so the two panels are
        // never both active.
        SkillLevelUp.SetActive(true);
        SkillLevelMax.SetActive(false);
        LvBeforeLabel.text = "" + before;
        LvAfterLabel.text = "" + after;
    }
    // スキルレベルアップ MaxLevel
    void AssignSkillLevelMax(int after) {
        SkillLevelUp.SetActive(false);
        SkillLevelMax.SetActive(true);
        LvMaxLabel.text = "" + after;
    }
    void SetText(string skillName, string skillDescription) {
        SkillNameLabel.text = skillName;
        SkillDescriptionLabel.text = skillDescription;
    }
    void SetUpText(SkillSet skillSet)
    {
        // The SkillLevelDic key joins the attribute id and a level with a hyphen: attribute 2 with
        // before level 3 gives "2-3". The value found is what the duration and standby-turn
        // lookups take, and a missing key throws KeyNotFoundException.
        var beforeLv = userDataScript.SkillLevelDic[string.Format("{0}-{1}", skillSet.SkillStatusMaster.SkillAttributeId, skillSet.before)];
        var BeforeSkillDurationValue = SceneManager.sceneManager.Comon.GetSkillDuration(skillSet.SkillStatusMaster, beforeLv);
        var BeforeSkillStandbyTurnValue = SceneManager.sceneManager.Comon.GetSkillStandbyTurn(skillSet.SkillStatusMaster, beforeLv);

        var nextLv = userDataScript.SkillLevelDic[string.Format("{0}-{1}", skillSet.SkillStatusMaster.SkillAttributeId, skillSet.after)];
        var NextSkillDurationValue = SceneManager.sceneManager.Comon.GetSkillDuration(skillSet.SkillStatusMaster, nextLv);
        var NextSkillStandbyTurnValue = SceneManager.sceneManager.Comon.GetSkillStandbyTurn(skillSet.SkillStatusMaster, nextLv);

        // The messages appear only when duration grows or standby turns shrink. Otherwise they are
        // set to empty, so text from an earlier entry in the queue does not remain.
        SkillDurationLabel.text = NextSkillDurationValue > BeforeSkillDurationValue ? "持続ターン数が伸びました！" : string.Empty;
        SkillTrunLabel.text = NextSkillStandbyTurnValue < BeforeSkillStandbyTurnValue ? "発動ターン数が短くなりました！" : string.Empty;

    }
    /// <summary>
    /// Holds one skill's display text, its id and max level, the old and new levels, and its status
    /// master for the turn comparisons.
    /// </summary>
    class SkillSet{
        public string Name;
        public string Description;
        public long skillId;
        public int maxLevel;

        public int before;
        public int after;

        public SkillStatusMaster SkillStatusMaster;

        public SkillSet(string n, string d, long id, int maxlevel, int b, int a, SkillStatusMaster ssm)
        {
            Name = n;
            Description = d;
            skillId = id;
            maxLevel = maxlevel;
            before = b;
            after = a;
            SkillStatusMaster = ssm;
        }
    }

    internal void SetSkillLevelUpData(List<string> skillLevel, List<int> pos, UserData_p1 ud)
    {
        kaijuMaster = ud.CurrentKM;
        SkillLevelList = skillLevel;
        SkillPosList = pos;
        userDataScript = ud;
        SetData();
    }
    void SetData()
    {
        // Picks the skill list master whose id matches the current kaiju's SkillListId.
        var skillListMaster = userDataScript.SkillListMasterList
            .Where(x => x.SkillListMasterId == kaijuMaster.SkillListId)
            .FirstOrDefault();

        // Always uses the head entries of both lists. GetSkillStatus returns null for a position
        // outside 0 to 4.
        var skillSet = GetSkillStatus(skillListMaster, SkillPosList.First(), SkillLevelList.First());
        SetText(skillSet.Name, skillSet.Description);
        SetUpText(skillSet);

        // With maxLevel 10, an after level of 10 shows the max panel with "10". An after level of
        // 9 shows the before and after levels instead.
        if (skillSet.maxLevel == skillSet.after)
        {
            AssignSkillLevelMax(skillSet.after);
        }
        else
        {
            AssignSkillLevelUp(skillSet.before, skillSet.after);
        }

        // The head entries are removed only after display, so the next SetData call moves on to
        // the following result.
        SkillLevelList.RemoveAt(0);
        SkillPosList.RemoveAt(0);
        DialogManager.ShowDialogAtName(this.gameObject.name, true, true);
    }

    SkillSet GetSkillStatus(SkillListMaster skillList, int pos, string ba)
    {
        var skillStatusDic = userDataScript.SkillStatusDic;
        // Given "3-4", the split yields before level 3 and after level 4.
        string[] beforeAfter = ba.Split('-');

        int beforeLevel = int.Parse(beforeAfter[0]);
        int afterLevel = int.Parse(beforeAfter[1]);

        switch (pos)
        {
            case 0:
                // A null id for this slot opens the common connection-error dialog, whose callback
                // moves to scene "6".
                if (skillList.SkillId0 == null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
                // The slot's id is used as the key into SkillStatusDic for both the max level and
                // the status master. Slots 1 to 4 below follow the same pattern with their own
                // fields.
                return new SkillSet(skillList.SkillName0, skillList.SkillDetail0, (long)skillList.SkillId0, skillStatusDic[(long)skillList.SkillId0].MaxLevel,
                    beforeLevel, afterLevel, skillStatusDic[(long)skillList.SkillId0]);
            case 1:
                if (skillList.SkillId1 == null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
                return new SkillSet(skillList.SkillName1, skillList.SkillDetail1, (long)skillList.SkillId1, skillStatusDic[(long)skillList.SkillId1].MaxLevel,
                    beforeLevel, afterLevel, skillStatusDic[(long)skillList.SkillId1]);
            case 2:
                if (skillList.SkillId2 == null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
                return new SkillSet(skillList.SkillName2, skillList.SkillDetail2, (long)skillList.SkillId2, skillStatusDic[(long)skillList.SkillId2].MaxLevel,
                    beforeLevel, afterLevel, skillStatusDic[(long)skillList.SkillId2]);
            case 3:
                if (skillList.SkillId3 == null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
                return new SkillSet(skillList.SkillName3, skillList.SkillDetail3, (long)skillList.SkillId3, skillStatusDic[(long)skillList.SkillId3].MaxLevel,
                    beforeLevel, afterLevel, skillStatusDic[(long)skillList.SkillId3]);
            case 4:
                if (skillList.SkillId4 == null)
                {
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.SetNextScene("6");
                    });
                }
                return new SkillSet(skillList.SkillName4, skillList.SkillDetail4, (long)skillList.SkillId4, skillStatusDic[(long)skillList.SkillId4].MaxLevel,
                        beforeLevel, afterLevel, skillStatusDic[(long)skillList.SkillId4]);
            // Any position other than 0 to 4 returns null.
            default:
                return null;
        }
    }

    /// <summary>
    /// Closes the current dialog first, then opens it again with the next queued result if one is
    /// left.
    /// </summary>
    public void OnClickClose() {
        DialogManager.CloseDialogAtName(this.gameObject.name, true);

        // 残っているスキルも有れば次も表示
        if (SkillPosList.Count > 0) {
            SetData();
        }
    }
}
