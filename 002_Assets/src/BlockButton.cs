/*
 * Opens a block image with scale and position tweens that start from a given point. When the scale
 * tween ends, it draws two lines from that point to spots 50 units left and right of the block and
 * activates the banner controller object. Update redraws the lines every frame while the block is
 * open, so SetLinePos moves their start point. Awake creates the lines, so it must run before
 * Open.
 */
using UnityEngine;

public class BlockButton : MonoBehaviour {
	public GameObject image;
	public GameObject linePf;
	public GameObject bannerController;

	private TweenScale tweenScale;
	private TweenPosition tweenPos;
	private string imageName;
	private bool isOpened;

	private GameObject[] lineObj;
	private Line[] lineScript;
	private Vector3 linePos;
	private Vector2[] linePos2;
	
	public void Awake(){
		tweenScale = GetComponent<TweenScale>();
		tweenPos = GetComponent<TweenPosition> ();
		image.SetActive (false);
		lineObj = new GameObject[2];
		lineScript = new Line[2];
		for (int i = 0; i < 2; ++i){
			// Two line objects are created once and parented under "Panel/Scene2"; GameObject.Find
			// returns null if that path is absent.
			lineObj[i] = (GameObject)Instantiate(linePf, new Vector3(0, 0, 0), Quaternion.identity);
            lineObj [i].transform.parent = GameObject.Find ("Panel/Scene2").transform;
			lineObj[i].transform.localPosition = new Vector3(0, 0, 0); 
			lineObj[i].transform.localScale = new Vector3(1, 1, 1);
			lineObj[i].SetActive(false);
			lineScript[i] = lineObj[i].GetComponent<Line>();
		}
		imageName = null;
		isOpened = false;
	}

	public void Start () {
		
	}

	public void Update () {
		if (isOpened) {
			for (int i = 0; i < 2; ++i){
				// Redrawing every frame picks up linePos changes made by SetLinePos.
				lineScript[i].SetLine(linePos, linePos2[i], 1, 1.0f);
				lineObj[i].SetActive (true);
			}
		}
	}

	public void Open(Vector3 openPos, int blockNum, string buttonName){
		// Clearing isOpened and hiding the lines keeps them off screen while the tweens replay.
		isOpened = false;
		linePos = openPos;
		for (int i = 0; i < lineObj.Length; ++i) {
			lineObj[i].SetActive(false);
		}
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		// SetOnFinished replaces earlier callbacks, so opening repeatedly does not stack up Opened
		// calls.
		tweenScale.SetOnFinished (new EventDelegate.Callback (this.Opened));
		tweenPos.ResetToBeginning ();
		tweenPos.PlayForward ();
		tweenPos.from = openPos;
		image.SetActive (true);
	}
	
	public void Opened(){
		isOpened = true;  

		// Both line ends share the block's y; a block at (200, 100) yields ends at (150, 100) and
		// (250, 100).
		linePos2 = new Vector2[2] { new Vector2(transform.localPosition.x-50, transform.localPosition.y), new Vector2(transform.localPosition.x+50, transform.localPosition.y) };

		for (int i = 0; i < 2; ++i){
			lineScript[i].SetLine(linePos, linePos2[i], 1, 1.0f);
			lineObj[i].SetActive (true);
		}
		bannerController.SetActive (true);
	}

	/// <summary>
	/// The null check lets this run before Awake has created the lines.
	/// </summary>
	public void DisableLine(){
		isOpened = false;
		if (lineObj != null)
        {
			foreach(GameObject l in lineObj)
            {
				l.SetActive (false);
			}
		}
	}

    //ブロックが開くたびに移動する
	public void SetLinePos(Vector3 pos){
		linePos = pos;
	}
}
