/*
 * Shows a row of rank icons. Set places the first oldRank icons in the grid as active, returns the
 * rest to this transform hidden, and adds rankUpObj to the grid. Start hides everything only if
 * Set has not already run.
 */
using UnityEngine;

public class EvolRankDraw : MonoBehaviour
{
	public GameObject[] rankObj;
	public GameObject rankUpObj;
	public UIGrid grid;

	private bool isSet;

	// Use this for initialization
	public void Awake()
	{

	}

	// Use this for initialization
	public void Start()
	{
		if (!isSet)
		{
			for (int i = 0; i < rankObj.Length; i++)
			{
				rankObj[i].transform.parent = this.transform;
				rankObj[i].SetActive(false);
			}
			rankUpObj.SetActive(false);
		}
	}

	// Update is called once per frame
	public void Update()
	{

	}

	public void Set(int oldRank)
	{
		grid.repositionNow = true;
		grid.Reposition();
		// An oldRank larger than rankObj.Length would index past the array.
		for (int i = 0; i < oldRank; i++)
		{
			rankObj[i].transform.parent = grid.transform;
			rankObj[i].SetActive(true);
		}
		for (int i = oldRank; i < rankObj.Length; i++)
		{
			rankObj[i].transform.parent = this.transform;
			rankObj[i].SetActive(false);
		}
		rankUpObj.transform.parent = grid.transform;
		isSet = true;
	}
}
