/*
 * Shows one skill set on screen: a name label, a row of icon textures and a comment label. Set
 * takes the skill master record and the download list. It turns on one icon per usable skill and
 * asks the parent AssetBundleDownloader to fetch each icon texture. IsSet becomes true once every
 * requested callback has returned. The Get* helpers map an index to the matching numbered field
 * (0–4) of SkillListMaster or UserKaijuSkillLevel.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using System;

public class SkillData : MonoBehaviour
{
    /*
     * public
     */
    // スキルの名称欄
    public UILabel skillName;
    // スキルアイコン欄
    public UITexture[] skillIcon;
    // スキルの説明欄
    public UILabel skillComment;
    /*
     * private
     */
    // サーバーから取得したスキル情報
    private SkillListMaster skillListMaster;
    // サーバーから取得したスキルレベル情報
    private UserKaijuSkillLevel userKaijuSkillLevel;
    // データのセットが終了したかフラグ
    private bool isSet;

    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// DeckEditSceneより呼ばれ、表示データを決定する
    /// </summary>
    /// <returns>アイコン画像処理に失敗した場合はfalse</returns>
    public bool Set(SkillListMaster slm, DownloadList2Master[] dlm, int useSkillNum, int awakeSkillNum = 0, UserKaijuSkillLevel usl = null)
    {
        // Returns before any field is changed, so the previous data stays in place.
        if (slm == null)
        {
            return false;
        }
        // 情報を記録
        skillListMaster = slm;
        // レベル情報を記録
        userKaijuSkillLevel = usl;
        // スキルコメント欄の設定
        int len = Mathf.Min(GetSkillLength(skillListMaster), useSkillNum + awakeSkillNum);
        // The comment label always shows the detail of skill 0, whatever the other indexes are.
        if (skillComment != null)
        {
            skillComment.text = GetSkillDetail(skillListMaster, 0);
        }
        // 念のためフラグを降ろす
        if (len > 0)
        {
            isSet = false;
        }
        // The download callbacks below capture and share this count, so it tracks completed loads
        // across all icons of this call.
        int count = 0;
        // len is capped by the skills actually defined. Example: 3 skills defined, useSkillNum 2,
        // awakeSkillNum 2 gives min(3, 4) = 3.
        for (int i = 0; i < len; i++)
        {
            skillIcon[i].gameObject.SetActive(true);

            // An icon whose parent has no UIButton is shown, but no texture is requested and no
            // tint is set for it.
            UIButton uibtn = skillIcon[i].transform.parent.GetComponent<UIButton>();
            if (uibtn != null)
            {
                string sn = "skill_" + GetSkillIconFileName(skillListMaster, i);
                // Looks for a download entry whose DlcId is "skill_" followed by the icon file
                // name.
                DownloadList2Master dlm_skill = dlm.FirstOrDefault(x => x.DlcId == sn);
                // With no matching entry, a connection-error dialog opens and its callback moves
                // to the TITLE scene. Set returns false right away, so later icons are not
                // processed and unused icons are not hidden.
                if (dlm_skill == null)
                {
                    SceneManager.sceneController.DisableLoading(true);
                    DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
                    {
                        SceneManager.sceneController.DisableLoading(true);
                        SceneManager.sceneController.SetNextScene(((int)SceneType.TITLE).ToString());
                    }
                    );
                    return false;
                }
                // Copied into a local so each callback writes to its own icon, not to skillIcon at
                // the final loop index.
                UITexture iconTex = skillIcon[i];
                GetComponentInParent<AssetBundleDownloader>().GetTextureIcon(dlm_skill.DlcId, dlm_skill.DlcVersion, dlm_skill.FileType,
                        (Texture res) =>
                        {
                            iconTex.mainTexture = res;
                            count++;
                            // Completion is counted, not ordered. isSet turns true when the len-th
                            // callback fires, in any order.
                            if (count >= len) isSet = true;
                        }
                    );
                // The first useSkillNum icons are shown at full color. Icons past that, counted
                // against awakeSkillNum, are dimmed to 0.4 grey. Example: useSkillNum 2 and len 3
                // dims only icon 2.
                if (i < useSkillNum)
                {
                    uibtn.hover = uibtn.defaultColor = skillIcon[i].color = new Color(1, 1, 1);
                }
                else
                {
                    uibtn.hover = uibtn.defaultColor = skillIcon[i].color = new Color(0.4f, 0.4f, 0.4f);
                }
            }
        }
        // Hides the icon slots past len, so a shorter skill list does not leave old icons visible.
        for (int i = len; i < skillIcon.Length; i++)
        {
            skillIcon[i].gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Throws InvalidOperationException when the selected slot has no id. Returns 0 when idx
    /// matches no SkillNo case.
    /// </summary>
    public long GetSkillId(SkillListMaster slm, int idx)
    {
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                if (!slm.SkillId0.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillId0.Value;
            case (int)SkillNo.Skill1:
                if (!slm.SkillId1.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillId1.Value;
            case (int)SkillNo.Skill2:
                if (!slm.SkillId2.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillId2.Value;
            case (int)SkillNo.Skill3:
                if (!slm.SkillId3.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillId3.Value;
            case (int)SkillNo.Skill4:
                if (!slm.SkillId4.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillId4.Value;
        }
        return 0;
    }

    /// <summary>
    /// Returns null when idx matches no SkillNo case. GetSkillDetail and GetSkillIconFileName do
    /// the same.
    /// </summary>
    public string GetSkillName(SkillListMaster slm, int idx)
    {
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                return slm.SkillName0;
            case (int)SkillNo.Skill1:
                return slm.SkillName1;
            case (int)SkillNo.Skill2:
                return slm.SkillName2;
            case (int)SkillNo.Skill3:
                return slm.SkillName3;
            case (int)SkillNo.Skill4:
                return slm.SkillName4;
        }
        return null;
    }

    public string GetSkillDetail(SkillListMaster slm, int idx)
    {
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                return slm.SkillDetail0;
            case (int)SkillNo.Skill1:
                return slm.SkillDetail1;
            case (int)SkillNo.Skill2:
                return slm.SkillDetail2;
            case (int)SkillNo.Skill3:
                return slm.SkillDetail3;
            case (int)SkillNo.Skill4:
                return slm.SkillDetail4;
        }
        return null;
    }

    public string GetSkillIconFileName(SkillListMaster slm, int idx)
    {
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                return slm.SkillIconFileName0;
            case (int)SkillNo.Skill1:
                return slm.SkillIconFileName1;
            case (int)SkillNo.Skill2:
                return slm.SkillIconFileName2;
            case (int)SkillNo.Skill3:
                return slm.SkillIconFileName3;
            case (int)SkillNo.Skill4:
                return slm.SkillIconFileName4;
        }
        return null;
    }

    /// <summary>
    /// Same rule as GetSkillId: throws when the selected slot is empty and returns 0 for an idx
    /// outside the cases.
    /// </summary>
    public long GetSkillEffectMasterId(SkillListMaster slm, int idx)
    {
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                if (!slm.SkillEffectMasterId0.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillEffectMasterId0.Value;
            case (int)SkillNo.Skill1:
                if (!slm.SkillEffectMasterId1.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillEffectMasterId1.Value;
            case (int)SkillNo.Skill2:
                if (!slm.SkillEffectMasterId2.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillEffectMasterId2.Value;
            case (int)SkillNo.Skill3:
                if (!slm.SkillEffectMasterId3.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillEffectMasterId3.Value;
            case (int)SkillNo.Skill4:
                if (!slm.SkillEffectMasterId4.HasValue)
                {
                    throw new InvalidOperationException();
                }
                return slm.SkillEffectMasterId4.Value;
        }
        return 0;
    }

    /// <summary>
    /// Reports the highest filled slot plus one, not the number of filled slots. SkillId2 set with
    /// SkillId1 empty still gives 3.
    /// </summary>
    public int GetSkillLength(SkillListMaster slm)
    {
        // 数が多いほうから登録しているか調べる
        if (slm.SkillId4.HasValue) return 5;
        if (slm.SkillId3.HasValue) return 4;
        if (slm.SkillId2.HasValue) return 3;
        if (slm.SkillId1.HasValue) return 2;
        if (slm.SkillId0.HasValue) return 1;
        return 0;
    }

    // 怪獣のスキルレベルを取得
    public int GetSkillLevel(int idx)
    {
        // Gives level 0 when no level data was passed to Set, or when idx matches no case.
        if (userKaijuSkillLevel == null)
        {
            return 0;
        }
        switch (idx)
        {
            case (int)SkillNo.Skill0:
                return userKaijuSkillLevel.Skill0;
            case (int)SkillNo.Skill1:
                return userKaijuSkillLevel.Skill1;
            case (int)SkillNo.Skill2:
                return userKaijuSkillLevel.Skill2;
            case (int)SkillNo.Skill3:
                return userKaijuSkillLevel.Skill3;
            case (int)SkillNo.Skill4:
                return userKaijuSkillLevel.Skill4;
        }
        return 0;
    }

    //----- プロパティ -----

    public SkillListMaster SkillListMaster { get { return skillListMaster; } }
    /// <summary>
    /// Stays false when len is 0 and no earlier Set finished. It is also not reset when Set returns
    /// early.
    /// </summary>
    public bool IsSet { get { return isSet; } }
}
