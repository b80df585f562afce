/*
 * Shows a rank as a row of star sprites: the first num get an active or awakened star, the rest a
 * gray star, and when isGrayHidden is set the gray ones are also hidden.
 */
using UnityEngine;

public class RankDraw : MonoBehaviour
{
    // ランクを表示するスクリプト
    public UISprite[] spriteScript;
    public bool isGrayHidden = false;
    // ランクの回数
    int length = 0;

    // 初期化
    public void Awake()
    {
        length = spriteScript.GetLength(0);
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
    /// ランク表記関数
    /// </summary>
    public void SetRank(int num, bool isAwake = false)
    {
        // When SetRank runs before Awake has cached the count, the count is read here.
        if(length <= 0)
        {
            length = spriteScript.Length;
        }
        for (int i = 0; i < length; i++)
        {
            // num 3 with five sprites makes indices 0 to 2 lit and 3 to 4 gray, and any num at or
            // above the count lights them all.
            if (i < num)
            {
                spriteScript[i].spriteName = (isAwake == false) ? "star_active" : "star_awake";
                if (isGrayHidden == true)
                {
                    spriteScript[i].enabled = true;
                }
            }
            else
            {
                spriteScript[i].spriteName = "star_gray";
                if (isGrayHidden == true)
                {
                    spriteScript[i].enabled = false;
                }
            }
        }
    }
}
