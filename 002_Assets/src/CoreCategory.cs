/*
 * Shows a category button with a count badge, which stays disabled and hidden until Set is given a
 * positive count.
 */
using UnityEngine;

public class CoreCategory : MonoBehaviour
{
    // ボタンスクリプト
    public UIButton btnScript;
    // 数オブジェクト
    public GameObject numObj;
    // 数ラベル
    public UILabel numLabel;
    // 表記されたか
    bool isSet = false;

    // 起動
    public void Awake()
    {
        // When Set has already run before Awake, its state is kept and not reset here.
        if (isSet == false)
        {
            // ボタンを押せなくする
            btnScript.isEnabled = false;
            // 数を隠す
            numObj.SetActive(false);
            // 個数をセット
            numLabel.text = "0";
        }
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
    public void Set(int num)
    {
        isSet = true;

        // Zero or a negative count disables the button and hides the badge, and the label keeps
        // its previous text.
        if (num > 0)
        {
            // ボタンを押せるようにする
            btnScript.isEnabled = true;
            // 数を表示する
            numObj.SetActive(true);
            // 個数をセット
            numLabel.text = num.ToString();
        }
        else
        {
            // ボタンを押せなくする
            btnScript.isEnabled = false;
            // 数を隠す
            numObj.SetActive(false);
        }
    }
}
