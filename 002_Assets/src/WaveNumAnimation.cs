using UnityEngine;

public class WaveNumAnimation : MonoBehaviour {

    [SerializeField] private UILabel currentOldLabel;
    [SerializeField] private UILabel currentNewLabel;

    [SerializeField] private TweenPosition currentOldTweenPos;
    [SerializeField] private TweenPosition currentNewTweenPos;

    private bool baseTimingCaptured;
    private float oldBaseDelay, oldBaseDuration, newBaseDelay, newBaseDuration;

    public void Start() {

    }

    public void Update() {

    }

    public void StartNextFloorAnimation(int currentWaveNum) {

        var timeRate = Grader2AttackBtn.timeRate;
        // Wave 1 shows 0 as the old number.
        currentOldLabel.text = "" + (currentWaveNum - 1);
        currentNewLabel.text = "" + currentWaveNum;

        currentOldTweenPos.ResetToBeginning();
        currentNewTweenPos.ResetToBeginning();
        currentOldTweenPos.enabled = true;
        currentNewTweenPos.enabled = true;

        // Scales the serialized values captured on the first call, so the scaling does not compound
        // across calls.
        if (!baseTimingCaptured) {
            oldBaseDelay = currentOldTweenPos.delay;
            oldBaseDuration = currentOldTweenPos.duration;
            newBaseDelay = currentNewTweenPos.delay;
            newBaseDuration = currentNewTweenPos.duration;
            baseTimingCaptured = true;
        }
        currentOldTweenPos.delay = oldBaseDelay * timeRate;
        currentOldTweenPos.duration = oldBaseDuration * timeRate;

        currentNewTweenPos.delay = newBaseDelay * timeRate;
        currentNewTweenPos.duration = newBaseDuration * timeRate;

        currentOldTweenPos.PlayForward();
        currentNewTweenPos.PlayForward();
    }
}
