/*
 * Plays an expanding wave made of several circle objects. Awake caches each circle's alpha, scale
 * and color tweens and hides the circles. Open rewinds and replays all the tweens, shows every
 * circle, and moves this object to the given local position.
 */
using UnityEngine;

/// <summary>
/// 戦闘終了 波動
/// </summary>

public class Wave : MonoBehaviour
{
	/// 波動の円
	public GameObject[] circleObj;
	/// TweenAlpha(アルファ変化)
	private TweenAlpha[] circleAlpha;
	/// TweenScale(サイズ変化)
	private TweenScale[] circleScale;
	/// TweenColor(色変化)
	private TweenColor[] circleColor;
	
	private int length;

	/// インスタンス生成
	void Awake()
	{
		//配列の長さを記憶しておく(for文用)
		length = circleObj.GetLength(0);
		
		//変数にコンポーネントを代入
		circleAlpha = new TweenAlpha[length];
		circleScale = new TweenScale[length];
		circleColor = new TweenColor[length];
		
		for (int i = 0; i < length; i++)
		{
			//波動を消しておく
			circleObj[i].SetActive(false);
			
			//変数にコンポーネントを代入
			circleAlpha[i] = circleObj[i].GetComponent<TweenAlpha>();
			circleScale[i] = circleObj[i].GetComponent<TweenScale>();
			circleColor[i] = circleObj[i].GetComponent<TweenColor>();
		}
	}
	
	//このコンポーネントをアタッチしているゲームオブジェクトの初期化処理
	void Start()
	{

	}
	
	//使用しない
	void Update()
	{
		
	}
	
	//波動を開始させるメソッド
	public void Open(Vector3 openPos)
	{		
		//波動の最初のフレームに戻し再生
		for (int i = 0; i < length; i++)
		{
			// PlayForward first sets the forward direction so ResetToBeginning rewinds to the
			// start, and the second PlayForward replays from there.
			circleAlpha[i].PlayForward();
			circleAlpha[i].ResetToBeginning();
			circleAlpha[i].PlayForward();
			circleScale[i].PlayForward();
			circleScale[i].ResetToBeginning();
			circleScale[i].PlayForward();
			circleColor[i].PlayForward();
			circleColor[i].ResetToBeginning();
			circleColor[i].PlayForward();
			circleObj[i].SetActive(true);
		}
		
		//受け取った場所に配置する
		this.transform.localPosition = openPos;
	}
	
	//余力がないので使わない
	void Opened()
	{
		
	}
}
