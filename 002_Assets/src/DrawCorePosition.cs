using UnityEngine;
using System.Linq;

public class DrawCorePosition : MonoBehaviour
{
	private int posIdx;
	private GameObject[] numObj = new GameObject[6];

	// Use this for initialization
	public void Start()
	{
		
	}
	
	// Update is called once per frame
	public void Update()
	{
		
	}

	public void Set(int position)
	{
		// Position is 1-based; any value outside 1 to 6 leaves every Posi marker hidden.
		posIdx = position - 1;
		foreach (var i in Enumerable.Range(0, numObj.Length))
		{
			// Markers are looked up again on every call rather than cached.
			numObj[i] = this.FindDeep(string.Format("Posi_{0}", i + 1), true);
			numObj[i].SetActive(posIdx == i);
		}
	}
}
