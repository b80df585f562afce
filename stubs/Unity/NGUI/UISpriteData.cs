// Stand-in for NGUI's UISpriteData: a sprite's size in its atlas.
public class UISpriteData
{
    public int width;
    public int height;
}
