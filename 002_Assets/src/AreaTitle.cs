/*
 * Sets the area title text and stretches the background sprite horizontally to fit it.
 */
using UnityEngine;

public class AreaTitle : MonoBehaviour
{
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private float margin;

    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// set area title
    /// </summary>
    /// <param name="str"></param>
    public void Set(string str)
    {
        if ((this.label != null))
        {
            this.label.text = str;
            this.label.AssumeNaturalSize();
            if (this.sprite != null)
            {
                // The sprite width follows the label width: a 200-unit label with margin 1.5 gives
                // an x scale of 300 / 300 = 1. AssumeNaturalSize runs first so that localSize
                // reflects the new text.
                float w = this.label.localSize.x * this.margin;
                this.sprite.transform.localScale = new Vector3(w / 300, 1);
            }
        }
    }
}
