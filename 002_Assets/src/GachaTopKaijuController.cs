/*
 * Shows a gacha-top monster: it builds or reuses a cached SpriteStudio object, fills the name,
 * element, rank, stat and skill panels from master dictionaries, and swaps the background and
 * ground effects. ChengeKaiju is the entry point; it starts SetStatusView and either reuses a
 * cached object or builds one through CreateKaijuSsObject, whose SetSS waits for the textures
 * before calling back. ViewKaiju then switches effects and ViewSSObject plays the attack animation
 * and shows the object once it is still the current monster. IsChange is shared by the waiting
 * coroutines so that a newer switch ends the loops of the older one.
 */
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GachaTopKaijuController : MonoBehaviour
{
    [SerializeField]
    private UILabel kaijuNameLabel;
    [SerializeField]
    private UISprite elementSprite;
    [SerializeField]
    private GameObject[] rankStarObjs;
    [SerializeField]
    private UILabel maxLevelLabel;
    [SerializeField]
    private UILabel atkLabel;
    [SerializeField]
    private UILabel defLabel;
    [SerializeField]
    private UILabel hpLabel;
    [SerializeField]
    private UILabel spdLabel;
    [SerializeField]
    private UILabel skillNameLabel;
    [SerializeField]
    private UILabel skillStandbyTurnLabel;
    [SerializeField]
    private UILabel skillDetailLabel;
    [SerializeField]
    private UITexture skillIconTexture;

    [SerializeField]
    private GameObject nameDispObj;
    [SerializeField]
    private GameObject statusDispObj;
    [SerializeField]
    private GameObject skillDispObj;

    [SerializeField]
    private Transform kaijuParenTransform;
    [SerializeField]
    private GachaController gachaController;
    [SerializeField]
    private UITweener[] kaijuStatusTweeners;
    [SerializeField]
    private GameObject[] bgEffectPrefs;
    [SerializeField]
    private GameObject[] groundEffectObjects;
    [SerializeField]
    private GameObject kaijuLoading;

    /// <summary>
    /// Master dictionaries stay null until CheckMaster's callbacks fill them; SetStatusView waits
    /// on all five.
    /// </summary>
    private Dictionary<string, KaijuLevelMaster> levelMasters;
    private Dictionary<long, SkillListMaster> skillListMsters;
    private Dictionary<long, SkillStatusMaster> skillStatusMasters;
    private Dictionary<string, SkillLevelMaster> skillLevelMasters;
    private Dictionary<string, CharacterMaster> characterMasters;
    private SsObjectManager ssObjectManager;

    /// <summary>
    /// Object that ViewSSObject compares against, so a view started for an older monster does not
    /// show it over the current one.
    /// </summary>
    private GameObject currentSSKaiju;
    private GameObject currentBgEffect;
    private GameObject currentGroundEffect;
    private KaijuMaster currentKaijuMaster;
    /// <summary>
    /// Held true for two frames by ChengeKaiju; the texture and creation wait loops exit when they
    /// see it.
    /// </summary>
    private bool IsChange;

    /// <summary>
    /// Creates the cache on first access, so callers always get a manager.
    /// </summary>
    private SsObjectManager GetSsManager
    {
        get { return ssObjectManager != null ? ssObjectManager : ssObjectManager = new SsObjectManager(); }
    }

    public void Start()
    {
    }

    /// <summary>
    /// Builds the object through the shared scene component, caches it under kaijuParenTransform,
    /// then lets SetSS wait for its textures before onFinish runs.
    /// </summary>
    public void CreateKaijuSsObject(KaijuMaster kaijuMaster, Action onFinish)
    {
        var comonComponent = SceneManager.sceneManager.Comon;
        var downloader = GetComponentInParent<AssetBundleDownloader>();

        StartCoroutine(
            comonComponent.MakeKaijuSsObj(kaijuMaster, downloader, (kaiju) =>
            {
                GetSsManager.CacheSsObject(kaijuMaster, kaiju, kaijuParenTransform);
                StartCoroutine(SetSS(kaijuMaster, onFinish));
            }
        ));
    }

    /// <summary>
    /// Waits for the parts root, then for every material to have a texture; marks the cache entry
    /// loaded, hides the object behind the loading indicator and calls onFnish, which does not run
    /// if the entry is missing or a switch interrupts the texture wait.
    /// </summary>
    private IEnumerator SetSS(KaijuMaster kaijuMaster, Action onFnish)
    {
        var ssItem = GetSsManager.GetKaiju(kaijuMaster);

        if (ssItem == null) yield break;

        // ロード開始
        var ss = ssItem.SsObject;
        ss.transform.localScale = Vector3.one;

        var root = ss.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
        while (root == null)
        {
            root = ss.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
            yield return null;
        }

        var table = root.TableMaterial;
        while (!CheckSetTexture(table))
        {
            if (IsChange) yield break;
            yield return null;
        }

        ssItem.IsTexLoaded = true;

        currentSSKaiju = ss;

        if (currentSSKaiju == null) yield break;

        kaijuLoading.SetActive(true);
        currentSSKaiju.SetActive(false);

        onFnish();
    }

    /// <summary>
    /// Both effect arrays are indexed by the same effectId.
    /// </summary>
    public void ViewKaiju(KaijuMaster kaijuMaster, int effectId, bool isNormalGacha)
    {
        currentBgEffect = ChangeEffect(currentBgEffect, bgEffectPrefs, effectId, isNormalGacha);
        currentGroundEffect = ChangeEffect(currentGroundEffect, groundEffectObjects, effectId, isNormalGacha);

        StartCoroutine(ViewSSObject(kaijuMaster));
    }

    /// <summary>
    /// Hides the previous effect and shows the one for effectId, using index effectId - 1. A result
    /// of 0 or below becomes 1 for the normal gacha and 0 otherwise: effectId 1 gives index 1 in
    /// the normal gacha and 0 in the other, while effectId 3 gives 2 in either.
    /// </summary>
    private GameObject ChangeEffect(GameObject currentEffect, GameObject[] allEffect, int effectId, bool isNormalGacha)
    {
        if (currentEffect != null)
        {
            currentEffect.SetActive(false);
        }

        int index = effectId - 1;
        if (isNormalGacha && index <= 0)
        {
            index = 1;
        }
        else if (!isNormalGacha && index <= 0)
        {
            index = 0;
        }

        currentEffect = allEffect[index];
        currentEffect.SetActive(true);

        return currentEffect;
    }

    /// <summary>
    /// Uses only the first skill slot; with no SkillId0 the skill panel is hidden.
    /// </summary>
    private IEnumerator SetSkillView(KaijuMaster kaijuMaster)
    {
        var sslMaster = skillListMsters[kaijuMaster.SkillListId];
        if (sslMaster.SkillId0 != null)
        {
            var ssMaster = skillStatusMasters[(long)sslMaster.SkillId0];
            // Skill level rows are keyed "attribute-level", and level 1 is always used here, e.g.
            // attribute 7 gives "7-1".
            var slKey = string.Format("{0}-1", ssMaster.SkillAttributeId);
            var sslvMaster = skillLevelMasters[slKey];
            var turn = SceneManager.sceneManager.Comon.GetSkillStandbyTurn(ssMaster, sslvMaster);
            skillNameLabel.text = sslMaster.SkillName0;
            skillDetailLabel.text = sslMaster.SkillDetail0;
            skillStandbyTurnLabel.text = string.Format("{0}ターンで発動可能", turn);

            Texture2D atlas = null;
            Dictionary<string, Rect> uvMap = null;
            var textureName = string.Format("skill_{0}", sslMaster.SkillIconFileName0);
            // Polls each frame until the controller's atlas and UV map exist and the map holds
            // this icon.
            while (atlas == null || uvMap == null || !uvMap.ContainsKey(textureName))
            {
                atlas = gachaController.skillIconAtlas;
                uvMap = gachaController.skillIconUvMap;
                yield return null;
            }

            skillIconTexture.mainTexture = atlas;
            skillIconTexture.uvRect = uvMap[textureName];
            skillDispObj.SetActive(true);
        }
        else
        {
            skillDispObj.SetActive(false);
        }
    }

    /// <summary>
    /// Requests any missing master dictionaries, then waits until all are set before reading them.
    /// </summary>
    private IEnumerator SetStatusView(KaijuMaster kaijuMaster)
    {
        CheckMaster();
        while (levelMasters == null || skillLevelMasters == null || skillStatusMasters == null || skillListMsters == null || characterMasters == null)
        {
            yield return null;
        }

        currentKaijuMaster = kaijuMaster;

        // 猛獣レベルパラメーター取得
        string lKey = string.Format("{0}-{1}", kaijuMaster.AttributeId, kaijuMaster.MaxLevel);
        KaijuLevelMaster lvMstr = levelMasters[lKey];

        string cKey = string.Format("{0}-{1}", kaijuMaster.CharacterMasterId, kaijuMaster.VariationId);
        CharacterMaster cMaster = characterMasters[cKey];
        kaijuNameLabel.text = cMaster.CharacterName;

        // エレメントセット
        elementSprite.spriteName = GetElementIconName(kaijuMaster.ElementId);

        // Hides every star, then shows the first Rank of them.
        foreach (GameObject star in rankStarObjs)
        {
            star.SetActive(false);
        }
        for (int i = 0; i < kaijuMaster.Rank; i++)
        {
            rankStarObjs[i].SetActive(true);
        }
        maxLevelLabel.text = kaijuMaster.MaxLevel.ToString();

        // Level rows hold per-mille multipliers: base attack 2000 with a row value of 1500 shows
        // (int)(2000 * 1.5) = 3000. Speed is shown without scaling.
        atkLabel.text = string.Format("{0}", (int)(kaijuMaster.Attack * (lvMstr.Attack / 1000f)));
        defLabel.text = string.Format("{0}", (int)(kaijuMaster.Defense * (lvMstr.Defense / 1000f)));
        hpLabel.text = string.Format("{0}", (int)(kaijuMaster.Hp * (lvMstr.Hp / 1000f)));
        spdLabel.text = kaijuMaster.Speed.ToString();

        StartCoroutine(SetSkillView(kaijuMaster));

        // The status tweens restart here even though the skill panel may still be waiting for its
        // icon.
        StartKaijuStatusTweens();
    }

    private IEnumerator ViewSSObject(KaijuMaster kaijuMaster)
    {
        var ssItem = GetSsManager.GetKaiju(kaijuMaster);
        // A monster still being built is shown by its own switch once creation finishes.
        if (ssItem == null) yield break;

        // ロード開始
        var ss = ssItem.SsObject;

        // Includes inactive children, since the cached object may be hidden.
        var roots = ss.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>(true);
        while (roots == null || roots.Length <= 0)
        {
            roots = ss.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>(true);
            yield return null;
        }

        var root = roots[0];
        var atkIndex = root.AnimationGetIndexNo("attack_sp1");
        // When the animation ends, the callback switches the root to the "0stand" animation.
        root.FunctionPlayEnd = control =>
        // センターオンクリックと同じ戻るアニメーション処理
        {
            var setupIndex = root.AnimationGetIndexNo("0stand");
            root.AnimationPlay(
                setupIndex,
                0,
                -1,
                0f,
                Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE,
                string.Empty,
                int.MinValue,
                string.Empty,
                int.MaxValue);
            return true;

        };

        // Starts the "attack_sp1" animation before the textures are checked, so it is already
        // running when the object appears.
        root.AnimationPlay(atkIndex,
                           1,
                           -1,
                           0f,
                           Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE,
                           string.Empty,
                           int.MinValue,
                           string.Empty,
                           int.MaxValue);

        // Entries created outside SetSS, or reused before loading finished, are checked here until
        // every material has a texture.
        while (!ssItem.IsTexLoaded)
        {
            var table = root.TableMaterial;
            ssItem.IsTexLoaded = CheckSetTexture(table);
            yield return null;
        }

        // GetSsManager at the top has already created the manager, so the field is set here. Every
        // cached object is hidden before the current one is shown again.
        ssObjectManager.AllKaijuActive(false);
        kaijuLoading.SetActive(true);
        // A newer switch may have changed the current object or master during the waits; in that
        // case this view restarts for the current master instead of showing this one.
        if (currentSSKaiju.name == ss.name && currentKaijuMaster.KaijuMasterId == kaijuMaster.KaijuMasterId)
        {
            currentSSKaiju.SetActive(true);
            kaijuLoading.SetActive(false);
        }
        else
        {
            StartCoroutine(ViewSSObject(currentKaijuMaster));
            yield break;
        }

        // ロード後に初期ポジションを設定
        ss.transform.localPosition = new Vector3(115f, 30f);
    }

    /// <summary>
    /// Returns true for an empty material array, since All is true on no elements.
    /// </summary>
    private bool CheckSetTexture(UnityEngine.Material[] tableMaterial)
    {
        return tableMaterial.All(x => x.mainTexture != null);
    }

    /// <summary>
    /// Each request only assigns its dictionary through a callback, so the fields may stay null
    /// until those callbacks run.
    /// </summary>
    private void CheckMaster()
    {
        if (levelMasters == null)
        {
            SceneManager.sceneManager.CacheMaster.GetKaijuLevelMasterDictionary(
                levels => levelMasters = levels);
        }

        if (skillListMsters == null)
        {
            SceneManager.sceneManager.CacheMaster.GetSkillListMasterDictionary(
                (lists) => skillListMsters = lists);
        }

        if (skillStatusMasters == null)
        {
            SceneManager.sceneManager.CacheMaster.GetSkillStatusMasterDictionary(
                (statuses) => skillStatusMasters = statuses);
        }

        if (skillLevelMasters == null)
        {
            SceneManager.sceneManager.CacheMaster.GetSkillLevelMasterDictionary(
                (skillLevels) => skillLevelMasters = skillLevels);
        }

        if (characterMasters == null)
        {
            SceneManager.sceneManager.CacheMaster.GetCharacterMasterDictionary(
                (characters) => characterMasters = characters);
        }
    }

    /// <summary>
    /// The two yielded frames let loops from a previous switch see IsChange and stop before it is
    /// cleared.
    /// </summary>
    public IEnumerator ChengeKaiju(KaijuMaster kaijuMaster, int effectId, bool isNormalGacha)
    {
        IsChange = true;

        yield return null;
        yield return null;

        IsChange = false;

        StartCoroutine(SetStatusView(kaijuMaster));

        // Hides the previous object while the next one loads.
        if (currentSSKaiju != null)
        {
            // ビューは切り替え時に無効化
            kaijuLoading.SetActive(true);
            currentSSKaiju.SetActive(false);
        }

        if (GetSsManager.CheckCacheKaiju(kaijuMaster))
        {
            var item = GetSsManager.GetKaiju(kaijuMaster);
            // A cached object whose textures never finished is destroyed and rebuilt rather than
            // reused.
            if (!item.IsTexLoaded)
            {
                GetSsManager.RemoveKaiju(kaijuMaster);
                bool fin = false;
                CreateKaijuSsObject(kaijuMaster, () => fin = true);
                while (!fin)
                {
                    if (IsChange) yield break;
                    yield return null;
                }
                ViewKaiju(kaijuMaster, effectId, isNormalGacha);
            }
            else
            {
                currentSSKaiju = item.SsObject;
                ViewKaiju(kaijuMaster, effectId, isNormalGacha);
            }
        }
        else
        {
            bool fin = false;
            CreateKaijuSsObject(kaijuMaster, () => fin = true);
            while (!fin)
            {
                if (IsChange) yield break;
                yield return null;
            }
            ViewKaiju(kaijuMaster, effectId, isNormalGacha);
        }
    }

    /// <summary>
    /// Rewinds and replays each status tween so the panel animates on every switch.
    /// </summary>
    private void StartKaijuStatusTweens()
    {
        foreach (var tween in kaijuStatusTweeners)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }
    }

    /// <summary>
    /// Maps element ids 1 to 5 to sprite names; any other id yields an empty name.
    /// </summary>
    private string GetElementIconName(int element)
    {
        switch (element)
        {
            case 1:
                return "brutal";
            case 2:
                return "discreet";
            case 3:
                return "artful";
            case 4:
                return "wild";
            case 5:
                return "noble";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Cache entry for one built object; ReferredTime drives eviction in SsObjectManager.
    /// </summary>
    private class SsObjectItem
    {
        public bool IsTexLoaded;

        public KaijuMaster KaijuMaster;

        // Ssアニメーション情報
        public GameObject SsObject;

        // 最終参照時間
        public DateTime ReferredTime;

        public SsObjectItem(KaijuMaster kaijuMaster, GameObject kaiju, DateTime now)
        {
            KaijuMaster = kaijuMaster;
            SsObject = kaiju;
            ReferredTime = now;
        }

        public void RemoveItems()
        {
            Destroy(SsObject);
        }

        /// <summary>
        /// Matches by character and variation, so different KaijuMasterIds with the same pair share
        /// one entry.
        /// </summary>
        public bool CheckId(KaijuMaster master)
        {
            return KaijuMaster.CharacterMasterId == master.CharacterMasterId
                && KaijuMaster.VariationId == master.VariationId;
        }
    }

    /// <summary>
    /// Holds up to ten built objects and evicts the least recently referred one.
    /// </summary>
    private class SsObjectManager
    {
        // 開放おすすめ猛獣リスト
        private List<SsObjectItem> recommendKaijuItem;

        public SsObjectManager()
        {
            recommendKaijuItem = new List<SsObjectItem>();
        }

        public void CacheSsObject(KaijuMaster kaijuMaster, GameObject kaiju, Transform p)
        {
            // At ten entries, the one with the smallest ReferredTime is destroyed and dropped
            // before adding.
            if (recommendKaijuItem.Count >= 10)
            {
                SsObjectItem oldest = null;
                foreach (var data in recommendKaijuItem)
                {
                    if (oldest == null) oldest = data;
                    if (oldest.ReferredTime > data.ReferredTime) oldest = data;
                }
                oldest.RemoveItems();
                recommendKaijuItem.Remove(oldest);
            }
            recommendKaijuItem.Add(new SsObjectItem(kaijuMaster, kaiju, DateTime.Now));

            SetKaiju(kaijuMaster, p);
        }

        public void RemoveKaiju(KaijuMaster kaijuMaster)
        {
            if (recommendKaijuItem == null || !recommendKaijuItem.Any(x => x.CheckId(kaijuMaster))) return;

            var old = recommendKaijuItem.First(x => x.CheckId(kaijuMaster));
            old.RemoveItems();
            recommendKaijuItem.Remove(old);
        }

        /// <summary>
        /// Reading an entry refreshes its ReferredTime, which keeps recently viewed monsters from
        /// eviction.
        /// </summary>
        public SsObjectItem GetKaiju(KaijuMaster kaijuMaster)
        {
            if (recommendKaijuItem == null || !recommendKaijuItem.Any(x => x.CheckId(kaijuMaster))) return null;

            var old = recommendKaijuItem.First(x => x.CheckId(kaijuMaster));
            old.ReferredTime = DateTime.Now;

            return old;
        }

        public bool CheckCacheKaiju(KaijuMaster kaijuMaster)
        {
            return recommendKaijuItem != null && recommendKaijuItem.Any(x => x.CheckId(kaijuMaster));
        }

        public void AllKaijuActive(bool b)
        {
            foreach (var item in recommendKaijuItem)
            {
                item.SsObject.SetActive(b);
            }
        }

        /// <summary>
        /// Reparents the first matching entry's object under the given transform.
        /// </summary>
        private void SetKaiju(KaijuMaster kaijuMaster, Transform p)
        {
            var kaiju = GetKaiju(kaijuMaster).SsObject;
            kaiju.transform.parent = p;
        }
    }
}
