/*
 * Plays all child tweens as one effect and deactivates the object once the tween that ends last
 * has finished, calling the caller's callback just before that.
 */
using UnityEngine;
using System.Linq;
public class GoodNess : MonoBehaviour
{
	private UITweener [] tweens;
	private UITweener lastTween;

	public void Awake(){
		InitTweens ();
	}

	private void InitTweens(){
		tweens = gameObject.GetComponentsInChildren<UITweener> (true);
		var tween = tweens[0];
		// The filter reads the reassigned tween variable lazily, so the result is the tweener with
		// the greatest delay plus duration, with ties keeping the earliest. An empty child set
		// throws at tweens[0].
		foreach(var t in tweens.Where (t => tween.duration+tween.delay < t.duration+t.delay)){
			tween = t;
		}
		lastTween = tween;
	}
	// Use this for initialization
	public void Start ()
	{
    
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}
        
	public void Activate (System.Action onFinish = null){
		gameObject.SetActive (true);
		if (tweens == null) {
			InitTweens ();
				}
		foreach (UITweener t in tweens) {
			t.ResetToBeginning ();
			t.enabled = true;
			t.PlayForward ();
		}
		// EventDelegate.Set replaces earlier handlers, so only the onFinish from the latest
		// Activate call runs.
		EventDelegate.Set (lastTween.onFinished, () => {
			if (onFinish != null) { onFinish();}
			OnFinished ();
		});
        
		UISprite [] sprites = gameObject.GetComponentsInChildren<UISprite> (true);
		foreach (var s in sprites) {
			s.alpha = 0;
		}
	}
        
	void OnFinished ()
	{
		gameObject.SetActive (false);
	}
}
