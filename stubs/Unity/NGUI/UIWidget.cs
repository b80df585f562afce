// Stand-in for NGUI's UIWidget: keeps colour, depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    [field: SerializeField] public int depth { get; set; }

    [field: SerializeField] public int width { get; set; } = 100;

    [field: SerializeField] public int height { get; set; } = 100;

    public Vector2 localSize { get { return new Vector2(width, height); } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Sizes the widget and centres it on the rectangle (the widget's pivot is taken as its centre).</summary>
    public override void SetRect(float x, float y, float width, float height)
    {
        SetDimensions((int)width, (int)height);
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
    }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(width, height, box.size.z);
    }
}
