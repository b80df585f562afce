/*
 * Runs a mission-clear presentation whose steps are public methods, each switching on a group of
 * objects, starting a tween or playing a sound. CreateLeaderkaiju loads and places the leader
 * monster, then asks for the download list. With that list it starts WaitCreate, which applies
 * downloaded textures and queues animations, and GetKaijuVoice, which records the voice name.
 * StartArrowAndMonsterAnimation drives an iTween from 0 to 1 whose values reach the arrow through
 * fillValue and Update, and which ends by calling StartNextMarkAnimation.
 * StartMonsterMoveAnimation depends on sSMonster and voiceFileName, so it needs the download-list
 * callback and WaitCreate to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class MissionClearAnimation : MonoBehaviour
{
    public Script_SpriteStudio_PartsRoot MissionClearBGRoot;
    [SerializeField]
    private Shake shake;
    [SerializeField]
    private UISprite arrow;
    [SerializeField]
    private GameObject nextText;
    [SerializeField]
    private GameObject nextMark;
    [SerializeField]
    private GameObject[] pointObjects;
    [SerializeField]
    private GameObject[] otherObjects;
    [SerializeField]
    private float fillTime;
    [SerializeField]
    private float fillDelay;
    [SerializeField]
    private GameObject[] clearShines;
    [SerializeField]
    private AnimationCurve loopCurve;
    [SerializeField]
    private GameObject bgLayerObject;
    [SerializeField]
    private GameObject defaultLayerObject;
    [SerializeField]
    private UIButton button;
    [SerializeField]
    private UILabel pointName;
    [SerializeField]
    private GameObject guiObjectsParent;

    /// <summary>
    /// Set by GetKaijuVoice and read by PlayLeaderKaijuVoice, so it stays empty until the download
    /// list has arrived.
    /// </summary>
    private string voiceFileName = string.Empty;

    /// <summary>
    /// Written by SetValueFill from the iTween update and copied into the arrow's fill every frame
    /// by Update.
    /// </summary>
    private float fillValue;

    /// <summary>
    /// Stays null until WaitCreate finds the instantiated monster; StartMonsterMoveAnimation
    /// dereferences it.
    /// </summary>
    private Script_SpriteStudio_PartsRoot sSMonster;

    // Use this for initialization
    public void Start()
    {
        
    }

    public void StartAnimations()
    {
        // Invoke finds the method by its string name, so renaming PlayTextAnimSE silently stops
        // the sound after the 1.9 second delay.
        Invoke("PlayTextAnimSE", 1.9f);
        guiObjectsParent.SetActive(true);
        bgLayerObject.SetActive(true);
        defaultLayerObject.SetActive(true);
    }

    private void PlayTextAnimSE()
    {
        SoundManager.Instance.PlaySE("30009", null);
    }

    // Update is called once per frame
    public void Update()
    {
        arrow.fillAmount = fillValue;
    }

    public void ActivateButton()
    {
        button.enabled = true;
    }

    // 演出開始
    public void StartShakeAndFadeIn()
    {
        shake.enabled = true;

        if (otherObjects == null || otherObjects.Length == 0)
        {
            return;
        }


    }


    public void StartOtherObjectsAnimation()
    {
        foreach (var otherObject in otherObjects)
        {
            otherObject.SetActive(true);
        }
    }

    /// <summary>
    /// The caller has to iterate this enumerator for the load to be yielded and the monster built.
    /// The negative x scale mirrors the sprite, and the monster starts at x -400, left of where
    /// WaitCreate's tween ends.
    /// </summary>
    public IEnumerator<ResourceRequest> CreateLeaderkaiju(long kaijuMasterId, long characterMasterId, Dictionary<long, KaijuMaster> kaijuMasters)
    {
        string path = MonsterController.GetKaijuPath(kaijuMasterId, kaijuMasters);

        var req = Resources.LoadAsync(path);
        if(req == null || req.asset == null)
        {
            throw new Exception("Failed to load " + path);
        }

        yield return req;
        var SSObj = (GameObject)Instantiate(req.asset);
        SSObj.transform.parent = defaultLayerObject.transform.parent;
        SSObj.transform.localScale = new Vector3(-1.6f, 1.6f, 1f);
        SSObj.transform.localPosition = new Vector3(-400f, -190f, -1900f);
        // Texture and voice lookups both need the download list, so they run inside its callback
        // rather than straight after instantiation.
        SceneManager.ComManager.GetDownLoadList(delegate (Dictionary<string, DownloadList2Master> res)
        {
            StartCoroutine(WaitCreate(SSObj, res));
            this.GetKaijuVoice(characterMasterId, res);
        });

        yield break;
    }

    private void GetKaijuVoice(long characterId, Dictionary<string, DownloadList2Master> downloadList)
    {
        // The integer overload of Random.Range excludes its upper bound, so this is always 1;
        // character 12 gives key "12_1".
        var voiceNum = UnityEngine.Random.Range(1, 2);	// ボイスはひとまず"キャラクターID_1"

        var key = voiceFileName = string.Format("{0}_{1}", characterId, voiceNum);

        DownloadList2Master dl = downloadList.ContainsKey(key) ? downloadList[key] : null;

        if (dl == null)
        {
            // 対象のキャラクターボイス（IDなど）が異なる場合があるため例外時の対応を行う
            throw new NullReferenceException(string.Format("downloadList doesn't have {0}", key));
        }

        // Relies on an AssetBundleDownloader on this object or one of its parents.
        var ssObj = GetComponentInParent<AssetBundleDownloader>();
        ssObj.GetAudio(dl.DlcId, dl.DlcVersion, dl.FileType, null);
    }


    private IEnumerator<GameObject> WaitCreate(GameObject SSObj, Dictionary<string, DownloadList2Master> downloadList)
    {

        // Waits one frame at a time until the prefab exposes a parts root.
        while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
        {
            yield return null;
        }


        Script_SpriteStudio_PartsRoot[] t = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();


        this.sSMonster = t[0];

        Material[] TableMaterial = t[0].TableMaterial;
        // Strips the last four characters of each material name to get the download key, e.g.
        // "abcd1234" becomes "abcd". Duplicates are then removed so each texture is requested only
        // once.
        string[] nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        nameList = new HashSet<string>(nameList).ToArray();

        var ssObj = GetComponentInParent<AssetBundleDownloader>();
        var dlDic = downloadList;

        foreach (var n in nameList)
        {
            if (dlDic.ContainsKey(n))
            {
                var dl = dlDic[n];
                ssObj.GetTextureSS(dl, delegate (Texture res)
                {
                    // One texture can serve several materials, so every material whose trimmed
                    // name matches the texture name receives it.
                    foreach (var mate in TableMaterial)
                    {
                        if (res.name == mate.name.Remove(mate.name.Length - 4))
                        {
                            mate.mainTexture = res;
                        }
                    }
                });
            }
        }

        // Hidden here until StartMonsterMoveAnimation activates the parent of sSMonster.
        SSObj.SetActive(false);

        // Moves the monster from its spawn position at x -400 to x -163, keeping y and z.
        TweenPosition tween = (TweenPosition)SSObj.AddComponent("TweenPosition");
        tween.from = SSObj.transform.localPosition;
        tween.to = new Vector3(-163f, -190f, -1900f);
        tween.ignoreTimeScale = false;

        // Plays "attack_sp1" once, and the end callback then switches to "0stand".
        // StartMonsterMoveAnimation later replaces this callback.
        int spIdx = t[0].AnimationGetIndexNo("attack_sp1");
        t[0].AnimationPlay(spIdx, 1, -1, 0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
        t[0].FunctionPlayEnd = delegate (GameObject o)
        {
            int idx = t[0].AnimationGetIndexNo("0stand");
            t[0].AnimationPlay(idx, 0, -1, 0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
            return true;
        };
    }

    public void StartArrowAndMonsterAnimation()
    {
        // iTween calls SetValueFill and StartNextMarkAnimation by their string names each update
        // and on completion, so those methods must keep their names and public signatures. The
        // fill runs from 0 to 1 over fillTime after fillDelay.
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            0,
            "to",
            1,
            "time",
            fillTime,
            "delay",
            fillDelay,
            "easeType",
            iTween.EaseType.easeOutQuart,
            "onupdate",
            "SetValueFill",
            "oncompletetarget",
            base.gameObject,
            "oncomplete",
            "StartNextMarkAnimation"
        }));
    }

    public void SetValueFill(float value)
    {
        fillValue = value;
    }

    /// <summary>
    /// Nextマーク演出Start
    /// 矢印の先端からNextが飛び出してくる演出
    /// </summary>
    public void StartNextMarkAnimation()
    {
        nextMark.SetActive(true);
        nextText.SetActive(true);
    }

    public void StartNextTextAnimation()
    {
        nextText.SetActive(true);
    }

    public void StartShineAnimation()
    {
        foreach (var child in clearShines)
        {
            child.SetActive(true);
        }

        foreach (var child in pointObjects)
        {
            child.SetActive(true);
        }
    }

    public void StartMonsterMoveAnimation()
    {
        // Uses voiceFileName, so it has to run after GetKaijuVoice; if it runs earlier, the name
        // is empty.
        PlayLeaderKaijuVoice();

        sSMonster.transform.parent.gameObject.SetActive(true);
        int idx = sSMonster.AnimationGetIndexNo("0stand");

        // Replaces the end callback set in WaitCreate, so later cycles replay "0stand" with these
        // arguments.
        sSMonster.FunctionPlayEnd = delegate (GameObject sSObj)
        {
            this.sSMonster.AnimationPlay(idx, 0, 0, 0f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
            return true;
        };
        StartOtherObjectsAnimation();
    }

   private void PlayLeaderKaijuVoice()
    {
        SoundManager.Instance.PlaySE(voiceFileName, () =>
        {
            // The callback given to PlaySE only logs the voice name.
            Debug.Log(string.Format("{0} notFound", voiceFileName));
        });
    }

    public void ChangeShineAnimation()
    {
        foreach (var child in clearShines)
        {
            var tween = child.GetComponent<TweenAlpha>();
            // The delay adds up: calling this twice adds 4 seconds to each shine's delay.
            tween.delay += 2f;
            tween.duration = 3.75f;
            tween.animationCurve = loopCurve;
            tween.style = UITweener.Style.Loop;
            // Resetting the factor restarts each tween from the beginning of the loop curve.
            tween.tweenFactor = 0f;
            tween.PlayForward();
        }
    }

    public void SetPointName(string name)
    {
        pointName.text = name;
    }
}
