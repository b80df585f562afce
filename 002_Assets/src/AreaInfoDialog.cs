/*
 * Fills the area info dialog from one AreaInfoMaster: the description text, the kaiju and
 * awake-item icons, and the power-core icons, one per slot. GetMasterIds parses the master's
 * comma-separated ID strings. The results are matched against the full kaiju and awake-item lists
 * and passed to the controller, which creates the icons and then the combined atlas. Each call
 * first clears the controller's icons and hides every core icon, so repeated SetUp calls do not
 * stack results.
 */
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;

/// <summary>
/// AreaInfo情報ダイアログ
/// シーン2 襲撃先一覧 のダイアログ情報
/// </summary>
public class AreaInfoDialog : Dialog2
{
    [SerializeField]
    private UILabel descriptionLabel;

    [SerializeField]
    private GameObject[] powerCoreIcons;

    /// <summary>
    /// info button
    /// </summary>
    [SerializeField]
    private GameObject infoBtn;

    public AreaInfoDialogController areaInfoDialogController;

    public override void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// set up
    /// </summary>
    /// <param name="infoMaster"></param>
    /// <param name="allKaiju"></param>
    /// <param name="allAwakeMaster"></param>
    public void SetUp(AreaInfoMaster infoMaster, KaijuMaster[] allKaiju, AwakeItemMaster[] allAwakeMaster)
    {
        this.areaInfoDialogController.ClearIcon();
        foreach (GameObject powerCore in this.powerCoreIcons)
        {
            powerCore.SetActive(false);
        }

        // A null master leaves the dialog with no icons and the info button hidden.
        if (infoMaster == null)
        {
            this.infoBtn.SetActive(false);
            return;
        }

        this.infoBtn.SetActive(true);

        // 説明
        string description = infoMaster.Description.Replace(@"\n", "\n");
        // Both the literal backslash-n sequence and <br /> tags in the master text become real
        // line breaks.
        description = description.Replace(@"<br />", "\n");
        this.descriptionLabel.text = description;

        // 怪獣IDリスト
        HashSet<long> targetKaijuIds = new HashSet<long>(this.GetMasterIds(infoMaster.KaijuMasterIds));

        // 覚醒IDリスト
        long[] straAwakes = this.GetMasterIds(infoMaster.AwakeItemMasterIds);
        long[] coreTypes = this.GetMasterIds(infoMaster.CoreTypes);
        int idx = 0;

        // 出現怪獣+助っ人怪獣
        HashSet<long> appearedKaijuIds = new HashSet<long>(allKaiju.Select((x) => x.KaijuMasterId));
        // Keeps only IDs that appear in both the master list and allKaiju; because this is a set,
        // a duplicated ID yields one icon.
        appearedKaijuIds.IntersectWith(targetKaijuIds);
        // The order follows the HashSet, not allKaiju or the master string.
        KaijuMaster[] filteredKaijus =
            appearedKaijuIds.
            Select(x => allKaiju.FirstOrDefault(y => y.KaijuMasterId == x)).
            Where(x => x != null).
            ToArray();
        // Zero IDs are skipped and later entries move forward, so "5,0,7" gives {item5, item7,
        // null}. An ID missing from allAwakeMaster throws KeyNotFoundException from the dictionary
        // lookup.
        AwakeItemMaster[] filteredAwakes = new AwakeItemMaster[straAwakes.Length];
        for(int i=0; i < straAwakes.Length; i++)
        {
            var id = straAwakes[i];
            if(id == 0)
            {
                continue;
            }

            filteredAwakes[idx] = allAwakeMaster.ToDictionary((x) => x.AwakeItemMasterId)[id];
            idx++;
        }

        this.areaInfoDialogController.CreateAwakeIcon(filteredAwakes);
        this.areaInfoDialogController.CreateKaijuIcon(filteredKaijus);

        this.SelectPowerCoreIcon(coreTypes);

        // 塊を作る
        this.areaInfoDialogController.CreateAtlas(filteredAwakes, filteredKaijus);
    }

    /// <summary>
    /// カンマ区切りのIDを配列に変換する
    /// </summary>
    /// <returns></returns>
    private long[] GetMasterIds(string idStr)
    {
        // Split always returns at least one element, so null or empty input yields { 0 }, which
        // the callers treat as no ID.
        string[] kaijusStr = (idStr ?? string.Empty).Split(',');
        long[] ids = new long[kaijusStr.Length];

        if (string.IsNullOrEmpty(idStr))
        {
            return ids;
        }

        int kaijuCnt = 0;
        foreach (string kaijuStr in kaijusStr)
        {
            // An empty or non-numeric entry, as in "1,,2", makes long.Parse throw FormatException,
            // which aborts SetUp.
            long kaijuId = long.Parse(kaijuStr);
            ids[kaijuCnt] = kaijuId;
            kaijuCnt++;
        }

        return ids;
    }

    /// <summary>
    /// coreTypeに応じたアイコンを選択する
    /// </summary>
    /// <param name="coreType"></param>
    private void SelectPowerCoreIcon(long[] coreType)
    {
        if (coreType == null || coreType.Length <= 0)
        {
            return;
        }

        // Slots and core types advance together. "3,0,5" shows slot 0 as coreIcon_3, leaves slot 1
        // hidden and shows slot 2 as coreIcon_5. Core types beyond the slot count are ignored, and
        // the { 0 } from an empty string shows nothing.
        int coreCnt = 0;
        foreach (GameObject powerCore in this.powerCoreIcons)
        {
            if (coreCnt >= coreType.Length)
            {
                return;
            }

            if (coreType[coreCnt] == 0)
            {
                coreCnt++;
                continue;
            }

            powerCore.SetActive(true);
            powerCore.GetComponent<UISprite>().spriteName = string.Format("coreIcon_{0}", coreType[coreCnt]);
            coreCnt++;
        }
    }
}
