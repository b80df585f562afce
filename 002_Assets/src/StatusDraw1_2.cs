/*
 * Writes three summary labels: owned count over its maximum, the total sell price padded to seven
 * digits, and the selected count over its limit padded to two.
 */
using UnityEngine;

public class StatusDraw1_2 : MonoBehaviour
{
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
    public void SetStatus(int have, int monMax, int sell, int sel , int selMax)
    {
        // 所持数
        if (have <= monMax)
        {
            // 45 owned of 100 gives "所持数 045/100".
            labelScript[0].text = "所持数 " + string.Format("{0:D3}", have) + "/" + string.Format("{0:D3}", monMax);
        }
        else
        {
            // An owned count above the maximum is wrapped in the [ff0000]…[-] color tag so it
            // shows in red.
            labelScript[0].text = "所持数 " + string.Format("[ff0000]{0:D3}[-]", have) + "/" + string.Format("{0:D3}", monMax);
        }
        // 売価合計
        labelScript[1].text = "合計売価：" + string.Format("{0:D7}", sell);
        // 選択した数
        labelScript[2].text = "選択数：" + string.Format("{0:D2}", sel) + "/" + string.Format("{0:D2}", selMax);
    }
}
