/*
 * Shows a SpriteStudio kaiju animation under a chosen parent and fills its material textures from
 * asset bundles listed in the download list master. Start runs LoadMaster, which polls the cache
 * each frame and stores the list once it is ready. SetKaijuSS parks this object under
 * defaultParent, and builds a new animation through GetKaijuSS only when the kaiju id changes;
 * otherwise it just updates the aura and moves back under lastParent. GetKaijuSS loads a prefab
 * from the path GetKaijuPath builds, falling back to GetKaijuSSDefault. It then starts WaitCreate,
 * which requests the textures and enables the KaijuPositionAdjuster once one arrives.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client;

public class DrawSSKaiju : MonoBehaviour
{
	public Transform defaultParent;
	public GameObject loadingObj;
	public GameObject[] awakenAuras;
	private GameObject ssObject;
	private DownloadList2Master[] downloadListMasterList;
	/// <summary>
	/// These remembered values let SetKaijuSS skip a rebuild when the same kaiju id is shown again.
	/// </summary>
	KaijuMaster lastKaijuMaster;
	bool lastIsAwakeKaiju;
	Transform lastParent;

	public void Start()
	{
		StartCoroutine(LoadMaster());
	}

	private IEnumerator LoadMaster()
	{
		SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");

		// Polling continues after an error: the error flag is reset, and the dialog's button sends
		// the player to scene "6".
		while (!Cache.IsPrepared("download_list_2_master"))
		{
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.AllDisableLoading();
				DialogManager.ShowCommonDialogOneButton(
					"エラー",
					"通信エラーが発生しました。\nトップページに戻ります。",
					() =>
					{
						SceneManager.sceneController.AllDisableLoading();
						SceneManager.sceneController.SetNextScene("6");
					},
					null,
					true,
					"はい");
			}
			yield return null;
		}

		// WaitCreate keeps waiting until this field is no longer null.
		downloadListMasterList = Cache.GetMaster<DownloadList2Master>("download_list_2_master");
	}

	public void Update()
	{
	}

	public void SetKaijuSS(Transform parent, KaijuMaster km, bool isAwaken = false)
	{
		transform.SetParent(defaultParent, false);
		lastParent = parent;
		if (lastKaijuMaster == null || lastKaijuMaster.KaijuMasterId != km.KaijuMasterId)
		{
			if (ssObject != null)
			{
				Destroy(ssObject);
				ssObject = null;
				// The old animation is destroyed first so that the assets it used can be unloaded
				// here.
				Resources.UnloadUnusedAssets();
			}

			lastKaijuMaster = km;
			lastIsAwakeKaiju = isAwaken;
			ssObject = GetKaijuSS();
			return;
		}
		else
		{
			// With the same kaiju only the aura is toggled, and SelectAura expects awakenAuras to
			// hold at least two entries.
			if (lastIsAwakeKaiju != isAwaken)
			{
				lastIsAwakeKaiju = isAwaken;
				SelectAura(isAwaken);
			}

			transform.SetParent(lastParent, false);
		}
	}

	private GameObject GetKaijuSS()
	{
		if (lastKaijuMaster == null)
		{
			transform.SetParent(lastParent, false);
			return GetKaijuSSDefault();
		}

		string ssPath = GetKaijuPath();

		ResourceRequest req = Resources.LoadAsync(ssPath);
		if (req == null || req.asset == null)
		{
			transform.SetParent(lastParent, false);
			return GetKaijuSSDefault();
		}

		GameObject SSObject = (GameObject)Instantiate(req.asset);
		if (SSObject == null)
		{
			transform.SetParent(lastParent, false);
			return GetKaijuSSDefault();
		}

		SSObject.transform.parent = transform;
		// The object starts at y = -9999, far from the visible area, while its textures load and
		// its adjuster stays disabled.
		SSObject.transform.localPosition = new Vector3(0f, -9999f, 0f);
		MonsterController.SetKaijuScale(SSObject, lastKaijuMaster.Size);

		StartCoroutine(WaitCreate(SSObject));
		KaijuPositionAdjuster script = SSObject.AddComponent<KaijuPositionAdjuster>();
		script.SSObject = SSObject;
		script.KaijuParent = gameObject;
		script.enabled = false;
		// Without aura objects, AwakenAura is left unset.
		if (awakenAuras == null) return SSObject;

		script.AwakenAura = SelectAura(lastIsAwakeKaiju);
		return SSObject;
	}

	private string GetKaijuPath()
	{
		string path = string.Empty;
		string rootPath = "SsObjects/Kaiju/";
		string frontPath = "_anime_p/";
		string controlPath = "_anime_Control";
		int defaultNum = 11801;

		if (lastKaijuMaster != null)
		{
			long CharacterMasterId = lastKaijuMaster.CharacterMasterId;
			long VariationId = lastKaijuMaster.VariationId;
			string variationString = string.Format("{0:D2}", VariationId);
			// Ids whose value divided by 10000 is 30 use the Arms folder. For example, id 300123
			// with variation 5 gives
			// "SsObjects/Arms/front/30012305_anime_p/30012305_anime_Control". Id 11801 with
			// variation 2 gives "SsObjects/Kaiju/1180102_anime_p/1180102_anime_Control".
			bool isKaiju = CharacterMasterId / 10000 == 30;
			string frontbackPath = isKaiju ? "front/" : "back/";
			rootPath = isKaiju ? "SsObjects/Arms/" + frontbackPath : rootPath;

			path = rootPath + CharacterMasterId.ToString() + variationString + frontPath + CharacterMasterId.ToString() + variationString + controlPath;
		}
		else
		{
			path = rootPath + defaultNum.ToString() + frontPath + defaultNum.ToString() + controlPath;
		}

		return path;
	}

	private IEnumerator WaitCreate(GameObject SSObj)
	{
		// The coroutine needs both the download list and the SpriteStudio parts root before it can
		// match any textures.
		while (downloadListMasterList == null || SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
		{
			yield return null;
		}

		transform.SetParent(lastParent, false);
		loadingObj.SetActive(true);

		// Instantiate adds a "(Clone)" suffix to the name, so Contains is used here; for this
		// object the loading indicator is hidden and the adjuster is enabled right away.
		if (SSObj.name.Contains("11801_anime_Control"))
		{
			loadingObj.SetActive(false);
			KaijuPositionAdjuster adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
			adjust.enabled = true;
		}

		var prclList = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();
		var TableMaterial = prclList[0].TableMaterial;

		// Each material name loses its last four characters and duplicates are removed, so each
		// texture is requested only once. For example, "body_mat" becomes "body".
		var nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();
		nameList = new HashSet<string>(nameList).ToArray();

		var at = base.GetComponentInParent<AssetBundleDownloader>();

		// Each DlcId must be unique, since ToDictionary throws on a duplicate key.
		var dlDic = downloadListMasterList.ToDictionary(x => x.DlcId, x => x);

		foreach (var tex in nameList)
		{
			if (dlDic.ContainsKey(tex))
			{
				var dl = dlDic[tex];
				// The callback sets the texture on every material whose trimmed name matches. If
				// no name is found in dlDic, the loading indicator stays on and the adjuster stays
				// disabled.
				at.GetTextureSS(dl, res =>
				{
					for (int i = 0; i < TableMaterial.Length; ++i)
					{
						if (res.name == TableMaterial[i].name.Remove(TableMaterial[i].name.Length - 4))
						{
							TableMaterial[i].mainTexture = res;
						}
					}
					loadingObj.SetActive(false);
					KaijuPositionAdjuster adjust = SSObj.GetComponentsInChildren<KaijuPositionAdjuster>(true)[0];
					adjust.enabled = true;
				});
			}
		}
	}

	private GameObject GetKaijuSSDefault()
	{
		Debug.Log("default kaiju ss data");
		string defaultKaijuNum = "11801";
		string ssPath = "SsObjects/Kaiju/" + defaultKaijuNum + "_anime_p/" + defaultKaijuNum + "_anime_Control";

		ResourceRequest req = Resources.LoadAsync(ssPath);
		// On failure this returns null, so ssObject stays null.
		if (req == null || req.asset == null) return null;

		GameObject SSObject = (GameObject)Instantiate(req.asset);
		// Unlike GetKaijuSS, this method applies no offset or scaling and starts no WaitCreate,
		// and the added adjuster stays enabled.
		SSObject.transform.parent = transform;

		KaijuPositionAdjuster script = SSObject.AddComponent<KaijuPositionAdjuster>();
		script.SSObject = SSObject;
		script.KaijuParent = gameObject;

		return SSObject;
	}

	public GameObject SelectAura(bool isAwaken)
	{
		// Size 3 uses awakenAuras[0] and every other size uses awakenAuras[1]. The unused aura is
		// always turned off, and the chosen aura is returned whether it is active or not.
		if (lastKaijuMaster.Size == 3)//大型時
		{
			awakenAuras[1].SetActive(false);
			if (isAwaken)
			{
				awakenAuras[0].SetActive(true);
			}
			else
			{
				awakenAuras[0].SetActive(false);
			}
			return awakenAuras[0];
		}
		else
		{
			awakenAuras[0].SetActive(false);
			if (isAwaken)
			{
				awakenAuras[1].SetActive(true);
			}
			else
			{
				awakenAuras[1].SetActive(false);
			}
			return awakenAuras[1];
		}
	}
}
