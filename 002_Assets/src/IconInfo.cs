/*
 * Holds one inspector-assigned loading GameObject and has no behavior of its own.
 */
using UnityEngine;

public class IconInfo : MonoBehaviour {
	public GameObject loading;

}
