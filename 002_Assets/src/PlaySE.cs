using UnityEngine;

public class PlaySE : MonoBehaviour {
	public string SEName;	// 音のタイプ
	public float delay;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	/// <summary>
	/// On Clickタッチ操作イベント
	/// </summary>
	public void OnClick(){
		// 文字設定されていなければ鳴らせない
		if (!string.IsNullOrEmpty (SEName)) {
			// The delay is in seconds, through MonoBehaviour.Invoke by method name, so Play must
			// keep this name.
			Invoke ("Play", delay);
		}
	}

	/// <summary>
	/// SE（サウンドエフェクト）再生
	/// </summary>
	private void Play(){
		SoundManager.Instance.PlaySE(SEName, null);
	}
}
