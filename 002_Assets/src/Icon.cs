/*
 * Shows an icon made of background and frame sprites plus a downloaded main texture. Init hides
 * the root, sets the sprites and starts the image load. The load finds the scene's downloader,
 * waits for the download list master, looks up the image name and fetches the texture. SetParent
 * waits for that load, reparents the icon, then shows it a frame later and runs any deferred
 * callback. Position and scale requests are queued and applied by Update only after parenting.
 */
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Icon : MonoBehaviour
{
	/// <summary>
	/// These are the depth offsets for each layer. SetDepth uses the same values as literals:
	/// background +0, loading +1, main +2 and frame +4, so the frame draws over the main texture.
	/// </summary>
	private const int BG_DEPTH = 0;

	private const int FRAME_DEPTH = 4;

	private const int MAIN_DEPTH = 2;

	private const int LOADING_DEPTH = 1;

	public UISprite Loading;

	public UISprite BackGround;

	public UISprite Frame;

	public UITexture Main;

	public UIButton Button;

	public GameObject ObjectRoot;

	private AssetBundleDownloader _downloader;

	private Dictionary<string, DownloadList2Master> _downloadList;

	/// <summary>
	/// Holds the loaded level index from the last downloader search. The initial -1 forces a search
	/// on the first SetImage.
	/// </summary>
	private int _lastScene = -1;

	private bool _mainImageLoadFinish;

	private bool _isSetParent;

	/// <summary>
	/// Pending position and scale, applied by Update once _isSetParent is true and then cleared.
	/// </summary>
	private Vector2? UpdatePosition;

	private Vector2? UpdateScale;

	private bool _isActive = true;

	/// <summary>
	/// Active state to apply together with the next queued position.
	/// </summary>
	private bool? _afterActive;

	private Action _finishAfter;

	public void Init(string bgName, string frameName, string imageName)
	{
		// The root stays hidden until SetParent or the texture callback shows it.
		this.ObjectRoot.SetActive(false);
		this._mainImageLoadFinish = false;
		this._isSetParent = false;
		if (this.Loading != null)
		{
			this.Loading.gameObject.SetActive(true);
		}
		this.SetBg(bgName);
		this.SetFrame(frameName);
		this.SetImage(imageName);
	}

	public void SetPos(Vector2 pos)
	{
		this.UpdatePosition = new Vector2?(pos);
	}

	public void SetPos(float x, float y)
	{
		this.UpdatePosition = new Vector2?(new Vector2(x, y));
	}

	private void SetBg(string imageName)
	{
		if (this.BackGround == null)
		{
			return;
		}
		this.BackGround.spriteName = imageName;
	}

	private void SetFrame(string imageName)
	{
		if (this.Frame == null)
		{
			return;
		}
		this.Frame.spriteName = imageName;
	}

	private void SetImage(string imageName)
	{
		if (this.Main == null)
		{
			this._mainImageLoadFinish = true;
			return;
		}
		this._mainImageLoadFinish = false;
		// GameObject.Find runs again only when the loaded level has changed.
		if (this._lastScene != Application.loadedLevel)
		{
			GameObject gameObject = GameObject.Find("assetbundleDownloader");
			if (gameObject != null)
			{
				this._downloader = gameObject.GetComponent<AssetBundleDownloader>();
			}
			this._lastScene = Application.loadedLevel;
		}
		if (this._downloader != null)
		{
			SceneManager.sceneManager.Comon.LoadMaster<DownloadList2Master>("download_list_2_master");
			base.StartCoroutine(this.WaitLoadMaster(delegate
			{
				DownloadList2Master downloadList2Master = this._downloadList[imageName];
				this._downloader.GetTextureIcon(imageName, downloadList2Master.DlcVersion, downloadList2Master.FileType, delegate(Texture tex)
				{
					this.Main.mainTexture = tex;
					if (this.Loading != null)
					{
						this.Loading.gameObject.SetActive(false);
					}
					// Re-applies _isActive, so when it is true the root becomes visible as soon as
					// the texture arrives.
					this.SetActive(this._isActive);
					this._mainImageLoadFinish = true;
				});
			}));
		}
		else
		{
			// With no downloader, the icon is marked finished without a texture, so SetParent does
			// not keep waiting.
			this._mainImageLoadFinish = true;
		}
	}

	private IEnumerator WaitLoadMaster(Action onFinish)
	{
		while (!Cache.IsPrepared(new string[]
		{
			"download_list_2_master"
		}))
		{
			if (Cache.HasError)
			{
				Cache.ResetError();
				SceneManager.sceneController.DisableLoading(true);
				DialogManager.ShowCommonDialogWithConnectionErrorTemplate(delegate
				{
					SceneManager.sceneController.SetNextScene("6");
				});
				// On error this stops without calling onFinish, so _mainImageLoadFinish stays
				// false and SetParent keeps waiting.
				yield break;
			}
			yield return null;
		}
		// ToDictionary throws ArgumentException if two rows share a DlcId.
		this._downloadList = Enumerable.ToDictionary<DownloadList2Master, string>(Cache.GetMaster<DownloadList2Master>("download_list_2_master"), (DownloadList2Master x) => x.DlcId);
		onFinish();
		yield break;
	}

	public virtual void SetDepth(int depth)
	{
		if (this.BackGround != null)
		{
			this.BackGround.depth = depth;
		}
		if (this.Loading != null)
		{
			this.Loading.depth = depth + 1;
		}
		if (this.Frame != null)
		{
			this.Frame.depth = depth + 4;
		}
		if (this.Main != null)
		{
			this.Main.depth = depth + 2;
		}
	}

	public void SetScale(Vector2 scale)
	{
		this.UpdateScale = new Vector2?(scale);
	}

	public void SetScale(float x, float y)
	{
		this.UpdateScale = new Vector2?(new Vector2(x, y));
	}

	public void ReverseIcon()
	{
		Transform transform = this.Main.gameObject.transform;
		// Mirrors the main texture horizontally. A second call restores it.
		transform.SetLocalScaleX(-transform.localScale.x);
	}

	public IEnumerator SetParent(GameObject go)
	{
		while (!this._mainImageLoadFinish)
		{
			yield return null;
		}
		this.ObjectRoot.SetActive(false);
		base.transform.parent = go.transform;
		// Waits one frame after reparenting before showing the root.
		yield return null;
		if (this.ObjectRoot != null)
		{
			this.ObjectRoot.SetActive(this._isActive);
		}
		this._isSetParent = true;
		if (this._finishAfter != null)
		{
			this._finishAfter();
			this._finishAfter = null;
		}
		yield break;
	}

	public void Update()
	{
		if (this.UpdatePosition != null && this._isSetParent)
		{
			base.gameObject.transform.localPosition = this.UpdatePosition.Value;
			this.UpdatePosition = null;
			if (this._afterActive != null)
			{
				this.ObjectRoot.SetActive(this._afterActive.Value);
				this._afterActive = null;
			}
		}
		if (this.UpdateScale != null && this._isSetParent)
		{
			base.gameObject.transform.localScale = this.UpdateScale.Value;
			this.UpdateScale = null;
		}
	}

	public void SetActive(bool b)
	{
		this._isActive = b;
		this.ObjectRoot.SetActive(this._isActive);
	}

	public void SetActiveAfterSetPos(bool b)
	{
		this._afterActive = new bool?(b);
	}

	public bool activeSelf
	{
		get
		{
			return this._isActive;
		}
	}

	/// <summary>
	/// Runs the callback now if parenting is done, or stores it for SetParent. Only one callback is
	/// stored, so a later call replaces an earlier one.
	/// </summary>
	public void onFinishAfterSetParent(Action onFinish)
	{
		if (this._isSetParent)
		{
			onFinish();
		}
		else
		{
			this._finishAfter = onFinish;
		}
	}
}
