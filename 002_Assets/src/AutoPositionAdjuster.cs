/*
 * Each frame, moves this object onto the target's world position while keeping its own local Z;
 * with no target set, nothing moves.
 */
using UnityEngine;

public class AutoPositionAdjuster : MonoBehaviour
{
	private Transform	targetTransform;

	public void Start()
	{

	}
	
	public void Update()
	{
		if (targetTransform != null)
		{
			//移動する前にZ軸だけ取得
			float z	= this.transform.localPosition.z;
			this.transform.position	= targetTransform.position;
			//Z軸をここで戻す
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, z);
		}
	}

	//当たり判定を取らせる画像を設定する
	public void SetTransform(Transform target)
	{
		targetTransform	= target;
	}

}
