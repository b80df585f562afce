/*
 * Holds the player's current world, block, area and point selection and answers lookups against
 * the mission list fetched from the server. Awake restores the four selection slots from
 * PlayerPrefs. Start then runs two polling coroutines side by side, one for the mission list and
 * one for the PvP master, and each offers a move to scene "6" on failure. Until the list arrives,
 * most lookups return null, empty lists or zero, so callers such as Map retry later.
 * SetCurrentMission writes one level and re-derives each lower level from its first child.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

public class MissionData : MonoBehaviour
{
	/// <summary>
	/// Size of currentMission; SetCurrentMission ignores indexes outside 0 to MISSION_DATA_NUM-1.
	/// </summary>
	private const int	MISSION_DATA_NUM = 4;
	AllMissionList missionList = null;
    private PvpMaster[] pvpMasterList;

    public PvpMaster[] PvpMasterList {
        get {
            return pvpMasterList;
        }
    }public AllMissionList MissionList {
        get {
            return missionList;
        }
    }private long[] currentMission = new long[MISSION_DATA_NUM];
	public long[] CurrentMission {get{ return currentMission;} }	//World,Block,Area,Pointの番号
	
	// Use this for initialization
	public void Awake ()
	{
		for(int i = 0; i<MISSION_DATA_NUM; i++)
		{
				// Keys MissionData0 to MissionData3 default to "1". long.Parse throws if a stored
				// value is not a number.
				currentMission[i] = long.Parse(PlayerPrefs.GetString("MissionData"+i, "1"));		//初期状態は1から
		}
	}
	
	// Use this for initialization
	public void Start ()
	{
		StartCoroutine(GetMissionData());
        StartCoroutine(LoadMasterData());
	}

	private IEnumerator GetMissionData()
	{
		SceneManager.sceneController.EnableLoading(2938);
		SceneManager.ComManager.GetAllMissionList(null);
		// Each frame checks the request status before reading the list. A null or negative status
		// shows the error dialog and ends the coroutine, which leaves missionList null.
		while(missionList == null)
		{
			yield return null;
			var status = SceneManager.ComManager.GetStatus("allMissionList");
			if(status == null || status.status < 0)
			{
				SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>
                {
				SceneManager.sceneController.DisableLoading(true);
				SceneManager.sceneController.SetNextScene("6");
                }, null, true, "はい");
				yield break;
			}
			missionList = SceneManager.ComManager.AllMissionList;
		}
		SceneManager.sceneController.DisableLoading(2938);
	}

    /// <summary>
    /// PvpMasterListのダウンロードを行う
    /// </summary>
    /// <returns>coroutine</returns>
    private IEnumerator LoadMasterData(System.Action onFinish = null) {
        Cache.ResetLoading();
        SceneManager.sceneController.EnableLoading(2511);
        SceneManager.sceneManager.Comon.LoadMaster<PvpMaster>("pvp_master");
        // On an error the dialog is shown and the error flag is cleared, but polling goes on until
        // the master is prepared. PvpMasterList stays null until then.
        while (Cache.IsPrepared(new string[] { "pvp_master" }) == false) {
            //load error
            if (Cache.HasError) {
                Cache.ResetError();
                SceneManager.sceneController.AllDisableLoading();
                DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", () =>
                {
                    SceneManager.sceneController.DisableLoading(true);
					SceneManager.sceneController.SetNextScene("6");
                }, null, true, "はい");
            }
            yield return null;
        }
        this.pvpMasterList = Cache.GetMaster<PvpMaster>("pvp_master");
        SceneManager.sceneController.DisableLoading(2511);
    }

    // Update is called once per frame
    public void Update ()
	{
	}

    public void SetCurrentMission(int idx, long data)
	{
		if((idx >= 0)&&(idx < MISSION_DATA_NUM))
		{
			currentMission[idx] = data;
			PlayerPrefs.SetString("MissionData"+idx, "" + data);

			List<long> tmp = new List<long>();
			// The cascade runs from the changed level downward. For example, SetCurrentMission(1,
			// 3) stores block 3, sets the area to block 3's first area, and sets the point to that
			// area's first point at any difficulty. A level with no children becomes 0, and with
			// idx 3 only the point is stored.
			if(idx <= 0)
			{
				tmp = GetBlockId (currentMission[0]);
				currentMission[1] = tmp.Count > 0 ? tmp[0] : 0;
				PlayerPrefs.SetString("MissionData1", "" + currentMission[1]);
			}

			if(idx <= 1)
			{
				tmp = GetAreaId (currentMission[1]);
				currentMission[2] = tmp.Count > 0 ? tmp[0] : 0;
				PlayerPrefs.SetString("MissionData2", "" + currentMission[2]);
			}

			if(idx <= 2)
			{
				// A difficulty of -1 keeps points of every difficulty.
				tmp = GetPointId (-1,currentMission[2]);
				currentMission[3] = tmp.Count > 0 ? tmp[0] : 0;
				PlayerPrefs.SetString("MissionData3", "" + currentMission[3]);
			}
		}
	}

	public List<long> GetBlockId(long worldId = -1)
	{
		if(worldId < 0)
		{
			worldId = currentMission[0];
		}

		List<long> tmp = new List<long>();
		if(missionList != null)
		{
            foreach (var b in missionList.BlockMasterList) {
                if (worldId == b.WorldMasterId)
                    tmp.Add(b.BlockMasterId);
            }
		}

		return tmp;
	}

    public PointEventMaster[] GetOpenPointEvent() {
        return missionList != null && missionList.PointEventMaster != null ? missionList.PointEventMaster : null;
    }

    public BlockMaster GetBlockFromId(long id = -1)
	{
		if(id < 0)
		{
			id = currentMission[1];
		}

		// This case is answered without the mission list, so it works even before loading
		// finishes.
		if(id >= 100)
		{
			//限定ブロック
            return new BlockMaster() { BlockMasterId = 100, Name = "限定ブロック", WorldMasterId = 1 };
		}

		if(missionList != null)
		{
            foreach (var b in missionList.BlockMasterList) {
                if (id == b.BlockMasterId) {
                    return b;
                }
            }
            // An unknown id returns the first block instead of null.
            return missionList.BlockMasterList[0];
		}
		return null;
	}

	public List<long> GetAreaId(long blockId = -1)
	{
		if(blockId < 0)
		{
			blockId = currentMission[1];
		}

		// Blocks from 100 up read OpenEventAreaMasterList. The loop also requires missionList, so
		// an unloaded list gives an empty result.
		var areas = this.GetAreaMasterListFromBlockId(blockId);
        List<long> returnList = new List<long>();
        if (missionList != null) {
            foreach (var a in areas) {
                if (blockId == a.BlockMasterId) {
                    returnList.Add(a.AreaMasterId);
                }
            }
        }

		return returnList;
	}

    public AreaMaster GetAreaFromId(long id = -1) {
        if (id < 0) {
            id = currentMission[2];
        }

        if (missionList != null) {
            foreach (var item in missionList.AreaMasterList) {
                if (id == item.AreaMasterId) {
                    return item;
                }
            }
            // Regular areas are searched before OpenEventAreaMasterList. An id found in neither
            // list returns the first regular area.
            foreach (var item in missionList.OpenEventAreaMasterList) {
                if (id == item.AreaMasterId) {
                    return item;
                }
            }
            return missionList.AreaMasterList[0];
        }
        return null;
    }

    public List<long> GetPointId(int difficult = -1, long areaId = -1) {
        if (areaId < 0) {
            areaId = currentMission[2];
        }

        // This passes an area id; areas from 10000 up read OpenEventPointMasterList.
        var pointList = this.GetPointMasterListFromBlockId(areaId);
        var returnList = new List<long>();
        if (missionList != null) {
            foreach (var p in pointList) {
                if (areaId == p.AreaMasterId) {
                    if (difficult < 0 || difficult == p.Difficult)
                        returnList.Add(p.PointMasterId);
                }
            }
        }
        return returnList;
    }

    public PointMaster GetPointFromId(long id = -1) {
        if (id < 0) {
            id = currentMission[3];
        }

        if (missionList != null) {
            foreach (var item in missionList.PointMasterList) {
                if (id == item.PointMasterId) {
                    return item;
                }
            }
            foreach (var item in missionList.OpenEventPointMasterList) {
                if (id == item.PointMasterId) {
                    return item;
                }
            }
            return missionList.PointMasterList[0];
        }
        return null;
    }


	public UserMission GetUserMissionFromPointMasterId(long pointMasterId)
	{
		// Ids of zero or below return null with a log, as does an id with no matching user
		// mission.
		if (pointMasterId <= 0)
        {
			Debug.Log ("pointMasterId Error  " + pointMasterId);
            return null;
        }
		var missions = missionList.UserMissionList;
		foreach (var m in missions) {
			if(m.PointMasterId == pointMasterId)
			{
				return m;
			}
		}
		Debug.Log ("pointMasterId Error  " + pointMasterId);
		return null;
	}

	public AreaEventMaster GetAreaEventMasterFromAreaMasterId(long areaMasterId)
	{
        if (missionList == null || missionList.AreaEventMaster == null)
            return null;
        var areaEvents = missionList.AreaEventMaster;
		foreach (var a in areaEvents) {
			// The first match wins; no match, or no list, gives null.
			if(a.AreaMasterId == areaMasterId)
				return a;
		}
		return null;
	}

	private AreaMaster[] GetAreaMasterListFromBlockId(long blockId) {
        if (missionList == null)
            return null;
	    if(blockId >= 100)
		{
			//jyugen
            return missionList.OpenEventAreaMasterList;
		}
        return missionList.AreaMasterList;
	}

    private PointMaster[] GetPointMasterListFromBlockId(long areaId) {
        if (missionList == null)
            return null;
	    if(areaId >= 10000)
		{
			//jyugen
            return missionList.OpenEventPointMasterList;
		}
        return missionList.PointMasterList;
	}
}
