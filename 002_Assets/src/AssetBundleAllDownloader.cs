/*
 * Downloads every asset bundle listed in the "download_list_2_master" master and exposes
 * DownloadCount, DownloadMax and Downloading for a UI to poll. AllDownload requests the master and
 * starts a coroutine that waits for it. The coroutine counts the entries not yet cached and hands
 * the whole list to the AssetBundleDownloader that Start fetched from the same GameObject.
 */
using UnityEngine;
using System.Collections;
using Ixvorio.GProject.Client.Models;
using System.Linq;
using System.Collections.Generic;

public class AssetBundleAllDownloader : MonoBehaviour {

	AssetBundleDownloader	downloader;
	int						downloadCount = 0;
	public int DownloadCount
	{
		get{ return downloadCount; }
	}
	int						downloadMax = 0;
	public int DownloadMax {
		get{ return downloadMax; }
	}
	/// <summary>
	/// Starts true so pollers don't read "finished" before counting; it turns false when nothing
	/// needs downloading or when the callback count reaches downloadMax.
	/// </summary>
	bool downloading = true;
	public bool Downloading
	{
		get{ return downloading; }
	}
	public void Start () {
		downloader		= GetComponent<AssetBundleDownloader>();
		downloading		= true;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void AllDownload()
	{
		downloadCount	= 0;
		SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
		downloading = true;
		SceneManager.sceneController.EnableLoading(false, 0);
		StartCoroutine(DownloadByDownloadList());
	}

	IEnumerator DownloadByDownloadList()
	{
		// On a cache error the coroutine ends with downloading still true, after showing a dialog
		// whose button returns to scene "6".
		while(!Cache.IsPrepared("download_list_2_master")) {
			if(Cache.HasError) {
				Debug.Log("Download:loading error");
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading (true);
				DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
					SceneManager.sceneController.SetNextScene("6");
				});
				yield break;
			}
			yield return null;
		}

		Debug.Log("Download:loading fin");
		SceneManager.sceneController.DisableLoading(true);

		DownloadList2Master[] downloadList = Cache.GetMaster<DownloadList2Master>("download_list_2_master");
		Debug.Log("Download:ListMaster" + downloadList.Length);
		downloadMax = 0;
		if(downloader == null) {
			DialogManager.ShowCommonDialogWithConnectionErrorTemplate(() => {
				SceneManager.sceneController.SetNextScene("6");
			});
		}

		downloadList = downloadList.OrderBy(x => x.FileType).ToArray();

		foreach(DownloadList2Master file in downloadList) {
			// IsCached is asked only once Caching is enabled and ready.
			while(!Caching.enabled || !Caching.ready) {
				yield return null;
			}
			
				if(!downloader.IsCached(file.DlcId, file.DlcVersion, file.FileType)) {
					downloadMax++;
				}
		}
		if(downloadMax == 0) {
			downloading = false;
			yield break;
		}
		// Each finished bundle adds one to downloadCount; with downloadMax 3, the third callback
		// sets downloading to false.
		StartCoroutine(downloader.LoadAssetBundleAll(downloadList,
		                                             ()=> {
			                                            downloadCount++;

			                                             if(downloadMax == downloadCount) {
				                                         	downloading = false;
				                                        }
			                                         },
		                                             -1));
	}

	/// <summary>
	/// Returns true at the first uncached entry and false for an all-cached or empty list.
	/// </summary>
	public bool CheckDownloadList(DownloadList2Master[] downloadList) {
		foreach (DownloadList2Master file in downloadList) {
			if (!downloader.IsCached (file.DlcId, file.DlcVersion, file.FileType)) {
				return true;
			}
		}
		return false;
	}

}
