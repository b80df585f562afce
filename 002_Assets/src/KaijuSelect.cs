/*
 * Runs a slide-in panel for picking monsters, with two tabs: the user's own box and a friends'
 * list. Open starts the party-out animation, then after half a second switches to the user tab and
 * slides the panel from y -1100 up to 0. Close slides it back down and, once the slide ends, hides
 * it and restores the party top view and enter button. The counts come from the write-only setters
 * and reach the label only when a Select method runs.
 */
using UnityEngine;

public class KaijuSelect : MonoBehaviour {
	public GameObject kaijuSelectObj;
	public GameObject partyTopObj;
	public GameObject kaijuBoxObj;
	public GameObject friendKaijuObj;
	public UILabel kaijuNumText;
	public GameObject userKaijuTab;
	public GameObject friendKaijuTab;
	public Color disableColor;

	public TweenPosition selectMoveTween;
	public AnimationCurve moveInTweenCurve;
	public AnimationCurve moveOutTweenCurve;

	public UIButton enterButton;
	public PertyAnimationController pertyAnimationController;

	private bool isOpenFriend = false;
	/// <summary>
	/// Shown on the user tab as haveNum/boxLimit; for example 12 and 50 give "12/50".
	/// </summary>
	private int boxLimit;
	private int haveNum;
	private int friendMax;
	private int friendNum;

	public bool IsOpenFriend {
		get {
			return this.isOpenFriend;
		}
	}

	public int HaveNum {
		set {
			this.haveNum = value;
		}
	}

	public int BoxLimit {
		set {
			this.boxLimit = value;
		}
	}

	public int FriendNum {
		set {
			this.friendNum = value;
		}
	}

	public int FriendMax {
		set {
			this.friendMax = value;
		}
	}

	// Use this for initialization
	public void Start () {

	}

	// Update is called once per frame
	public void Update () {

	}

	/**
	 * 怪獣選択画面を開く
	 */
	public void Open() {
		if (this.pertyAnimationController != null) {
			this.pertyAnimationController.StartPertyOutAnimation ();
		}
		// The method is found by its name string, so renaming ActivateAndStartTween breaks this
		// call without a compile error; the delay lets the party animation play first.
		Invoke ("ActivateAndStartTween", 0.5f);
	}

	/**
	 * 怪獣選択画面をActive化して画面遷移開始
	 */
	void ActivateAndStartTween() {
		// Each opening starts on the user tab, whichever tab was left selected.
		this.SelectKaijuBox ();
		this.kaijuSelectObj.SetActive(true);
		this.selectMoveTween.ResetToBeginning();
		this.selectMoveTween.enabled = true;
		this.selectMoveTween.from.y = -1100;
		this.selectMoveTween.to.y = 0;
		this.selectMoveTween.animationCurve = this.moveInTweenCurve;
		this.selectMoveTween.PlayForward();
		// Drops the hide callback that Close attached; otherwise it would fire when the slide-in
		// ends and hide the panel again.
		if (this.selectMoveTween.onFinished.Count >= 1) {
			this.selectMoveTween.onFinished.Clear ();
		}
		if (this.partyTopObj != null) {
			this.partyTopObj.SetActive (false);
		}
		// Only the finish callback in Close turns this back on.
		this.enterButton.isEnabled = false;
	}

	/**
	 * 怪獣選択画面を閉じる
	 */
	public void Close() {
		// 怪獣選択画面のトゥイーン
		this.selectMoveTween.ResetToBeginning();
		this.selectMoveTween.enabled = true;
		this.selectMoveTween.from.y = 0;
		this.selectMoveTween.to.y = -1100;
		this.selectMoveTween.animationCurve = this.moveOutTweenCurve;
		this.selectMoveTween.PlayForward();
		// The panel stays active during the slide and is hidden only when it finishes.
		this.selectMoveTween.SetOnFinished (new EventDelegate (delegate() {
			this.kaijuSelectObj.SetActive(false);
			if (this.partyTopObj != null) {
				this.partyTopObj.SetActive (true);
			}
			this.enterButton.isEnabled = true;
		}));
		
		if (this.pertyAnimationController != null) {
			this.pertyAnimationController.StartPertyCrashAnimation ();
		}
	}

	/**
	 * ユーザー怪獣一覧の表示に切り替え
	 */
	public void SelectKaijuBox() {
		this.kaijuBoxObj.SetActive (true);
		if (this.friendKaijuObj != null) {
			this.friendKaijuObj.SetActive(false);
		}
		// The higher depth draws the selected tab's sprite over the other tab.
		this.userKaijuTab.GetComponent<UISprite> ().depth = 5002;
		this.friendKaijuTab.GetComponent<UISprite> ().depth = 4999;
		var comp1 = TweenColor.Begin (this.friendKaijuTab, 0.3f, this.disableColor);
		var comp2 = TweenColor.Begin (this.userKaijuTab, 0.3f, Color.white);
		// Over 0.3 seconds the unselected tab shrinks to 0.9 and fades to disableColor.
		var comp3 = TweenScale.Begin (this.friendKaijuTab, 0.3f, new Vector3 (0.9f, 0.9f, 0.9f));
		var comp4 = TweenScale.Begin (this.userKaijuTab, 0.3f, GameConst.VEC3_ONE);
		this.isOpenFriend = false;
		this.kaijuNumText.text = string.Format ("{0}/{1}", this.haveNum, this.boxLimit);
	}

	/**
	 * フレンド怪獣一覧の表示に切り替え
	 */
	public void SelectFriendKaiju() {
		this.kaijuBoxObj.SetActive (false);
		if (this.friendKaijuObj != null) {
			this.friendKaijuObj.SetActive(true);
		}
		this.friendKaijuTab.GetComponent<UISprite> ().depth = 5002;
		this.userKaijuTab.GetComponent<UISprite> ().depth = 4999;
		var comp1 = TweenColor.Begin (this.userKaijuTab, 0.3f, this.disableColor);
		var comp2 = TweenColor.Begin (this.friendKaijuTab, 0.3f, Color.white);
		var comp3 = TweenScale.Begin (this.userKaijuTab, 0.3f, new Vector3 (0.9f, 0.9f, 0.9f));
		var comp4 = TweenScale.Begin (this.friendKaijuTab, 0.3f, GameConst.VEC3_ONE);
		this.isOpenFriend = true;
		this.kaijuNumText.text = string.Format ("{0}/{1}", this.friendNum, this.friendMax);
	}
}
