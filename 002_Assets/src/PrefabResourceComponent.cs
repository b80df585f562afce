/*
 * Instantiates every prefab under this object with unit scale and zero local offset, remembers the
 * designer and engineer instances, then sets the initial active state.
 */
using UnityEngine;

public class PrefabResourceComponent : MonoBehaviour {
	public bool isActiveBegin = false;
	public GameObject[] prefabData;
	public GameObject DesignerPrefab;
	public GameObject EngineerPrefab;

	// Use this for initialization
	public void Start () {
		foreach(GameObject data in prefabData){
			var obj = (GameObject)Instantiate(data);
			// Name checks run in order: a name containing both "des" and "eng" counts as designer,
			// and a later match overwrites an earlier one.
			if(obj.name.Contains("des")){
				DesignerPrefab = obj;
			}else if(obj.name.Contains("eng")){
				EngineerPrefab = obj;
			}
			obj.transform.parent = this.transform;
			obj.transform.localScale = GameConst.VEC3_ONE;
			obj.transform.localPosition = GameConst.VEC3_ZERO;
		}

		this.gameObject.SetActive(isActiveBegin);
	}
}
