/*
 * Animates a radar popup toward a map block. Open resets the flags, stores the block's data, and
 * restarts a scale tween and a position tween that start from the tapped point. When the scale
 * tween finishes, Opened sends both circles toward full and shows a connecting line. From then on,
 * Update redraws the line every frame and takes each circle from full to empty to its stored rate,
 * opening the block panel the first time the small circle fills. The line object is created once
 * in Awake under Panel/Scene2 and reused for every Open.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{
    public Circle circleS;
    public Circle circleL;
    public BlockData blockData;
    public GameObject linePosObj;
    public GameObject linePf;

    private GameObject lineObj;
    private Line lineScript;
    private Vector3 linePos;
    private float sRate;
    private float lRate;
    private bool isSetS;
    private bool isSetL;
    private TweenScale tweenScale;
    private TweenPosition tweenPos;
    private bool isOpened;

    private string blockName;
    private int attackNum;
    private int controlRate;

    private void Awake()
    {
        // These lookups replace any inspector value. The children must be named CircleS and
        // CircleL, or GetComponent is called on a null Transform.
        circleS = transform.Find("CircleS").GetComponent<Circle>();
        circleL = transform.Find("CircleL").GetComponent<Circle>();
        tweenScale = GetComponent<TweenScale>();
        tweenPos = GetComponent<TweenPosition>();

        // One line instance is made from the prefab and placed at the scene root's origin with
        // unit scale. It stays hidden until Opened activates it.
        lineObj = (GameObject)Instantiate(linePf, new Vector3(0, 0, 0), Quaternion.identity);
        lineObj.transform.parent = GameObject.Find("Panel/Scene2").transform;
        lineObj.transform.localPosition = new Vector3(0, 0, 0);
        lineObj.transform.localScale = new Vector3(1, 1, 1);
        lineObj.SetActive(false);
        lineScript = lineObj.GetComponent<Line>();

        isOpened = false;
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Stays false between Open and the scale tween's finish, so neither the line nor the
        // circles are driven while the popup is still growing.
        if (isOpened)
        {
            // 線を引く
            lineScript.SetLine(linePos, transform.localPosition + transform.localScale.x * linePosObj.transform.localPosition, 1, 1f);

            // いい感じにCircleを増減させる
            if (isSetS == false)
            {
                // Acts only once the small circle has stopped moving, so a new target is never set
                // mid-animation.
                if (circleS.GetIsMove() == false)
                {
                    var val = circleS.GetNowRate();
                    if (val > 0.99f)
                    {
                        circleS.SetTarget(0f);
                        // The flag stays true until the next Open, so the block panel opens only
                        // once per Open.
                        isSetS = true;

                        // Blockをひらく
                        blockData.Open(blockName, attackNum, controlRate);
                    }
                }
            }
            else
            {
                // After draining to about zero, the small circle rises to the attack-based rate
                // and then stays there.
                if (circleS.GetIsMove() == false)
                {
                    var val = circleS.GetNowRate();
                    if (val < 0.01f)
                    {
                        circleS.SetTarget(sRate);
                    }
                }
            }

            // 大きいのも
            if (isSetL == false)
            {
                if (circleL.GetIsMove() == false)
                {
                    var val = circleL.GetNowRate();
                    if (val > 0.99f)
                    {
                        // Same pulse as the small circle, without opening the block.
                        circleL.SetTarget(0f);
                        isSetL = true;
                    }
                }
            }
            else
            {
                if (circleL.GetIsMove() == false)
                {
                    var val = circleL.GetNowRate();
                    if (val < 0.01f)
                    {
                        circleL.SetTarget(lRate);
                    }
                }
            }
        }
    }

    public void Open(Vector3 openPos, string block, int num, int control)
    {
        // 今出ている線を消す
        linePos = openPos;
        // Hiding the line and clearing isOpened stops Update from drawing until the new open
        // finishes.
        lineObj.SetActive(false);

        // ブロックを消す
        blockData.Hidden();

        // 各フラグ初期化
        isOpened = false;
        isSetS = false;
        isSetL = false;

        // 各レートを0に
        circleS.SetNowRate(0);
        // Both circles start empty, so the pulse in Update begins from zero.
        circleL.SetNowRate(0);

        // 大きさアニメーションをさせる
        tweenScale.PlayForward();
        tweenScale.ResetToBeginning();
        // The play, rewind and play sequence restarts the tween from its beginning even if it had
        // already finished or was midway.
        tweenScale.PlayForward();
        // SetOnFinished replaces the tween's finish callbacks with Opened.
        tweenScale.SetOnFinished(Opened);

        // 位置アニメーションをさせる
        tweenPos.PlayForward();
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
        // The popup slides in from the tapped point passed to Open.
        tweenPos.from = openPos;

        // 開く時に使用する情報をセットしておく
        blockName = block;
        attackNum = num;
        controlRate = control;
        // Attack count is scaled by 10000 and capped at 1: 2500 gives 0.25, and 15000 gives 1.
        sRate = (num / 10000.0f);
        if (sRate > 1)
        {
            sRate = 1;
        }
        // The control rate is treated as a percent without a cap: 80 gives 0.8.
        lRate = (control / 100.0f);
    }

    /// <summary>
    /// Runs when the scale tween finishes. It removes itself afterwards, so a later finish does not
    /// reopen the radar until Open registers it again.
    /// </summary>
    private void Opened()
    {
        // Circle動かす
        circleS.SetTarget(1.0f);
        circleL.SetTarget(1.0f);

        // LineActive
        lineScript.SetLine(linePos, transform.localPosition + transform.localScale.x * linePosObj.transform.localPosition, 1, 1f);
        lineObj.SetActive(true);

        // isOpened=true
        isOpened = true;

        // コールバック削除
        tweenScale.RemoveOnFinished(new EventDelegate(Opened));
    }

    public void DisableLine()
    {
        // Guards against calls made before Awake has created the line.
        if (lineObj != null)
        {
            lineObj.SetActive(false);
        }
    }
    public void SetLinePos(Vector3 pos)
    {
        // Only changes the start point; the line is redrawn with it on the next Update while the
        // radar is open.
        linePos = pos;
    }
}
