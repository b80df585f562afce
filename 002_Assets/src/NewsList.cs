/*
 * Loads news from the server, builds one list item per entry with the highest ID first, and opens
 * a detail dialog when an item is tapped. LoadNewsList stores the result that OnClickShowDetail
 * later searches by item name, so it must finish before any detail opens. Opening a detail marks
 * the news read on the server and rewrites one bracketed http link into a color tag, keeping the
 * URL for OnClickURL. It also places the URL button at the link's line and shows the dialog once
 * the bonus check has finished.
 */
using System;
using Ixvorio.GProject.Client.Messages;
using System.Linq;
using UnityEngine;

public class NewsList : MonoBehaviour
{
    public FriendAccept accept;
    [UnityEngine.SerializeField]
    private UIGrid parent;

    public UILabel NewsTitleText;
    [UnityEngine.SerializeField]
    private UILabel NewsMainText;

    [UnityEngine.SerializeField]
    private UIScrollView scroll;
    public GameObject NewsItem;
    public GameObject NewsItemDialog;
    public UIScrollView NewsTextScrollView;
    public FriendAcceptController friendAcceptController;
    public FriendController friendController;
    public int offsetY = 200;
    private NewsMasterResult NewsResult;

    private bool isFriendScene;
    private string urlText;
    private int urlIndex;
    public GameObject urlBtnObj;

    public bool IsFriendScene
    {
        get
        {
            return isFriendScene;
        }

        set
        {
            isFriendScene = value;
        }
    }

    public void Awake()
    {
       
    }

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void LoadNewsList(Action<NewsMasterResult>onFinish)
    {
        if (friendAcceptController != null) {
            friendAcceptController.SetNoFriendText (false);
        }

        SceneManager.sceneController.EnableLoading(false, 0, true);
        SceneManager.ComManager.GameApi.GetNews(SceneManager.ComManager.User.UserId,
        (res) =>
        {
            NewsResult = res;
            // onFinish runs before the loading overlay is removed; on error only the overlay is
            // removed and onFinish is never called.
            onFinish(res);
            SceneManager.sceneController.DisableLoading(true);

        }, (e) =>
        {
            SceneManager.sceneController.DisableLoading(true);
        });
    }

    public void SetNewsList(Ixvorio.OnlineGameBase.Client.ClientModels.NewsMaster[] newsMasterList)
    {
        RemoveAllChild();

        var newsSorted = newsMasterList.OrderByDescending(x => x.NewsMasterId);
        // newsMasterListの個数分生成
        GameObject target = null;
        // Friend-scene items also switch the accept controller into news mode; both templates must
        // carry PresentInfo, UIDragScrollView and a child UIButton.
        if (IsFriendScene) {
            friendAcceptController.IsNews = true;
            target = NewsItem;
        } else {
            target = NewsItemDialog;
        }
        foreach (var news in newsSorted)
        {
            var newInfo =  (GameObject)Instantiate(target);

			newInfo.transform.parent = parent.transform;
            // スケール補正.
            newInfo.transform.localScale = GameConst.VEC3_ONE;

           
			// The item name holds the news ID, and OnClickShowDetail reads it back from there.
			newInfo.name = string.Empty+ news.NewsMasterId;
            //ここに値入れる
            AssignNews(newInfo, news);

            //ドラッグスクロール設定
            newInfo.GetComponent<UIDragScrollView>().scrollView = scroll;

            UIButton btn = newInfo.GetComponentInChildren<UIButton>();
            //お知らせの詳細を表示
            EventDelegate eventDelegate = new EventDelegate(this,"OnClickShowDetail");
            // NGUI binds the handler by method name; its first parameter, the news GameObject, is
            // fixed to this item so each button reports its own entry.
            eventDelegate.parameters[0].obj = newInfo;
            btn.onClick.Add(eventDelegate);
        }
        parent.repositionNow = true;
    }
    public void ResetNewsList()
    {
        scroll.ResetPosition();
        parent.repositionNow = true;
    }
	private void AssignNews(GameObject news,Ixvorio.OnlineGameBase.Client.ClientModels.NewsMaster newsData)
    {
        var info = news.GetComponent<PresentInfo>();
        info.MainText.text = newsData.Title;
        info.From.text = "運営事務局";
        info.Limit.text = string.Empty + newsData.Created.ToString("MM月dd日");
        // Unread items keep the template's background color.
        if (newsData.Read) {
            info.Bg.color = info.ReadColor;
        }
       
    }

    public void RemoveAllChild()
    {
        var childs = parent.GetChildList();
        foreach (var child in childs)
        {
            // Destroy is deferred to the end of the frame, so the child is detached first to keep
            // Reposition from still counting it.
            child.gameObject.transform.parent = null;
            Destroy(child.gameObject);
            parent.Reposition();
        }
    }
    /// <summary>
    /// News詳細表示
    /// </summary>
    public void OnClickShowDetail(GameObject news)
    {
        var user = SceneManager.ComManager.User; 
        if(user != null)
        {
			// The result is only logged, and the detail opens whether or not this call succeeds.
			SceneManager.ComManager.GameApi.SetNewsRead(user.UserId ,news.name,
            (res)=>
            {
                UnityEngine.Debug.Log("NewsDebug:"+res.Result);
            },
            (e)=>
            {
                UnityEngine.Debug.Log("NewsDebug:"+e.ErrorMessage);
            });
        }

        int id = int.Parse(news.name);
        // Needs NewsResult from LoadNewsList; First throws when no entry has this ID.
        var newsData = NewsResult.NewsMasterList.First(x => x.NewsMasterId == id);
        //テキストを入れる
        NewsMainText.text = ReplaceURL(newsData.Body);
        if (urlBtnObj != null) {
            urlBtnObj.SetActive (false);
            // ReplaceURL sets urlIndex; a value of 0 means no link was found.
            if (urlIndex > 0) {
                
                int index = 0;
                int py = 0;
                // Steps down the label 10 units at a time until the character under that point
                // reaches the link's index, for at most 1001 steps. Adding 10 afterwards restores
                // the y where the link was reached, since py is lowered once more after that read.
                for (int i = 1000; index < urlIndex && i >= 0; --i) {
                    index = NewsMainText.GetCharacterIndex(new UnityEngine.Vector2(0, py));
                    py-=10;
                }
                py+=10;
                urlBtnObj.transform.SetLocalPositionY(py + offsetY);
                urlBtnObj.SetActive (true);
            }
        }



        NewsTitleText.text = newsData.Title;

        // The dialog opens and the item turns to the read color only after SendBonus calls back,
        // which it does on every path.
        SendBonus(id , ()=>{
            //ダイアログオープン　& 既読表示
            Action action = () => 
            {
                NewsTextScrollView.ResetPosition();
            };
            DialogManager.ShowDialogAtName("NewsDialog",NewsMainText.text, true,action);
            var info = news.GetComponent<PresentInfo>();
            info.Bg.color = info.ReadColor;

        });
    }
    private string ReplaceURL (string src) {
        urlText = null;
        urlIndex = 0;
        // IndexOf returns -1 when the pattern is absent, making st 0, so the text comes back
        // unchanged.
        int st = src.IndexOf ("[http://") + 1;
        if (st <= 0) return src;
        int end = 0;
        // Each pass jumps past the next "]" until end passes st, for at most 21 passes; with no
        // "]" left, IndexOf gives -1 and end stops moving.
        for (int i = 20; end < st && i >= 0; i--) {

            string s = src.Substring (end);
            end += s.IndexOf ("]")+1;

        }
        end--;

        if (end < st)
            return src;
        string url = src.Substring (st, end - st);//[]を除くのでst+1でもst+2でもない
        if (string.IsNullOrEmpty (url))
            return src;
        urlText = url;
        urlIndex = st;
        // Replace swaps every occurrence of the URL text, not just the bracketed one.
        return src.Replace (url, "0099ff");
    }

    public void OnClickURL(){
        if (!string.IsNullOrEmpty (urlText)) {
            UnityEngine.Application.OpenURL (urlText);
        }
    }

    /// <summary>
    /// Grants the news bonus only when CheckOgbBonus returns 1. onFinish is called exactly once on
    /// every path, including a missing GameApi and any error, so the detail dialog always opens.
    /// </summary>
    private void SendBonus(int newsId,Action onFinish)
    {
        GameApi gameApi = SceneManager.ComManager.GameApi;
        // Casting to UnityEngine.Object uses Unity's equality, which also treats a destroyed
        // GameApi as null.
        if ((UnityEngine.Object)gameApi == (UnityEngine.Object)null)
        {
            onFinish();
            return;
        }
        gameApi.CheckOgbBonus(newsId,
            (res) =>
            {
                if(res == 1)
                {
                    gameApi.AddOgbBonus(newsId,
                        (info) =>
                        {
                            onFinish();
                        },
                        (error) =>
                        {
                            onFinish();
                        });
                }
                else
                {
                    onFinish();
                }
            },
            (error) =>
            {
                onFinish();
            });
    }
    public void OnClickCancel()
    {
        NewsMainText.text = string.Empty;
        DialogManager.CloseDialogAtName("NewsDialog", true);
    }
}
