/*
 * Fills a status panel: rank and awakening go to RankDraw, the element number, cast to
 * Monster.ELEMENT, goes to SetElementIcon, each step skipped when its reference is unset, then the
 * text goes into the labels.
 */
using UnityEngine;

public class StatusDraw : MonoBehaviour
{
    // ランクスクリプト
    public RankDraw rankScript;
    // 属性スクリプト
    public SetElementIcon elemScript;
    // 文字表記スクリプト
    public UILabel[] labelScript;

    // 起動
    public void Awake()
    {
    }

    // 初期化
    public void Start()
    {
    }

    // 更新
    public void Update()
    {
    }

    /// <summary>
    /// ステータスセット関数
    /// </summary>
    public void SetStatus(int rank, string[] drawTxt, int elem = 1, bool isAwake = false)
    {
        // ランクスクリプトのセット
        if (rankScript != null)
        {
            rankScript.SetRank(rank, isAwake);
        }
        // 属性のセット
        if (elemScript != null)
        {
            elemScript.ChangeIcon((Monster.ELEMENT)elem);
        }

        int length = 0;
        // drawTxt[i] is written to labelScript[i], so drawTxt may not have more entries than
        // labelScript.
        foreach (string str in drawTxt)
        {
            labelScript[length++].text = str;
        }
    }
}
