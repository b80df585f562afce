/*
 * Makes a row of NGUI buttons act as tabs: the selected tab's button is disabled, the previously
 * selected one is re-enabled, and a selection change runs an optional callback.
 */
using UnityEngine;
using System;

public class Tab : MonoBehaviour {

	public GameObject[] tabObj;
	private UIButton[] tabButton;
	private Action onClick;

	private int selectIdx;
	private int length;


	public void Awake(){
	
	}
	// Use this for initialization
	public void Start () {
		UpdateTab ();
		Init ();
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void UpdateTab()
	{
		length = tabObj.GetLength (0);
		// Each button gets a delegate to SetIndex whose first parameter is bound to its own tab
		// object, so a click reports which tab was pressed.
		tabButton = new UIButton[length];
		for (int i = 0; i < length; i++) {
			tabButton [i] = tabObj [i].GetComponent<UIButton> ();
			var ed = new EventDelegate (this, "SetIndex");
			var param = ed.parameters [0];
			param.obj = tabObj [i];
			tabButton [i].onClick.Add (ed);
		}
	}

	/// <summary>
	/// Selects selectIdx, which is zero unless SetIdx ran first, so the callback also fires at
	/// Start.
	/// </summary>
	public void Init(){
		SetIndex (tabObj [selectIdx]);
	}

	public void SetIndex(GameObject click){
		int temp = -1;
		for (int i = 0; i < length; i++) {
			if (tabObj [i] == click) {
				temp = i;
				break;
			}
		}
		tabButton [selectIdx].isEnabled = true;
		tabButton [temp].isEnabled = false;
		
		selectIdx = temp;
		
		if (onClick != null)
		onClick ();
	}

	public void SetAction(Action act)
	{
		onClick = act;
	}

    /// <summary>
    /// Changes the selection without running the callback.
    /// </summary>
    public void SetIdx(int type)
    {
        tabButton[type].isEnabled = false;
        tabButton[selectIdx].isEnabled = true;
        selectIdx = type;
    }

    public int GetIdx()
	{
		return selectIdx;
	}
}
