using UnityEngine;

/// <summary>
/// Constants shared by the screens.
/// </summary>
public static class GameConst {

	public static readonly Vector3 VEC3_ONE = Vector3.one;
	public static readonly Vector3 VEC3_ZERO = Vector3.zero;

	/// <summary>
	/// Number of point slots an ordinary area shows; AreaList pads the open points with locked
	/// slots up to this count.
	/// </summary>
	public const int COMMON_POINT_NUM = 10;

	/// <summary>
	/// The tutorial's point (TutorialUserData plays point 1); it is never listed among an area's points.
	/// </summary>
	public const long POINT_MASTER_ID_TUTRIAL = 1;

	/// <summary>
	/// Loading ids for SceneController.EnableLoading/DisableLoading, kept apart from the numeric ids
	/// the screens pass directly.
	/// </summary>
	public enum LOADING {
		WAIT_CREATE_PARTY = 10000,
		WAIT_CREATE_PARTY_SCENE_RESET,
		UPDATE_PARTY_WAIT,
	}
}
