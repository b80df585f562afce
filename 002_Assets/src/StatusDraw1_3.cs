/*
 * Fills a unit detail panel: rank stars via RankDraw, the image by sprite name, and five labels
 * for the name with its level, HP, attack, defence and speed.
 */
using UnityEngine;

/// <summary>
/// SetStatus needs rankScript and imageScript assigned and at least five labels, and a level of 12
/// gives a name label such as "Name(12)".
/// </summary>
public class StatusDraw1_3 : MonoBehaviour
{
    // ランクスクリプト
    public RankDraw rankScript;
    // 画像スクリプト
    public UISprite imageScript;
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
    public void SetStatus(string name, string imageName, int rank, int lv, int hp, int at, int def , int spd , bool isAwake = false)
    {
        // ランクスクリプトのセット
        rankScript.SetRank(rank, isAwake);
        // 画像のセット
        imageScript.spriteName = imageName;
        // 名前
        labelScript[0].text = name + "(" + lv + ")";
        // HP
        labelScript[1].text = "HP：" + hp;
        // ATK
        labelScript[2].text = "攻撃力：" + at;
        // DEF
        labelScript[3].text = "防御力：" + def;
        // SPD
        labelScript[4].text = "素早さ：" + spd;
    }
}
