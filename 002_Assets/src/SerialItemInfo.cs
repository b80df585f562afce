/*
 * Holds UI references for a banner entry plus two event type constants. EventType and RewardGroup
 * only store and return their fields, and Start, Update and Assign have empty bodies.
 */
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;
using Ixvorio.GProject.Client.Models;

public class SerialItemInfo : MonoBehaviour
{
	public const int SERIAL_EVENT = 1;
	public const int KEYWORD_EVENT = 2;

	public UIDragScrollView BannerScroll;
	public UIDragScrollView ItemScroll;
	public UIButton Banner;
	public UISprite BannerImage;
	public UILabel LimitText;

	/// <summary>
	/// Any int is accepted; nothing restricts it to the two constants above.
	/// </summary>
	int eventType;
	public int EventType
	{
		get
		{
			return eventType;
		}
		set
		{
			eventType = value;
		}
	}
	
	RewardGroupMaster rewardGroup;
	public RewardGroupMaster RewardGroup
	{
		get
		{
			return rewardGroup;
		}
		set
		{
			rewardGroup = value;
		}
	}
	
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}
	
	public void Assign()
	{

	}
}
