/*
 * Animates a line that travels along a cubic Hermite curve from a departure point to a
 * destination. SetPoints precomputes the curve, and Update slides a 30-vertex window along it in
 * proportion to elapsed time. When the window reaches the end, a light prefab is spawned once
 * under the camera at the destination. When the draw time is up, the object deactivates, the
 * finish callback runs and the timer resets. One SetUp overload sets the destination and tangents
 * and starts drawing at once, and the other sets the colour and departure and starts after a
 * delay.
 */
using System;
using UnityEngine;

public class CatchWaitEffect : MonoBehaviour
{
    public delegate void OnFinish();

    [SerializeField]
    private float time;

    [SerializeField]
    private LineRenderer line;

    /// <summary>
    /// Precomputed curve samples; the window index grows by 50 over the full draw time.
    /// </summary>
    [SerializeField]
    private Vector3[] points = new Vector3[50];

    [SerializeField]
    private Vector3 deptPosition;

    [SerializeField]
    private Vector3 destPosition;

    [SerializeField]
    private Vector3 deptVector;

    [SerializeField]
    private Vector3 destVector;

    [SerializeField]
    private CatchWaitEffect.OnFinish onFinish;

    [SerializeField]
    private GameObject lightPref;

    [SerializeField]
    private Transform cameraTransform;

    [SerializeField]
    private Color[] colors;

    private bool isOnDrowing;

    private float drawTime;

    private float drawTimer;

    /// <summary>
    /// Ensures the light is created only once per draw; it resets when the draw finishes.
    /// </summary>
    private bool isLightInstantated;

    public void Start()
    {
    }

    public void Update()
    {
        if (!this.isOnDrowing)
        {
            return;
        }
        if (this.drawTimer >= this.drawTime)
        {
            return;
        }
        this.drawTimer += Time.deltaTime;
        // The window start goes from 0 to 50 over drawTime; for example, halfway through it is 25.
        int num = (int)(this.drawTimer / this.drawTime * 100f * 0.5f);
        this.UpdatePoints(num);
        if (this.drawTimer < this.drawTime)
        {
            return;
        }
        // The final frame ends the draw: it hides the object, clears flags, notifies the listener
        // and rewinds the timer.
        this.isLightInstantated = false;
        base.gameObject.SetActive(false);
        this.isOnDrowing = false;
        if (this.onFinish != null)
        {
            this.onFinish();
        }
        this.drawTimer = 0f;
    }

    /// <summary>
    /// Draws from the current departure point with an explicit duration.
    /// </summary>
    public void SetUp(float time, int monsterIdx, Vector3 destPos, Vector3 deptVec, Vector3 destVec)
    {
        base.gameObject.SetActive(true);
        this.destPosition = destPos;
        this.deptVector = deptVec;
        this.destVector = destVec;
        this.SetPoints(this.deptPosition, destPos, deptVec, destVec);
        this.isOnDrowing = true;
        this.drawTime = time;
        this.drawTimer = 0f;
    }

    public void SetUp(Vector3 pos, Monster.ELEMENT element, float delay)
    {
        // Colours are indexed by element value minus one, so element 1 uses colors[0].
        this.line.SetColors(this.colors[(int)(element - 1)], this.colors[(int)(element - 1)]);
        this.deptPosition = pos;
        // The start point is shifted 70 units right of the given position.
        this.deptPosition.x += 70f;
        this.SetPoints(this.deptPosition, this.destPosition, this.deptVector, this.destVector);
        base.Invoke("StartDraw", delay);
    }

    private void StartDraw()
    {
        base.gameObject.SetActive(true);
        this.isOnDrowing = true;
        this.drawTime = this.time;
        this.drawTimer = 0f;
        SoundManager.Instance.PlaySE("50005", null);
    }

    /// <summary>
    /// Copies up to 30 consecutive samples starting at idx into the line. With 50 samples, the
    /// window runs off the end once idx passes 20; at that point it stops early and creates the
    /// destination light on the first overrun.
    /// </summary>
    private void UpdatePoints(int idx)
    {
        int num = 0;
        for (int i = idx; i < 30 + idx; i++)
        {
            if (i >= this.points.Length)
            {
                if (!this.isLightInstantated)
                {
                    this.isLightInstantated = true;
                    GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.lightPref);
                    gameObject.transform.parent = this.cameraTransform;
                    gameObject.transform.SetLocalPosition(this.destPosition.x, this.destPosition.y, 50f);
                    gameObject.transform.SetLocalScale(70f, 70f, 1f);
                }
                break;
            }
            this.line.SetPosition(num, this.points[i]);
            num++;
        }
    }

    /// <summary>
    /// Computes a Hermite curve from position and tangent pairs, using p(t) = (2p0+m0-2p1+m1)t^3 +
    /// (-3p0-2m0+3p1-m1)t^2 + m0 t + p0. With t = (i+1)/N, the first sample sits at 1/N (0.02 for
    /// 50 samples) rather than at the start, and the last lands exactly on the destination. The Z
    /// value is fixed at 200.
    /// </summary>
    private void SetPoints(Vector3 deptPos, Vector3 destPos, Vector3 deptVec, Vector3 destVec)
    {
        for (int i = 0; i < this.points.Length; i++)
        {
            float num = (i + 1) * (1f / this.points.Length);
            float[] array = new float[]
            {
                num * num * num,
                num * num,
                num
            };
            this.points[i].x = (2f * deptPos.x + deptVec.x - 2f * destPos.x + destVec.x) * array[0] + (-3f * deptPos.x - 2f * deptVec.x + 3f * destPos.x - destVec.x) * array[1] + deptVec.x * array[2] + deptPos.x;
            this.points[i].y = (2f * deptPos.y + deptVec.y - 2f * destPos.y + destVec.y) * array[0] + (-3f * deptPos.y - 2f * deptVec.y + 3f * destPos.y - destVec.y) * array[1] + deptVec.y * array[2] + deptPos.y;
            this.points[i].z = 200f;
        }
    }

    public void SetOnFinish(CatchWaitEffect.OnFinish o)
    {
        this.onFinish = o;
    }
}
