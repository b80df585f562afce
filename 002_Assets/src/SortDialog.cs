/*
 * Sort and filter dialog with two exclusive button groups (rank and sort) and two on/off switches
 * (max and conf). The committed state lives in rankIdx, sortIdx, isMaxTemp and isConfTemp.
 * UpdateIdx writes the current choices into them, and OnClickCancel restores them before closing
 * all dialogs. Start reapplies the committed indexes to the ButtonLists, so a reopened dialog
 * shows the last confirmed choice.
 */
using UnityEngine;

public class SortDialog : MonoBehaviour
{
    //----- public -----
    // ランクフィルタリング用のボタンリスト
    public ButtonList rankBtn;
    public UISprite[] rankBg;

    // ソート用のボタンリスト
    public ButtonList sortBtn;
    public UISprite[] sortBg;

    // 素材用の上限値超えを参照するボタン
    public UISprite maxImg;
    public UIButton maxBtn;

    public UISprite confImg;
    public UIButton confBtn;

    //----- private -----
    private int rankIdx;
    private int sortIdx;
    private bool isConf;
    /// <summary>
    /// Snapshots of the switches taken by UpdateIdx and restored by OnClickCancel.
    /// </summary>
    private bool isConfTemp;
    /// <summary>
    /// The max switch starts on, and its snapshot starts on to match. The conf switch and its
    /// snapshot start off.
    /// </summary>
    private bool isMax = true;
    private bool isMaxTemp=true;

    public void Start()
    {
        rankBtn.SetAction(OnClickRank);
        rankBtn.SetIdx(rankIdx);
        sortBtn.SetAction(OnClickSort);
        sortBtn.SetIdx(sortIdx);
    }

    public void Update()
    {
    }

    /// <summary>
    /// ランクボタンが押された際処理
    /// </summary>
    public void OnClickRank()
    {
        // Only the selected button is disabled and given the "on" background. All others are
        // re-enabled with the "off" background. rankBg must have at least as many entries as the
        // list.
        int idx = rankBtn.GetIdx();
        GameObject[] list = rankBtn.GetList();

        for (int i = 0, max = list.Length; i < max; i++)
        {
            if (idx == i)
            {
                list[i].GetComponent<UIButton>().isEnabled = false;
                rankBg[i].spriteName = "btn_setting_on";
            }
            else
            {
                list[i].GetComponent<UIButton>().isEnabled = true;
                rankBg[i].spriteName = "btn_setting_off";
            }
        }
    }

    /// <summary>
    /// ソートボタンが押された際処理
    /// </summary>
    public void OnClickSort()
    {
        int idx = sortBtn.GetIdx();
        GameObject[] list = sortBtn.GetList();

        for (int i = 0, max = list.Length; i < max; i++)
        {
            if (idx == i)
            {
                list[i].GetComponent<UIButton>().isEnabled = false;
                sortBg[i].spriteName = "btn_setting_on";
            }
            else
            {
                list[i].GetComponent<UIButton>().isEnabled = true;
                sortBg[i].spriteName = "btn_setting_off";
            }
        }
    }

    public void OnClickMax()
    {
        if (maxBtn == null) return;
        // Flips the flag, then sets both the button's normal sprite and the image sprite to the
        // matching switch sprite.
        isMax = isMax ? false : true;
        if (isMax)
        {
            maxBtn.normalSprite = maxImg.spriteName = "switch_on";
        }
        else
        {
            maxBtn.normalSprite = maxImg.spriteName = "switch_off";
        }
    }

    public void OnClickConf()
    {
        if (confBtn == null) return;
        isConf = isConf ? false : true;
        if (isConf)
        {
            confBtn.normalSprite = confImg.spriteName = "switch_on";
        }
        else
        {
            confBtn.normalSprite = confImg.spriteName = "switch_off";
        }
    }

    public int GetRankIdx()
    {
        int idx = rankBtn.GetIdx();
        // Reverses the button index: index 0 gives 6 and index 2 gives 4.
        idx = (6 - idx);
        return idx;
    }

    public int GetSortIdx()
    {
        return sortBtn.GetIdx();
    }

    public bool IsMax { get { return isMax; } }

    public bool IsConf { get { return isConf; } }

    /// <summary>
    /// Commits the current selection so that a later cancel returns to it.
    /// </summary>
    public void UpdateIdx()
    {
        rankIdx = rankBtn.GetIdx();
        sortIdx = sortBtn.GetIdx();

        isMaxTemp = isMax;
        isConfTemp = isConf;
    }

    public void OnClickCancel()
    {
        rankBtn.SetIdx(rankIdx);
        sortBtn.SetIdx(sortIdx);
        // Sets the inverse of the saved value, because OnClickMax flips it back and redraws the
        // sprite. Example: saved true → false → OnClickMax → true with "switch_on".
        isMax = isMaxTemp ? false : true;
        OnClickMax();
        isConf = isConfTemp ? false : true;
        OnClickConf();
        DialogManager.CloseAllDialog(true, false);
    }

}
