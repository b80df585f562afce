/// <summary>
/// Values shared with the server.
/// </summary>
public static class Extensions {

	/// <summary>
	/// The user's tutorial step (UserStatus.TutorialState); 0 is a new user who has not yet agreed
	/// to the terms. The server moves the state on by one per update, so each screen's
	/// SceneManager.UpdateTutorialState(X) runs when the state is X-1: terms (Scene6), opening
	/// (OpeningEnd), name input, download (scene6_80), first draw (Scene6_75), first battle.
	/// FIRST_DESTROY_END, FIRST_REWARD and IN_GAME_TUTORIAL are the thresholds Scene6 routes a
	/// returning user by, and equal the step each one follows; the battle tutorial runs below
	/// BATTLE_END (6, BattleTutorialController).
	/// </summary>
	public enum TUTORIAL_STATE {
		TUTORIAL_START = 1,
		SHOW_OPENING = 2,
		FIRST_DESTROY_END = SHOW_OPENING,
		INPUT_NAME = 3,
		FIRST_REWARD = INPUT_NAME,
		FIRST_TOUCH_REPORT_END = 4,
		PURCHASE = 5,
		IN_GAME_TUTORIAL = PURCHASE,
		BATTLE_END = 6,
	}
}
