using System.Linq;
using UnityEngine;
using System.Xml.Serialization;

public static class GameObjectExtensions{
	/// <summary>
	/// Returns the first match by name from self and its whole subtree, including self. It returns
	/// null when nothing matches. Inactive objects are searched only when includeInactive is true.
	/// </summary>
	public static GameObject FindDeep(this GameObject self, string name, bool includeInactive=false){
		foreach(Transform child in self.GetComponentsInChildren<Transform>(includeInactive)){
			if(child.name == name){
				return child.gameObject;
			}
		}
		return null;
	}
	public static GameObject[] GetChildren(this GameObject self, bool includeInactive=false){
		// Returns all descendants at any depth, not only direct children, and leaves out self.
		return self.GetComponentsInChildren<Transform>(includeInactive)
			.Where(c=>c != self.transform)
				.Select(c=>c.gameObject).ToArray();
	}
	/// <summary>Gives every descendant, inactive ones too, self's layer.</summary>
	public static void SetLayerDeeper(this GameObject self){
		foreach(Transform child in self.GetComponentsInChildren<Transform>(true)){
			child.gameObject.layer = self.layer;
		}
	}
}
