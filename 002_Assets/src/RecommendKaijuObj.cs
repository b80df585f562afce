/*
 * Fills a recommended-monster panel with the name, a "max Lv." label and the first skill's name,
 * detail and atlas icon, then creates the monster icon, positions it and disables its button.
 * Without a first skill it stops after the name and level, so neither the skill fields nor the
 * monster icon are set. The icon waits poll gachaController each frame until its atlas exists and
 * its UV map holds the "skill_" entry.
 */
using Ixvorio.GProject.Client.Models;
using System.Collections;
using UnityEngine;

public class RecommendKaijuObj : MonoBehaviour
{
    [SerializeField]
    private UILabel kaijuNameLabel;
    [SerializeField]
    private UILabel maxLevelLabel;
    [SerializeField]
    private UILabel skillNameLabel;
    [SerializeField]
    private UILabel skillDetailLabel;
    [SerializeField]
    private UITexture skillIconTexture;

    public void Start()
    {
    }

    public IEnumerator SetUp(string kaijuName, KaijuMaster kaijuMaster, SkillListMaster skillListMaster, GachaController gachaController)
    {
        // 猛獣名
        this.kaijuNameLabel.text = kaijuName;
        // LV
        this.maxLevelLabel.text = string.Format("最大Lv.{0}", kaijuMaster.MaxLevel);

        // Stops here when there is no first skill.
        if (skillListMaster.SkillId0 == null) yield break;

        // スキル名
        this.skillNameLabel.text = skillListMaster.SkillName0;

        // スキル詳細
        this.skillDetailLabel.text = skillListMaster.SkillDetail0;

        string fileName = string.Format("skill_{0}", skillListMaster.SkillIconFileName0);
        // スキルアイコン
        while (gachaController.skillIconAtlas == null)
        {
            yield return null;
        }

        while (gachaController.skillIconUvMap == null || !gachaController.skillIconUvMap.ContainsKey(fileName))
        {
            yield return null;
        }

        skillIconTexture.mainTexture = gachaController.skillIconAtlas;
        skillIconTexture.uvRect = gachaController.skillIconUvMap[fileName];

        // アイコン
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(kaijuMaster, gameObject, 50
            , IconFactory.KAIJU_ICON_SIZE.MIDDLE
            , (icon) =>
            {
                icon.SetPos(new Vector2(-218f, 3f));
                icon.SetScale(new Vector2(1f, 1f));

                // Disables the icon's button if it has one, which leaves it inert on this panel.
                var btn = icon.GetComponentInChildren<UIButton>();
                if (btn == null) return;

                btn.enabled = false;
            }, null);
        yield break;
    }
}
