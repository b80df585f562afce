/// <summary>
/// Screen numbers as SceneController names them ("6" is the title screen, Scene6).
/// </summary>
public enum SceneType {
	TITLE = 6,
}
