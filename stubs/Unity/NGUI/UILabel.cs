// Stand-in for NGUI's UILabel: keeps its text; printed sizes are estimated from line counts, as no font is laid out.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
    }

    const int LineHeight = 20;

    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }

    [field: SerializeField] public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 1f);

    [field: SerializeField] public Overflow overflowMethod { get; set; }

    public Vector2 printedSize { get { return new Vector2(width, mText.Split('\n').Length * LineHeight); } }

    public void AssumeNaturalSize()
    {
        Vector2 size = printedSize;
        SetDimensions((int)size.x, (int)size.y);
    }

    /// <summary>The index of the first character of the line at the given height below the label's top.</summary>
    public int GetCharacterIndex(Vector2 localPos)
    {
        int line = (int)(-localPos.y / LineHeight);
        int index = 0;
        for (int i = 0; i < line; i++)
        {
            int next = mText.IndexOf('\n', index);
            if (next < 0) return mText.Length;
            index = next + 1;
        }
        return index;
    }
}
