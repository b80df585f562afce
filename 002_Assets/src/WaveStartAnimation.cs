/*
 * Plays the wave-start intro. Start collects every child UITweener, including inactive ones,
 * ordered by end time. StartAnimation shows the object, restarts each tween with its timing scaled
 * by the shared time rate, schedules a sound and draws the wave as two digit sprites. SetOnFinish
 * hides the object and attaches the callback to the latest-ending tween, so Start must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WaveStartAnimation : MonoBehaviour
{
	[SerializeField] private UISprite[] numbers;

	// Use this for initialization
	/// <summary>
	/// WaveStartAnimationのStart
	/// 実行開始時にtweensにUITweenerのリストを格納した後、
	/// 終了時間(delay + duration)の昇順でソートしている
	/// </summary>
	List<UITweener> tweens;
	Dictionary<UITweener, float[]> baseTweenTimes = new Dictionary<UITweener, float[]>();  //tweenの元のduration/delay
	public void Start (){

		tweens = new List<UITweener> (this.transform.GetComponentsInChildren<UITweener> (true));
		tweens = tweens.OrderBy (x => x.delay + x.duration).ToList ();
	}

	/// <summary>
	/// WaveStartAnimationのUpdate
	/// </summary>
	public void Update () {
	}


	void PlayTextSE(){
		if(SoundManager.Instance == null) return;
		SoundManager.Instance.PlaySE("30008", null);
	}

	/// <summary>
	/// ウェーブ数開始アニメ
	/// </summary>
	public void StartAnimation(int currentWave) {
		float tr = Grader2AttackBtn.timeRate;
		this.gameObject.SetActive (true);
		// The sound delay uses the same rate as the tweens so it stays in step; for example, a
		// rate of 0.5 plays it after 0.175 s.
		Invoke ("PlayTextSE", 0.35f * tr);

		foreach (UITweener tw in tweens) {
			tw.ResetToBeginning ();
			tw.enabled = true;
			// Scaling starts from the values of the first play, so replays do not compound the
			// time rate.
			DropInfoAnimation.ScaleTweenTime (baseTweenTimes, tw, tr);
		}

		SetWaveSprite (currentWave);
	}
	/// <summary>
	/// WaveStartを非表示にし、
	/// アニメーション終了時に実行するコールバック関数を設定する
	/// </summary>
	public void SetOnFinish(EventDelegate.Callback c){
		this.gameObject.SetActive (false);
		// Because the list is sorted by delay plus duration, the last entry is the tween that
		// finishes last.
		EventDelegate.Set (tweens [tweens.Count - 1].onFinished, c);
	}

	public void SetmaxWaveNum(int maxWave){
		SetWaveSprite (maxWave, true);
	}

	void SetWaveSprite(int waveNum,bool isMaxWaveSprite = false){
		// Splits the number into tens and ones; for example, 7 gives 0 and 7, and 12 gives 1 and
		// 2.
		int firstDigit = waveNum / 10;
		int secondDigit = waveNum % 10;
		int[] waveNumList = { firstDigit, secondDigit};

		// The current wave writes to numbers[0] and [1], and the maximum wave to numbers[2] and
		// [3].
		int plusIndex = isMaxWaveSprite ? 2 : 0;
		for (int i = 0; i < waveNumList.Length; i++) {
			string friendStringName = "battle_number_" + waveNumList [i];

			numbers [i + plusIndex].spriteName = friendStringName;

			UISpriteData data = numbers [i+ plusIndex].GetAtlasSprite ();
			UIRect widget = numbers [i+ plusIndex].GetComponent<UIRect> ();
			Vector3 pos = widget.transform.localPosition;
			// Sizes the widget to the sprite's atlas dimensions, then restores the local position
			// saved before SetRect.
			widget.SetRect (0, 0, data.width, data.height);
			widget.transform.localPosition = pos;
		}
	}
}
