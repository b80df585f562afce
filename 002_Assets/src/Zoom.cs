/*
 * Zooms every object in zoomTargets by adding destScale to its local x and y scale with iTween,
 * optionally moving it at the same time, and records each object's original scale and position so
 * a later return can restore them. orgScales[i] and orgPoses[i] pair with zoomTargets[i] and are
 * filled only by ZoomStart. hasMove tells the return methods whether positions need restoring too.
 * Only the last target's scale tween carries an oncomplete, which calls DoOnFinishZoomStart or
 * DoOnFinishZoomReturn to run the stored callback once. A return without an earlier ZoomStart
 * finds no recorded entries and tweens nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 指定オブジェクトを拡縮するコンポーネント
/// </summary>
public class Zoom : MonoBehaviour
{
    /// <summary>
    /// オーバーライド用インターフェース
    /// </summary>
    public delegate void OnFinish();
    //主オブジェクトと主オブジェクトに紐づけられたオブジェクトが含まれる。
    //これらの相対位置・スケールは保たれない事に注意
    [SerializeField]
    private List<GameObject> zoomTargets;

    //拡縮の速度
    [SerializeField]
    private float toTime;
    /// <summary>
    /// Duration of the return scale tweens; ReturnToOrigin also uses it for moves, while
    /// ReturnToOriginWithNoArg moves over toTime.
    /// </summary>
    [SerializeField]
    private float returnTime;
    //最終的になるスケール
    [SerializeField]
    private float destScale;

    //デバッグ用拡縮フラグ
    [SerializeField]
    private bool test;
    //デバッグ用復帰フラグ
    [SerializeField]
    private bool returnTest;
    //デバッグ用拡縮原点オブジェクト
    [SerializeField]
    private GameObject testfeature;
    /// <summary>
    /// Delay applied to both the scale and the move tweens in ZoomStart.
    /// </summary>
    [SerializeField]
    private float delayZoomStat;
    /// <summary>
    /// Read only by ReturnToOriginWithNoArg; the animated path of ReturnToOrigin sets no delay.
    /// </summary>
    [SerializeField]
    private float delayReturn;
    [SerializeField]
    private iTween.EaseType easeZoomStart;
    [SerializeField]
    private iTween.EaseType easeReturn;


    //元スケール一時保管用
    private List<Vector3> orgScales;
    //元位置一時保管用
    private List<Vector3> orgPoses;
    /// <summary>
    /// Replaced by each ZoomStart call, even with null, and run when the last target's scale tween
    /// completes.
    /// </summary>
    private System.Action onFinishStart;
	/// <summary>
	/// Set only by ReturnToOrigin; ReturnToOriginWithNoArg neither sets nor triggers it.
	/// </summary>
	private System.Action onFinishReturn = null;

    //元オブジェクトのスケールが変化しているかどうか
    private bool hasMove;




	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake()
    {
        // Created here so ZoomStart and the return methods can clear, fill and index them.
        orgPoses = new List<Vector3>();
        orgScales = new List<Vector3>();
    }



    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
    }



	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
    {
        //デバッグ用
        if (test)
        {
            ZoomStart(testfeature);
            // Clearing the inspector flag makes the test zoom run once rather than every frame.
            test = false;
        }

        //デバッグ用
        if (returnTest)
        {
            ReturnToOrigin();
            returnTest = false;
        }
    }




    /// ////////////////
    /// 外部呼び出し用
    /// ////////////////
    /// 
    /// <summary>
    /// 拡大開始
    /// </summary>
    /// <param name="feature">原点</param>
    /// <param name="adjustX">拡大座標オフセット値X</param>
    /// <param name="adjustY">拡大座標オフセット値Y</param>
    public void ZoomStart(GameObject feature, float adjustX = 0, float adjustY = 0, System.Action onFinish = null)
    {
        // With no targets nothing is recorded or tweened, and onFinish is never called.
        if (zoomTargets == null || zoomTargets.Count <= 0)
        {
            return;
        }

        // A second ZoomStart before a return records the current, possibly zoomed, values as the
        // new origin.
        orgPoses.Clear();
        orgScales.Clear();

        onFinishStart = onFinish;

        Hashtable zoomPrams = new Hashtable();
        Hashtable movePrams = new Hashtable();

        // Counting from 1 makes listCnt equal zoomTargets.Count on the last target, so only that
        // tween gets the oncomplete and onFinish runs once.
        int listCnt = 1;

        foreach(GameObject zoomObject in zoomTargets)
        {
            orgPoses.Add(new Vector3(zoomObject.transform.localPosition.x, zoomObject.transform.localPosition.y, zoomObject.transform.localPosition.z));
            orgScales.Add(new Vector3(zoomObject.transform.localScale.x, zoomObject.transform.localScale.y, zoomObject.transform.localScale.z));

            //拡縮の実行
            float sclX = zoomObject.transform.localScale.x + destScale;
            float sclY = zoomObject.transform.localScale.y + destScale;
            // destScale is added, not multiplied: a scale of 1 with destScale 0.5 tweens to 1.5; z
            // scale is left as it is.
            zoomPrams["x"] = sclX;
            zoomPrams["y"] = sclY;
            zoomPrams["time"] = toTime;
            zoomPrams["isLocal"] = true;
            zoomPrams["delay"] = delayZoomStat;
            zoomPrams["easetype"] = easeZoomStart;
            if (listCnt >= zoomTargets.Count)
            {
                zoomPrams["oncomplete"] = "DoOnFinishZoomStart";
                zoomPrams["oncompletetarget"] = gameObject;
            }
            iTween.ScaleTo(zoomObject, zoomPrams);


            //拡縮に合わせて移動
            if (feature != null)
            {
                // Example: position 0, feature x 100, scale 1, destScale 1, adjustX 10 gives 0 -
                // (100 * 2 + 10) = -210; adjustX is subtracted here, while adjustY on the next
                // line ends up added.
                float posX = zoomObject.transform.localPosition.x - (feature.transform.localPosition.x * (zoomObject.transform.localScale.x + destScale) + adjustX);
                float posY = zoomObject.transform.localPosition.y - (feature.transform.localPosition.y * (zoomObject.transform.localScale.y + destScale) - adjustY);

                movePrams["x"] = posX;
                movePrams["y"] = posY;
                movePrams["time"] = toTime;
                movePrams["isLocal"] = true;
                movePrams["delay"] = delayZoomStat;
                movePrams["easetype"] = easeZoomStart;

                iTween.MoveTo(zoomObject, movePrams);
            }

            listCnt++;
        }

        //初期化オブジェクトの存在チェック
        if (feature != null)
        {
            // A null feature tweens only scales and leaves hasMove as it was.
            hasMove = true;
        }
    }


    /// <summary>
    /// 拡大開始
    /// </summary>
    /// <param name="featurePos">原点(Vector3)</param>
    /// <param name="adjustX">拡大座標オフセット値X</param>
    /// <param name="adjustY">拡大座標オフセット値Y</param>
    public void ZoomStart(UnityEngine.Vector3 featurePos, float adjustX = 0, float adjustY = 0, System.Action onFinish = null)
    {
        if (zoomTargets == null || zoomTargets.Count <= 0)
        {
            return;
        }

        orgPoses.Clear();
        orgScales.Clear();

        onFinishStart = onFinish;

        Hashtable zoomPrams = new Hashtable();
        Hashtable movePrams = new Hashtable();

        int listCnt = 1;

        foreach (GameObject zoomObject in zoomTargets)
        {
            orgPoses.Add(new Vector3(zoomObject.transform.localPosition.x, zoomObject.transform.localPosition.y, zoomObject.transform.localPosition.z));
            orgScales.Add(new Vector3(zoomObject.transform.localScale.x, zoomObject.transform.localScale.y, zoomObject.transform.localScale.z));

            //拡縮の実行
            float sclX = zoomObject.transform.localScale.x + destScale;
            float sclY = zoomObject.transform.localScale.y + destScale;
            zoomPrams["x"] = sclX;
            zoomPrams["y"] = sclY;
            zoomPrams["time"] = toTime;
            zoomPrams["isLocal"] = true;
            zoomPrams["delay"] = delayZoomStat;
            zoomPrams["easetype"] = easeZoomStart;
            if (listCnt >= zoomTargets.Count)
            {
                zoomPrams["oncomplete"] = "DoOnFinishZoomStart";
                zoomPrams["oncompletetarget"] = gameObject;
            }
            iTween.ScaleTo(zoomObject, zoomPrams);


            // Every target is tweened to the same local x and y, featurePos, rather than to an
            // offset from its own position.
            float posX = featurePos.x;
            float posY = featurePos.y;

            movePrams["x"] = posX;
            movePrams["y"] = posY;
            movePrams["time"] = toTime;
            movePrams["isLocal"] = true;
            movePrams["delay"] = delayZoomStat;
            movePrams["easetype"] = easeZoomStart;

            iTween.MoveTo(zoomObject, movePrams);

            listCnt++;
        }

        //初期化オブジェクトの存在チェック
        hasMove = true;
    }




    /// <summary>
    /// 元の値へスケールを戻す
    /// 引数がない版
    /// </summary>
    public void ReturnToOriginWithNoArg()
    {

        if (zoomTargets == null || zoomTargets.Count <= 0)
        {
            return;
        }

        Hashtable zoomPrams = new Hashtable();
        Hashtable movePrams = new Hashtable();

        // listCnt indexes the recorded lists from 0; the loop stops at the first target with no
        // recorded entry.
        int listCnt = 0;

        foreach (GameObject zoomObject in zoomTargets)
        {
            if(orgPoses.Count <= listCnt || orgScales.Count <= listCnt)
            {
                break;
            }

            //スケール
            zoomPrams["x"] = orgScales[listCnt].x;
            zoomPrams["y"] = orgScales[listCnt].y;
            zoomPrams["time"] = returnTime;
            zoomPrams["isLocal"] = true;
            zoomPrams["delay"] = delayReturn;
            zoomPrams["easetype"] = easeReturn;
            // No oncomplete is attached here, so no finish callback runs for this return.
            iTween.ScaleTo(zoomObject, zoomPrams);

            //移動
            if (hasMove )
            {
                movePrams["x"] = orgPoses[listCnt].x;
                movePrams["y"] = orgPoses[listCnt].y;
                // Positions return over toTime while scales use returnTime, so the two can finish
                // at different moments.
                movePrams["time"] = toTime;
                movePrams["isLocal"] = true;
                movePrams["delay"] = delayReturn;
                movePrams["easetype"] = easeReturn;

                iTween.MoveTo(zoomObject, movePrams);
            }

            listCnt++;
        }
        // Cleared so a later return restores positions only if another zoom moved them.
        hasMove = false;
    }

    /// <summary>
    /// 元の値へスケールを戻す
    /// </summary>
    public void ReturnToOrigin(System.Action onFinish = null, bool animationSkip = false)
    {

        if (zoomTargets == null || zoomTargets.Count <= 0)
        {
            return;
        }

		// Stored before branching: the skip path calls it at once, and the animated path calls it
		// from the last target's oncomplete.
		onFinishReturn = onFinish;

		// animationSkip sets scales and positions back in the same frame instead of tweening them.
		if( animationSkip)
		{
            //元のサイズに強制で戻す処理
            int listCnt = 0;
            foreach (GameObject zoomObject in zoomTargets)
            {
                if (orgPoses.Count <= listCnt || orgScales.Count <= listCnt)
                {
                    break;
                }

				//元位置と元スケールへ置換
                zoomObject.transform.SetLocalScaleX(orgScales[listCnt].x);
                zoomObject.transform.SetLocalScaleY(orgScales[listCnt].y);

                if (hasMove)
                {
					zoomObject.transform.SetLocalPositionX(orgPoses[listCnt].x);
					zoomObject.transform.SetLocalPositionY(orgPoses[listCnt].y);
				}
				listCnt++;
			}
            //コールバック呼び出し
            DoOnFinishZoomReturn();
        }
        else
		{
			Hashtable zoomPrams = new Hashtable();
			Hashtable movePrams = new Hashtable();

			int listCnt = 0;

			foreach (GameObject zoomObject in zoomTargets)
			{
                if (orgPoses.Count <= listCnt || orgScales.Count <= listCnt)
                {
                    break;
                }

				//スケール
				zoomPrams["x"] = orgScales[listCnt].x;
				zoomPrams["y"] = orgScales[listCnt].y;
				zoomPrams["time"] = returnTime;
				zoomPrams["isLocal"] = true;
				zoomPrams["easetype"] = easeReturn;
				// listCnt counts from 0 here, so listCnt + 1 reaches Count on the last target, the
				// same rule ZoomStart applies with a count from 1.
				if( (listCnt + 1) >= zoomTargets.Count)
				{
					zoomPrams["oncomplete"] = "DoOnFinishZoomReturn";
					zoomPrams["oncompletetarget"] = gameObject;
				}
				iTween.ScaleTo(zoomObject, zoomPrams);

				//移動
				if (hasMove)
				{
					movePrams["x"] = orgPoses[listCnt].x;
					movePrams["y"] = orgPoses[listCnt].y;
					movePrams["time"] = returnTime;
					movePrams["isLocal"] = true;
					movePrams["easetype"] = easeReturn;

					iTween.MoveTo(zoomObject, movePrams);
				}

				listCnt++;
			}
		}

        // Reset on both paths, so positions are restored at most once per zoom.
        hasMove = false;
    }



    /// <summary>
    /// 拡縮終了時のコールバック（スタート）
    /// </summary>
    private void DoOnFinishZoomStart()
	{
        // iTween calls this by the name given in ZoomStart's oncomplete, so the name must match
        // that string; it does nothing when no callback was passed.
        if (onFinishStart != null)
        {
            onFinishStart();
        }
	}

    /// <summary>
    /// 拡縮終了時のコールバック（復帰）
    /// </summary>
    private void DoOnFinishZoomReturn()
    {
        // Reached from the animated return's oncomplete string or directly on the skip path; it
        // does nothing when onFinishReturn is null.
        if (onFinishReturn != null)
        {
			onFinishReturn();
        }
    }
}
