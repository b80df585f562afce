/*
 * Starts a gate-opening sequence by enabling inspector-assigned tweens for the upper handle, the
 * lower handle and the gate movement. Each has its own public entry point, so the caller decides
 * the order. The upper-handle and gate entry points also schedule a sound with a delay. Each entry
 * point first reports its own name to the assigned MonsterController.
 */
using UnityEngine;
public class GateAnimation : MonoBehaviour
{
	
	[SerializeField]
	private TweenScale inMaskScaling ;
	[SerializeField]
	private UITweener [] tweenMoves ;
	[SerializeField]
	private TweenRotation handleUpRotTween ;
	[SerializeField]
	private TweenRotation handleUnderRotTween ;
	[SerializeField] 
	private TweenScale handleUpSclTween;
	[SerializeField] 
	private TweenScale handleUnderSclTween;
	[SerializeField]
	private MonsterController fordebug;
	// Use this for initialization
	public void Start (){	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}

	/// <summary>
	/// Runs one second after the upper handle starts. Invoke finds it by its name as a string, so
	/// renaming the method silently stops the sound.
	/// </summary>
	void PlayHandleSE(){
		SoundManager.Instance.PlaySE ("50001", null);
	}
	public void StartHandleTweenOnFirstTime (){
		// Finds the recorder object by name. When no such object exists, recording is skipped and
		// the handle still starts.
		var kamObj = GameObject.Find("KamcordPrefab") != null ? GameObject.Find("KamcordPrefab").GetComponent<KamcordController>() : null;
		if (kamObj != null) {
			kamObj.StartRecording();
		}
		fordebug.DispSubMembersActive ("StartHandleTweenOnFirstTime");
		handleUpRotTween.enabled = true ;
		Invoke ("PlayHandleSE",1f);
	}
    
	public void StartUnderHandleAnimation (){
		fordebug.DispSubMembersActive ("StartUnderHandleAnimation");
		handleUnderRotTween.enabled = true ;
	}
    
	void PlayOpenSE(){
		SoundManager.Instance.PlaySE ("50002", null);
	} 
	public void StartGateMoveOnFirstTime () {
		fordebug.DispSubMembersActive ("StartGateMoveOnFirstTime");
		Invoke ("PlayOpenSE",0.5f);		
		foreach (var t in tweenMoves) {
			t.enabled = true;
		}
	}
}
