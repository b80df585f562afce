/*
 * Builds and manages a horizontal list of monster buttons under the child "MonsterGrid". Slot 0 is
 * always a remove button and slots 1 and up hold one entry each from the data array. Create or
 * CreateFriend builds the buttons and must run first, because LoadIcon and LoadIconFriend fill the
 * icons of the buttons stored in iconScript, a few per frame. Entries are found again by parsing
 * each button object's name as an ID. A pool of up to six darkening overlays, tracked in darkIdx,
 * can be moved onto individual slots. SortMonster shows a chosen subset in the grid and hides the
 * rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class MonsterScroll : MonoBehaviour {
	private UIButton[]	iconScript = null;
	private UIPanel		panelScript = null;

	/// <summary>
	/// Each entry is the icon slot currently covered by the darkObj overlay at the same position,
	/// or -1 when that overlay is free; darkObj therefore needs at least six elements.
	/// </summary>
	private int[]		darkIdx = new int[6];
	public GameObject	monsterPf = null;
	public GameObject[]	darkObj = null;

	private int			length;
	/// <summary>
	/// Computed as 111 units per slot, minus the panel's view width, minus 20; for example, 7 slots
	/// in a 500-wide view give 777 - 500 - 20 = 257.
	/// </summary>
	private int			endOffset;						// 下にスクロールした時の下限
	private bool		isDarkInit = false;

	private List<GameObject>	kaijuObj = new List<GameObject>();

	public List<GameObject> KaijuObj {
		get { return this.kaijuObj; }
	}

	// Use this for initialization
	void Awake() {
		this.panelScript = base.gameObject.GetComponent<UIPanel>();
	}

	// Use this for initialization
	void Start() {
		// SetDark and DeleteDark may call Start before Unity does, so this guard keeps a later
		// call from clearing overlays already in use.
		if (this.isDarkInit){ return; }

		foreach (int i in Enumerable.Range(0, this.darkIdx.Length)){
			this.darkIdx[i] = -1;
		}

		this.isDarkInit = true;
	}

	// Update is called once per frame
	void Update () {
		if (this.panelScript == null){
			return;
		}
	}



	/// <summary>
	/// Builds length = data count + 1 buttons, with slot 0 as the remove button. Each button is
	/// named after its KaijuId so GetIdxFromId can find it. Click handlers target the first
	/// non-null script in the order party, sceneScript, defSceneScript, and only when functionName
	/// is set.
	/// </summary>
	public void Create(GameObject party, UserKaiju[] data, string functionName, Scene2_12 sceneScript = null, Scene2_13 defSceneScript = null) {
		this.length = data.GetLength(0) + 1;
		this.iconScript = new UIButton[this.length];

		GameObject obj = null;
		EventDelegate ed;
		GameObject grid = base.transform.Find("MonsterGrid").gameObject;

		for (var i = 0; i < this.length; i++){
			obj = Object.Instantiate(this.monsterPf, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
			obj.transform.parent = grid.transform;
			obj.transform.localPosition = new Vector3(0f,0f,0f);
			obj.transform.localScale = new Vector3(1f,1f,1f);
			obj.name = (i == 0) ? "-1" : data[i-1].KaijuId.ToString();

			// Kaijuをリストに追加
			this.kaijuObj.Add(obj);

			this.iconScript[i] = obj.GetComponent<UIButton>();
			grid.GetComponent<UIGrid>().AddChild(obj.transform);

			// Iconの設定
			if (i > 0){
				UISprite spr = obj.GetComponent<UISprite>();

				this.iconScript[i].disabledSprite	= null;
				this.iconScript[i].hoverSprite		= null;
				this.iconScript[i].pressedSprite	= null;
				this.iconScript[i].normalSprite		= null;
				spr.spriteName						= null;
			}
			else{
				// The remove slot only gets its sprites when the prefab has a "loading" child.
				Transform tr = obj.transform.FindChild("loading");
				if (tr != null){
					(tr.gameObject as GameObject).SetActive(false);
					this.iconScript[i].normalSprite		= "icon_remove";
					this.iconScript[i].pressedSprite	= "icon_remove";
					this.iconScript[i].hoverSprite		= "icon_remove";
					this.iconScript[i].disabledSprite	= "icon_remove";
				}
			}

			// Buttonにイベントの設定
			if (!string.IsNullOrEmpty(functionName)){
				if (party != null){
					Party partyScript = party.GetComponent<Party>();
					ed = new EventDelegate(partyScript, functionName);
					this.iconScript[i].onClick.Add(ed);
					// With a party target, the loading indicator is hidden right away rather than
					// by the icon callback.
					this.iconScript[i].transform.FindChild("loading").gameObject.SetActive(false);
				}
				else if (sceneScript != null){
					ed = new EventDelegate(sceneScript, functionName);
					this.iconScript[i].onClick.Add(ed);
				}
				else if (defSceneScript != null){
					ed = new EventDelegate(defSceneScript, functionName);
					this.iconScript[i].onClick.Add(ed);
				}
			}
		}

		if (this.panelScript != null){
			this.endOffset = (int)((111 * this.length) - this.panelScript.GetViewSize().x - 20f);
		}
	}

	/// <summary>
	/// Requests one icon per data slot and yields a frame after every second slot. For example,
	/// count starts at 1: slot 0 only takes it to 0, and slot 1 finds 0, resets it to 1 and yields.
	/// Slot 0 needs no icon.
	/// </summary>
	public IEnumerator LoadIcon(UserKaiju[] data) {
		this.length = data.GetLength(0) + 1;

		int count = 1, monsterCnt = 0;
		while(monsterCnt < this.length){
			if (monsterCnt > 0){
				// The slot index is copied so the callback, which may run later, writes to the
				// right button.
				int slot = monsterCnt;
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(data[monsterCnt - 1], iconScript[monsterCnt].gameObject, 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE,
				                                                      (KaijuIcon2 icon) => {
					icon.SetPos(Vector2.zero);
					float SCALE = 0.9f;
					icon.SetScale(new Vector2(SCALE, SCALE));
					// The icon's own collider and button are switched off so clicks and press
					// tweens go through the slot's UIButton, which animates the icon's
					// "Objects/Main" child.
					BoxCollider boxCollider = icon.GetComponent<BoxCollider>();
					if (boxCollider != null) boxCollider.enabled = false;
					UIButton button = icon.GetComponent<UIButton>();
					if (button != null) button.enabled = false;

					iconScript[slot].tweenTarget = icon.transform.FindChild("Objects/Main").gameObject;
				}, null);
			}
			if (count-- <= 0){
				count = 1;
				yield return null;
			}
			monsterCnt++;
		}
	}

	/// <summary>
	/// Works like Create, but for friend favorites: names come from kaijuFavoriteId, and handlers
	/// are added only with a party.
	/// </summary>
	public void CreateFriend(GameObject party, FriendResult[] data, string functionName) {
		if (data == null){
			return;
		}

		this.length = data.GetLength(0) + 1;
		int listNum = this.length;

		System.DateTime curTime = System.DateTime.Now;
		// Used when the communication manager or its user is unavailable; otherwise the server's
		// current time replaces it.
		System.DateTime serverTime = curTime.AddHours(-9);
		if (SceneManager.ComManager != null && SceneManager.ComManager.User != null){
			serverTime = SceneManager.ComManager.User.CurrentServerTime;
		}

		this.iconScript = new UIButton[listNum];

		GameObject obj = null;
		EventDelegate ed;
		System.TimeSpan timeSpan;
		GameObject grid = base.transform.Find("MonsterGrid").gameObject;

		int objIdx = 0;
		for (var i = 0; i < this.length; i++){
			obj = Object.Instantiate(this.monsterPf, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
			obj.transform.parent = grid.transform;
			obj.transform.localPosition = new Vector3(0f,0f,0f);
			obj.transform.localScale = new Vector3(1f,1f,1f);
			obj.name = (i == 0) ? "-1" : data[i-1].kaijuFavoriteId.ToString();

			// Kaijuをリストに追加
			this.kaijuObj.Add(obj);

			this.iconScript[objIdx] = obj.GetComponent<UIButton>();

			if (i > 0){
				UserKaiju uk = data[i - 1].kaijuFavoriteData;
				if (uk == null){
					// A null favorite is skipped before objIdx advances. Its object stays in
					// kaijuObj but is not added to the grid, and the next entry overwrites its
					// iconScript slot. LoadIconFriend skips the same entries, so the two indexes
					// stay aligned.
					continue;
				}

				// 冒険出発限界時間の表示
				if (i > 0 && data[i - 1].missionLimitTime > serverTime){
					timeSpan = data[i - 1].missionLimitTime - serverTime;
					// Hours is the hour component of the span, not the total, so 2h30m shows 2
					// hours and 45 minutes shows 45 minutes.
					if (timeSpan.Hours > 0) {
						obj.transform.FindChild("TimeLabel").GetComponent<UILabel>().text = string.Format("あと{0}時間", timeSpan.Hours);
					}
					else{
						obj.transform.FindChild("TimeLabel").GetComponent<UILabel>().text = string.Format("あと{0}分", timeSpan.Minutes);
					}
				}

				if (i > 0 && data[i - 1].missionLimitTime > serverTime){
					// Entries whose mission limit is still in the future take the disabled color
					// for every button state, so they look greyed out while staying clickable.
					this.iconScript[objIdx].defaultColor = this.iconScript[objIdx].hover = this.iconScript[objIdx].pressed = this.iconScript[objIdx].disabledColor;
				}
			}

			grid.GetComponent<UIGrid>().AddChild(obj.transform);

			// Iconの設定
			if (i > 0){
				UISprite spr = obj.GetComponent<UISprite>();

				this.iconScript[objIdx].disabledSprite	= null;
				this.iconScript[objIdx].hoverSprite		= null;
				this.iconScript[objIdx].pressedSprite	= null;
				this.iconScript[objIdx].normalSprite	= null;
				spr.spriteName							= null;
			}
			else{
				obj.transform.FindChild("loading").gameObject.SetActive(false);
				this.iconScript[objIdx].normalSprite	= "icon_remove";
				this.iconScript[objIdx].pressedSprite	= "icon_remove";
				this.iconScript[objIdx].hoverSprite		= "icon_remove";
				this.iconScript[objIdx].disabledSprite	= "icon_remove";
			}

			// Buttonにイベントの設定
			if (party != null && !string.IsNullOrEmpty(functionName)){
				Party partyScript = party.GetComponent<Party>();
				ed = new EventDelegate(partyScript, functionName);
				this.iconScript[objIdx].onClick.Add(ed);
			}

			objIdx++;
		}

		// Sets the slot count to the slots actually filled, including the remove button.
		this.length = objIdx;

		if (this.panelScript != null){
			this.endOffset = (int)((111 * this.length) - this.panelScript.GetViewSize().x - 20f);
		}
	}

	public IEnumerator LoadIconFriend(FriendResult[] data) {
		if (data == null){
			yield break;
		}

		// Yields after every entry, including the remove slot and skipped entries, so icon
		// creation is spread across frames.
		int dataNum = data.GetLength(0) + 1;

		int objIdx = 0, monsterCnt = 0;
		for (; monsterCnt < dataNum; monsterCnt++)
		{
			if (monsterCnt > 0){
				UserKaiju uk = data[monsterCnt - 1].kaijuFavoriteData;
				if (uk == null){
					continue;
				}

				int slot = objIdx;
				SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconScript[slot].gameObject, 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (KaijuIcon2 icon) => {
					icon.SetPos(Vector2.zero);
					float SCALE = 0.9f;
					icon.SetScale(new Vector2(SCALE, SCALE));
					BoxCollider boxCollider = icon.GetComponent<BoxCollider>();
					if (boxCollider != null) boxCollider.enabled = false;
					UIButton button = icon.GetComponent<UIButton>();
					if (button != null) button.enabled = false;

					// The slot is captured when the icon is queued, so the callback targets it
					// even if it runs after the loop has moved on.
					iconScript[slot].tweenTarget = icon.transform.FindChild("Objects/Main").gameObject;
					iconScript[slot].transform.FindChild("loading").gameObject.SetActive(false);
				}, null);
			}

			objIdx++;
			yield return null;
		}
	}

	/// <summary>
	/// Sets every data slot to the same state, then sets the remove slot according to isRemoveOk.
	/// IDs in disableId get a dark overlay; overlays already placed are not removed here.
	/// </summary>
	public void SetEnable(bool enable, long[] disableId = null, bool isRemoveOk = true) {
		for (var i = 1; i < this.length; i++){
			this.iconScript[i].isEnabled = enable;
		}

		this.iconScript[0].isEnabled = (isRemoveOk) ? true : false;;

		if (disableId == null){return;}


		var disableNum = disableId.Length;
		var pos = 0;
		for (var i = 0; i < disableNum; i++){
			pos = this.GetIdxFromId(disableId[i]);
			// A pos of -1 (ID not found or negative) fails this check and is ignored.
			if (pos >= 1 && pos < this.length){
					this.SetDark(pos);
			}
		}
	}

	public void SetEnable(long id, bool enable){
		int pos = this.GetIdxFromId(id);

		if (pos >= 1 && pos < this.length){
			if (enable){
				this.DeleteDark(pos);
			}
			else{
				this.SetDark(pos);
			}
		}
	}

	/// <summary>
	/// Returns the slot whose object name parses to id, searching only slots 1 and up, so the
	/// remove slot's "-1" is never matched. Returns -1 for a negative or unknown id.
	/// </summary>
	private int GetIdxFromId(long id){
		if (id >= 0){
			for (var i = 1 ; i < this.length ; i++){
				GameObject obj = iconScript[i].gameObject;
				if (long.Parse(obj.name) == id){
					return i;
				}
			}
		}

		return -1;
	}

	private void SetDark(int memIdx){
		if (!this.isDarkInit){this.Start();}

		// A slot that is already darkened keeps its single overlay.
		if (this.darkIdx.Contains(memIdx)){return;}

		var listIdx = -1;
		foreach (int i in Enumerable.Range(0, this.darkIdx.Length)){
			if (this.darkIdx[i] < 0){
				listIdx = i;
				break;
			}
		}

		// When all six overlays are in use, further slots stay undarkened.
		if (listIdx < 0){return;}

		this.darkIdx[listIdx] = memIdx;
		// The overlay is parented to the button so it moves with the slot in the grid.
		this.darkObj[listIdx].transform.parent = this.iconScript[memIdx].transform;
		this.darkObj[listIdx].transform.SetLocalPosition(0f, 0f, 0f);
		this.darkObj[listIdx].transform.SetLocalScale(1f, 1f, 1f);
		this.darkObj[listIdx].SetActive(true);
	}

	private void DeleteDark(int memIdx){
		if (!this.isDarkInit){this.Start();}

		var listIdx = -1;
		foreach (int i in Enumerable.Range(0, this.darkIdx.Length)){
			if (this.darkIdx[i] == memIdx){
				listIdx = i;
				break;
			}
		}

		if (listIdx < 0){return;}

		// The overlay stays parented to its last slot and is only hidden until reused.
		this.darkIdx[listIdx] = -1;
		this.darkObj[listIdx].SetActive(false);
	}

	/// <summary>
	/// drawIdx holds zero-based data indexes; the +1 skips the remove slot at kaijuObj[0], which is
	/// never moved. Every other object is parked under this transform and hidden, then the chosen
	/// ones are put back in drawIdx order before the grid is laid out again.
	/// </summary>
	public void SortMonster(List<int> drawIdx){
		int DRAW_MAX = drawIdx.Count();
		UIGrid grid = transform.Find("MonsterGrid").GetComponent<UIGrid>();
	
		//ソート前
		foreach(var i in Enumerable.Range(1, kaijuObj.Count() - 1)){
			kaijuObj[i].transform.parent = transform;
			kaijuObj[i].SetActive(false);
		}
		
		//ソート後
		for(int i = 0; i < DRAW_MAX; i++){
			kaijuObj[drawIdx[i] + 1].transform.parent = grid.transform;
			kaijuObj[drawIdx[i] + 1].SetActive(true);
		}
		
		grid.Reposition();
		grid.repositionNow = true;
		
		//スクロールの位置を戻す
		var sv = GetComponent<UIScrollView>();
		// The scroll view is reset to its origin so the re-sorted list starts at the beginning,
		// with spring motion stopped.
		if (sv != null && sv.panel != null)
		{
			sv.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			sv.panel.clipOffset = new Vector2(0, 0);
			sv.DisableSpring();
		}
	}

	/// <summary>
	/// The count includes the remove slot.
	/// </summary>
	public int GetKaijuNum(){
		if (this.iconScript == null){ return 0; }

		return this.iconScript.Length;
	}
}
