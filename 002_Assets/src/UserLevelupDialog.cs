/*
 * Shows the player's level before and after a level-up, with the friend limit, stamina and kaiju
 * box limit at both levels. SetData builds a level-to-master dictionary on its first call and
 * reuses it afterwards. The parameterless overload only refreshes the after-level label from the
 * current user.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;

public class UserLevelupDialog : Dialog2
{
    [SerializeField]
    private UILabel beforeLevelLabel;

    /// <summary>
    /// after label
    /// </summary>
    [SerializeField]
    private UILabel afterLevelLabel;

    /// <summary>
    /// detail label
    /// </summary>
    [SerializeField]
    private UILabel detaillabel;

    /// <summary>
    /// all player level master
    /// </summary>
    private Dictionary<int, PlayerLevelMaster> allLevelMaster = null;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// set data
    /// </summary>
    /// <param name="allLevels"></param>
    /// <param name="beforelevel"></param>
    /// <param name="afterLevel"></param>
    public void SetData(PlayerLevelMaster[] allLevels, int beforelevel, int afterLevel)
    {
        // listが出来ていなかったら
        if (this.allLevelMaster == null)
        {
            this.allLevelMaster = new Dictionary<int, PlayerLevelMaster>();
            foreach (PlayerLevelMaster master in allLevels)
            {
                // When two masters share a level, the first one is kept.
                if (this.allLevelMaster.ContainsKey(master.Level))
                {
                    continue;
                }

                this.allLevelMaster.Add(master.Level, master);
            }
        }

        // Either lookup throws KeyNotFoundException if that level is missing from the masters
        // given on the first call. The allLevels argument is ignored on later calls.
        PlayerLevelMaster beforeMaster = this.allLevelMaster[beforelevel];
        PlayerLevelMaster afterMaster = this.allLevelMaster[afterLevel];
        this.beforeLevelLabel.text = string.Empty + beforelevel;
        this.afterLevelLabel.text = string.Empty + afterLevel;
        string text;
        // Each line reads before⇒after, for example フレンド上限：20⇒25.
        text  = "フレンド上限：" + beforeMaster.FriendLimit + "⇒" + afterMaster.FriendLimit;
        text += "\nスタミナ：" + beforeMaster.St + "⇒" + afterMaster.St;
        text += "\n怪獣BOX上限：" + beforeMaster.MonsterLimit + "⇒" + afterMaster.MonsterLimit;
        this.detaillabel.text = text;
    }

    /// <summary>
    /// set data
    /// </summary>
    public void SetData()
    {
        this.afterLevelLabel.text = string.Empty + SceneManager.ComManager.User.Level;
    }
}
