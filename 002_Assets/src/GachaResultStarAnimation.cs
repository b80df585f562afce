/*
 * Plays one star's appear effect by restarting its alpha and scale tweens.
 */
using UnityEngine;

public class GachaResultStarAnimation : MonoBehaviour {
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private TweenScale tweenScale;

    [SerializeField]
    private float delay;
    // Use this for initialization
    public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}

    public void StartAnimation(int index)
    {
        // Defers the parameterless overload through Invoke rather than running it within this
        // call.
        Invoke("StartAnimation", 0);

    }

    public void StartAnimation()
    {
        gameObject.SetActive(true);
        // Resetting before PlayForward makes every replay start from the tween's first frame.
        tweenAlpha.ResetToBeginning();
        tweenScale.ResetToBeginning();
        tweenAlpha.enabled = true;
        tweenScale.enabled = true;

        tweenAlpha.PlayForward();
        tweenScale.PlayForward();
    }
}
