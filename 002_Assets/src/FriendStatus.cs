/// <summary>
/// UserFriend.Status values (an int from the server).
/// </summary>
public static class FriendStatus {
	/// <summary>Established friends.</summary>
	public const int FriendShip = 1;
}
