/*
 * Swings a pin with a TweenRotation using curves from a CurveContainer, and grades a press by the
 * pin's current z angle. Awake saves the tween's default range and duration so later animations
 * can restore them. Sequences chain through onFinished: a front curve played once hands off to a
 * looping curve, and the return animation hands off to a reset. Update toggles a shine object as
 * the angle crosses the top threshold.
 */
using UnityEngine;
public class Pin : MonoBehaviour
{
	[SerializeField] 
	private GoodnessAnimation goodnessAnimation ;
	[SerializeField] 
	private float[] goodnessChangePercent;
	[SerializeField] 
	private CurveContainer curveContainer ;
	[SerializeField] 
	private TweenRotation rotTween ;
	[SerializeField]
	private int typeMax ;
	[SerializeField] 
	private GameObject attBtnShine;
	
	private Grader2AttackBtn.GOOD_NESS goodNess = Grader2AttackBtn.GOOD_NESS.DEFAULT;	
	
	private float defFrom;
	private float defTo;
	private float defTime;
	
	private int type = 2;
	private bool isOnAnimation;
	private float currentLoopTime;
	
	// Use this for initialization
	public void Awake () {
		defFrom = rotTween.from.z;
		defTo = rotTween.to.z;
		defTime = rotTween.duration;
		// Overrides the serialized typeMax with the container's size.
		typeMax = curveContainer.GetContainerSize ();
	}
	
	public void Start(){
	}
	
	// Update is called once per frame
	public void Update () {
		if (BattleController.CheckBattleStop ()) {
			return;
		}
		// Uses the same threshold as the PERFECT grade, so the shine marks the PERFECT zone.
		if (gameObject.transform.localEulerAngles.z > goodnessChangePercent [1]
		    &&
		    !attBtnShine.activeSelf
		    ) {
			attBtnShine.SetActive (true);
		} else if(gameObject.transform.localEulerAngles.z <= goodnessChangePercent [1]
					  &&
		          attBtnShine.activeSelf
					  ){
			attBtnShine.SetActive (false);
		}
	}
	
	public void startAnimation(AnimationCurve c , UITweener.Style s){
		isOnAnimation = true;
		rotTween.animationCurve = c;
		rotTween.style = s;
		rotTween.enabled = true;
		// Resetting tweenFactor before PlayForward makes the tween restart from its beginning.
		rotTween.tweenFactor = 0;
		rotTween.PlayForward ();
	}
	
	public void ChangeType(){
		type ++;
		// Cycles type through 2 up to typeMax - 1. For example, with typeMax 5 and a start of 2,
		// successive calls give 3, 4, 2, 3.
		type = (type >= typeMax)? 2 : type;
		
		startAnimation (curveContainer.GetFrontCurveAtIndex (type), UITweener.Style.PingPong);
	}
	
	/// <summary>
	/// Maps a kaiju type to a curve index: 1 and 3 give 0; 2, 4 and 5 give 1; 6 gives 2; 0 gives 3.
	/// Any other value falls to 0.
	/// </summary>
	private void SetCurveType(int type){
		int n = 0;
		switch (type) {
		case 1:
		case 3:
			n = 0;
			break;
		case 2:
		case 4:
		case 5:
			 n = 1;
			break;
		case 6:
			n = 2;
			break;
		case 0:
			n = 3;
			break;
		default:
			break;
		}
		
		this.type = n;
		return;
	}
	
	public void StartWithKaijuParam(int type,float frontTime, float loopTime){
		currentLoopTime = loopTime;
		SetCurveType (type);
		rotTween.duration = frontTime;
		EventDelegate.Set (rotTween.onFinished, StartLoopAnimation);
		startAnimation (curveContainer.GetFrontCurveAtIndex (this.type), UITweener.Style.Once);
	}
	
	private void StartLoopAnimation (){
		rotTween.duration = currentLoopTime;
		// Removal is deferred with a zero-delay Invoke so onFinished is not changed while it is
		// still running this handler.
		Invoke ("RemoveDel", 0);
		startAnimation(curveContainer.GetLoopCurveAtIndex(type), UITweener.Style.Loop);
	}
	
	private void RemoveDel(){
		EventDelegate.Remove (rotTween.onFinished,StartLoopAnimation);
	}
	
	public void SetTypeAndStartAnimation(int type){
		this.type = type;
		startAnimation (curveContainer.GetFrontCurveAtIndex (type), UITweener.Style.PingPong);
	}
	
	public void StartCurrentTypeAnimation(){
		rotTween.from.z = defFrom;
		rotTween.to.z = defTo;
		rotTween.duration = defTime;
		startAnimation (curveContainer.GetFrontCurveAtIndex (type), UITweener.Style.PingPong);
	}
	
	public void ReturnToDefaultAnimation(){
		rotTween.from.z = gameObject.transform.localEulerAngles.z;
		// Swings from the current angle to 8.4 over one second. StartDefaultAnimation then
		// restores the saved range and duration and clears IsOnAnimation without starting a new
		// tween.
		rotTween.to.z = 8.4f;
		rotTween.duration = 1;
		EventDelegate.Set (rotTween.onFinished, StartDefaultAnimation);
		startAnimation (curveContainer.CurveReturnTodef, UITweener.Style.Once);
	}
	
	private void StartDefaultAnimation(){
		isOnAnimation = false;
		rotTween.from.z = defFrom;
		rotTween.to.z = defTo;
		rotTween.duration = defTime;
		if (rotTween.onFinished != null) {
			EventDelegate.Remove (rotTween.onFinished, StartDefaultAnimation);
		}
	}
	
	public void SetGoodness(){
		float z = gameObject.transform.localEulerAngles.z;
		// Thresholds are in degrees of local z. Above [1] is PERFECT and extends the combo, above
		// [0] is GREAT, and anything else is NICE; GREAT and NICE reset the combo.
		if ( z > goodnessChangePercent [1]) {
			goodNess = Grader2AttackBtn.GOOD_NESS.PERFECT;
			BattleController.numCombo ++;
		} else if ( z > goodnessChangePercent [0]) {
			goodNess = Grader2AttackBtn.GOOD_NESS.GREAT;
			BattleController.numCombo = 0;
		} else {
			goodNess = Grader2AttackBtn.GOOD_NESS.NICE;
			BattleController.numCombo = 0;
		}
		if (goodnessAnimation != null) {
			goodnessAnimation.StartAnimation(goodNess);
		}
	}
	
	public Grader2AttackBtn.GOOD_NESS GoodNess{
		get{ return goodNess;}
		set{ goodNess = value;}
	}
	
	public bool IsOnAnimation{
		get{ return isOnAnimation;}
	}
}
