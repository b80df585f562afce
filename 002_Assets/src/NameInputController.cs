/*
 * Drives the player-name entry dialog: a name typed into the input or picked from a fixed list is
 * checked locally, then sent to the server with NameUpdate, and the refreshed user record is
 * fetched afterwards. Each local or server rejection shows an error dialog whose callback reopens
 * the name dialog, so the player stays in the loop until a name is accepted. After success the
 * flow splits on isProfileScene. The start flow records the tutorial step and moves on, while the
 * profile flow refreshes the header and label on screen. ShowDialog must register the dialog with
 * DialogManager before anything opens it by name.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Messages;

public class NameInputController : MonoBehaviour
{
    /// <summary>
    /// Label whose text is the name that OnClickEnter validates and submits; OnClickRandomName
    /// writes into it as well.
    /// </summary>
    public UILabel nameText;
    public Dialog2 nameInputDialog;
    public UIInput input;
    /// <summary>
    /// Chooses the success branch in OnClickEnter: false means the start flow (tutorial step and
    /// scene change), true means the profile screen (header, label and comment refresh).
    /// </summary>
    public bool isProfileScene;
    public Header header;
    public UILabel nameLabel;
    public ProfileCommentController profileComCtrl;

    /// <summary>
    /// Set once the dialog has been added to DialogManager, so ShowDialog registers it only on its
    /// first call.
    /// </summary>
    private bool isSetDialog = false;
    /// <summary>
    /// Candidate names for OnClickRandomName; every entry is eight characters or fewer, so a random
    /// pick passes the length check in OnClickEnter.
    /// </summary>
    List<string> randomNameList = new List<string>
    {
        "尾形秀人",
        "司令官",
        "芹沢大助",
        "副司令官",
        "小美人",
        "駆け出し隊員",
        "家城茜",
        "はみだし隊員",
        "中條義人",
        "ミレニアン",
        "篠田雄二",
        "ミステリアン",
        "キラアク星人",
        "健太少年",
        "破壊神",
        "尾崎真一",
        "昭和シリーズ派",
        "VSシリーズ派",
        "インファント島民",
        "ミレニアム派",
        "ゾルゲル島民",
        "バース島",
        "ゴジラコレクター",
        "統制官",
        "ゴジラマニア",
        "参謀",
    };
    // Use this for initialization
    public void Start ()
    {

    }
	
	// Update is called once per frame
	public void Update ()
    {
	}

    public void OnClickRandomName()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count - 1; the pick is copied to input.value so the field shows the text that will be
        // submitted.
        nameText.text = randomNameList[Random.Range(0, randomNameList.Count)];
        input.value = nameText.text;
    }

    public void OnClickEnter()
    {
        if(nameText != null)
        {
            if(string.IsNullOrEmpty(nameText.text))
            {
                DialogManager.ShowCommonDialogOneButton("エラー", "名前を入力してください。", delegate ()
                {
                    DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
                });
                return;
            }

            // 文字数チェック
            int length = nameText.text.Length;
            // Length counts UTF-16 characters, so a nine-character name is rejected here; an empty
            // string never reaches this point because of the check above.
            if (1 > length || 8 < length)
            {
                DialogManager.ShowCommonDialogOneButton("エラー", "8文字以内で名前を入力してください。", delegate ()
                {
                    DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
                });
                return;
            }

            // Runs after the length check: -2 (contains a newline) and -1 (only spaces) each
            // reopen the dialog with their own message.
            int checkResult = CheckErrorName(nameText.text);
            if(checkResult == -2)
            {
                DialogManager.ShowCommonDialogOneButton("エラー", "名前に改行は登録できません。", delegate ()
                {
                    DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
                });
                return;
            }
            else if(checkResult == -1)
            {
                DialogManager.ShowCommonDialogOneButton("エラー", "この名前は使用出来ません。", delegate ()
                {
                    DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
                });
                return;
            }

            // The dialog is closed and a loading overlay is raised under id 6883; the paths below
            // that clear it pass the same id.
            DialogManager.CloseDialogAtName(nameInputDialog.name, true);
            SceneManager.sceneController.EnableLoading(6883, 2, true);
            // Two chained requests: NameUpdate submits the name, and only on its success
            // UpdateUser fetches the user record, so the stored user reflects the new name.
            SceneManager.ComManager.GameApi.NameUpdate(
                nameText.text,
                delegate (ResultMassage res)
                {
                    // ユーザ情報更新
                    SceneManager.ComManager.GameApi.UpdateUser(
                        delegate (Ixvorio.GProject.Client.Models.User user)
                        {
                            // Replaces the cached user so later screens read the updated name.
                            SceneManager.ComManager.UserData.User = user;
                            DialogManager.CloseDialogAtName(nameInputDialog.name, true);

                            // Start flow: the INPUT_NAME tutorial step is recorded first, and the
                            // scene change to "6-80" and the overlay removal wait for that
                            // callback.
                            if (!isProfileScene)//スタートシーンだったら
                            {
                                SceneManager.UpdateTutorialState(Extensions.TUTORIAL_STATE.INPUT_NAME,
                                    delegate (Ixvorio.GProject.Client.Models.User u)
                                    {
                                        SceneManager.sceneController.SetNextScene("6-80");
                                        SceneManager.sceneController.DisableLoading(6883);
                                    });
                            }
                            else//プロフィールだったら
                            {
                                // Profile flow: header, name label and overlay are updated at
                                // once, and CreateComment runs only after the player confirms the
                                // result dialog.
                                header.SetParamWithUpdateUser(true);
                                nameLabel.text = nameText.text;
                                SceneManager.sceneController.DisableLoading(6883);
                                DialogManager.ShowCommonDialogOneButton(
                                    "名前変更",
                                    "名前を変更しました。",
                                    delegate()
                                    {
                                        profileComCtrl.CreateComment();
                                    }
                                    ,null
                                    ,true,
                                    "はい"
                                    );
                            }
                        },
                        delegate (ErrorResult e)
                        {
                            // If the user record cannot be refreshed after the name was accepted,
                            // the player is sent back to scene "6" from this dialog.
                            DialogManager.ShowCommonDialogOneButton(
                                "エラー",
                                "トップページに戻ります。",
                                delegate()
                                {
                                    SceneManager.sceneController.SetNextScene("6");
                                }
                                ,null
                                ,true,
                                "はい"
                                );
                        });
                },
                delegate (ErrorResult e)
                {
                    // A rejected name clears the overlay and reopens the input dialog so the
                    // player can try another name.
                    SceneManager.sceneController.DisableLoading(6883);
                    DialogManager.ShowCommonDialogOneButton(
                        "入力エラー", 
                        "使用できない文字列が含まれています。",
                        delegate()
                        {
                            DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
                        }
                    );
                });
        }
        else
        {
            // Without the label there is no name to submit, so all loading overlays are cleared
            // and the player is sent back to scene "6".
            SceneManager.sceneController.AllDisableLoading();
            DialogManager.ShowCommonDialogOneButton("エラー", "トップページに戻ります。", delegate ()
            {
                SceneManager.sceneController.SetNextScene("6");
            }, null, true, "はい");
        }
    }
    /// <summary>
    /// 使えない文字が入力されていないかチェック
    /// </summary>
    private int CheckErrorName(string name)
    {
        // Returns -2 if any character is '\n', -1 if every character is a plain space, otherwise
        // 0. The newline result wins, so " \n" gives -2. Only ' ' counts as blank, so a name of
        // tabs passes, and an empty string returns -1 because isAllNull starts true.
        char[] charList = name.ToCharArray();
        bool isAllNull = true;
        bool isReturn = false;

        foreach (var c in charList)
        {
            if (c != ' ')
            {
                isAllNull = false;
            }
            if (c == '\n')
            {
                isReturn = true;
            }
        }
        if(isReturn)
        {
            return -2;
        }
        if (isAllNull)
        {
            return -1;
        }
        return 0;
    }
    public void RemoveErrorText()
    {
        // UIInput.current is the input whose event is being handled, so this cleans whichever
        // field raised it and writes the result back to its label.
        string curText = UIInput.current.label.text;
        UIInput.current.label.text = RemoveErrorInputText(curText);
    }

    public string RemoveErrorInputText(string name)
    {
        //改行排除
        name = name.Replace("\n", string.Empty);
        //前後の空白を排除
        name = name.Trim();
        return name;
    }

    public void ShowDialog()
    {
        if(!isSetDialog)
        {
            DialogManager.AddDialogJustNow(nameInputDialog);
            isSetDialog = true;
        }

        // Opening by name relies on the registration above having run at least once.
        DialogManager.ShowDialogAtName(nameInputDialog.name, true, true);
    }
}
