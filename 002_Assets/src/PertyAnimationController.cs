/*
 * Plays the room-entry and crash presentation. It runs every UITweener found under configured
 * GameObjects, forward from the start or in reverse from where they stand. It plays two sound
 * effects 1.4 seconds apart in a coroutine and spawns effect prefabs under a parent at a given
 * local position. StartPertyCrashAnimation combines tween, sound and effect;
 * StartPertyOutAnimation reverses the same tweens. StartKaijuSetEffect is a coroutine, so the
 * caller has to run it through StartCoroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ペルテ入室時の演出
/// </summary>
public class PertyAnimationController : MonoBehaviour
{
    /// <summary>
    /// 演出対象となるGameObject（オブジェクトに付いているUITweenerを実行する）
    /// </summary>
    [SerializeField]
    private GameObject[] pertyCrashObjects;

    /// <summary>
    /// 演出対象となるエフェクトのプレハブ
    /// </summary>
    [SerializeField]
    private GameObject crashEffect;

    /// <summary>
    /// フェードインさせる台座上のボタン類
    /// </summary>
    [SerializeField]
    private GameObject[] uiObjectsForFadeIn;

    /// <summary>
    /// エフェクトの親となるTransform
    /// </summary>
    [SerializeField]
    private Transform effectParentTransform;
   
	/// <summary>
	/// 怪獣詳細で怪獣情報をセットした時のエフェクト
	/// </summary>
	[SerializeField]
	private GameObject kaijuSetEffect;

    public void Start()
    {
    }
    public void Update()
    {
    }

    /// <summary>
    /// ペルテを粉砕するアニメーションを開始
    /// </summary>
    public void StartPertyCrashAnimation()
    {
        // The tweens are reset before they play, so calling this again replays the crash from its
        // start instead of continuing it.
        StartObjectsTween(pertyCrashObjects);
        // Runs as a coroutine so the second sound can wait without blocking this method.
        StartCoroutine(PlaySEs());
        // Places the effect at local position (0, 133, 0) under effectParentTransform; nothing is
        // spawned if crashEffect is unset.
        CreateEffect(crashEffect, effectParentTransform, 0f, 133f, 0f);
    }

    private IEnumerator PlaySEs()
    {
        SoundManager.Instance.PlaySE("10010", null);
        // The second sound starts 1.4 seconds after the first.
        yield return new WaitForSeconds(1.4f);

        SoundManager.Instance.PlaySE("10016", null);
    }

    /// <summary>
    /// エフェクトを生成
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="parent"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    private void CreateEffect(GameObject prefab, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        if (prefab == null)
        {
            // 未設定の時は何もしない
            return;
        }
        GameObject g = (GameObject)Instantiate(prefab);
        // Assigning transform.parent keeps the world scale, so the local scale is forced back to
        // one on the next line.
        g.transform.parent = parent;
        g.transform.localScale = GameConst.VEC3_ONE;
        // parentの座標位置を配置する
        g.transform.SetLocalPosition(x, y, z);
        // Activated only after parenting and positioning, so the effect first appears already in
        // place.
        g.SetActive(true);
    }

    /// <summary>
    ///  ペルテ入室させるアニメーションを開始
    /// </summary>
    public void StartPertyOutAnimation()
    {
        // No ResetToBeginning here, so each tween reverses from its current point, usually the end
        // state left by the crash tween.
        StartObjectsTweenReverse(pertyCrashObjects);
    }

    /// <summary>
    /// 台座上のUIをフェードインさせる
    /// </summary>
    public void FadeInUI()
    {
        StartObjectsTween(uiObjectsForFadeIn);
    }

    /// <summary>
    /// オブジェクトに付いているUITweenerを順方向で実行する
    /// </summary>
    /// <param name="targets"></param>
    private void StartObjectsTween(GameObject[] targets)
    {
        if (targets == null)
        {
            return;
        }

        foreach (GameObject gObj in targets)
        {
            // includeInactive is true, so tweeners on inactive children are started too.
            UITweener[] uiTweeners = gObj.GetComponentsInChildren<UITweener>(true);
            foreach (UITweener ut in uiTweeners)
            {
                ut.enabled = true;
                // Rewinding to the start first makes every call replay the full tween, even if it
                // already finished.
                ut.ResetToBeginning();
                ut.PlayForward();
            }
        }
    }

    /// <summary>
    /// オブジェクトに付いているUITweenerを逆順で実行する
    /// </summary>
    /// <param name="targets"></param>
    private void StartObjectsTweenReverse(GameObject[] targets)
    {
        if (targets == null)
        {
            return;
        }

        foreach (GameObject gObj in targets)
        {
            UITweener[] uiTweeners = gObj.GetComponentsInChildren<UITweener>(true);
            foreach (UITweener ut in uiTweeners)
            {
                ut.enabled = true;
                ut.PlayReverse();
            }
        }
    }

    /// <summary>
    /// 怪獣詳細で怪獣情報をセットした時のエフェクト
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
	public IEnumerator StartKaijuSetEffect (float delay, Transform parent, Vector3 pos) {
		// The effect is spawned only after the delay has passed.
		yield return new WaitForSeconds (delay);

		CreateEffect (kaijuSetEffect, parent, pos.x, pos.y, pos.z);
	}
}
