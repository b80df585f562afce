using UnityEngine;
using Ixvorio.GProject.Client;

public class NGButton : MonoBehaviour
{
	[SerializeField]
	private Dialog dialog;
	[SerializeField]
	private BattleController battleController;

	// Use this for initialization
	public void Start()
	{

	}
	
	// Update is called once per frame
	public void Update()
	{

	}

	public void OnTouch() {
		// Touches are ignored until both references are assigned, so an unwired button never
		// closes the dialog or retires.
		if (dialog == null || battleController == null) return;
		// The dialog closes before Retire runs.
		dialog.Close();
		battleController.Retire();
	}
}
