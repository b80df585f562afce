using UnityEngine;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// The logged-in user, kept beside GameApi (GameApi.userData).
/// </summary>
public class UserData : MonoBehaviour
{
	private User user;

	public User User {
		get { return user; }
		set {
			user = value;
			if (value != null) IsLogin = true;
		}
	}

	public bool IsLogin { get; set; }
}
