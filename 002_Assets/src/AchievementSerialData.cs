/*
 * Shows one achievement row. Set fills in the title and end date, names both buttons with the
 * master ID for the controller's click handler, and picks the visible button from the user's
 * history. UpdateExeButton later marks the row as read.
 */
using UnityEngine;
using System.Linq;
using Ixvorio.GProject.Client.Models;

public class AchievementSerialData : MonoBehaviour
{

    public UILabel titleLabel;
    public UILabel limitLabel;
    public GameObject[] buttonObj;
    public UILabel exeBtnLabel;

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void Set(AchievementSerialMaster asm, Ixvorio.GProject.Client.Models.UserAchievementSerialHistory[] uash) {
        titleLabel.text = asm.AchievementText;
        limitLabel.text = asm.EndTime.ToString("yyyy/MM/ddまで");
        // Both buttons get the same ID name, so whichever one is active reports the same master.
        buttonObj[0].name = asm.AchievementSerialMasterId.ToString();
        buttonObj[1].name = asm.AchievementSerialMasterId.ToString();
        var answer = uash.Where(x => x.AchievementSerialMasterId == asm.AchievementSerialMasterId);
        //IDが含まれていれば取得済み
        if (answer.Any()) {
            // A history entry exists, so the achieved button is shown in place of the first one.
            buttonObj [0].SetActive (false);
            buttonObj [1].SetActive (true);
            // An IsRead of 0 gives the unread label; any other value gives the read label.
            if(answer.First().IsRead == 0) {
                exeBtnLabel.text = "確認";
            } else {
                exeBtnLabel.text = "確認済み";
            }
        } else {
            buttonObj [0].SetActive (true);
            buttonObj [1].SetActive (false);
        }
    }

    public void UpdateExeButton () {
        exeBtnLabel.text = "確認済み";
    }
}
