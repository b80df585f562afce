// Stand-in for NGUI's UIBasicSprite: the fill amount of sprites and textures.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}
