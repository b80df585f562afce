/*
 * Plays the tag-swap cutscene when a kaiju is switched in. The StartEffect iterator sets up the
 * overlay, the tag banner and the swapped kaiju's icons, then starts a chain of tween callbacks
 * and name-based Invoke calls that runs SetupObjectScalingTween, SetFinishTween, FadeoutBlackObj,
 * CreatekaijuEffect, DoSwappingAction and Setfinish in that order. SetIcons must be called before
 * StartEffect, because StartEffect indexes the icon arrays it stores. The caller's swappingAction
 * is kept in a field and runs one second after the kaiju effect spawns, and the static
 * isOnAnimation flag stays true until three seconds after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Ixvorio.GProject.Client;

//実装メモ：スキル側のコードからTagControllerのインスタンスを参照して呼んでください
public class TagChangeEffectController : MonoBehaviour
{
    [SerializeField] private Transform effectParentTransform;
    [SerializeField] private Transform kaijuEffectParentTrasform;
    public Transform iconStockObjectTransform;
	[SerializeField] private GameObject objectsParent;
	[SerializeField] private GameObject blackObj;
	[SerializeField] private GameObject tagBg;
	[SerializeField] private GameObject tagBgFlash;
	[SerializeField] private GameObject[] iconParents;
    [SerializeField] private GameObject tagTxt;
    [SerializeField] private GameObject tagTxtFlash;
	[SerializeField] private GameObject iconEffectPref;
    [SerializeField] private GameObject kaijuEffectPrefPl;
    [SerializeField] private GameObject kaijuEffectPrefNonPl;
	[SerializeField] private Color[] colors;
    [SerializeField] private BattleController battleCtlr;

    /// <summary>
    /// Set on each StartEffect call from the player or non-player prefab, and that object's own
    /// transform holds the spawn position that CreatekaijuEffect reads later.
    /// </summary>
    private GameObject kaijuEffectPref;

	//自分のアイコンと相手のアイコンをリストで渡してあげてください
	//順番は左右どちらでも大丈夫ですが、渡したリストの順番にすべてのアルゴリズムが機能しますので、パーティの順番変えたら再度引数を与えてください
	private GameObject[] playerMainIcons;
    private GameObject[] nonPlayerMainIcons;
    private GameObject[] playerSubIcons;
    private GameObject[] nonPlayerSubIcons;

    //外部に記録した入れ替え時のアクション（メソッドなど）
    private Action swappingAction;

    //エフェクト時、カイジュウが演出を行いつつ相手のアイコンが倍の大きさになる
    //相手のカイジュウごとの光る演出を出してあげてください

    private readonly Vector3 TWEEN_MID_SCALE = new Vector3(0.0f, 1.0f, 1);
    /// <summary>
    /// Tweening x from 1 through this pair's 0 to -1 squashes objectsParent to a vertical line and
    /// then mirrors it, which gives a card flip.
    /// </summary>
    private readonly Vector3 TWEEN_END_SCALE = new Vector3(-1f, 1.0f, 1);

    /// <summary>
    /// Static, so one flag is shared by every instance; StartEffect sets it and only Setfinish
    /// clears it.
    /// </summary>
    public static bool isOnAnimation { get; set; }

    public void Start()
	{
        isOnAnimation = false;
    }

    public void Update()
	{

	}


    //アイコンリストをProperty（インスペクタから入力を行なっておいてください）
    //※IconView1.cs：freeMoveMonsterList
    public void SetIcons(GameObject[] playerMainIcons, GameObject[] nonPlayerMainIcons, GameObject[] playerSubIcons, GameObject[] nonPlayerSubIcons) {
        this.playerMainIcons = playerMainIcons;
        this.nonPlayerMainIcons = nonPlayerMainIcons;
        this.playerSubIcons = playerSubIcons;
        this.nonPlayerSubIcons = nonPlayerSubIcons;
    }

    //交代先のボールの座標、交代するカイジュウのインデックス、プレイヤー側かどうか、交代時に行うアクションを外から渡す
    public IEnumerator<WaitForSeconds> StartEffect(Vector3 iconPosition, int kaijuIndex, bool isPlayer, Action swappingAction)
    {
        // The body runs only as the returned iterator is enumerated (for example by
        // StartCoroutine), and a new call replaces any swappingAction still pending.
        isOnAnimation = true;
        this.swappingAction = swappingAction;

        if(isPlayer) {
            Transform effectTrf;
            effectTrf = Instantiate(iconEffectPref).transform;
            effectTrf.gameObject.layer = 9;
            effectTrf.parent = effectParentTransform;
            effectTrf.localScale = GameConst.VEC3_ONE;
            effectTrf.localPosition = iconPosition;
            // Only the x and z of iconPosition survive; for example (120, 45, 0) becomes (120, 0,
            // 0).
            effectTrf.SetLocalPositionY(0);
            effectTrf.gameObject.SetActive(true);

            kaijuEffectPref = kaijuEffectPrefPl;

            kaijuEffectPref.transform.localPosition = MonsterController.PLAYER_KAIJU_POSITIONS[kaijuIndex];
            // Lowers the stored spawn point by 60, so a slot y of 200 gives 140; kaijuIndex must
            // be inside the positions array.
            kaijuEffectPref.transform.SetLocalPositionY(MonsterController.PLAYER_KAIJU_POSITIONS[kaijuIndex].y - 60);
            
            // Only the player side waits one second before the overlay appears, and the opponent
            // branch continues without yielding.
            yield return new WaitForSeconds(1.0f);
        }

        else {
            kaijuEffectPref = kaijuEffectPrefNonPl;

            kaijuEffectPref.transform.localPosition = MonsterController.NON_PLAYER_KAIJU_POSITIONS[kaijuIndex];
            kaijuEffectPref.transform.SetLocalPositionY(MonsterController.NON_PLAYER_KAIJU_POSITIONS[kaijuIndex].y - 60);
        }

        gameObject.SetActive(true);

        tagTxt.SetActive(false);
        tagTxtFlash.SetActive(false);

        SetIconsActive(true);
        objectsParent.SetActive(true);
        // The previous run leaves objectsParent at scale (-2, 0, 1), so the scale is reset here or
        // the flip would start collapsed.
        objectsParent.transform.localScale = GameConst.VEC3_ONE;

        SetupObjectScalingTween();

		blackObj.SetActive(true);
        // Clearing onFinished drops the callback that FadeoutBlackObj left on this same reused
        // TweenAlpha, which would otherwise spawn the kaiju effect again when this fade-in ends.
        var tweenBlack = global::TweenAlpha.Begin(blackObj, 0.30f, 0.55f);
		tweenBlack.onFinished.Clear();
		tweenBlack.ResetToBeginning();
		tweenBlack.PlayForward();

        // colors needs at least two entries: index 0 is the player tint and index 1 the opponent
        // tint.
        tagBg.GetComponent<UISprite>().color = isPlayer ? colors[0] : colors[1];
        tagBgFlash.GetComponent<UISprite>().color = isPlayer ? colors[0] : colors[1];

        var tweenArrayBg = tagBg.GetComponents<UITweener>();
		foreach (var t in tweenArrayBg)
		{
			t.ResetToBeginning();
			t.PlayForward();
		}

        var tweenArrayFlash = tagBgFlash.GetComponents<UITweener>();
        foreach (var t in tweenArrayFlash) {
            t.ResetToBeginning();
            t.PlayForward();
        }

        int iconIndex = kaijuIndex;
        GameObject[] mainIcons = playerMainIcons;
        GameObject[] subIcons = playerSubIcons;
        if (!isPlayer)
        {
            // Opponent icons are laid out three per wave, so wave 2 with kaijuIndex 1 uses icon 1
            // + 3 * 1 = 4.
            iconIndex = kaijuIndex + 3 * (battleCtlr.NumCurrentWave - 1);
            mainIcons = nonPlayerMainIcons;
            subIcons = nonPlayerSubIcons;
        }
		// The true argument includes inactive children, and each icon must have a KaijuIcon2 child
		// or indexing [0] fails.
		mainIcons[iconIndex].GetComponentsInChildren<KaijuIcon2>(true)[0].SetScale(1.3f, 1.3f);
		subIcons[iconIndex].GetComponentsInChildren<KaijuIcon2>(true)[0].SetScale(1.3f, 1.3f);


		// Icons left under the banner slots by an earlier run are handed back to
		// iconStockObjectTransform before the new ones are attached.
		foreach (var o in iconParents)
		{
			var icon = o.GetComponentInChildren<KaijuIcon2>();
			if( icon != null ){
				StartCoroutine(icon.SetParent(iconStockObjectTransform.gameObject));
			}

			var tweenIcons = o.GetComponents<UITweener>();
			foreach (var t in tweenIcons)
			{
				t.ResetToBeginning();
				t.PlayForward();
			}
		}

		if ( mainIcons[iconIndex] != null ) {
			// Slot 0 holds the main icon and slot 1 the sub icon, so iconParents needs at least
			// two entries.
			mainIcons[iconIndex].transform.parent = iconParents[0].transform;
			mainIcons[iconIndex].transform.localPosition = GameConst.VEC3_ZERO;
			mainIcons[iconIndex].transform.localScale = GameConst.VEC3_ONE;
		}


		if (subIcons[iconIndex] != null) {
			subIcons[iconIndex].transform.parent = iconParents[1].transform;
			subIcons[iconIndex].transform.localPosition = GameConst.VEC3_ZERO;
			subIcons[iconIndex].transform.localScale = GameConst.VEC3_ONE;
		}


        SoundManager.Instance.PlaySE("30009", null);
    }

	void SetupObjectScalingTween(){
		// The squash half of the flip starts 0.7 s later, takes 0.15 s and follows Time.timeScale
		// because ignoreTimeScale is false.
		var objScaleTween = TweenScale.Begin(objectsParent, 0.15f, TWEEN_MID_SCALE);
		if (objScaleTween.onFinished != null)
			objScaleTween.onFinished.Clear();
		objScaleTween.delay = 0.7f;
		objScaleTween.ignoreTimeScale = false;

		var tweenArrayFlash = tagTxtFlash.GetComponents<UITweener>();
		foreach (var t in tweenArrayFlash){
			t.ResetToBeginning();
		}

		// Set replaces every earlier callback, so only this continuation runs when the squash
		// ends.
		EventDelegate.Set(objScaleTween.onFinished, new EventDelegate(() =>
		{
			tagTxt.SetActive(true);
			tagTxtFlash.SetActive(true);

			// The parent is mirrored to x -1 at this point, and -1 on the flash cancels that, so
			// the flash text reads unmirrored.
			tagTxtFlash.transform.localScale = new Vector3(-1, 1, 1);
			foreach (var t in tweenArrayFlash)
			{
				t.PlayForward();
			}

			SetIconsActive(false);


			objScaleTween = TweenScale.Begin(objectsParent, 0.15f, TWEEN_END_SCALE);
			objScaleTween.delay = 0.0f;
			// Invoke looks up the method by its string name, so renaming SetFinishTween silently
			// stops the chain.
			Invoke("SetFinishTween", 0.8f);
		}));
	}

	void SetFinishTween()
	{
		var objScaleTween = objectsParent.GetComponent<TweenScale>();
        // Replaces the callbacks on the reused TweenScale so that its next finish collapses
        // objectsParent to zero height over 0.2 s and then starts the fade.
        objScaleTween.SetOnFinished(new EventDelegate.Callback(() =>
        {
            objScaleTween = TweenScale.Begin(objectsParent, 0.2f, new Vector3(-2f, 0f, 1));
			Invoke("FadeoutBlackObj", 0f);
        }));
	}

	void FadeoutBlackObj()
	{
        // Fades the backdrop to alpha 0 over 0.2 s, and only after that are the kaiju effect
        // spawned and the overlay hidden.
        var tweenAlpha = TweenAlpha.Begin(blackObj, 0.2f, 0f);

		tweenAlpha.SetOnFinished(new EventDelegate.Callback(() =>
		{
			CreatekaijuEffect();
            objectsParent.SetActive(false);
			blackObj.SetActive(false);
		}));
	}


	void CreatekaijuEffect()
	{
        // The position is copied first because assigning transform.parent keeps world position and
        // changes localPosition, which is restored below.
        var tmpPosition = kaijuEffectPref.transform.localPosition;

        Transform effectTrf;
        effectTrf = Instantiate(kaijuEffectPref).transform;
        effectTrf.parent = kaijuEffectParentTrasform;
        effectTrf.localScale = GameConst.VEC3_ONE;
        effectTrf.localPosition = tmpPosition;
        effectTrf.gameObject.SetActive(true);

        // The swap runs 1 s after the effect spawns and the flag clears at 4 s; both methods are
        // found by name.
        Invoke("DoSwappingAction", 1.0f);
        Invoke("Setfinish", 4.0f);
    }


    void DoSwappingAction() {
        // Requires a non-null action from StartEffect.
        swappingAction();
    }

    void Setfinish()
    {
        isOnAnimation = false;
    }

    public void SetIconsActive(bool b)
	{
		// Called with false at mid-flip, so the icons vanish while objectsParent is edge-on.
		foreach (var go in iconParents)
		{
			go.SetActive(b);
		}
	}
}
