using UnityEngine;

public class NaviData : MonoBehaviour {
		/// <summary>
		/// ナビのコメントラベル情報
		/// </summary>
		public UILabel commentLabel;
		/// <summary>
		/// ナビの画像情報
		/// </summary>
		public UISprite imageSprite;
		/// <summary>
		/// 画像の親になるスプライト情報
		/// </summary>
		public UISprite windowSprite;
		/// <summary>
		/// naviIconObj
		/// </summary>
		public GameObject naviIconObj;
		/// <summary>
		/// マスクオブジェクト
		/// </summary>
		public GameObject maskObj;
		/// <summary>
		/// 移動オブジェクト
		/// </summary>
		public TweenPosition moveTween;

		/// <summary>
		/// 表示方向的な変数
		/// </summary>
		private int displayType = 0;

		// Use this for initialization
		public void Start () {
	
		}

		// Update is called once per frame
		public void Update () {
	
		}

		/// <summary>
		/// 情報の更新
		/// </summary>
		/// <param name="comment">コメント</param>
		/// <param name="imageName">画像名</param>
		/// <param name="type">表示タイプ</param>
		public void Set(string comment, string imageName, int type)
		{
				commentLabel.text = comment;
				imageSprite.spriteName = imageName; 
				SetDisplayType(type);
				// The mask is hidden again because a slot may be reused after an earlier
				// EnableMaskObj.
				maskObj.SetActive(false);
		}

		/// <summary>
		/// 表示情報の設定
		/// </summary>
		/// <param name="type">表示タイプ</param>
		private void SetDisplayType(int type)
		{
				// 左か右か情報を渡す
				displayType = type;
				// 1 means left layout; every other value means right layout.
				if (type == 1) {
						// 左
		             	imageSprite.transform.SetLocalPositionX (-202f);
						commentLabel.transform.SetLocalPositionX (-127f);
						windowSprite.spriteName = "navi_window";
				}
				else {
						// 右
						imageSprite.transform.SetLocalPositionX (202f);
						commentLabel.transform.SetLocalPositionX (-254f);
						windowSprite.spriteName = "navi_window_right";
				}
		}
		/// <summary>
		/// 現在オブジェクトの移動アニメーションマスクオブジェクト有効化
		/// </summary>
		public void EnableMaskObj(){
				// This is called on the outgoing bubble when the next one replaces it.
				maskObj.SetActive(true);
		}

		/// <summary>
		/// 表示タイプ
		/// </summary>
		public int DisplayType{
				get{
						return displayType;
				}
		}
}
