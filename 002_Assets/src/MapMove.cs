using UnityEngine;

public class MapMove : MonoBehaviour
{

    [SerializeField]
    private MissionData misData;
    [SerializeField]
    private Camera cam3d;
    [SerializeField]
    private int offsetY;

    public void Awake ()
	{
	}
	
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}

    /// <summary>
    /// Selects the block and scrolls this map so the block lands near the view centre, shifted by
    /// offsetY.
    /// </summary>
    public void SetBlockPosition (long id)
	{
		var blockData = misData.GetBlockFromId (id);		//ブロックの初期状態
		if (blockData != null)
        {

			misData.SetCurrentMission (1, id);

			//位置指定
			Transform trans = transform.FindChild(id.ToString());
			Vector3 pos = new Vector3(0,0,0);
			if(trans != null)
			{
                var goBlock = trans.gameObject;
                pos = cam3d.WorldToScreenPoint(goBlock.transform.position);

                // 移動前の親オブジェクトのローカル座標を取得
                var pvParent = this.transform.localPosition;

                var blockPos = cam3d.WorldToScreenPoint(goBlock.transform.position);
                var blockPosNew = new Vector3((blockPos.x - Screen.width / 2) / Screen.width * 640,
                                          (blockPos.y - Screen.height / 2) / Screen.height * 1136, 0);

                Debug.Log("blockPos:" + blockPosNew);


                // 親オブジェクトを移動
                transform.localPosition = new Vector3(0, 0, pvParent.z);

                blockPos = cam3d.WorldToScreenPoint(goBlock.transform.position);
                var defPos = new Vector3((blockPos.x - Screen.width / 2) / Screen.width * 640,
                                          (blockPos.y - Screen.height / 2) / Screen.height * 1136, 0);

                Debug.Log("defPos:" + defPos);

                // The new offset scales the old offset by how far the block moved between the two
                // measurements; if the block did not move on an axis, that axis keeps its old offset.
                var dx = defPos.x - blockPosNew.x;
                var dy = defPos.y - blockPosNew.y;
                transform.localPosition = new Vector3(dx != 0 ? (pvParent.x / dx) * defPos.x : pvParent.x,
                                                      dy != 0 ? (pvParent.y - offsetY) / dy * defPos.y : pvParent.y,
                                                      pvParent.z);

            }
        }
    }
}
