/*
 * Shows either evolution-stage icons with locks or material-count objects for a row of slots, and
 * remembers which view was chosen.
 */
using UnityEngine;

public class SetBaseBg : MonoBehaviour
{
    // 使用オブジェクト
    public SetElementIcon[] evolveIcon;
    public GameObject[] lockIcon;
    public GameObject[] matNum;

    // 判定用
    private bool isDraw;

    // Use this for initialization
    public void Start()
    {}

    // Update is called once per frame
    public void Update()
    {}

    public void Set(bool isLevelMax, int rankNum)
    {
        // Stages are drawn only at max level with rankNum of 5 or less; IsDraw reports this
        // result.
        isDraw = isLevelMax && rankNum <= 5;

        // lockIcon and matNum share the counter, so each needs at least as many entries as
        // evolveIcon.
        int num = evolveIcon.Length;
        if (isDraw)
        {
            for (int i = 0; i < num; ++i)
            {
                // Example: five slots and rankNum 3 show icons 0 to 2, each using the icon for
                // (Monster.ELEMENT)3, and lock slots 3 and 4.
                if (i < rankNum)
                {
                    evolveIcon[i].gameObject.SetActive(true);
                    evolveIcon[i].ChangeIcon((Monster.ELEMENT)rankNum);
                    lockIcon[i].SetActive(false);
                }
                else
                {
                    evolveIcon[i].gameObject.SetActive(false);
                    lockIcon[i].SetActive(true);
                }
                matNum[i].SetActive(false);
            }
        }
        // 進化段階表示不要な場合
        else
        {
            for (int i = 0; i < num; ++i)
            {
                evolveIcon[i].gameObject.SetActive(false);
                lockIcon[i].SetActive(false);
                matNum[i].SetActive(true);
            }
        }
    }

    public bool IsDraw
    {
        get { return isDraw; }
    }
}
