/*
 * Manages the difficulty buttons. The selection is restored from the PlayerPrefs key
 * "MissionDifficult", which stores a 1-based number. When the current area id is above 10000, only
 * difficulties that have point ids are shown. With one or no difficulty, the row is hidden and the
 * area list moves up and its clip grows. SetIdx marks the chosen button by disabling it and passes
 * the 1-based difficulty to the scene.
 */
using UnityEngine;
using System.Linq;

public class Difficulty : MonoBehaviour {
	public GameObject[] difficultyObj;
	public GameObject areaListObj;
	public Scene2_1 sceneScript;
	public UIScrollView areaScroll;
	
	private UIButton[] difficultyButton;
    private int selectIdx;
	private int length;
	
	public void Awake(){

		length = difficultyObj.GetLength(0);
		difficultyButton = new UIButton[length];
		
		for (int i = 0; i < length; ++i) {
			difficultyButton[i] = difficultyObj[i].GetComponent<UIButton>();
		}
	}
	
	public void Start () {
	}
	
	public void Update () {
	}

	public void Init(MissionData misData){
		// The stored value is 1-based, so a stored 2 selects index 1.
		selectIdx = PlayerPrefs.GetInt ("MissionDifficult", 1) - 1;

		if (misData.CurrentMission [2] > 10000) {
			int active = 99;
			int cnt = 0;
			for (int i = 0; i < length; ++i) {
				var pointId = misData.GetPointId (i + 1, -1);
				if(pointId.Count() > 0){
					difficultyObj[i].SetActive(true);
					// active tracks the lowest visible index, and 99 means none has been found
					// yet.
					if(active > i){
						active = i;
					}
					++cnt;
				} else{
					difficultyObj[i].SetActive(false);
					// A hidden saved index falls back to the lowest visible index found so far; if
					// none has been found, it becomes 99 and is fixed below.
					if(selectIdx == i){
						selectIdx = active;
					}
				}
			}

			// For example, if index 0 is hidden and index 1 is the first visible one, selectIdx is
			// 99 after the loop and becomes 1 here.
			if(selectIdx >= 99){
				selectIdx = (active >= 99) ? 0 : active;
			}

			// そんなことないと思うけれど難易度が一つの場合はそれを消します。
			if(cnt <= 1 && active < length){
				difficultyObj[active].SetActive(false);
			}

			int add = 120;
			if(cnt <= 1){
				// The 120 units freed by the hidden row move the list up; the clip grows by 120,
				// and its center drops by 60 so the top edge stays put.
				areaListObj.transform.SetLocalPositionY(-91 + add);
				areaScroll.panel.SetRect(0f, -add/2f, 600f, 616f + add);
			} else{
				areaListObj.transform.SetLocalPositionY(-91);
				areaScroll.panel.SetRect(0f, 0, 600f, 616f);
			}

		}

		SetIdx (difficultyObj [selectIdx]);
	}

	public void SetIdx(GameObject buttonObj){
		// An object that is not in the array falls back to index 0.
		int idx = 0;
		for (int i = 0; i < length; ++i) {
			if(difficultyObj[i] == buttonObj) {
				idx = i;
				break;
			}
		}
		
		// The previous button is re-enabled before the new one is disabled, so choosing the
		// current button again leaves it disabled.
		difficultyButton [selectIdx].isEnabled = true;
		difficultyButton [idx].isEnabled = false;  
		sceneScript.SetStageData (idx + 1);  
		selectIdx = idx; 
	}
}
