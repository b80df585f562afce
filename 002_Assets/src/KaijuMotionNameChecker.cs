/*
 * In Start, for each kaiju assigned in the inspector, reads the animation list of the first
 * SpriteStudio parts root among its children. It logs an error for every animation name outside
 * the fixed allowed list, then logs when done.
 */
using UnityEngine;

/// <summary>
/// GameOjbectにアタッチするスクリプト
/// </summary>
public class KaijuMotionNameChecker : MonoBehaviour
{
	// インスペクタから怪獣を入る
	public GameObject[] kaijus;

	public void Start()
	{
		string[] correctAnimeNames =
		{
			 "0stand","attack1","attack2","attack3","damage","fade_in" ,"fade_out" , "knockout", "attack_sp1", "attack_sp2", "attack_sp3", "attack_sp4", "attack_sp5"
		};

		foreach (GameObject g in kaijus)
		{
			Script_SpriteStudio_PartsRoot spriter = g.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
			Library_SpriteStudio.AnimationInformationPlay[] info = spriter.ListInformationPlay;

			foreach (Library_SpriteStudio.AnimationInformationPlay infoPlay in info)
			{
				string n = infoPlay.Name;
				foreach (string an in correctAnimeNames)
				{
					if (n == an)
					{
						// Clearing the name marks it as allowed; names left non-empty are
						// reported.
						n = string.Empty;
						break;
					}
				}
				if (n != string.Empty)
				{
					Debug.LogError("ERROR " + g.name + " have error pattern AnimationName = " + n);
				}
			}

		}
		Debug.Log("Check Finish");
	}
	void Update()
	{
	}
}
