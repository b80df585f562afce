/*
 * Shows only the icon for an element: value 1 shows iconArray[0], and values below 1 or beyond the
 * array change nothing.
 */
using UnityEngine;

public class SetElementIcon : MonoBehaviour
{
	[SerializeField]
	private GameObject[] iconArray;

	public void Start()
	{}

	public void Update()
	{}

	public void ChangeIcon(Monster.ELEMENT element)
	{
		int idx = (int)element - 1;

		if(idx < 0 || iconArray.Length <= idx) {
			return;
		}

		foreach(GameObject icon in iconArray) {
			icon.SetActive(false);
		}

		iconArray[idx].SetActive(true);
	}
}
