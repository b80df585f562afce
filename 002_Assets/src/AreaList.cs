/*
 * Builds the grid of raid points for the selected area and difficulty, then hands a tapped point
 * on to scene 2-2. SetAreaList destroys the previous point and locked objects. It then creates one
 * PointDisp per point, with its clear state, its open events and a shared start-dash countdown,
 * and pads the grid with locked placeholders. OnClicked records the tapped point in MissionData
 * and the CommunicationDataController and sets isClicked. Update then waits until no scene is
 * loading and both masters are set before clearing asset bundles and moving on. comDataCtrl is
 * looked up lazily by object name in each entry point, so any of them may run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Ixvorio.GProject.Client.Models;

using UnityEngine;

/// <summary>
/// シーン22 襲撃先一覧の 襲撃先一覧を管理するクラス
/// </summary>
public class AreaList : MonoBehaviour
{
    /// <summary>
    /// Point objects in grid order. Each is named with its PointMasterId, which OnClicked parses
    /// back.
    /// </summary>
    private GameObject[] pointObjs;
    /// <summary>
    /// Placeholders for slots without a point, rebuilt on each SetAreaList call.
    /// </summary>
    private GameObject[] locked;

    /// <summary>
    /// scene2-2 script
    /// </summary>
    public Scene2 sceneScript;

    /// <summary>
    /// point prefab
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// lock prefab
    /// </summary>
    public GameObject lockedPrefub;

    /// <summary>
    /// UIGrid object
    /// </summary>
    public GameObject gridObj;

    /// <summary>
    /// UIGrid script
    /// </summary>
    public UIGrid gridScript;

    /// <summary>
    /// UIScrollView script
    /// </summary>
    public UIScrollView scrollScript;

    /// <summary>
    /// Supplies missions, open point events and the current selection to both SetAreaList and
    /// OnClicked.
    /// </summary>
    [SerializeField]
    private MissionData misData;

    /// <summary>
    /// 広場ボタンがクリックされた
    /// </summary>
    private bool isClicked = false;

    /// <summary>
    /// コミュニケーションデータコントローラー
    /// </summary>
    private CommunicationDataController comDataCtrl;

    /// <summary>
    /// "初始化"
    /// </summary>
    public void Awake()
    {
    }

    /// <summary>
    /// "display thread of execution"
    /// </summary>
    public void Start()
    {
        if (this.comDataCtrl == null)
        {
            this.comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        }
    }

    /// <summary>
    /// "更新"
    /// </summary>
    public void Update()
    {
        // isClicked stays true after a tap, so this check repeats each frame until loading has
        // finished and OnClicked has stored both masters.
        if (isClicked && !SceneManager.sceneController.IsLoading())
        {
            if (this.comDataCtrl == null)
            {
                this.comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
            }

            if (this.comDataCtrl == null || this.comDataCtrl.AreaMaster == null || this.comDataCtrl.PointMaster == null)
            {
                return;
            }

            // Cached asset bundles are cleared just before scene 2-2 is requested.
            GameObject.Find("assetbundleDownloader").GetComponent<AssetBundleDownloader>().ClearAssets();
            SceneManager.sceneController.SetNextScene("2-2");
            SoundManager.Instance.PlaySE("10006");
        }
    }

    /// <summary>
    /// "初始化"
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// set point list
    /// </summary>
    /// <param name="points"></param>
    public void SetAreaList(List<PointMaster> points, Scene2_1 parent, int difNum)
    {
        if (this.comDataCtrl == null)
        {
            this.comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
        }

        // Old items are removed from the grid before they are destroyed, so the grid no longer
        // lays them out.
        if (this.pointObjs != null)
        {
            int length = this.pointObjs.GetLength(0);
            for (int i = 0; i < length; i++)
            {
                gridScript.RemoveChild(this.pointObjs[i].transform);
                Destroy(pointObjs[i]);
            }

            this.pointObjs = null;
        }

        if (this.locked != null)
        {
            int length = this.locked.GetLength(0);
            for (int i = 0; i < length; i++)
            {
                gridScript.RemoveChild(this.locked[i].transform);
                Destroy(this.locked[i]);
            }

            this.locked = null;
        }

        // Runs after the Destroy calls so that assets used only by the old items can be released.
        Resources.UnloadUnusedAssets();

        this.gridScript.repositionNow = true;
        this.gridScript.Reposition();

        // A null list counts as zero points; no point objects are built and the code goes straight
        // to the locked placeholders.
        int pointNum = points != null ? points.Count : 0;
        if (pointNum > 0)
        {
            string point = string.Empty;

            // 現在時刻の取得.
            DateTime now = DateTime.Now;
            // This fallback time is used when no tutorial end is known; in that case the campaign
            // text stays empty.
            DateTime currentServerTime = now.AddHours(-9);
            if (SceneManager.ComManager != null && SceneManager.ComManager.User != null && this.sceneScript.UserTutorialEnd != null)
            {
                User usr = SceneManager.ComManager.User;
                // A tutorial end year of 2010 or earlier is treated as no tutorial end; otherwise
                // server time replaces the fallback.
                if (((DateTime)this.sceneScript.UserTutorialEnd).Year > 2010)
                {
                    currentServerTime = usr.CurrentServerTime.ToLocalTime();
                    // The start-dash campaign lasts three days from the tutorial end. With 26h5m
                    // left, every point gets スタートダッシュCP あと26時間5分; after the deadline the text
                    // stays empty.
                    int endDay = 3;
                    DateTime end = ((DateTime)this.sceneScript.UserTutorialEnd).AddDays(endDay);
                    if (currentServerTime < end)
                    {
                        point = this.GetEndTime(end - currentServerTime);
                    }
                }
            }

            this.pointObjs = new GameObject[pointNum];
            for (int pointCnt = 0; pointCnt < pointNum; pointCnt++)
            {
                this.pointObjs[pointCnt] = (GameObject)Instantiate(this.prefab, GameConst.VEC3_ZERO, Quaternion.identity);

                UserMission mission = this.misData.GetUserMissionFromPointMasterId(points[pointCnt].PointMasterId);
                bool isClear = false;
                if (mission != null)
                {
                    // A point counts as cleared once it has been cleared at least once.
                    isClear = mission.ClearCount >= 1 ? true : false;
                }

                // Only this point's open events are passed to its display.
                var point2events = this.misData.GetOpenPointEvent().Where(x => x.PointMasterId == points[pointCnt].PointMasterId).ToArray();
                this.pointObjs[pointCnt].GetComponent<PointDisp>().SetData(points[pointCnt], point2events, isClear, point);
                this.pointObjs[pointCnt].transform.parent = this.gridObj.transform;
                this.pointObjs[pointCnt].transform.localScale = GameConst.VEC3_ONE;
                // pointNum equals points.Count, so every object gets named here.
                if (pointCnt < points.Count)
                {
                    this.pointObjs[pointCnt].name = points[pointCnt].PointMasterId.ToString();
                }

                this.gridScript.AddChild(this.pointObjs[pointCnt].transform);
                UIButton button = this.pointObjs[pointCnt].transform.Find("Button2-2").gameObject.GetComponent<UIButton>();
                // All buttons share one handler; OnClicked tells them apart through
                // UIButton.current.
                button.onClick.Add(new EventDelegate(OnClicked));
            }

            // Called only when at least one point was built.
            parent.SetIcon(points);
        }

        // Below 10000, the locked count is the fixed slot count minus the points shown. Otherwise
        // it comes from this area's points at the chosen difficulty.
        if (misData.CurrentMission[2] < 10000)
        {
            int lockedCount = GameConst.COMMON_POINT_NUM - pointNum;
            this.locked = new GameObject[lockedCount];
            for (int lockedCnt = 0; lockedCnt < lockedCount; lockedCnt++)
            {
                GameObject obj = (GameObject)Instantiate(lockedPrefub, GameConst.VEC3_ZERO, Quaternion.identity);
                obj.transform.parent = gridObj.transform;
                obj.transform.localScale = GameConst.VEC3_ONE;

                this.locked[lockedCnt] = obj;
            }
        }
        else
        {
            var point2mission = comDataCtrl.PointMasterList.Where(x => x.AreaMasterId == misData.CurrentMission[2]);

            if (point2mission != null)
            {
                // Eight points of difficulty difNum in the area with five shown gives three locked
                // slots. A result of zero or less creates none and leaves locked null.
                int lockedCount = point2mission.Count(x => x.Difficult == difNum) - pointNum;
                if (lockedCount > 0)
                {
                    this.locked = new GameObject[lockedCount];
                    for (int lockedCnt = 0; lockedCnt < lockedCount; lockedCnt++)
                    {
                        GameObject obj = (GameObject)Instantiate(lockedPrefub, GameConst.VEC3_ZERO, Quaternion.identity);
                        obj.transform.parent = gridObj.transform;
                        obj.transform.localScale = GameConst.VEC3_ONE;

                        this.locked[lockedCnt] = obj;
                    }
                }
            }
        }

        // Resetting the position and the clipOffset returns the scroll view to the start of the
        // new list.
        this.scrollScript.transform.localPosition = GameConst.VEC3_ZERO;

        // clipOffsetの反映
        if (this.scrollScript.panel != null)
        {
            this.scrollScript.panel.clipOffset = new Vector2(0f, 0f);
        }

        // 跳ね返り防止
        this.scrollScript.DisableSpring();
    }

    /// <summary>
    /// 終了までの時間を整えて返す
    /// </summary>
    /// <param name="endTime"></param>
    /// <returns></returns>
    private string GetEndTime(TimeSpan endTime)
    {
        string endTxt = string.Empty;
        if (endTime.TotalMinutes >= 60)
        {
            endTxt = string.Format("スタートダッシュCP あと{0}時間{1}分", (int)endTime.TotalHours, endTime.Minutes);
        }
        else
        {
            endTxt = string.Format("スタートダッシュCP あと{0}分", endTime.Minutes);
        }

        return endTxt;
    }

    /// <summary>
    /// set icon
    /// </summary>
    /// <param name="points"></param>
    public void SetIcon(List<PointMaster> points)
    {
        // Results come back through callbacks, and the icons attach to pointObjs, so this needs
        // the point objects that SetAreaList builds.
        comDataCtrl.SerchBossKaijuFromWaveGroup(points, (List<KaijuMaster> bossList) =>
        {
            SceneManager.sceneManager.IconFactory.CreateKaijuIcon(bossList, pointObjs, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (ICollection<KaijuIcon2> icons) =>
            {
                foreach (KaijuIcon2 icon in icons)
                {
                    // Each icon stays hidden until SetPos places it, then appears at the same
                    // offset on every point.
                    icon.SetActive(false);
                    icon.SetActiveAfterSetPos(true);
                    icon.SetPos(new Vector2(-216, 5));
                    icon.SetScale(new Vector2(1, 1));
                }
            });
        });
    }


    /// <summary>
    /// on點選
    /// </summary>
    public void OnClicked()
    {
        int length = this.pointObjs.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            GameObject obj = this.pointObjs[i].transform.Find("Button2-2").gameObject;
            if (obj.GetComponent<UIButton>() == UIButton.current)
            {
                // The object name set in SetAreaList is the PointMasterId.
                int pointId = int.Parse(this.pointObjs[i].name);
                this.misData.SetCurrentMission(3, pointId);

                if (this.comDataCtrl == null)
                {
                    this.comDataCtrl = GameObject.Find("CommunicationDataController").GetComponent<CommunicationDataController>();
                }

                if (this.comDataCtrl == null)
                {
                    Debug.Log("point data error");
                    return;
                }

                // Both masters are fetched with -1 after SetCurrentMission has stored the point;
                // Update waits for both to be non-null.
                this.comDataCtrl.AreaMaster = this.misData.GetAreaFromId(-1);
                this.comDataCtrl.PointMaster = this.misData.GetPointFromId(-1);

                var events = this.misData.GetOpenPointEvent().Where(x => x.PointMasterId == pointId).ToArray();
                this.comDataCtrl.pointEvents = events;

                this.isClicked = true;
                return;
            }
        }

        // No button matched UIButton.current, so the code leaves this list and goes to scene 2.
        Debug.Log("point button error");

        SceneManager.sceneController.SetNextScene("2");
    }
}
