using UnityEngine;

public class DrawKaijuStatus : MonoBehaviour
{
	private UILabel statusLabel;
	// The color codes of Set.
	public enum DRAWBAR_COLOR { RED, BLUE, GREEN }

	// Use this for initialization
	public void Start()
	{
	}

	// Update is called once per frame
	public void Update()
	{

	}

	public void Set(int num, int color)
	{
		statusLabel = GetComponentInChildren<UILabel>();
		statusLabel.text = num.ToString();
		switch (color)
		{
			// Any unknown color code falls through to red, the same as 0.
			default:
			case 0:
				statusLabel.color = new Color(1, 0f, 0f);
				break;

			case 1:
				statusLabel.color = new Color(70 / 255f, 130 / 255f, 1f);
				break;

			case 2:
				statusLabel.color = new Color(0f, 200 / 255f, 0f);
				break;
		}
	}
}
