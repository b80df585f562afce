/*
 * Shows one of several result animations: Set turns on animationObj and, of the activator objects,
 * enables and initializes only the one chosen by result, disabling the rest.
 */
using UnityEngine;

public class CoreAnimation : MonoBehaviour
{
    // アニメオブジェクト
    public GameObject animationObj;
    // アニメーションオブジェクト
    public ObjectActivater[] activator;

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
    /// セット関数
    /// </summary>
    public void Set(int result)
    {
        animationObj.SetActive(true);

        int length = activator.Length;
        for (int i = 0; i < length; i++)
        {
            // result is 1-based: 1 picks activator[0], and 0 or any value above the array length
            // leaves every activator disabled.
            if (i == result - 1)
            {
                activator[i].gameObject.SetActive(true);
                activator[i].Initialize();
            }
            else
            {
                activator[i].gameObject.SetActive(false);
            }
        }

        this.gameObject.SetActive(true);
    }

    // 有効化した時
    public void OnEnable()
    {
        animationObj.SetActive(false);
    }
}
