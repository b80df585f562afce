/*
 * Writes a number or text into the first UILabel of the designer prefab held by the parent's
 * PrefabResourceComponent, and caches that component on first use.
 */
using UnityEngine;

/// <summary>
/// 通知アイコン.
/// </summary>
public class NotificationIcon : MonoBehaviour 
{
	private PrefabResourceComponent	PrefabManager;

	/// <summary>
	/// 通知アイコンに、渡された値を表示する.
	/// </summary>
	public void SetNum(int num)
	{
		if (PrefabManager == null) {
			PrefabManager = gameObject.transform.parent.GetComponent<PrefabResourceComponent>();
		}

		UILabel label = PrefabManager.DesignerPrefab.GetComponentInChildren<UILabel>();
		label.text = string.Empty + num;		// int型からstring型に変換
	}

	/// <summary>
	/// 通知アイコンに、渡された文字列を表示する.
	/// </summary>
	public void SetString(string s)
	{
		if (PrefabManager == null) {
			PrefabManager = gameObject.transform.parent.GetComponent<PrefabResourceComponent>();
		}
		
		UILabel label = PrefabManager.DesignerPrefab.GetComponentInChildren<UILabel>();
		label.text = s;
	}
}
