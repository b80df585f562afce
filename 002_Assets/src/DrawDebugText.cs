using UnityEngine;

/// <summary>
/// Draws the DebugText log in a strip 18 px high across the top 80% of the width.
/// </summary>
public class DrawDebugText : MonoBehaviour
{
    public bool isClear = false;

    public DrawDebugText()
    {
    }

    void Awake() { }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isClear)
        {
            // A one-shot flag: it clears the log once and then resets itself.
            DebugText.Clear();
            isClear = false;
        }
    }

    void OnGUI()
    {
        DebugText.RenderLog(new Rect( 0.0f, ( int )( Screen.height * 0 ),( int )( Screen.width * 0.8f ), 18 ), Color.white );
    }
}
