/*
 * Tracks which of a set of button objects was tapped. UpdateList hooks each button's UIButton
 * click to OnClick with that button as the argument; OnClick turns it into an index and runs the
 * single Action given to SetAction. Callers read the choice with GetIdx, and SetIdx selects in
 * code and fires the same action. After SetButtonObj, UpdateList has to be called before the new
 * buttons respond.
 */
using UnityEngine;

/// <summary>
/// インスペクタから渡された複数ボタンをタップした際の処理
/// </summary>
public class ButtonList : MonoBehaviour
{
    /// <summary>
    /// インスペクタから指定されたボタンリスト
    /// </summary>
    public GameObject[] buttonObj;


    /// <summary>
    /// 完了時のActionデレゲート
    /// </summary>
    System.Action onClick = null;

    /// <summary>
    /// ボタンのスクリプト参照用
    /// </summary>
    UIButton[] buttonScript;

    int length;

    /// <summary>
    /// -1 means nothing is selected yet, or that a click came from an object not in the list.
    /// </summary>
    int selectIdx = -1;

    void Awake()
    {
        length = buttonObj.GetLength(0);

        if(length > 0)
        {
            UpdateList();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetButtonObj(GameObject[] btnObj)
    {
        if(btnObj != null)
        {
            length = btnObj.GetLength(0);
            buttonObj = btnObj;
        }
        else
        {
            length = 0;
            buttonObj = null;
        }
    }

    /// <summary>
    /// ボタンリストの初期化
    /// </summary>
    public void UpdateList()
    {
        if (length > 0)
        {
            buttonScript = new UIButton[length];

            for (int i = 0; i < length; i++)
            {
                if (buttonObj[i] == null)
                {
                    continue;
                }
                buttonScript[i] = buttonObj[i].GetComponent<UIButton>();

                EventDelegate ed = new EventDelegate(this,"OnClick");
                // A delegate built from the method name exposes OnClick's GameObject parameter;
                // binding it to this button lets one handler tell the buttons apart.
                EventDelegate.Parameter para = ed.parameters[0];
                para.obj = buttonObj[i];

                buttonScript[i].onClick.Add(ed);
            }
        }
    }


    public void OnClick(GameObject click)
    {
        int selIdx = -1;

        // Compares by reference and skips null slots; the first match wins.
        for(int i = 0; i < length; i++)
        {
            if(buttonObj[i] == null)
            {
                continue;
            }

            if (buttonObj[i] == click)
            {
                selIdx = i;
                break;
            }
        }

        selectIdx = selIdx;

        if(onClick != null)
        {
            onClick();
        }
    }

    public GameObject[] GetList()
    {
        return buttonObj;
    }

    public void SetAction(System.Action act)
    {
        onClick = act;
    }

    public void SetIdx(int idx)
    {
        selectIdx = idx;

        if(onClick != null)
        {
            onClick();
        }
    }

    public int GetIdx()
    {
        return selectIdx;
    }

    public void ResetList()
    {
        if (buttonObj != null && buttonObj.Length > 0)
        {
            foreach (var b in buttonObj)
            {
                if (b == null)
                {
                    continue;
                }
                // Destroys the button objects themselves, not just the references, then resets the
                // list to an empty state.
                Destroy(b);
            }
        }

        buttonObj = null;
        buttonScript = null;
        length = 0;
    }
}
