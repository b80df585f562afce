/*
 * Registers its dialogs with DialogManager in Start and opens or closes them from button clicks.
 */
using UnityEngine;

public class SetDialogObj : MonoBehaviour
{
	public Dialog2[] dialogObj;

	public void Awake()
	{
	}

	public void Start()
	{
		foreach(Dialog2 dialog in this.dialogObj) {
			DialogManager.AddDialog(dialog, false);
		}
	}
	
	public void Update()
	{
	}

	public void Open()
	{
		string name = UIButton.current.name;

		name = name.Replace("dlg", string.Empty);
		// Button "dlg3" opens dialogObj[2]; out-of-range numbers are ignored, and a non-numeric
		// name makes int.Parse throw.
		int idx = int.Parse(name) - 1;

		if(0 <= idx && idx < this.dialogObj.Length) {
			DialogManager.ShowDialog(this.dialogObj[idx]);
		}
	}

	public void CloseOwn()
	{
		Transform trans = UIButton.current.transform;

		// Climbs at most 15 ancestors from the clicked button to the one whose parent is
		// "managerObj" or "dialogPanel", then closes the dialog whose object that is.
		for(int i = 15; trans != null && i > 0; trans = trans.parent, i--) {
			if(string.Compare(trans.parent.gameObject.name, "managerObj") == 0 || string.Compare(trans.parent.gameObject.name, "dialogPanel") == 0) {
				break;
			}
		}

		if(trans == null) {
			return;
		}

		int count = this.dialogObj.Length;
		for(int i = 0; i < count; i++) {
			if(trans.gameObject == this.dialogObj[i].gameObject) {
				DialogManager.CloseDialog(this.dialogObj[i]);
			}
		}
	}
}
