/*
 * Fills the news, present, friend-request and achievement badges from four independent server
 * calls started by SetIcon. Each success callback shows or hides its own icon; news and present
 * counts are capped at 99, while achievements show "!". Friend requests are passed to the footer's
 * NotificationFooterLoader, which holds the shared count. A failed call opens the connection-error
 * dialog, whose callback requests scene "6".
 */
using UnityEngine;
using System.Linq;
using Ixvorio.GProject.Client.Messages;

public class NotificationLoader : MonoBehaviour
{
	public PrefabResourceComponent NewsNotificarionIcon;
	public PrefabResourceComponent PresentNotificarionIcon;
	public PrefabResourceComponent AchieveNotificarionIcon;
	public UIButton presentButton;
	public Footer footer;

	bool isFirst = true;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void SetIcon ()
	{
		// Only the first call queries the server, because isFirst is cleared at the end right
		// after the requests are sent, before any reply arrives.
		if (isFirst == false) {
			return;
		}

		SceneManager.ComManager.GameApi.GetNews (SceneManager.ComManager.User.UserId, (res) => {
			var newses = res.NewsMasterList;

			var user = SceneManager.ComManager.User;
			if (user != null) {
				// Drops news created before the user record, so a new user is not flagged for
				// older items.
				newses = newses.Where (x => x.Created >= user.Created).ToArray ();
			}

			// Counts unread items left after filtering; for example, 120 unread items are shown as
			// 99.
			var count = newses.Count (x => x.Read == false);
			
			count = count > 99 ? 99 : count;
			
			if (count > 0) {
				NewsNotificarionIcon.gameObject.SetActive (true);
				NotificationIcon icon = NewsNotificarionIcon.EngineerPrefab.GetComponent <NotificationIcon>();
				icon.SetNum (count);
			} else { 
				NewsNotificarionIcon.gameObject.SetActive (false);
			}
		} , e => {
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate (delegate {
				SceneManager.sceneController.SetNextScene ("6");
			});
		});


		SceneManager.ComManager.GameApi.GetPresentCount (res => {
			var count = (int)res;

			count = count > 99 ? 99 : count;

			if (count > 0) {
				PresentNotificarionIcon.gameObject.SetActive (true);
				NotificationIcon icon = PresentNotificarionIcon.EngineerPrefab.GetComponent <NotificationIcon>();
				icon.SetNum (count);
				// The present button is enabled only when at least one present is counted.
				presentButton.isEnabled = true;
			} else { 
				PresentNotificarionIcon.gameObject.SetActive (false);
				presentButton.isEnabled = false;
			}
		} , e => {
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate (delegate {
				SceneManager.sceneController.SetNextScene ("6");
			});
		});

		SceneManager.ComManager.GameApi.GetFriendRequestCount (res => {
			footer.notificationFooterLoader.SetIcon ((int)res);
				
		} , e => {
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate (delegate {
				SceneManager.sceneController.SetNextScene ("6");
			});
		});

		SceneManager.ComManager.GameApi.GetNotAddDayBonusAchievementMasterIds (res => {
			if (res.Count > 0) {
				AchieveNotificarionIcon.gameObject.SetActive (true);
				NotificationIcon icon = AchieveNotificarionIcon.EngineerPrefab.GetComponent <NotificationIcon>();
				icon.SetString ("!");
			} else { 
				AchieveNotificarionIcon.gameObject.SetActive (false);
			}
		} , e => {
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate (delegate {
				SceneManager.sceneController.SetNextScene ("6");
			});
		});

		isFirst = false;
	}


}
