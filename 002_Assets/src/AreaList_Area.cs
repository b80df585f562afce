/*
 * Builds the grid of area buttons and turns a tap into the area selection. SetAreaList replaces
 * any earlier area objects, gives each one an AreaDisp with its event master from MissionData, and
 * names it with the matching entry of ids. OnClicked finds the tapped button, passes its parsed
 * name to SetCurrentMission with 2, and opens scene 2-1.
 */
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class AreaList_Area : MonoBehaviour
{
    private GameObject[] area;
    /// <summary>
    /// 広場のプレファブ
    /// </summary>
    public GameObject prefab;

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

    [SerializeField]
    private MissionData misData;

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
    }

    /// <summary>
    /// "更新"
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// "初始化"
    /// </summary>
    public void Init()
    {
    }

    public void SetAreaList(List<AreaMaster> areaMasters, List<long> ids, string[] name)
    {
        // Previous items are removed from the grid and destroyed, so repeated calls do not
        // accumulate objects.
        if (this.area != null)
        {
            int length = this.area.GetLength(0);
            for (int i = 0; i < length; i++)
            {
                this.gridScript.RemoveChild(this.area[i].transform);
                Destroy(this.area[i]);
            }

            this.area = null;
        }

        this.gridScript.repositionNow = true;
        this.gridScript.Reposition();

        if (areaMasters != null && areaMasters.Count > 0)
        {
            int areaNum = areaMasters.Count;
            this.area = new GameObject[areaNum];
            for (int areaCnt = 0; areaCnt < areaNum; areaCnt++)
            {
                this.area[areaCnt] = (GameObject)Instantiate(this.prefab, GameConst.VEC3_ZERO, Quaternion.identity);
                var eventMaster = this.misData.GetAreaEventMasterFromAreaMasterId(areaMasters[areaCnt].AreaMasterId);
                this.area[areaCnt].GetComponent<AreaDisp>().SetData(areaMasters[areaCnt], eventMaster);
                this.area[areaCnt].transform.parent = this.gridObj.transform;
                this.area[areaCnt].transform.localScale = GameConst.VEC3_ONE;
                // ids pairs with areaMasters by index; objects past the end of ids keep their
                // instantiated name.
                if (areaCnt < ids.Count)
                {
                    this.area[areaCnt].name = ids[areaCnt].ToString();
                }

                this.gridScript.AddChild(this.area[areaCnt].transform);
                UIButton btn = this.area[areaCnt].GetComponent<UIButton>();
                // The delegate is bound by method name, so renaming OnClicked would break the
                // buttons without a compile error.
                btn.onClick.Add(new EventDelegate(this, "OnClicked"));
            }
        }

        // The grid is marked for relayout, then the scroll view, its clip offset and its position
        // are reset so the new list starts at its origin.
        this.gridScript.repositionNow = true;
        this.scrollScript.ResetPosition();

        this.scrollScript.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
        this.scrollScript.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        this.gridScript.enabled = true;
    }

    /// <summary>
    /// on點選
    /// </summary>
    public void OnClicked()
    {
        int length = this.area.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            if (this.area[i].GetComponent<UIButton>() == UIButton.current)
            {
                this.misData.SetCurrentMission(2, int.Parse(this.area[i].name));
                break;
            }
        }

        // The scene changes even when no button matched, and the previous selection is left as it
        // was.
        SceneManager.sceneController.SetScene("2-1");
    }
}
