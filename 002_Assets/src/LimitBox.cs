/*
 * Checks with the server whether the box is at its limit and lets the player expand it.
 * CheckBoxLimit hides this object and asks the server. On success it runs onFinishAction;
 * otherwise it shows this object's own Dialog2 by name. ShowAddLimitQuestion confirms the purchase
 * and calls AddBox, then refreshes the header and the optional scene script. After the expansion
 * dialogs close it rechecks unless isKaijuBox is set. Failures offer a retry that runs
 * CheckBoxLimit again.
 */
using UnityEngine;

public class LimitBox : MonoBehaviour
{
    public Header header;
    public Scene1_3 sceneScript;
    /// <summary>
    /// When true, closing the expansion dialogs does not start a new CheckBoxLimit.
    /// </summary>
    public bool isKaijuBox;
    /// <summary>
    /// Set true only after the server reports zero, and reset to false at the start of every check.
    /// </summary>
    public bool isCheckOk;
    public System.Action onFinishAction;

    // Use this for initialization
    public void Start()
    {

        // Registers this object's Dialog2 so that CheckBoxLimit can later show it through
        // DialogManager by its DialogName.
        var dg = GetComponent<Dialog2>();
        DialogManager.AddDialog(dg, true);
    }

    public void CheckBoxLimit()
    {
        isCheckOk = false;
        this.gameObject.SetActive(false);
		this.gameObject.transform.localPosition = GameConst.VEC3_ZERO;
        var boxLimitDialog = this.GetComponent<Dialog2>();
        SceneManager.sceneController.EnableLoading(53211, 2, false);
        SceneManager.ComManager.GameApi.CheckBoxLimit(
            (res) =>
            {
                // Result must be an integer string, because int.Parse throws on other text. 0
                // means there is room; any other number shows the limit dialog.
                if (int.Parse(res.Result) == 0)
                {
                    isCheckOk = true;
                    if (onFinishAction != null)
                    {
                        onFinishAction();
                    }
                }
                else
                {
                    //Box上限

                    DialogManager.ShowDialogAtName(boxLimitDialog.DialogName, true, true);
                }
                SceneManager.sceneController.DisableLoading(53211);
            },
            (e) =>
            {
                DialogManager.ShowCommonDialog("ERROR", "通信エラーが発生しました。\n再度通信しますか？", () =>
                {
                    // Yes restarts the whole check, including the loading indicator and the API
                    // call.
                    CheckBoxLimit();
                }, null, null, true, "はい", "いいえ");
				SceneManager.sceneController.DisableLoading(true);
            }
        );
    }

    public void ShowAddLimitQuestion()
    {
        DialogManager.ShowCommonDialog("Box拡張", "※Gオパール×10でBOXを＋5", () =>
        {
            var user = SceneManager.ComManager.User;
            long gOpal = 0;
            if (user != null && user.UserStatus != null)
                gOpal = user.UserStatus.GoldPoint;
            // Below 10 gold points no request is sent. A missing user or status counts as 0.
            if (gOpal < 10)
            {
                // Invoke finds the method by its name, so renaming OpenMoveShopDialog breaks this
                // call without a compile error.
                this.Invoke("OpenMoveShopDialog", 0.1f);
                return;
            }
            SceneManager.sceneController.EnableLoading(1121);
            SceneManager.ComManager.GameApi.AddBox((res) =>
            {
                SceneManager.sceneController.DisableLoading(1121);
                DialogManager.ShowCommonDialogOneButton("Box拡張", "拡張しました。", () =>
                {
                    if (!isKaijuBox)
                    {
                        CheckBoxLimit();
                    }

                }, null, true, "はい");
                if (sceneScript != null)
                {
                    sceneScript.UpdateHaveNum();
                }
                header.SetParamWithUpdateUser();
            }, (e) =>
            {
                // Errors are told apart by their exact message text. Any other message gets a
                // one-button dialog whose button reruns the check.
                if (e.ErrorMessage == "over monster box")
                {
                    DialogManager.ShowCommonDialogOneButton("Box上限", "Box上限です。\nこれ以上増やせません。", () =>
                {

                }, null, true, "はい");
                }
                else if (e.ErrorMessage == "short gold point")
                {
                    OpenMoveShopDialog();
                }
                else
                {
                    DialogManager.ShowCommonDialogOneButton("ERROR", "通信エラーが発生しました。\n再度通信しますか？", () =>
                    {
                        if (!isKaijuBox)
                        {
                            CheckBoxLimit();
                        }

                    }, null, true, "はい");
                }
                SceneManager.sceneController.DisableLoading(true);
            });
        }, () =>
        {
            if (!isKaijuBox)
            {
                CheckBoxLimit();
            }
        }, null, true, "はい", "いいえ");
    }

    void OpenMoveShopDialog()
    {
        DialogManager.ShowCommonDialogOneButton("Box拡張", "Gオパールが不足しています。", () =>
        {
            SceneManager.sceneController.SetNextScene("6-50");
        }, null, true, "はい");
    }
}
