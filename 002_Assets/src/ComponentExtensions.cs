/*
 * Extension helpers on any Component that search its whole transform subtree by name or list every
 * descendant object.
 */
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public static class ComponentExtensions{
	public static GameObject FindDeep(this Component self, string name, bool includeInactive=false){
		// GetComponentsInChildren also returns the component's own Transform, so FindDeep can
		// return the object itself when its name matches; the first match wins, and null means no
		// match.
		foreach(Transform child in self.GetComponentsInChildren<Transform>(includeInactive)){
			if(child.name == name){
				return child.gameObject;
			}
		}
		return null;
	}
	public static GameObject[] GetChildren(this Component self, bool includeInactive=false){
		// Dropping only self's transform keeps every descendant at any depth, not just direct
		// children.
		return self.GetComponentsInChildren<Transform>(includeInactive)
			.Where(c=>c != self.transform)
				.Select(c=>c.gameObject).ToArray();
	}
}
