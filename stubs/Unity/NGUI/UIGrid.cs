// Stand-in for NGUI's UIGrid: places its active children in cells, in one row, left to right.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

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

    /// <summary>
    /// Lays out a single row only, while NGUI's grid can also arrange vertically, wrap after
    /// maxPerLine cells and sort.
    /// </summary>
    void Place(List<Transform> list)
    {
        int x = 0;
        foreach (Transform t in list)
        {
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
    }
}
