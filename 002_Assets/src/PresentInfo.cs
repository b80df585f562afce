/*
 * Holds the UI references for one present entry (sender, text, limit, button, icons, counts and
 * background) plus the reward group and dialog image assigned to it; the two properties just read
 * and write their backing fields.
 */
using UnityEngine;

using Ixvorio.GProject.Client.Models;

public class PresentInfo : MonoBehaviour {

	public UILabel From;
	public UILabel MainText;
	public UILabel Limit;

	public UIButton Button;

    public UISprite[] IconSample;

	public GameObject[] IconObj;
	public UILabel[] num;

	public UISprite Bg;

	public Color ReadColor;        

	private RewardGroupMaster rewardGroup;
    public RewardGroupMaster RewardGroup
    {
        get { return rewardGroup; }
        set { rewardGroup = value; }
    }

    private string dialogItemImage;
    public string DialogItemImage
    {
        get
        {
            return dialogItemImage;
        }
        set
        {
            dialogItemImage = value;
        }
    }

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

    public void SetNum(int idx, string text)
    {
        // A null slot is skipped, but an idx outside the num array throws IndexOutOfRangeException
        // here. A label is activated only when text is set, so unused count labels stay as they
        // were.
        if(num[idx] != null)
        {
            num[idx].text = text;
            num[idx].gameObject.SetActive(true);
        }      
    }
}
