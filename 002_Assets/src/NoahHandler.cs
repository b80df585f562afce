/*
 * Connects to the Noah SDK at startup and on resume, and handles its JSON result callbacks through
 * NoahHandlerInterface. Each callback decodes a hashtable, converts its numeric "result" field to
 * a result state and branches on it. Unconnected or failed commit, GUID and banner results retry,
 * with ConnectionCount capping each kind of retry. A successful commit or GUID marks NoahActive,
 * links the player's user ID and may show the banner. The static flags hold state shared with
 * other code: ViewBanner gates the banner, and TopIconReset and ShowReward are raised here.
 */
using NoahUnity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NoahHandler : MonoBehaviour, NoahHandlerInterface
{
    /// <summary>
    /// Retry ledger with one entry per attempt, keyed by retry kind ("Commit", "GUID",
    /// "BannerView"); Start also seeds an unrelated "FirstData" entry.
    /// </summary>
    private List<string> ConnectionCount = new List<string>();

    /// <summary>
    /// Set true by a successful or given-up commit and by a successful GUID; set false by an
    /// unconnected commit and by an unconnected or failed GUID.
    /// </summary>
    public static bool NoahActive = false;

    /// <summary>
    /// Size last returned by GetBannerSize in viewBanner, compared there against Screen.width.
    /// </summary>
    public static Vector2 BannerSize;

    public static string app_name = "ゴジラ怪獣コレクション";
    public static string consumer_key = "YOUR_CONSUMER_KEY";
    public static string secret_key = "YOUR_SECRET_KEY";
    public static string action_id = "YOUR_ACTION_ID";

    /// <summary>
    /// When false, viewBanner returns at once, OnBannerView closes any banner, and pending rewards
    /// show their dialog immediately instead of only raising ShowReward.
    /// </summary>
    public static bool ViewBanner = true;
    public static bool TopIconReset = false;
    public static bool HeaderUpdate = false;
    /// <summary>
    /// Raised when rewards are pending; cleared here only when the dialog is shown immediately.
    /// </summary>
    public static bool ShowReward = false;

    public void Awake()
    {
        // Kept across scene loads so the handler and its retry ledger survive scene changes.
        GameObject.DontDestroyOnLoad(this.transform.gameObject);
    }

    public void Start()
    {
        // Start needs SceneManager.sceneManager already set up, since the debug flag is read from
        // its GameApi.
        ConnectionCount.Add("FirstData");
        // あらかじめデバッグモードを設定しておくことで、
        // アプリ起動時の connect 処理時にデバッグモード状態のNOAHに接続されます。
        Noah.Instance.SetDebugMode(SceneManager.sceneManager.GameApi.NoahDebugFlag);

        Noah.Instance.Connect(
                    consumer_key,  // コンシューマキー
                    secret_key,    // シークレットキー
                    action_id      // アクションID
                );
    }

    /// <summary>
    /// On pause the banner is closed and the SDK suspended; on resume the SDK is resumed,
    /// TopIconReset is raised and a fresh Connect is made with the same settings as Start.
    /// </summary>
    public void OnApplicationPause(bool flag)
    {
        if (flag == true)
        {
            Noah.Instance.CloseBanner();
            Noah.Instance.Suspend();
        }
        else
        {
            TopIconReset = true;
            Noah.Instance.Resume();

            Noah.Instance.Connect(
                        consumer_key,  // コンシューマキー
                        secret_key,    // シークレットキー
                        action_id      // アクションID
                    );
        }
    }

    public void OnDestroy()
    {
        // Suspend precedes Close; with DontDestroyOnLoad this runs on explicit destruction or at
        // app exit.
        Noah.Instance.Suspend();
        Noah.Instance.Close();
    }

    public void On15minutes()
    {
    }

    /// <summary>
    /// Records an attempt and returns true while fewer than three entries of this kind exist. For
    /// example, the first three "Commit" failures each retry (counts 0, 1, 2 become 1, 2, 3), and
    /// the fourth sees 3 and returns false.
    /// </summary>
    private bool CheckConnectionCount(string text)
    {
        if (ConnectionCount.Count((string x) => x == text) >= 3)
        {
            return false;
        }
        else
        {
            ConnectionCount.Add(text);
            return true;
        }
    }

    /// <summary>
    /// Clears every entry of the kind once the cap is reached, so after a give-up the next failure
    /// starts a fresh cycle of three retries.
    /// </summary>
    private void DeleteConnectionCount(string text)
    {
        var cnt = ConnectionCount.Count((string x) => x == text);

        if (cnt >= 3)
        {
            ConnectionCount.RemoveAll(s => s == text);
        }
    }


    /// <summary>
    /// Gives the user ID, or -1 when reading it throws, e.g. while ComManager or User is still
    /// null.
    /// </summary>
    private long UserCheck()
    {
        try
        {
            return SceneManager.ComManager.User.UserId;
        }
        catch
        {
            return -1;
        }
    }


    /// Result state for commit.
    public void OnCommit(string arg)
    {
        // Every callback begins this way, and input that doesn't decode to a hashtable is ignored.
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();
        // The action_id from the result, not the static one, is used for the reconnect and
        // re-commit below.
        string actionId = hash["action_id"].ToString();

        Debug.Log("Noah:OnCommit");

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                // Unconnected: reconnect up to three times, then reset the ledger; NoahActive is
                // false either way.
                if (CheckConnectionCount("Commit") == true)
                {
                    Noah.Instance.Connect(
                            consumer_key,  // コンシューマキー
                            secret_key,    // シークレットキー
                            actionId      // アクションID
                        );

                    Debug.Log("Noah:commit Unconnected");
                }
                else
                {
                    DeleteConnectionCount("Commit");
                }
                NoahActive = false;
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                // Failure: re-commit up to three times; after that the failure is accepted and
                // handled the same way as success.
                if (CheckConnectionCount("Commit") == true)
                {
                    Noah.Instance.Commit(
                             actionId
                            );
                    Debug.Log("Noah:commit failure");
                }
                else
                {
                    DeleteConnectionCount("Commit");

                    // The banner is requested only once a user ID is readable, and viewBanner also
                    // checks ViewBanner.
                    if (UserCheck() != -1L) viewBanner();

                    NoahActive = true;
                    Debug.Log("Noah:commit failure ok");

                    if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
                    {
                        // Links the SDK to the game's user ID; the outcome comes back through
                        // OnGUID.
                        Noah.Instance.SetGUID("" + SceneManager.ComManager.User.UserId);
                    }

                    if (Noah.Instance.GetRewardNum() > 0)
                    {
                        ShowReward = true;
                        // With the banner hidden the dialog shows at once; otherwise only
                        // ShowReward is raised.
                        if (ViewBanner == false)
                        {
                            ShowRewardDialog();
                            ShowReward = false;
                        }
                    }
                }

                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
            // Already connected is treated the same as success.
            case Noah.ResultState.RESULT_STATE_ALREADY_CONNECTED:

                if (UserCheck() != -1L) viewBanner();
                NoahActive = true;

                // square ユーザーIDと紐づける
                if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)
                {
                    Noah.Instance.SetGUID("" + SceneManager.ComManager.User.UserId);
                }

                if (Noah.Instance.GetRewardNum() > 0)
                {
                    ShowReward = true;
                    if (ViewBanner == false)
                    {
                        ShowRewardDialog();
                        ShowReward = false;
                    }
                }

                break;
        }
    }

    private void ShowRewardDialog()
    {
        DialogManager.ShowCommonDialogOneButton("リワード獲得", "Ｇオパールを獲得しました。", () =>
        {
            // Confirming the dialog triggers a user refresh through ComManager.UpdateUser.
            SceneManager.ComManager.UpdateUser(true, null, null);

        }, null, true, "はい");
    }



    private void viewBanner()
    {
        if (ViewBanner == false) return;

        // ビューの右側の余白を0にし、このビュー単体で表示する
        Noah.BannerSize bannerSize = Noah.BannerSize.BANNER_VIEW_SIZE_320x50;
        
        // Tries 320x50 first and falls back to 300x50 when its reported width exceeds the screen.
        BannerSize = Noah.Instance.GetBannerSize(bannerSize);

        if (BannerSize.x > Screen.width)
        {
            bannerSize = Noah.BannerSize.BANNER_VIEW_SIZE_300x50;
            BannerSize = Noah.Instance.GetBannerSize(bannerSize);
        }

        // Half the leftover width becomes the left margin, centering the banner: a 720 screen with
        // a 640 banner leaves 80, so the left margin is 40.
        float sumBW = Screen.width - BannerSize.x;

        Noah.Instance.ShowBannerView
        (
            bannerSize,  // ビューのサイズ指定
            sumBW/2f,         // ビューの左余白の指定
            0.0f         // ビューの右余白の指定
        );

        Noah.Instance.SetBannerEffect
        (
            Noah.BannerEffect.BANNER_EFFECT_FIXED
        );
    }

    /// Result state for connect.
    public void OnConnect(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        // Connect results are only logged; states not listed, such as already connected, pass
        // through with no action.
        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:

                Debug.Log("Noah:Unconnected");

                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:

                Debug.Log("Noah:Failure");

                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:

                Debug.Log("Noah:OnConnect Success");

                break;
        }
    }

    /// Result state for delete.
    public void OnDelete(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;
        }
    }

    /// Result state for get point.
    public void OnGetPoint(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();
        string point = hash["point"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;
        }
    }

    /// Result state for set guid.
    public void OnGUID(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                // Unconnected or failed GUID results resend the user ID up to three times under
                // the "GUID" ledger kind, leaving NoahActive false until a success.
                if (CheckConnectionCount("GUID") == true)
                {
                    Noah.Instance.SetGUID
                    (
                        "" + SceneManager.ComManager.User.UserId  // GUID
                    );
                }
                else
                {
                    DeleteConnectionCount("GUID");
                }
                NoahActive = false;
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                if (CheckConnectionCount("GUID") == true)
                {
                    Noah.Instance.SetGUID
                    (
                        "" + SceneManager.ComManager.User.UserId  // GUID
                    );
                }
                else
                {
                    DeleteConnectionCount("GUID");
                }
                NoahActive = false;

                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                // Success activates the handler and shows the banner, without the UserCheck guard
                // used in OnCommit.
                NoahActive = true;
                viewBanner();

                break;
        }
    }

    /// Result state for purchased.
    public void OnPurchased(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;
        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();
        string goodsCount = hash["goods_count"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;
        }
    }

    /// Result state for used point.
    public void OnUsedPoint(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();
        string point = hash["point"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;

            case Noah.ResultState.RESULT_STATE_CHEATING_ERROR:
                break;

            case Noah.ResultState.RESULT_STATE_GET_POINT_ERROR:
                break;
        }
    }

    /// Result state for banner view.
    public void OnBannerView(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;
        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        // This runs before the switch, so any result arriving while banners are off closes the
        // banner whatever its state.
        if (ViewBanner == false)
        {
            Noah.Instance.CloseBanner();
        }

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                // Unconnected or failed banner results redraw up to three times under the
                // "BannerView" ledger kind.
                if (CheckConnectionCount("BannerView") == true)
                {
                    viewBanner();
                }
                else
                {
                    DeleteConnectionCount("BannerView");
                }
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                if (CheckConnectionCount("BannerView") == true)
                {
                    viewBanner();
                }
                else
                {
                    DeleteConnectionCount("BannerView");
                }
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;

            case Noah.ResultState.RESULT_STATE_NOT_EXIST:
                break;

            case Noah.ResultState.RESULT_STATE_AD_STOP:
                // Ad stop turns banners off in the static state, raises TopIconReset and closes
                // the banner, so later viewBanner calls return at once.
                ViewBanner =false;
                TopIconReset = true;
                Noah.Instance.CloseBanner();
                break;

            case Noah.ResultState.RESULT_STATE_CUSTOMER_OUT:
                break;
        }
    }

    /// Result state for submit review.
    public void OnReview(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;

            case Noah.ResultState.RESULT_STATE_NOT_EXIST:
                break;

            case Noah.ResultState.RESULT_STATE_AD_STOP:
                break;
        }
    }

    /// Result state for reward view.
    public void OnRewardView(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_UNCONNECTED:
                break;

            case Noah.ResultState.RESULT_STATE_FAILURE:
                break;

            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;
        }
    }

    /// Result state for offer view.
    public void OnOffer(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;

            case Noah.ResultState.RESULT_STATE_AD_STOP:
                break;
        }
    }

    /// Result state for shop view.
    public void OnShop(string arg)
    {
        Hashtable hash = NewJSON.JsonDecode(arg) as Hashtable;

        if (hash == null)
        {
            return;
        }

        string resultState = hash["result"].ToString();

        switch (Noah.ConvertResultState(int.Parse(resultState)))
        {
            case Noah.ResultState.RESULT_STATE_SUCCESS:
                break;

            case Noah.ResultState.RESULT_STATE_AD_STOP:
                break;
        }
    }

    /// Banner wall view finished.
    public void NoahBannerWallViewControllerDidFnish(string arg)
    {
    }

    /// Advanced offerwall view closed.
    public void NoahOfferViewControllerDidDisappear(string arg)
    {
    }

    public void OnClickOfferButton()
    {
        // Opens the offer wall in landscape with the user ID as identifier, so ComManager.User
        // must already be set.
        Noah.Instance.Offer("" + SceneManager.ComManager.User.UserId, Noah.Orientation.ORIENTATION_LANDSCAPE);
    }
}
