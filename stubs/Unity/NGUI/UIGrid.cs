// Stand-in for NGUI's UIGrid: places its active children in cells, left to right and top to bottom, maxPerLine to a row
// (0: one row).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    bool mReposition;

    public bool repositionNow { set { if (value) mReposition = true; } }

    void Start() { Reposition(); }

    void Update() { if (mReposition) Reposition(); }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf) list.Add(child);
        }
        return list;
    }

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }

    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        Place(list);
        return true;
    }

    public virtual void Reposition()
    {
        mReposition = false;
        Place(GetChildList());
    }

    void Place(List<Transform> list)
    {
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; y++; }
            else if (maxPerLine <= 0) x++;
        }
    }
}
