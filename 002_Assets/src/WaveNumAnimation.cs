/*
 * Animates the wave counter from the previous number to the current one. The two labels are set,
 * both position tweens are rewound and enabled, their timing is scaled by the shared time rate,
 * and then they play forward.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveNumAnimation : MonoBehaviour {

    [SerializeField] private UILabel currentOldLabel;
    [SerializeField] private UILabel currentNewLabel;

    [SerializeField] private TweenPosition currentOldTweenPos;
    [SerializeField] private TweenPosition currentNewTweenPos;

    private Dictionary<UITweener, float[]> baseTweenTimes = new Dictionary<UITweener, float[]>();  //tweenの元のduration/delay

    public void Start() {

    }

    public void Update() {

    }

    public void StartNextFloorAnimation(int currentWaveNum) {

        var timeRate = Grader2AttackBtn.timeRate;
        // For wave 3 the old label shows 2 and the new label shows 3; wave 1 gives 0.
        currentOldLabel.text = "" + (currentWaveNum - 1);
        currentNewLabel.text = "" + currentWaveNum;

        // The tweens are rewound and enabled before scaling, so each run starts from the beginning
        // even if the previous run has not finished.
        currentOldTweenPos.ResetToBeginning();
        currentNewTweenPos.ResetToBeginning();
        currentOldTweenPos.enabled = true;
        currentNewTweenPos.enabled = true;

        // Scales the serialized values captured on the first call, so the scaling does not compound
        // across calls.
        DropInfoAnimation.ScaleTweenTime(baseTweenTimes, currentOldTweenPos, timeRate);
        DropInfoAnimation.ScaleTweenTime(baseTweenTimes, currentNewTweenPos, timeRate);

        currentOldTweenPos.PlayForward();
        currentNewTweenPos.PlayForward();
    }
}
