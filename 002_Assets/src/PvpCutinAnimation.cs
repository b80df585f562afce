/*
 * Plays the PvP start and end cut-ins. The start cut-in fills the player panel from the current
 * user and the enemy panel from the enemy's history and leader, and shows the VS sign. After 3
 * seconds scaled by Grader2AttackBtn.timeRate it hides everything and calls onFinish. The end
 * cut-in restarts both panels' tweens, shows the result mirrored for each side and finishes after
 * the same delay.
 */
using UnityEngine;
using Assets.script.Library;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Messages;

public class PvpCutinAnimation : MonoBehaviour
{

    [SerializeField]
    private CutinObjForPvp playerCutin;
    [SerializeField]
    private CutinObjForPvp enemyCutin;
    [SerializeField]
    private GameObject vsObj;

    public void Start()
    {

    }

    public void StartPvpStartCutinAnimation(
            Dictionary<string,int> pvpDataPlayer, UserPvpHistoryData pvpDataEnemy, 
            PlayerMonster playerLeader,NonPlayerMonster enemyLeader,System.Action onFinish )
    {
        //プレイヤー側の演出
        playerCutin.SetupForPvpStart
            ( SceneManager.ComManager.User, pvpDataPlayer, playerLeader.UserKaiju, false );

        //敵側の演出
        Dictionary<string,int> copyPvpData = new Dictionary<string, int>();
        // The enemy's daily win and lose counts are repackaged into a string-keyed dictionary, so
        // SetupForPvpStart receives the same type as for the player.
        int winCount = pvpDataEnemy.DayWinCount;
        int loseCount = pvpDataEnemy.DayLoseCount;

        copyPvpData.Add("DayWinCount",winCount);
        copyPvpData.Add("DayLoseCount",loseCount);

        // The enemy leader's pvpConfirmResult must already be set, since its userKaiju is read
        // here.
        enemyCutin.SetupForPvpStart
            ( pvpDataEnemy.User, copyPvpData, enemyLeader.pvpConfirmResult.userKaiju, true );

        //Vs看板
        vsObj.SetActive(true);


        UnityUtil.Invoke(
            this,()=>{
                HideObjects();
                onFinish.Invoke();
            }, 3.0f * Grader2AttackBtn.timeRate
        );
    }

    public void StartPvpEndCutinAnimation( bool isWin, System.Action onFinish )
    {
        // Tweens are restarted first so the end animation plays from its beginning.
        this.ResetCutinTweens();

        SetUpPvpEnd(isWin);

        UnityUtil.Invoke(
            this,()=>{
                HideObjects();
                onFinish.Invoke();
            }, 3.0f * Grader2AttackBtn.timeRate
        );
    }

    private void SetUpPvpEnd( bool isWin )
    {
        this.playerCutin.SetupForPvpEnd(isWin);
        // The enemy panel gets the opposite result, so exactly one side shows the win.
        this.enemyCutin.SetupForPvpEnd(!isWin);
    }

    private void ResetCutinTweens()
    {
        SceneManager.sceneManager.Comon.RestartTweens(playerCutin.gameObject);
        SceneManager.sceneManager.Comon.RestartTweens(enemyCutin.gameObject);
    }

    public void HideObjects()
    {
        playerCutin.SetActive(false);
        enemyCutin.SetActive(false);
        vsObj.SetActive(false);
    }
}
