using UnityEngine;

/// <summary>
/// Base of every screen script. SceneController enables the screen whose name matches the next
/// screen and calls its Reset, and calls Release on the screen it leaves; the engine calls Awake,
/// Start and Update. Each hook does nothing here and is overridden by the screens that need it.
/// </summary>
public class Scene : MonoBehaviour {

	public virtual void Awake() {
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}

	/// <summary>Called when SceneController switches to this screen.</summary>
	public virtual void Reset() {
	}

	/// <summary>Called when SceneController leaves this screen while it is enabled.</summary>
	public virtual void Release() {
	}
}
