/*
 * Switches the friend screen between a request tab and a news tab. InitAccept picks the starting
 * tab from an optional parameter array, and OnClickTab toggles between the two. SetAccept and
 * SetNews each clear the other tab's list, load their own, and restyle both tab buttons. IsNews
 * records the active tab; FriendAccept also resets it to false whenever it rebuilds its rows.
 */
using Ixvorio.OnlineGameBase.Client.ClientModels;
using System.Linq;
using UnityEngine;

public class FriendAcceptController : MonoBehaviour
{
    public GameObject noFriendText;
    public UIButton AcceptButton;
    public UIButton NewsButton;

    public NewsList news;
    public FriendAccept accept;
    private bool isNews;

    public bool IsNews
    {
        get
        {
            return isNews;
        }
        set
        {
            isNews = value;
        }
    }

    public void SetNoFriendText(bool active)
    {
        if (noFriendText != null)
        {
            noFriendText.SetActive(active);
        }
    }

    public void InitAccept(string[] param = null)
    {
        if (param != null)
        {
            // When the first value is "5_5-2", a second value is required. "1" opens news, "2"
            // opens requests, and any other value leaves both tabs untouched.
            if (param[0] == "5_5-2")
            {
                if (param[1] == "1")
                {
                    SetNews();
                }
                else if (param[1] == "2")
                {
                    SetAccept();
                }
            }
            else
            {
                SetAccept();
            }
        }
        else
        {
            SetAccept();
        }
    }

    /// <summary>
    /// リクエスト！お知らせ！タブの切り替え
    /// </summary>
    public void OnClickTab()
    {
        if (IsNews)
        {
            SetAccept();
        }
        else
        {
            SetNews();
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    private void SetAccept()
    {
        IsNews = false;
        news.RemoveAllChild();
        accept.LoadFriendRequest();

        // The shown tab's button is disabled and drawn above the other (depth 114 over 1), at full
        // size and white. The other button fades to gray and shrinks to 90% over 0.3 seconds.
        AcceptButton.isEnabled = false;
        NewsButton.isEnabled = true;

        NewsButton.GetComponent<UISprite>().depth = 1;
        AcceptButton.GetComponent<UISprite>().depth = 114;
        TweenColor.Begin(NewsButton.gameObject, 0.3f, Color.gray);
        TweenColor.Begin(AcceptButton.gameObject, 0.3f, Color.white);
        TweenScale.Begin(NewsButton.gameObject, 0.3f, new Vector3(0.9f, 0.9f, 0.9f));
        TweenScale.Begin(AcceptButton.gameObject, 0.3f, GameConst.VEC3_ONE);
    }

    /// <summary>
    /// お知らせ
    /// </summary>
    private void SetNews()
    {
        IsNews = true;
        accept.RemoveAllChild();
        AcceptButton.isEnabled = true;
        NewsButton.isEnabled = false;

        AcceptButton.GetComponent<UISprite>().depth = 1;
        NewsButton.GetComponent<UISprite>().depth = 114;
        TweenColor.Begin(AcceptButton.gameObject, 0.3f, Color.gray);
        TweenColor.Begin(NewsButton.gameObject, 0.3f, Color.white);
        TweenScale.Begin(AcceptButton.gameObject, 0.3f, new Vector3(0.9f, 0.9f, 0.9f));
        TweenScale.Begin(NewsButton.gameObject, 0.3f, GameConst.VEC3_ONE);

        news.LoadNewsList(result =>
        {
            NewsMaster[] masters = result.NewsMasterList;
            var user = SceneManager.ComManager.User;
            if (user != null) {
                // News items created before the user's account are dropped. With no user object,
                // every item is kept.
                masters = masters.Where(x=>x.Created >= user.Created).ToArray();
            }
            news.SetNewsList(masters);
        });
    }
}
