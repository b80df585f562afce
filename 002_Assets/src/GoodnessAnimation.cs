/*
 * Shows one grading popup at a time: it hides every entry, then activates the one matching the
 * grade and passes the finish callback on to it.
 */
using UnityEngine;
public class GoodnessAnimation : MonoBehaviour
{
	
	[SerializeField]
	private GoodNess [] goodnessArray ;
	// Use this for initialization
	public void Awake ()
	{	
	}
    
	public void Start(){
	}
        
	// Update is called once per frame
	public void Update ()
	{
	}
	
	public void  StartAnimation(Grader2AttackBtn.GOOD_NESS g, System.Action onFinish = null){
		foreach (var good in goodnessArray) {
			good.gameObject.SetActive(false);
		}
       
		// The array is ordered MISS, NICE, GREAT, PERFECT at indexes 0 to 3. Any other grade
		// leaves every entry hidden, and onFinish is never called.
		switch (g) {
		case Grader2AttackBtn.GOOD_NESS.PERFECT:
			goodnessArray[3].Activate (onFinish);
			break;
		case Grader2AttackBtn.GOOD_NESS.GREAT:
			goodnessArray[2].Activate (onFinish);
			break;
		case Grader2AttackBtn.GOOD_NESS.NICE:
			goodnessArray[1].Activate (onFinish);
			break;
		case Grader2AttackBtn.GOOD_NESS.MISS:
			goodnessArray[0].Activate (onFinish);
			break;
		default:
			break;
		}
        
	}
        
	void OnFinished ()
	{
		gameObject.SetActive (false);
	}
}
