/*
 * Fills a PvP cut-in panel: at battle start it shows the user's level, name and daily win and loss
 * counts and builds the leader kaiju icon, revealing the panel only inside the icon callback; at
 * battle end it shows the win or lose marker.
 */
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using UnityEngine;


public class CutinObjForPvp : MonoBehaviour
{
    [SerializeField] UILabel userNameLabel;
    [SerializeField] UILabel winCountLabel;
    [SerializeField] UILabel loseCountLabel;
    [SerializeField] GameObject iconParent;
    [SerializeField] GameObject winObj;
    [SerializeField] GameObject loseObj;
    
    /// <summary>
    /// アタッチされたオブジェクトが有効化された際に発生します
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// historyData must hold the keys "DayWinCount" and "DayLoseCount", or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public void SetupForPvpStart(User user, Dictionary<string, int> historyData, UserKaiju leaderKaiju, bool isEnemy)
    {
        userNameLabel.text = string.Format("Lv.{0}　{1}", user.Level, user.Name);
        winCountLabel.text = string.Format("{0}勝", historyData["DayWinCount"]);
        loseCountLabel.text = string.Format("{0}敗", historyData["DayLoseCount"]);
        
        
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(leaderKaiju, iconParent, 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (KaijuIcon2 icon) =>
        {
            // Enemy icons are mirrored.
            if (isEnemy)
            {
                icon.ReverseIcon();
            }
            icon.SetScale(1,1);
            icon.SetPos(0,0);
            this.SetActive(true);
        }, null);
    }

    public void SetupForPvpEnd(bool isWin)
    {
        this.transform.SetLocalPositionX(1000);
        this.transform.SetLocalPositionY(1000);
        // Exactly one of winObj and loseObj ends up active.
        winObj.SetActive(isWin);
        loseObj.SetActive(!isWin);
        
        this.SetActive(true);
    }

    public void SetActive(bool b)
    {
        this.gameObject.SetActive(b);
    }

}
