/*
 * Replays every UITweener cached from this object each time it is enabled. PingPong tweens first
 * run once as Once, then get their style back before the replay.
 */
using UnityEngine;

public class TweenRestart : MonoBehaviour {

	UITweener[] tween;

	public void Awake() 
	{
		tween = GetComponents<UITweener>();
	}

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void OnEnable() 
	{
		// An object without tweeners does nothing here.
		if( tween == null ||  tween.Length <= 0)
		{
			return;
		}

		foreach (UITweener t in tween) {
			//時間を計る系のスタイルは一旦初期化してから再生
			UITweener.Style	_style = t.style;
			if( _style == UITweener.Style.PingPong)
			{
				t.style = UITweener.Style.Once;
				t.ResetToBeginning();
				t.PlayForward();
				t.style = _style;
			}

			//初期地点から順方向に再生(戻る場合はReverseで)
			t.ResetToBeginning();
			t.PlayForward();
		}
	}
}
