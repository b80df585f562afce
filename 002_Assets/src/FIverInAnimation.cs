/*
 * Starts the fever music, an intro track followed by a loop, when a sound manager exists;
 * StartFever hides this object and shows the three fever objects in its place.
 */
using UnityEngine;

public class FIverInAnimation : MonoBehaviour
{
	[SerializeField]
	private GameObject feverObjects;

	[SerializeField]
	private GameObject feverView;

	[SerializeField]
	private GameObject feverGauge;

	public void Start()
	{
		if ((bool)SoundManager.Instance)
		{
			SoundManager.Instance.PlayBGMWithIntroAndLoop("bgm_0040", "bgm_0041", -0.15f, null);
		}
	}

	public void Update()
	{
	}

	public void StartFever()
	{
		base.gameObject.SetActive(false);
		feverObjects.SetActive(true);
		feverView.SetActive(true);
		feverGauge.SetActive(true);
	}
}
