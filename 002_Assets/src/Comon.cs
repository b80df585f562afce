/*
 * Shared helpers for a MonoBehaviour: skill timing math, kaiju animation loading and small UI
 * utilities. The skill dictionaries build a list of five skill-slot ids for each kaiju from the
 * master tables. Each filled slot is paired with the level stored for that slot and turned into a
 * standby or duration value keyed by skill id. Kaiju loading builds a resource path from the
 * character and variation ids, instantiates the prefab off-screen with its position adjuster
 * disabled, and starts WaitCreate, which swaps in downloaded textures and then enables the
 * adjuster. errorMessage is also the failure callback that LoadMaster hands to the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class Comon : MonoBehaviour
{
    //ガイドリボン
    public long GIDGOZ_CHARACTER_ID = 118;
    public long GIDGOZ_VARIATION_ID = 1;

    /// <summary>
    /// The response string is ignored; only the connection-error template is shown, and its action
    /// moves to scene "6".
    /// </summary>
    public Action<string> errorMessage = (res) => {
        DialogManager.Action ac = () =>
        {
            SceneManager.sceneController.SetNextScene("6");//タイトル画面に戻る
        };
        DialogManager.ShowCommonDialogWithConnectionErrorTemplate(ac);
    };

    /// <summary>
    /// Shown when master data has changed; the single "はい" button moves to scene "6".
    /// </summary>
    public Action updateMessage = () =>
    {
        DialogManager.Action ac = () =>
        {
            SceneManager.sceneController.SetNextScene("6");//タイトル画面に戻る
        };
        DialogManager.ShowCommonDialogOneButton(
            "データの更新があります。",
            "データの更新があるため、アプリトップへ戻ります。",
            ac,
            null,
            true,
            "はい"
        );
    };

    /// <summary>
    /// スキル再使用時間取得
    /// </summary>
    /// <param name="statusMaster"></param>
    /// <param name="skillLevelMaster"></param>
    /// <returns></returns>
    public int GetSkillStandbyTurn(SkillStatusMaster statusMaster, SkillLevelMaster skillLevelMaster)
    {
        // The level value is a percentage cut, and the int cast truncates toward zero. For
        // example, StandbyTurn 10 with level 25 gives 10 - (int)2.5 = 8, and level 0 keeps the
        // base turn.
        return statusMaster.StandbyTurn - (int)(statusMaster.StandbyTurn * (skillLevelMaster.StanbyTurn / 100f));
    }

    /// <summary>
    /// スキル効果時間取得
    /// </summary>
    /// <param name="statusMaster"></param>
    /// <param name="skillLevelMaster"></param>
    /// <returns></returns>
    public int GetSkillDuration(SkillStatusMaster statusMaster, SkillLevelMaster skillLevelMaster)
    {
        // The level value is a percentage bonus on the base duration, truncated by the int cast.
        // For example, Duration 10 with level 25 gives (int)12.5 = 12.
        return (int)(statusMaster.Duration * (1 + skillLevelMaster.Duration / 100f));
    }

    /// <summary>
    /// Dictionary<SkillId, StandbyTurn>の返却
    /// </summary>
    /// <param name="statusDic"></param>
    /// <param name="levelDic"></param>
    /// <param name="skillListMasterDic"></param>
    /// <param name="kaijuMasterDic"></param>
    /// <param name="userKaijus"></param>
    /// <param name="userKaijuSkillLevels"></param>
    /// <returns></returns>
    public Dictionary<long, int> GetSkillStandbyTurnDictionary(
        Dictionary<long, SkillStatusMaster> statusDic,
        Dictionary<string, SkillLevelMaster> levelDic, Dictionary<long, SkillListMaster> skillListMasterDic,
        Dictionary<long, KaijuMaster> kaijuMasterDic, List<UserKaiju> userKaijus, List<UserKaijuSkillLevel> userKaijuSkillLevels)
    {
        // Keyed by skill id, so when two kaiju carry the same skill, the later kaiju in userKaijus
        // overwrites the earlier value.
        var ret = new Dictionary<long, int>();
        var skillIdDictionary = this.GetSkillIdDictionary(skillListMasterDic, kaijuMasterDic, userKaijus);
        foreach (var kaiju in userKaijus)
        {
            // pos goes up for every slot, empty ones included, so it stays equal to the slot
            // index.
            int pos = 0; // スキルスロット位置を指定
            // Each list has exactly five entries in slot order, as built by GetSkillIdList; null
            // entries are empty slots.
            foreach (var skillId in skillIdDictionary[kaiju.KaijuId])
            {
                if (skillId == null) { pos++; continue; }
                // LINQ First throws if no level row has a UserKaijuId equal to this kaiju's
                // KaijuId. The same row is searched again for every filled slot.
                var userKaijuSkillLevel = userKaijuSkillLevels.First(x => x.UserKaijuId == kaiju.KaijuId);
                var currentLevel = this.GetCurrentSkillLevel(userKaijuSkillLevel, pos);

                SkillStatusMaster statusMaster = statusDic[(long)skillId];
                // Level rows are keyed "attribute-level"; for example, attribute 3 at level 2
                // looks up "3-2". A missing key throws KeyNotFoundException.
                ret[(long)skillId] = GetSkillStandbyTurn(statusMaster, levelDic[string.Format("{0}-{1}", statusMaster.SkillAttributeId, currentLevel)]);
                pos++;
            }
        }
        return ret;
    }

    /// <summary>
    /// Dictionary<SkillId, Duration>の返却
    /// </summary>
    /// <param name="statusDic"></param>
    /// <param name="levelDic"></param>
    /// <param name="skillListMasterDic"></param>
    /// <param name="kaijuMasterDic"></param>
    /// <param name="userKaijus"></param>
    /// <param name="userKaijuSkillLevels"></param>
    /// <returns></returns>
    public Dictionary<long, int> GetSkillDurationDictionary(
        Dictionary<long, SkillStatusMaster> statusDic,
        Dictionary<string, SkillLevelMaster> levelDic,
        Dictionary<long, SkillListMaster> skillListMasterDic,
        Dictionary<long, KaijuMaster> kaijuMasterDic, List<UserKaiju> userKaijus, List<UserKaijuSkillLevel> userKaijuSkillLevels)
    {
        // Same walk as GetSkillStandbyTurnDictionary, except each value comes from
        // GetSkillDuration; a later kaiju with the same skill id overwrites the earlier entry.
        var ret = new Dictionary<long, int>();
        var skillIdDictionary = this.GetSkillIdDictionary(skillListMasterDic, kaijuMasterDic, userKaijus);
        foreach (var kaiju in userKaijus)
        {
            // pos goes up for every slot, empty ones included, so it stays equal to the slot
            // index.
            int pos = 0; // スキルスロット位置を指定
            foreach (var skillId in skillIdDictionary[kaiju.KaijuId])
            {
                if (skillId == null) { pos++; continue; }
                var userKaijuSkillLevel = userKaijuSkillLevels.First(x => x.UserKaijuId == kaiju.KaijuId);
                var currentLevel = this.GetCurrentSkillLevel(userKaijuSkillLevel, pos);

                SkillStatusMaster statusMaster = statusDic[(long)skillId];
                ret[(long)skillId] = GetSkillDuration(statusMaster, levelDic[string.Format("{0}-{1}", statusMaster.SkillAttributeId, currentLevel)]);
                pos++;
            }
        }
        return ret;
    }


    /// <summary>
    /// 指定されたスキルスロット位置に対応するスキルレベルの取得
    /// </summary>
    /// <param name="userKaijuSkillLevel"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetCurrentSkillLevel(UserKaijuSkillLevel userKaijuSkillLevel, int pos)
    {
        // Positions 0 to 4 map to Skill0 through Skill4. Any other position returns -1, which
        // would make the level key end in "-1".
        switch (pos)
        {
            case 0:
                return userKaijuSkillLevel.Skill0;
            case 1:
                return userKaijuSkillLevel.Skill1;
            case 2:
                return userKaijuSkillLevel.Skill2;
            case 3:
                return userKaijuSkillLevel.Skill3;
            case 4:
                return userKaijuSkillLevel.Skill4;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 指定されたスキルスロット位置に対応するスキルIdの取得
    /// </summary>
    /// <param name="skillListMaster"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public long? GetSkillId(SkillListMaster skillListMaster, int pos)
    {
        // Same slot mapping as GetCurrentSkillLevel; an out-of-range position returns -1 rather
        // than null.
        switch (pos)
        {
            case 0:
                return skillListMaster.SkillId0;
            case 1:
                return skillListMaster.SkillId1;
            case 2:
                return skillListMaster.SkillId2;
            case 3:
                return skillListMaster.SkillId3;
            case 4:
                return skillListMaster.SkillId4;
            default:
                return -1;
        }
    }

    /// <summary>
    /// SkillListMaster.SkillIdX を List にまとめて返却する
    /// </summary>
    /// <param name="skillListMaster"></param>
    /// <returns></returns>
    public List<long?> GetSkillIdList(SkillListMaster skillListMaster)
    {
        // List index equals slot position, so entry i lines up with GetCurrentSkillLevel(level,
        // i).
        return new List<long?>()
        {
            skillListMaster.SkillId0,
            skillListMaster.SkillId1,
            skillListMaster.SkillId2,
            skillListMaster.SkillId3,
            skillListMaster.SkillId4,
        };
    }

    /// <summary>
    /// otherKaijuから取得した怪獣のスキルID辞書を返す
    /// </summary>
    /// <param name="skillListMasterDic"></param>
    /// <param name="kaijuMasterDic"></param>
    /// <param name="otherKaijuList"></param>
    /// <returns></returns>
    public Dictionary<long, List<long?>> GetSkillIdDictionary(Dictionary<long, SkillListMaster> skillListMasterDic, Dictionary<long, KaijuMaster> kaijuMasterDic, List<UserKaiju> userKaijus)
    {
        var ret = new Dictionary<long, List<long?>>();
        foreach (var uk in userKaijus)
        {
            // Goes from kaiju master to SkillListId to skill list master, and either lookup throws
            // on a missing id. A repeated KaijuId overwrites its own entry.
            ret[uk.KaijuId] = GetSkillIdList(skillListMasterDic[kaijuMasterDic[uk.KaijuId].SkillListId]);
        }
        return ret;
    }

    /// <summary>
    /// 怪獣のアニメ本体を作る
    /// </summary>
    /// <returns></returns>
    public IEnumerator MakeKaijuSsObj(
        List<long> kaijuMasterIds, Dictionary<long, KaijuMaster> allKaijuMasters,
        AssetBundleDownloader downloader, Action<Dictionary<long, GameObject>> onFinish, Action setTextureFinish = null)
    {
        var ret = new Dictionary<long, GameObject>();
        foreach (var kaijuMasterId in kaijuMasterIds)
        {
            string path = GetKaijuPath(kaijuMasterId, allKaijuMasters);
            var req = Resources.LoadAsync(path);
            // Throwing here ends the coroutine at the first id that fails to load, so onFinish is
            // never called.
            if (req == null || req.asset == null)
            {
                throw new Exception("Failed to load " + path);
            }

            yield return req; //ロード待ち

            var SSObj = (GameObject)Instantiate(req.asset);

            // Texture swapping runs in its own coroutine once the download list arrives. This loop
            // does not wait for it, so onFinish is not tied to the textures being in place.
            SceneManager.ComManager.GetDownLoadList(
                (res) =>
                {
                    StartCoroutine(WaitCreate(SSObj, res, downloader));
            });

            // The adjuster starts disabled and the object is parked at local Y 9999 to keep it out
            // of view; WaitCreate enables the adjuster after starting the texture requests.
            var adjuster = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
            ((KaijuPositionAdjuster)adjuster).SSObject = SSObj;
            adjuster.enabled = false;
            SSObj.transform.SetLocalPositionY(9999f);
            // A repeated id instantiates a second object, which replaces the first one in the
            // result.
            ret[kaijuMasterId] = SSObj;
        }
        onFinish(ret);
    }

    /// <summary>
    /// 怪獣のアニメ本体を作る
    /// </summary>
    /// <returns></returns>
    public IEnumerator MakeKaijuSsObj(KaijuMaster kaijuMaster, AssetBundleDownloader downloader, Action<GameObject> onFinish)
    {
        // Single-kaiju form of the loader above, with the same off-screen placement and separate
        // texture swap; onFinish receives the object as soon as it is set up.
        string path = GetKaijuPath(kaijuMaster);
        var req = Resources.LoadAsync(path);
        if (req == null || req.asset == null)
        {
            throw new Exception("Failed to load " + path);
        }

        yield return req; //ロード待ち

        var SSObj = (GameObject)Instantiate(req.asset);

        SceneManager.ComManager.GetDownLoadList(
            (res) => {
                StartCoroutine(WaitCreate(SSObj, res, downloader));
            });

        var adjuster = (KaijuPositionAdjuster)SSObj.AddComponent("KaijuPositionAdjuster");
        ((KaijuPositionAdjuster)adjuster).SSObject = SSObj;
        adjuster.enabled = false;
        SSObj.transform.SetLocalPositionY(9999f);
        onFinish(SSObj);
    }

    public static string GetKaijuPath(long kaijuMasterId, Dictionary<long, KaijuMaster> masters)
    {
        // Fallback name used when the master is not found, so a path is still returned after the
        // error is logged.
        var kaiju_name = 11801L; //debug
        bool isArms = false;
        if (masters == null || !masters.ContainsKey(kaijuMasterId))
        {
            Debug.LogError("kaijuMaster not found in kaijuMasterDicForMission:" + kaijuMasterId);
        }
        else
        {
            var kaijuMaster = masters[kaijuMasterId];
            var cMasterId = kaijuMaster.CharacterMasterId;
            // The name is character id times 100 plus variation. For example, character 118 with
            // variation 1 gives 11801 and the path
            // SsObjects/Kaiju/11801_anime_p/11801_anime_Control.
            kaiju_name = cMasterId * 100 + kaijuMaster.VariationId;
            // Integer division marks character ids 300000 through 309999 as arms, which load from
            // Arms/front instead of Kaiju.
            isArms = (cMasterId / 10000) == 30;
        }
        string folder = isArms ? "Arms/front" : "Kaiju";

        var path = string.Format("SsObjects/{0}/{1}_anime_p/{1}_anime_Control", folder, kaiju_name);
        return path;
    }

    public static string GetKaijuPath(KaijuMaster kaijuMaster)
    {
        // Same rules as the id-based overload, but takes the master directly; a null master is
        // logged and falls back.
        var kaiju_name = 11801L; //debug
        bool isArms = false;
        if (kaijuMaster == null)
        {
            Debug.LogError("kaijuMaster not found in kaijuMasterDicForMission: null");
        }
        else
        {
            var cMasterId = kaijuMaster.CharacterMasterId;
            kaiju_name = cMasterId * 100 + kaijuMaster.VariationId;
            isArms = (cMasterId / 10000) == 30;
        }
        string folder = isArms ? "Arms/front" : "Kaiju";

        var path = string.Format("SsObjects/{0}/{1}_anime_p/{1}_anime_Control", folder, kaiju_name);
        return path;
    }


    // SSロードを待つ
    private IEnumerator WaitCreate(GameObject SSObj, Dictionary<string, DownloadList2Master> downloadList, AssetBundleDownloader downloader)
    {
        // 子階層に .Script_SpriteStudio_PartsRoot.が存在するか（生成完了確認）
        while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
        {
            // Checks once per frame until a PartsRoot component appears anywhere under the object,
            // which marks the prefab as built.
            yield return null;
        }
        
        // BodyテクスチャをDLしたテクスチャef に差し替え
        //ちょっと時間が掛かる（CPU高め）
        var SSObjs = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();
        // Only the first PartsRoot's material table is read.
        var tableMaterial = SSObjs[0].TableMaterial; // ss5.6使用。tableMaterial以外使われてない

        // 同じ画像で複数指定されている場合があるので被りは削る
        var nameList = tableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
        // Each name is a material name with its last four characters removed, and the HashSet
        // drops repeats so each texture is requested once. A material name shorter than four
        // characters would make Remove throw.
        nameList = new HashSet<string>(nameList).ToArray();

        var dlDic = downloadList;
        foreach (var name in nameList)
        {
            // テクスチャ探し
            // イラスト情報が見つからないスキルは穴空きになってしまう
            if (!dlDic.ContainsKey(name))
            {
                // Materials whose name is not in the download list keep their current texture.
                continue;
            }
            var dl = dlDic[name];
            // Several materials can share one stripped name, so the callback assigns the
            // downloaded texture to every match.
            downloader.GetTextureSS(dl, (res) =>
            {
                // ちょっとビミョイな検索してるので怪獣1体ごとにこれやるとロード中表示したくなるかも
                var matTarget = tableMaterial.Where(mat => res.name == mat.name.Remove(mat.name.Length - 4));
                foreach (var mat in matTarget)
                {
                    mat.mainTexture = res;
                }
            });
        }
        // Enabled as soon as the requests are issued; this does not wait for the texture
        // callbacks.
        SSObj.GetComponent<KaijuPositionAdjuster>().enabled = true;
        yield break;
    }

    public void LoadMaster<T>(string tablename) where T : class
    {
        // Because errorMessage is the failure handler, a failed master load shows the
        // connection-error dialog.
        Cache.LoadMaster<T>(tablename, errorMessage);
    }

    public void RestartTweens(GameObject target)
    {
        // The true argument includes tweens on inactive children.
        var hoge = target.GetComponentsInChildren<UITweener>(true);
        foreach (var h in hoge)
        {
            // Resetting before PlayForward restarts each tween from its start, even one that has
            // already finished.
            h.ResetToBeginning();
            h.enabled = true;
            h.PlayForward();
        }

    }

}
