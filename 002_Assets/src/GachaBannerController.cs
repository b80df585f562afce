/*
 * Shows a gacha banner cut from a shared texture atlas, along with an end-time label.
 * CreateBannerAtlas loads the download-list master through GetMasterData, then packs the asset
 * bundles for the named banners into one atlas, filling atlas and uvMap through the packer's
 * callback. ChengeBanner sets the label first. It then waits for the atlas to contain the gacha's
 * ImgPath03 entry before assigning the texture and UV rect, so the banner appears only if
 * CreateBannerAtlas was started with that name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models.Gacha;

public class GachaBannerController : MonoBehaviour {

    [SerializeField] private UITexture banner;
	[SerializeField] private UILabel timeLabel;

    private Texture2D atlas;
    private Dictionary<string, Rect> uvMap;
	private Dictionary<string, DownloadList2Master> allDownloadMaster;

	public void Start () {
	}
	
	public void Update () {
	
	}
	
	public IEnumerator CreateBannerAtlas(List<string> bannerNames) {
		//アセットバンドルマスター取得
		StartCoroutine (GetMasterData ());
		// GetMasterData assigns allDownloadMaster as its last step, so polling the field each
		// frame waits for the master without reading the coroutine's result.
		while (allDownloadMaster == null) {
			yield return null;
		}
		
		HashSet<DownloadList2Master> dlSet = new HashSet<DownloadList2Master>();
        AssetBundleDownloader downloader = GetComponentInParent<AssetBundleDownloader>();
		// Names with no master entry are skipped, and the set keeps repeated names from packing
		// the same bundle twice.
		foreach (string bannerName in bannerNames.Where (bannerName => allDownloadMaster.ContainsKey(bannerName))) {
				dlSet.Add(allDownloadMaster[bannerName]);
		}
		atlas = new Texture2D(2048, 248, TextureFormat.ARGB4444, false);
		StartCoroutine(TexPack.makeTexturePackFromAssetBundle(dlSet, atlas, downloader, uv => {
			uvMap = uv;
		}));
	}

    public IEnumerator ChengeBanner(GachaMaster gachaMaster, System.DateTime endTime,Scene4 scene4) {
		// For beginner gachas, the end time is the user's tutorial end time plus the gacha's
		// OpenDay, and the endTime argument is not used.
		if (gachaMaster.ApiMethod == "RollBeginner" || gachaMaster.ApiMethod == "RollBeginnerBonus") {
			while (scene4.gachaLimitedOpenMasterData == null) {
					//データ受け取りまで待機
					yield return null;
			}
			SceneManager.ComManager.GameApi.GetUserTutorialEndUnixTime (
				tutoEndTimeUnix => {
					// Unix seconds are added to the UTC epoch and converted to local time; for
					// example, 86400 gives one day after the epoch, and an OpenDay of 7 moves it a
					// week further.
					System.DateTime dt = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
					dt = dt.AddSeconds (tutoEndTimeUnix).ToLocalTime ();

					// First needs a limited-open entry with this gacha's id.
					GachaLimitedOpenMaster glom = scene4.gachaLimitedOpenMasterData.First (x => x.GachaMasterId == gachaMaster.GachaMasterId);
					System.DateTime endTime_ = dt.AddDays (glom.OpenDay);

					timeLabel.gameObject.SetActive (true);
					timeLabel.text = endTime_.ToString ("実施期間yyyy年MM月dd日HH時mm分まで");
				}
			, error  => {
					DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() =>
					{
							SceneManager.sceneController.SetNextScene("2");
					});
				}
			);
		} else if (endTime.Date >= new System.DateTime (2020, 1, 1).Date) {
				timeLabel.gameObject.SetActive (false);

		} else {
				timeLabel.gameObject.SetActive (true);
				timeLabel.text = endTime.ToString ("実施期間yyyy年MM月dd日HH時mm分まで");
		}
			
		//アトラス生成完了待機
		while (atlas == null || uvMap == null || !uvMap.ContainsKey (gachaMaster.ImgPath03)) {
			yield return null;
		}
		banner.mainTexture = atlas;
		banner.uvRect = uvMap [gachaMaster.ImgPath03];
    }

	/// <summary>
	/// アセットバンドルマスター取得
	/// </summary>
	private IEnumerator<Dictionary<string, DownloadList2Master>> GetMasterData() {
		Cache.ResetLoading ();
		string tableName = "download_list_2_master";
		
		SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>(tableName);

		// Polls each frame; on a load error, the error flag is cleared and a dialog offers a
		// return to scene 6, while polling carries on.
		while (!Cache.IsPrepared (tableName)) {
			if(Cache.HasError) {
				Cache.ResetError();
				DialogManager.ShowCommonDialogOneButton(
					"エラー",
					"通信エラーが発生しました。\nトップページに戻ります。",
					()=>{
						SceneManager.sceneController.DisableLoading(true);
						SceneManager.sceneController.SetNextScene("6"); // 戻る
					},
					null, true, "はい");
			}

			yield return null;
		}
		// Keyed by DlcId, so the banner names given to CreateBannerAtlas must be DlcIds;
		// ToDictionary throws if two rows share one.
		allDownloadMaster = Cache.GetMaster<DownloadList2Master>(tableName).ToDictionary(x => x.DlcId);
		yield return allDownloadMaster;
	}
}
