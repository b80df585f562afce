/*
 * Owns a pool of ReleaseWave instances: it creates them once, starts them on a timer, resolves a
 * press against the largest untouched active wave, and collects their grades. StartAnimation
 * reuses inactive waves, so no more than the pool size run at once. FinishAnimation fades the
 * chosen wave out and shows a coloured shine where it was.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReleaseWaveContainer : MonoBehaviour
{
	[SerializeField] 
	private GameObject wavePref;
	[SerializeField] 
	private UISprite	waveShine;
	[SerializeField] 
	private TweenColor	waveShineColorTween;
	[SerializeField] 
	private Color[]		colorOnGoodness;
	
	[SerializeField] 
	private AnimationCurve finishCurve;
	[SerializeField] 
	private AnimationCurve defCurve;
	
	private List<ReleaseWave> waves = new List<ReleaseWave>();	

	// Use this for initialization
	public void Awake ()
	{
	}
    
	public void Initialize(Grader2AttackBtn rader,int num){
		InstantateReleaseWaves (rader,num);
	}
    
	private void InstantateReleaseWaves(Grader2AttackBtn rader,int num){
		for (int i =0; i< num; i++) {	
			GameObject instance = (GameObject)Instantiate (wavePref);						
			Transform instanceTransform = instance.transform;
			Vector3 instancePos = instanceTransform.localPosition;
			Vector3 instanceScale = instanceTransform.localScale;
			// Local position and scale are reapplied after parenting, because changing the parent
			// keeps world values and so alters the local ones.
			instanceTransform.parent = transform;
			instanceTransform.localPosition = instancePos;
			instanceTransform.localScale = instanceScale;
			ReleaseWave wave = instanceTransform.GetComponent<ReleaseWave>();
			waves.Add(wave);
			// The loop index becomes the wave's IndexOnArray and matches its list position, which
			// FinishAnimation relies on.
			wave.Initialize(rader,i);
		}
	}
	
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}
	
	public void StartAnimation(int num,float interval){
		for (int i=0; i<num; i++) {
			// Each call is delayed by i * interval seconds; for example, num 3 with interval 0.5
			// starts waves at 0, 0.5 and 1 second. A call that finds no inactive wave does
			// nothing.
			Invoke ("StartOneWave",(i*interval));
		}
	}
	
	private void StartOneWave(){
		foreach (ReleaseWave wave in waves) {
			if (!wave.gameObject.activeSelf) {					
				// Fades in from 0 to 1 over 2 seconds. The position and scale tweens disabled here
				// are restarted by wave.StartAnimation right after.
				SetUpWaveAlphaAnimation (wave, 0, 1, 2, defCurve);
				wave.StartAnimation ();
				break;
			}						
		}
	}
	public bool FinishAnimation(){

		//SE waveResolution
		SoundManager.Instance.PlaySE ("10007", null);

		int waveIndex = -1 ;
		float maxScale = -1.0f;
		foreach (ReleaseWave wave in waves) {			
			// Picks the active, untouched sprite with the largest y scale; the strict comparison
			// keeps the first of equal waves. Returns false when no wave qualifies.
			if ( wave.SpriteObj.activeSelf && !wave.IsOnToutchButton ) {			
				if(wave.SpriteObj.transform.localScale.y > maxScale){
					maxScale = wave.SpriteObj.transform.localScale.y;
					waveIndex = wave.IndexOnArray;
				}			
			}

		}
                        
		if (waveIndex < 0 || waveIndex >= waves.Count) { return false; }
		Transform t = waves[waveIndex].SpriteObj.transform;
		Grader2AttackBtn.GOOD_NESS g = waves[waveIndex].OnToutch ();
		// Fades the graded wave out over 0.5 seconds with its position and scale tweens stopped,
		// so it stays where it was pressed.
		SetUpWaveAlphaAnimation (waves[waveIndex], 1, 0, 0.5f, finishCurve);
		StartReleaseWaveShiningAnimation(t,g);
		return true;
	}
	
	private void SetUpWaveAlphaAnimation(ReleaseWave wave,float from , float to, float duration, AnimationCurve curve){
		TweenAlpha tween = wave.GetAlphaTween ();
		tween.ResetToBeginning ();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.animationCurve = curve;
		tween.PlayForward ();
		TweenPosition posTween = wave.GetPosTween ();
		posTween.enabled = false ;
		TweenScale scaleTween = wave.GetScaleTween ();
		scaleTween.enabled = false ;
	}
	
	private void StartReleaseWaveShiningAnimation(Transform waveTransform, Grader2AttackBtn.GOOD_NESS goodness){
		
		Transform t = waveShine.transform;
		waveShine.gameObject.SetActive (true);
		t.localPosition = waveTransform.localPosition;
		t.localScale =waveTransform.localScale;
		
		waveShineColorTween.ResetToBeginning ();
		// PERFECT uses colour 0, GREAT colour 1, and any other grade colour 2. The start alpha is
		// set to 0 so the shine fades in to the full colour.
		switch (goodness) {
		case Grader2AttackBtn.GOOD_NESS.PERFECT:					
			waveShineColorTween.from = waveShineColorTween.to = colorOnGoodness[0];
			break;
		case Grader2AttackBtn.GOOD_NESS.GREAT:
			waveShineColorTween.from = waveShineColorTween.to = colorOnGoodness[1];
			break;
		default:
			waveShineColorTween.from= waveShineColorTween.to = colorOnGoodness[2];
			break;
		}		
		waveShineColorTween.from.a = 0;		
		waveShineColorTween.PlayForward ();
	}
	
	public void OnAllReleaseAnimationFinish(){
		foreach(var w in waves){
			w.gameObject.SetActive (false);
		}
		waveShine.gameObject.SetActive (false);

	}
	
	public bool ChackActiveWaveEnable(){
		foreach(var w in waves){			
			if(w.gameObject.activeSelf){
				return true;
			}
		}
		return false;
	}
	
	public void ResetGoodness(){
		foreach (var w in waves) {
			w.GoodNess = Grader2AttackBtn.GOOD_NESS.DEFAULT;
		}
	}
	
	public void HideWaves(){
		foreach(var w in waves){			
			w.gameObject.SetActive (false);
		}
	}
	
	public Grader2AttackBtn.GOOD_NESS [] GetGoodnessArrray(){
		// Grades come in pool order, which is also IndexOnArray order. A wave reads DEFAULT until
		// its popup finishes, and again after ResetGoodness.
		List<Grader2AttackBtn.GOOD_NESS> goodnessList = new List<Grader2AttackBtn.GOOD_NESS> ();
		foreach (var w in waves) {
			goodnessList.Add(w.GoodNess);
		}
		return goodnessList.ToArray();
	}
}
