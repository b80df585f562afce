/*
 * Shows up to three recommended users. Reset clears the old rows and requests the list from the
 * server. It then builds a row per user from the friend prefab through
 * FriendController.AssignFriend and lays out the grid.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Messages;

public class Scene5_3 : Scene
{
    public GameObject friendPf;
    public FriendController friendCtrl;
    public Transform parentTrans;
    public UIGrid grid;

    // Use this for initialization
    public override void Start()
    {
    }

    // Update is called once per frame
    public override void Update()
    {
    }

    public override void Reset()
    {
        UpdateSearchFriend();
    }


    /// <summary>
    /// おすすめユーザー取得
    /// </summary>
    public void UpdateSearchFriend()
    {
        // ローディング
        SceneManager.sceneController.EnableLoading(3209);
        foreach (GameObject child in parentTrans.GetChildren())
        {
            if (child != null)
            {
                GameObject.Destroy(child);
            }
        }
        Resources.UnloadUnusedAssets();
        SceneManager.ComManager.GameApi.GetRecommendUsers(
         (res) =>
         {
             var friends = res.Friends;
             // Nothing is shown when the list is null or empty, when no user is loaded, or when
             // the first entry is the current user.
             if (friends == null || friends.Length == 0 || SceneManager.ComManager.User == null || friends[0].user.UserId == SceneManager.ComManager.User.UserId)
             {
                 // ローディング終了
                 SceneManager.sceneController.DisableLoading(3209);
                 return;
             }

             int count = 0;
             foreach (var friend in friends)
             {
                 var dummy = (GameObject)Instantiate(friendPf
                     , new Vector3(0, 0, 0), Quaternion.identity);
                 // Both the row and its FriendSearch button are named with the user's view ID, so
                 // click handlers can read the ID from the name.
                 dummy.name = friend.userViewId.ToString();
                 dummy.SetActive(true);

                 dummy.transform.parent = parentTrans;
                 dummy.transform.SetLocalPosition(0,0,0);
                 dummy.transform.SetLocalScale(1,1,1);

                 var searchButton = dummy.transform.FindChild("FriendSearch").GetComponent<UIButton>();
                 searchButton.name = friend.userViewId.ToString();
                 friendCtrl.AssignFriend(dummy, friend.user, friend.kaijuFavoriteData);
                 count++;
                 // Stops after the third row, even when the server returns more.
                 if (count >= 3)
                 {
                     break;
                 }
             }

             grid.repositionNow = true;
             grid.Reposition();
             // ローディング終了
             SceneManager.sceneController.DisableLoading(3209);
         },
        (error) =>
        {
            // On failure every loading overlay is cleared rather than only this one, and the old
            // rows stay removed.
            SceneManager.sceneController.AllDisableLoading();
        });
    }
}
