/*
 * Treats every child UIButton as an area icon whose object name is an integer area id. It keeps
 * selectIdx in step with mission slot 2 of misData. Each selection moves the AreaData marker to
 * the icon's local position plus this map's local position. Clicks pick an area directly, and Move
 * steps through the areas in a cycle.
 */
using UnityEngine;

public class BlockMap : MonoBehaviour {
	public GameObject areaPf;
	public GameObject areaDataObj;
	public MissionData misData;
	
	private GameObject[] areaIconObj;
	private UIButton[] areaIconScript;
	private AreaData areaDataScr;
	private int areaLen;
	private long selectIdx;

	private void Awake(){
	}
	
	private void Start () {
		areaDataScr = areaDataObj.GetComponent<AreaData> ();
		Init ();
	}
	
	private void Update () {
	}

	public void Init(){
		// Every child button name must parse as an int, because GetAreaIconIdx calls int.Parse on
		// each name.
		areaIconScript = GetComponentsInChildren<UIButton> ();
		areaLen = areaIconScript.GetLength(0);
		areaIconObj = new GameObject[areaLen];

		for (int i = 0; i < areaLen; ++i) {
			areaIconObj[i] = areaIconScript[i].gameObject;
			areaIconScript[i].onClick.Add(new EventDelegate(this, "OnClicked"));
		}
		// If the current mission's area id matches no icon, the index stays -1 and no marker is
		// placed.
		selectIdx = GetAreaIconIdx(misData.CurrentMission[2]);
		if (selectIdx >= 0) {
			areaDataScr.SetArea (areaIconObj [selectIdx].transform.localPosition + this.transform.localPosition);
		}
	}
	
	public void OnClicked(){
		selectIdx = GetAreaIconIdx(int.Parse(UIButton.current.name));
		if (selectIdx >= 0) {
			misData.SetCurrentMission(2, int.Parse(areaIconObj[selectIdx].name));
			areaDataScr.SetArea (areaIconObj [selectIdx].transform.localPosition + this.transform.localPosition);
		}
	}

	public void Move(){
		if (areaLen > 0) {
			int dir = 1;
			if (string.Compare(UIButton.current.name, "Back") == 0) {
				dir = -1;
			}
			// The modulus wraps in both directions; with 4 areas, Back from 0 gives (0-1+4)%4 = 3,
			// and forward from 3 gives 0.
			long idx = (selectIdx + dir + areaLen) % areaLen;
			misData.SetCurrentMission(2, int.Parse(areaIconObj[idx].name));
			selectIdx = idx;
			areaDataScr.SetArea (areaIconObj [selectIdx].transform.localPosition + this.transform.localPosition);
		}
	}

	/// <summary>
	/// A linear search that returns the icon index for an area id, or -1 when no icon matches.
	/// </summary>
	private long GetAreaIconIdx(long id){
		for (int i = 0; i < areaLen; ++i) {
			if (int.Parse(areaIconObj[i].name) == id) return i;
		}
		return -1;
	}
}
