/*
 * Holds a build number string set in the inspector; its Unity callbacks are empty.
 */
using UnityEngine;

public class BuildNumbeDisplay : MonoBehaviour
{

	public string buildNumber = string.Empty;


	void Awake ()
	{

	}




	void Start ()
	{

	}





	void Update ()
	{
	}

}
