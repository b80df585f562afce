using UnityEngine;

public class WaveNumAnimation : MonoBehaviour {

    [SerializeField] private UILabel currentOldLabel;
    [SerializeField] private UILabel currentNewLabel;

    [SerializeField] private TweenPosition currentOldTweenPos;
    [SerializeField] private TweenPosition currentNewTweenPos;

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

        // Multiplies the serialized values in place, so each call compounds the scaling; with rate
        // 2, the second call makes a 1s duration 4s.
        currentOldTweenPos.delay *= timeRate;
        currentOldTweenPos.duration *= timeRate;

        currentNewTweenPos.delay *= timeRate;
        currentNewTweenPos.duration *= timeRate;

        currentOldTweenPos.PlayForward();
        currentNewTweenPos.PlayForward();
    }
}
