using UnityEngine;

public class OptionDialog : MonoBehaviour {
		/// <summary>
		/// On and OFFを管理する
		/// </summary>
		public UISprite[] paramSwitch;

		/// <summary>
		/// ボタン画像管理
		/// </summary>
		public UIButton[] paramBtn;

		/// <summary>
		/// switchでの初期値と切り替えお割り当て
		/// 0:BGM 1:SE 2:チュートリアル
		/// </summary>
		private int[] param = new int[3];

		public virtual void Awake()
		{
		}


		
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	      
	}
		/// <summary>
		/// ダイアログを表示するたびに読まれる
		/// switch情報更新
		/// </summary>
	public virtual void OnEnable()
		{
				// 現在設定からSwitch表示
				param [0] = PlayerPrefs.GetInt ("VolumeBGM", 1);
				param [1] = PlayerPrefs.GetInt ("VolumeSE", 1);
				// The tutorial switch always opens as off, so a reset happens only if it is
				// toggled on in this session.
				param [2] = 0;

				for (int i =0; i<paramSwitch.Length; ++i) {
						UpdateParam (i);
				}
		}

	/// <summary>
	/// 非表示になったときに設定を反映する
	/// </summary>
	public void OnDisable()
	{
			// Any way of hiding the dialog applies and saves the settings, not just the enter
			// button.
			OnClickEnter ();
	}


		/// <summary>
		/// BGMオンかオフ切り替える
		/// </summary>
	public void OnClickBGM()
		{
				// Values are 0 or 1, so 1 - x toggles between them.
				param [0] = 1 - param[0];
				UpdateParam (0);
		}

		/// <summary>
		/// SEオンかオフ切り替える
		/// </summary>
	public void OnClickSE()
		{
				param [1] = 1 - param[1];
				UpdateParam (1);
		}

		/// <summary>
		/// チュートリアルおんかオフ切り替える
		/// </summary>
	public void OnClickTutorial()
		{
				param [2] = 1 - param[2];
				UpdateParam (2);
		}

		/// <summary>
		/// 設定を反映して保存する処理
		/// </summary>
	public virtual void OnClickEnter()
	{
				// Switched on means a BGM volume of 0.3, not full volume.
				SoundManager.Instance.volume.BGM = param [0] == 0 ? 0.0f : 0.3f;
				SoundManager.Instance.volume.SE = param [1] == 0 ? 0 : 1;
				if (param [2] != 0) {
						// Clearing these keys makes the listed tutorials play again.
						PlayerPrefs.SetInt ("TutorialCustom", 0);
						PlayerPrefs.SetInt ("TutorialAwake", 0);
						PlayerPrefs.SetInt ("isBattleAccessed", 0);
						PlayerPrefs.SetInt ("TutorialCore", 0);
						PlayerPrefs.SetInt ("TutorialRec", 0);
				}

				PlayerPrefs.SetInt ("VolumeBGM", param[0]);
				PlayerPrefs.SetInt ("VolumeSE", param[1]);
		}


		/// <summary>
		/// スイッチ表示を更新する
		/// </summary>
		public void UpdateParam(int idx)
		{
				UIButton button = paramBtn [idx];
				// All four button states get the same sprite, so pressing or hovering does not
				// change the image.
				string spr_name = param [idx] == 0 ? "switch_off" : "switch_on";

				paramSwitch [idx].spriteName = spr_name;
				button.pressedSprite =
				button.disabledSprite =
				button.normalSprite =
				button.hoverSprite = spr_name;
		}
}
