/*
 * Shows one scrolling news ticker picked from the ticker list held by SceneManager.ComManager. On
 * the first Update after loading, or after Property is set, it filters tickers by expiry and by
 * page numbers packed into Param. It prefers priority entries, otherwise picks one at random, and
 * hands the body to Set. Set puts the same text in two labels; if it is wider than 515 they
 * leapfrog each other leftwards every frame so the loop looks seamless.
 */
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using System;
using Ixvorio.OnlineGameBase.Client.ClientModels;
using System.Linq;

public class DrawTicker : MonoBehaviour {

	public int pageId;
	public int pageParam=-1;
	public UILabel[] text;
	public int speed ;
	public int defaultX;

	/// <summary>
	/// Cached after the first successful read and never fetched again.
	/// </summary>
	private TickerResult tickerList ;
	/// <summary>
	/// Width of the current text; 0 means short text that does not scroll.
	/// </summary>
	private int textLen;
	/// <summary>
	/// False means a ticker still has to be chosen; the Property setter clears it to force a
	/// reselect.
	/// </summary>
	private bool isLoad;
	private string property = string.Empty;

	public void Awake() {
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!isLoad){
			if(tickerList == null){
				tickerList = SceneManager.ComManager.TickerList;
				// A missing list ends loading with a fixed message, so this check runs once rather
				// than every frame.
				if(tickerList == null || tickerList.TickerList == null){
					Set("おしらせ情報を更新できません。再起動をお願い致します。"); 
					isLoad = true;
					return;
				}
			}
			Ticker tickerMaster= GetTicker();
			isLoad = true;
			if(tickerMaster !=null){
				Set(tickerMaster.Body);
			}
		}
		if ( textLen > 0 ){
			// Both labels move together at speed units per second, keeping their gap of exactly
			// textLen.
			float move = -Time.deltaTime*speed ;
			text[0].transform.AddLocalPositionX(move);
			text[1].transform.AddLocalPositionX(move);
			foreach(UILabel lb in text){
				// Once a label's right edge plus a 50 margin passes defaultX, it jumps 2*textLen
				// right, landing just behind the other label. Example: textLen 600, defaultX 0, x
				// at -651 gives -1 < 0, so x becomes 549.
				if ( lb.transform.localPosition.x + textLen + 50 < defaultX ){
					lb.transform.AddLocalPositionX(textLen*2) ;
				}
			}
		}
		
	}

	private Ticker GetTicker(){
		// Keeps tickers whose Expires is now or later and whose encoded page id matches; a
		// negative pageParam accepts any sub-parameter.
		var tickerMasterArray = tickerList.TickerList.Where(x=>isExpire(x.Expires) && GetPageId(x.Param) == pageId && (pageParam<0 || GetPageParam(x.Param) == pageParam));	
		int num = tickerMasterArray.Count();
		if(num <= 0){
			return null;	
		}

		var tickerMasterArray2 = tickerMasterArray.Where(x=>IsFirstPriority(x.Param) == true);
		if(tickerMasterArray2.Count()>0){
			return tickerMasterArray2.First();
		}
		// With no priority entry, a uniformly random match is shown; Range with ints excludes num,
		// so the index stays in bounds.
		return tickerMasterArray.ToArray()[UnityEngine.Random.Range(0, num)];
	}

	bool isExpire(DateTime? time){
		if(time == null) return false;
		return time.HasValue && time.Value >= System.DateTime.Now;
	}
	/// <summary>
	/// Param packs fields in decimal: 51203 gives page id 12, page param 3, and 51203/10000 = 5
	/// marks it first priority.
	/// </summary>
	int GetPageId(long?  param){
		if(param == null) return -1;
		return (int)(param.Value/100)%100;
	}
	int GetPageParam(long?  param){
		if(param == null) return -1;
		return (int)param.Value%100;
	}
	bool IsFirstPriority(long?  param){
		if(param == null) return false;
		return (int)(param.Value/10000) == 5;
	}
	public void Set(string str){
		str = CheckUserName(str);
		text[0].text = str;
		text[1].text = str;
		text[0].transform.SetLocalPositionX(defaultX);
		// Width is read after the text is assigned so it reflects the new string.
		textLen = (int)text[0].localSize.x;
		// Text up to 515 wide fits without scrolling, so the second label is hidden and the scroll
		// in Update stops.
		if(textLen <= 515){
			textLen = 0;
			text[1].gameObject.SetActive(false);
		}else{
			text[1].gameObject.SetActive(true);
			text[1].transform.SetLocalPositionX(text[0].transform.localPosition.x + textLen);
		}
	}
	private string CheckUserName(string str){
		if(string.IsNullOrEmpty(property)){
			return str;
		}else{
			// Fills the <friend_username> placeholder only when a Property value was supplied.
			str = str.Replace("<friend_username>", property);
			return str;
		}
	}
	public string Property{
		set{
			property = value;
			// Forces Update to pick and Set a ticker again, so the new name is substituted.
			if(isLoad){
				isLoad = false;
			}
		}
	}
}
