/*
 * Shows three block statistics with a scale tween. Awake tweens only textObj[0] because length is
 * 1, and it reads labels from textObj 0, 2 and 4, so the array needs at least five entries. Open
 * fills the labels; for example, num 3 shows "3回" and control 80 shows "80%".
 */
using UnityEngine;

public class BlockData : MonoBehaviour {
	public GameObject[] textObj;

	private UILabel[] label;
	private TweenScale[] tweenScale;
	private int length;

	public void Awake(){
		length = 1;
		tweenScale = new TweenScale[length];
		for (int i = 0; i < length; ++i) {
			tweenScale[i] = textObj[i].GetComponent<TweenScale>();
			textObj[i].SetActive (false);
		}
		label = new UILabel[3];
		label [0] = textObj [0].GetComponent<UILabel> ();
		label [1] = textObj [2].GetComponent<UILabel> ();
		label [2] = textObj [4].GetComponent<UILabel> ();
	}

	public void Start () {
	
	}

	public void Update () {
		
	}

	public void Open(string block, int num, int control){

        //オブジェクトをアクティブにする
		for (int i = 0; i < length; ++i) {
			textObj [i].SetActive (true);
			tweenScale [i].PlayForward ();
			// Resetting between the two PlayForward calls restarts the tween from its start, even
			// if it was mid-play.
			tweenScale [i].ResetToBeginning ();
			tweenScale [i].PlayForward ();	
		}
        
        //アニメーションが終わったら
		tweenScale [length - 1].SetOnFinished (new EventDelegate.Callback (this.Opened));
		
        //情報を表示する
		label [0].text = block;
		label [1].text = num + "回"; 
		label [2].text = control + "%"; 
	}

    public void Opened(){ }

	public void Hidden(){
		for (int i = 0; i < length; ++i) {
			textObj [i].SetActive (false);
		}
	}

	public void Click(){ 
		Debug.Log ("pos:" + Input.mousePosition);
	}
}
