/*
 * Runs one timing wave whose sprite is tweened in alpha, position and scale; a press grades it by
 * the sprite's local y. The container calls Initialize once, StartAnimation to run the wave, and
 * OnToutch when the wave is pressed. The fade-out handler marks untouched waves as MISS. A grade
 * reaches GoodNess only when the popup animation reports that it has finished.
 */
using UnityEngine;
public class ReleaseWave:MonoBehaviour
{
	[SerializeField] 
	private UIButton attButton;
	[SerializeField] 
	private GameObject spriteObj;
	[SerializeField] 
	private GoodnessAnimation goodnessAnimation ;
	[SerializeField] 
	private float[] goodnessChangePercent;
		
	private UITweener [] tweenArray;
	private Grader2AttackBtn.GOOD_NESS goodNess = Grader2AttackBtn.GOOD_NESS.DEFAULT;	
	
	private bool isOnToutchButton;
	
	private int indexOnArray = -1 ;
	private Grader2AttackBtn rader;
	private TweenAlpha tweenAlpha;
	private TweenScale tweenScale;
	private TweenPosition tweenPosition;

	private Grader2AttackBtn.GOOD_NESS currentGoodness = Grader2AttackBtn.GOOD_NESS.DEFAULT;	

	// Use this for initialization
	public void Awake () {
	}
        	
	public void Start(){
	}
	
	// Update is called once per frame
	public void Update () {
	}
	public void Initialize(Grader2AttackBtn rader,int index){
		tweenAlpha = spriteObj.GetComponent<TweenAlpha> ();
		tweenPosition = spriteObj.GetComponent<TweenPosition> ();
		tweenScale = spriteObj.GetComponent<TweenScale> ();		
		// The three tweens must be on spriteObj. GetAlphaTween and the other getters return these
		// cached references.
		tweenArray = new UITweener[]{ tweenAlpha, tweenPosition, tweenScale };
		this.rader = rader;
		indexOnArray=index;
		// The index serves both as the object's name suffix and as IndexOnArray, which the
		// container uses as a list position.
		name = "release " + index;
		gameObject.SetActive (false);
		
	}
	public void StartAnimation(){
		gameObject.SetActive (true);
		spriteObj.SetActive (true);
		currentGoodness = Grader2AttackBtn.GOOD_NESS.DEFAULT;
		foreach (var tween in tweenArray ) {
			tween.tweenFactor=0;		
			tween.PlayForward ();		
		}
	}
	
	public Grader2AttackBtn.GOOD_NESS OnToutch(){
		isOnToutchButton = true;
		currentGoodness = SetGoodness ();
		if (goodnessAnimation != null) {
			// GoodNess is written later, in SetGoodNessFromCurrent, so a read before the popup
			// ends still sees the previous value.
			goodnessAnimation.StartAnimation(currentGoodness,SetGoodNessFromCurrent);
		}
		return currentGoodness;
	}
		
	public void SetGoodNessFromCurrent(){
		goodNess = currentGoodness;
		string str = name+" : "+goodNess+currentGoodness;
		Debug.Log (str);
	}
	
	public void DoActionOnFadeOut(){
		// A wave that fades out untouched counts as MISS, resets the combo and asks the grader to
		// check whether the player's turn is over.
		if (!isOnToutchButton) {
			SetMissParam();
			if (goodnessAnimation != null) {
				goodnessAnimation.StartAnimation(currentGoodness,SetGoodNessFromCurrent);
			}
		}
		spriteObj.SetActive (false);
		isOnToutchButton = false;
	}
	
	private void SetMissParam(){
		currentGoodness = Grader2AttackBtn.GOOD_NESS.MISS;
		BattleController.numCombo = 0;
		rader.CheckFinishUserAction ();
	}
	
	private Grader2AttackBtn.GOOD_NESS SetGoodness(){
		Grader2AttackBtn.GOOD_NESS good = Grader2AttackBtn.GOOD_NESS.DEFAULT;
		float y = spriteObj.transform.localPosition.y;
		// Needs four thresholds with [0] < [1] < [2] < [3] so the bands nest. For example, with
		// -40, -20, 20 and 40, a y of 10 is PERFECT, 30 is GREAT and 50 is NICE.
		if (  goodnessChangePercent[1] < y &&  y < goodnessChangePercent[2]) {
			good = Grader2AttackBtn.GOOD_NESS.PERFECT;
			BattleController.numCombo ++;
		} else if (  goodnessChangePercent[0] < y &&  y < goodnessChangePercent[3]) {
			good = Grader2AttackBtn.GOOD_NESS.GREAT;
			BattleController.numCombo = 0;
		} else 
		{
			good = Grader2AttackBtn.GOOD_NESS.NICE;
			BattleController.numCombo = 0;
		}
		return good;
	}

	public TweenAlpha GetAlphaTween(){
		return tweenAlpha;
	}
	
	public TweenPosition GetPosTween(){
		return tweenPosition;
	}
	
	public TweenScale GetScaleTween(){
		return tweenScale;
	}
	
	public Grader2AttackBtn.GOOD_NESS GoodNess{
		get{ return goodNess;}
		set{ goodNess = value;}
	}
	
	public int IndexOnArray{
		get{return indexOnArray;}
	}
	
	public bool IsOnToutchButton{
		get{ return isOnToutchButton;}
		set{ isOnToutchButton = value;}
	}
	
	public GameObject SpriteObj{
		get{ return spriteObj;}
	}
}
