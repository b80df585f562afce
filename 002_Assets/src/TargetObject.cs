/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class TargetObject : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
