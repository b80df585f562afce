using UnityEngine;

/// <summary>
/// Navigation element.
/// </summary>
public class Navigation : MonoBehaviour
{
		/// <summary>
		/// Navi objects.
		/// </summary>
		public GameObject[] naviObj;
		/// <summary>
		/// To store the object to be handled Navigation component.
		/// </summary>
		public GameObject currentObj;
		/// <summary>
		/// To store the target object whether change from move to.
		/// </summary>
		public TweenPosition currentMove;
		/// <summary>
		/// Log object.
		/// </summary>
		public GameObject logObj;
		/// <summary>
		/// The index of now play.
		/// </summary>
		private int naviIdx = 0;
		/// <summary>
		/// Is now inside the animation. so when true, itself would be ignore any clicks.
		/// </summary>
		private static bool inAnimation = false;

		/// <summary>
		/// Elapsed animation time.
		/// </summary>
		private float animTime;

		/// <summary>
		/// function called when this navi tutorials end.
		/// </summary>
		/// <type>System.Action</type>
		private System.Action onFinish = null;

		// Use this for initialization
		/// <summary>
		/// Awake this instance.
		/// </summary>
		public void Awake ()
		{
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		public void Start ()
		{
				naviObj [naviIdx].transform.parent = this.currentObj.transform;
				naviObj [naviIdx].SetActive (true);

				//fetch TweenPosition ,then reset/enable whether. 
				currentMove.ResetToBeginning ();
				currentMove.enabled = true;

				// Start plays the first bubble immediately, and clicks stay blocked until
				// MoveFinished or the 3-second cap.
				inAnimation = true;
				animTime = 0.0f;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update ()
		{
				// inAnimation is static, so every Navigation instance shares the click lock and
				// the timer reset.
				if (inAnimation == true) {
						animTime += Time.deltaTime;
						if (animTime > 3.0f) {
								inAnimation = false;
						}
				}
		}

		/// <summary>
		/// Starts the navi.
		/// </summary>
		public void StartNavi ()
		{
				//enable self.
				this.gameObject.SetActive (true);
				naviIdx = 0;
				inAnimation = false;
				animTime = 0.0f;
		}
		
		/// <summary>
		/// Closes the navi.
		/// </summary>
		public void CloseNavi ()
		{
				//disable self.
				this.gameObject.SetActive (false);
		}

		/// <summary>
		/// Raises the clicked event.
		/// </summary>
		public void OnClicked ()
		{
				if (inAnimation)
						return;

				SoundManager.Instance.PlaySE ("10002", null);

				//When the number of naviObj isn't reached to naviIdx ...
				if (naviIdx < naviObj.Length - 1) {
						naviIdx++;
						naviObj [naviIdx].transform.parent = this.currentObj.transform;
						naviObj [naviIdx].SetActive (true);

						//fetch TweenPosition ,then reset/enable whether. 
						currentMove.ResetToBeginning ();
						currentMove.enabled = true;

						inAnimation = true;
						animTime = 0.0f;
				} else {
						if (onFinish != null)
								onFinish ();

						//disable self.
						this.gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Raises the move finished event.
		/// </summary>
		public void MoveFinished ()
		{
				// The current object is reparented into the log, then slides down to -180 per
				// index, e.g. index 3 goes to y = -540.
				naviObj [naviIdx].transform.parent = this.logObj.transform;
				inAnimation = false;

				TweenPosition move = naviObj [naviIdx].GetComponent<TweenPosition> ();
				if (move != null) {
						move.from.y = naviObj [naviIdx].transform.localPosition.y;
						move.to.y = -180 * naviIdx;
						move.ResetToBeginning ();
						move.enabled = true;
				}
		}

		/// <summary>
		/// setter function.
		/// </summary>
		/// <param name="act">
		/// Action object that learn onFinish.
		/// </param>
		public void SetOnFinish (System.Action act)
		{
				onFinish = act;
		}
}
