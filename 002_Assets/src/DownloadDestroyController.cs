/*
 * Runs a repeatable destroy round on top of FeverModeController. ResetAndStart arms the round, and
 * Update then counts a win on the first frame the fever status is anything but GameOver. On that
 * win it shows the count, flashes a white sprite, fades the monster out and hides the fever
 * target. The isOnResetting flag blocks further counting until ResetAndStart runs again, and
 * WaveStart shows the next wave number from the same counter.
 */
using UnityEngine;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.Core.Util;

/// <summary>
/// This counts a win once the fever game's target is destroyed. It then fades the monster out and
/// waits for ResetAndStart before counting again.
/// </summary>
public class DownloadDestroyController : MonoBehaviour
{
    [SerializeField]
    private FeverModeController feverController;

    [SerializeField]
    private GameObject gidGodz;

    [SerializeField]
    private UISprite whiteSprite;

    [SerializeField]
    private GameObject destroyStartMessage;

    [SerializeField]
    private GameObject waveAnimationParent;

    [SerializeField]
    private UILabel waveNumLabel;
    [SerializeField]
    private UILabel destroyNumLabel;


    [SerializeField]
    private GameObject destroyGauge;

    [SerializeField]
    private GameObject fingerIcon;

    /// <summary>
    /// Total wins so far. Only Update raises it and nothing here resets it, so WaveStart and
    /// NumDestroyWin keep counting across rounds.
    /// </summary>
    private int numDestroyWin;

    /// <summary>
    /// isStarted stays false until the first ResetAndStart, so Update does nothing before then.
    /// isOnResetting is set by Update and cleared only by ResetAndStart, so each round counts at
    /// most one win.
    /// </summary>
    private bool isOnResetting;
    private bool isStarted;

    public void Start()
    {
        // Invoke looks the method up by its string name, so renaming ActivatedestroyStart would
        // stop the start message from appearing without any compile error.
        Invoke( "ActivatedestroyStart", 3.0f );
    }

    private void ActivatedestroyStart()
    {
        destroyStartMessage.SetActive(true);
    }

    public void Update()
    {
        //ゲームオーバーにならなければ何度でも
        if (feverController.CheckFeverStatus() != FeverModeController.GameOption.GameOver && !isOnResetting && isStarted)
        {
            numDestroyWin++;

            iTween.MoveTo(fingerIcon, iTween.Hash("y", -591, "time", 1.0f, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
            iTween.MoveTo(destroyGauge, iTween.Hash("y", -639, "time", 1.0f, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));

            //ULabelが最大長2桁なので、99以上はセットできない
            int num = (numDestroyWin < 99 ? numDestroyWin : 99);
            // The count is capped at 99 before the two-digit format: 5 shows as 05 and 120 shows
            // as 99.
            destroyNumLabel.text = num.ToString("00");
            whiteSprite.gameObject.SetActive(true);

            isOnResetting = true;

            //一旦キャラをフェードアウト
            Script_SpriteStudio_PartsRoot ssKaiju = gidGodz.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
            int animationIndex = ssKaiju.AnimationGetIndexNo("fade_out");
            ssKaiju.AnimationPlay(animationIndex, 1, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, "", int.MinValue, "", int.MaxValue);

            // When fade_out ends, the monster is hidden and left in its 0stand animation. The
            // finger icon and gauge are also snapped to the same y values that the one-second
            // tweens above move them to.
            ssKaiju.FunctionPlayEnd = (o) =>
            {
                gidGodz.SetActive(false);
                //タイムアウトで、指が降ってくる前にファイト待機アニメーションを仕込んでおく
                int animationIndexStand = ssKaiju.AnimationGetIndexNo("0stand");
                ssKaiju.AnimationPlay(animationIndexStand, 0, -1, 0.0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, "", int.MinValue, "", int.MaxValue);
                fingerIcon.transform.SetLocalPositionY(-591);
                destroyGauge.transform.SetLocalPositionY(-639);

                return true;
            };

            TweenAlpha alpha = whiteSprite.GetComponent<TweenAlpha>();
            alpha.ResetToBeginning();
            alpha.enabled = true;
            alpha.PlayForward();

            feverController.HideTargetForDownloadWithFadeout();
        }


    }

    public void ResetAndStart()
    {
        isStarted = true;
        waveAnimationParent.SetActive(false);
        isOnResetting = false;
        gidGodz.SetActive(true);
        SetUp();
    }

    private void SetUp()
    {
        feverController.InitializeForDownload(gidGodz);
    }

    public void HideDestroyStartMessage()
    {
        destroyStartMessage.SetActive(false);
    }

    public void WaveStart()
    {
        waveAnimationParent.SetActive(true);
        UITweener[] tweens = waveAnimationParent.GetComponentsInChildren<UITweener>(true);
        foreach (UITweener tween in tweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        // Shows the number of the wave about to be played: after 2 wins the label reads 3.
        waveNumLabel.text = "" + (numDestroyWin + 1);

    }

    public int NumDestroyWin
    {
        get { return numDestroyWin; }
    }

}
