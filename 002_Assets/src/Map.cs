/*
 * Shows one block button at a time over a 3D map and keeps that button's line anchored to the
 * selected block. OnClicked and OpenBlock choose the block and pick its BlockButton at index id-1.
 * They convert the block's screen position into a centred 640x1136 layout and switch the map icon
 * and wave objects through UpdateMapIconVisible. Block 2 is gated by MissionData.PvpMasterList's
 * time windows and by level 5. When MissionData has no block data yet, the id waits in openBlockId
 * and Update retries OpenBlock every frame.
 */
using UnityEngine;
using System;
using System.Linq;
using Ixvorio.GProject.Client.Models;

public class Map : MonoBehaviour
{
	public MissionData	misData;
	public Camera	cam3d;
	public BlockButton[]	blockButtonScript;
	public UISprite[] blockMapIcon;
    private static int can_pvp_level = 5;
    /// <summary>
    /// -1 means nothing is pending; any other value is a block id waiting for mission data.
    /// </summary>
    private long openBlockId = -1;
	/// <summary>
	/// Index into blockButtonScript that Update uses to move the line; it is set together with
	/// openedObj.
	/// </summary>
	private long currentBlockIdx = -1;

	public GameObject[]	waveObj;
	public GameObject pvpIconOnMap;
	GameObject openedObj;

	public void Awake ()
	{
		foreach(var obj in blockButtonScript)
		{
			obj.gameObject.SetActive(false);
		}
		UpdateRaderIcon ();
	}
	
	// Use this for initialization
	public void Start ()
	{
		// -1 matches no icon unless one is named "-1", so all icons start hidden.
		UpdateMapIconVisible (-1);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(openedObj != null && !SceneManager.sceneController.IsLoading())
		{
			Vector3 pos = cam3d.WorldToScreenPoint(openedObj.transform.position);
			// Maps screen pixels to a centred 640x1136 space. For example, on a 1080x1920 screen
			// the point (810, 480) becomes (160, -284).
			pos = new Vector3((pos.x - Screen.width/2)/Screen.width*640, (pos.y - Screen.height/2)/Screen.height*1136, 0);
			blockButtonScript[currentBlockIdx].SetLinePos(pos);
		}
		if(openBlockId != -1 )
		{
			OpenBlock(openBlockId);
		}
	}


	public void CloseBlock()
	{
		foreach(var button in blockButtonScript)
		{
			button.gameObject.SetActive(false);
		}
		foreach (var button in blockButtonScript)
		{
			button.DisableLine ();
		}

		openBlockId = -1;
	}



	public void OpenBlock(long id)
	{
		// Every id from 100 up reuses button 0, the one for block 1.
		if(id >= 100)
		{
			//限定ブロックの場合
			id = 1;
		}
		foreach(int idx in Enumerable.Range(0,blockButtonScript.Length))
		{
			if((id-1) == idx)
			{
				blockButtonScript[idx].gameObject.SetActive(true);
			}
			else
			{
				blockButtonScript[idx].gameObject.SetActive(false);
				blockButtonScript[idx].DisableLine ();
			}
		}
		
		if(id == 2)
		{
			//PvPの場合
			Transform trans = transform.FindChild(id.ToString());
			Vector3 pos = new Vector3(0, 0, 0);
			if(trans != null)
			{
				openedObj = trans.gameObject;
				pos = cam3d.WorldToScreenPoint(openedObj.transform.position);
				
			}
			// With no child named after the id, pos stays zero and lands at the bottom-left
			// corner, for example (-320, -568) on a 1080x1920 screen.
			pos = new Vector3((pos.x - Screen.width/2)/Screen.width*640, (pos.y - Screen.height/2)/Screen.height*1136, 0);
			
			blockButtonScript[id-1].gameObject.SetActive(true);
			blockButtonScript[id-1].Open(pos,0, id.ToString());
			currentBlockIdx = id-1;
			openBlockId = -1;
			
			UpdateMapIconVisible(id);

			pvpIconOnMap.SetActive(false);

		}
		else
		{
			pvpIconOnMap.SetActive(true);
			BlockMaster blockData = misData.GetBlockFromId(id);		//ブロックの初期状態
			if(blockData != null)
			{
				misData.SetCurrentMission (1, id);
				Transform trans = transform.FindChild(id.ToString());
				Vector3 pos = new Vector3(0, 0, 0);
				if(trans != null)
				{
					openedObj = trans.gameObject;
					pos = cam3d.WorldToScreenPoint(openedObj.transform.position);
					
				}
				pos = new Vector3((pos.x - Screen.width/2)/Screen.width*640, (pos.y - Screen.height/2)/Screen.height*1136, 0);
				
				blockButtonScript[id-1].gameObject.SetActive(true);
				blockButtonScript[id-1].Open(pos,0, id.ToString());
				currentBlockIdx = id-1;
				openBlockId = -1;
				
				UpdateMapIconVisible(id);
			}
			else
			{
				// GetBlockFromId returns null here only while the mission list is unloaded, so
				// Update keeps calling OpenBlock until the list arrives.
				openBlockId = id;
			}
		}
	}

	public void OnClicked(GameObject button)
	{
		var user = SceneManager.ComManager.UserData;
		if (user == null || user.User == null) { return; }

		int id = int.Parse(button.name);		//選択したブロックのID

		if(id == 2)
		{
            PvpMaster[] pvpMasterList = misData.PvpMasterList;
            // Used when no user is present; otherwise it is replaced by the server time converted
            // to local time.
            var nowTime = System.DateTime.Now.AddHours(-9);
            if(SceneManager.ComManager != null && SceneManager.ComManager.User!= null)
            {
                nowTime = SceneManager.ComManager.User.CurrentServerTime.ToLocalTime();
            }
            // A null list, as before LoadMasterData finishes, is treated the same as having no
            // open time window.
            if (pvpMasterList == null || pvpMasterList.Any(x => x.StartTime <= nowTime && nowTime <= x.EndTime) == false)
            {
                DialogManager.ShowCommonDialogOneButton("大決闘場", "現在開催期間外です。", null, null, true, "はい");
				return;
			}

			if(user.User.Level < can_pvp_level)
			{
				DialogManager.ShowCommonDialogOneButton("大決闘場", "大決闘場はLv5以上で解放されます", null, null, true, "はい");
				return;
			}
		}

		foreach(int idx in Enumerable.Range(0,blockButtonScript.Length))
		{
			if((id-1) == idx)
			{
				if(((id == 2) && (user.User.Level >= can_pvp_level)) || (id != 2))
				{
					blockButtonScript[idx].gameObject.SetActive(true);
				}
			}
			else
			{
				blockButtonScript[idx].gameObject.SetActive(false);
				blockButtonScript[idx].DisableLine ();
			}
		}

		if(((id == 2) && (user.User.Level >= can_pvp_level)))
		{
			//PvPの場合

			
			openedObj = button;
			Vector3 pos = cam3d.WorldToScreenPoint(button.transform.position);
			pos = new Vector3((pos.x - Screen.width/2)/Screen.width*640, (pos.y - Screen.height/2)/Screen.height*1136, 0);
			
			blockButtonScript[id-1].Open(pos,0, button.name);
			currentBlockIdx = id-1;
			
			UpdateMapIconVisible(id);

			pvpIconOnMap.SetActive(false);

		}
		else
		{
			pvpIconOnMap.SetActive(true);
			BlockMaster blockData = misData.GetBlockFromId(id);		//ブロックの初期状態
			if(blockData != null)
			{
				// GetBlockFromId falls back to the first block, or to a synthetic block 100, for
				// ids it cannot find. A mismatch therefore means the id is not a listed block, and
				// nothing opens.
				if (blockData.BlockMasterId != id) return;
				misData.SetCurrentMission (1, id);
				openedObj = button;
				Vector3 pos = cam3d.WorldToScreenPoint(button.transform.position);
				pos = new Vector3((pos.x - Screen.width/2)/Screen.width*640, (pos.y - Screen.height/2)/Screen.height*1136, 0);
				
				blockButtonScript[id-1].Open(pos,0, button.name);
				currentBlockIdx = id-1;
				
				UpdateMapIconVisible(id);
			}
			else
			{
				openBlockId = id;
			}
		}

	}

	private void UpdateMapIconVisible(long id)
	{
		string idStr = id.ToString();
		var len = blockMapIcon.Length;
		foreach(int idx in Enumerable.Range(0,len))
		{			
			// Icons are matched by GameObject name, so each icon must be named with its block id.
			if(string.Compare(blockMapIcon[idx].name, idStr)==0)
			{
				blockMapIcon[idx].enabled = true;

				// The matching icon's index is reused for waveObj, so both arrays must be in the
				// same order.
				UpdateRaderIcon (idx);
			}
			else
			{
				blockMapIcon[idx].enabled = false;
			}
		}
	}

	private void UpdateRaderIcon(int idx = -1)
	{
		foreach (int i in Enumerable.Range(0, waveObj.Length)) {
			// With idx 1 and three waves, waves 0 and 2 show and wave 1 hides. A negative idx
			// hides them all.
			waveObj[i].SetActive(idx >= 0 ? i  != idx : false );
		}
	}
}
