/*
 * Draws a straight segment between two local points by centering, stretching and rotating the
 * attached sprite.
 */
using UnityEngine;

public class Line : MonoBehaviour {

	private UISprite sprite;

	//----------------------------------

	public Line() {

	}

	//----------------------------------

	private void Awake() {
		// Cached here so SetLine can set the draw depth.
		sprite = this.GetComponent<UISprite>();
	}

	private void Start() {

	}

	private void Update() {
	}

	//----------------------------------

	//引数
//	・始点（座標）
//	・終点（座標）
	//深度
	//太さ
	public void SetLine(Vector2 pos1, Vector2 pos2, int depth, float widthRate = 1f) {
		Vector2 vector = new Vector2(pos2.x - pos1.x, pos2.y - pos1.y);
		
		float length = Mathf.Sqrt(vector.x * vector.x + vector.y * vector.y);
		
		// The sprite is centered on the midpoint, so it extends equally toward both ends.
		this.transform.localPosition = new Vector3((pos2.x + pos1.x) / 2.0f, (pos2.y + pos1.y) / 2.0f, 0);
		
		// Height scales as length/100; e.g. (0,0) to (0,200) gives Y scale 2, centered at (0,100).
		this.transform.localScale = new Vector3(widthRate, length/100, 1);
		
		this.transform.rotation = Quaternion.FromToRotation(Vector3.up, vector.normalized);
		
		sprite.depth = depth;
	}

}
