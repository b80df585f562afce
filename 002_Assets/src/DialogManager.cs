/*
 * Singleton that registers Dialog2 components, shows and closes them by reference, index or name,
 * and drives one shared CommonDialog for title/body prompts. The first instance keeps its root
 * across scene loads; a later one destroys its own root. Each show fades in a shared background
 * and appends the dialog to currentOpenedDialogList, and each close fades the background out and
 * removes the dialog. A tap on the background closes the last-opened dialog if that dialog allows
 * it. AddDialog clears a static flag, and Update then reparents, relayers and deactivates every
 * registered dialog once no asset bundle download is running.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Dialogをひとまとめに管理する
/// </summary>
public class DialogManager : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback type for the OK and cancel actions. The close callbacks use
	/// System.Action instead.
	/// </summary>
	public delegate void Action();
	private static DialogManager instance;

	[SerializeField]
		private CommonDialog commonDialog;
	[SerializeField]
		private GameObject bg;
	[SerializeField]
		private GameObject root;

	/// <summary>
	/// Holds dialogs in the order they were shown; the last entry is the one a background tap
	/// closes. The common dialog is added and removed here like any other dialog.
	/// </summary>
	private List<Dialog2> currentOpenedDialogList;

	private List<Dialog2> dialogs = new List<Dialog2>();
	/// <summary>
	/// Static flags read by SetParent. setParent false means dialogs were registered and still need
	/// reparenting; isInit false means the opened dialogs still need reactivating.
	/// </summary>
	private static bool setParent = true;
	private static bool isInit;

    /// <summary>
    /// Passed to CommonDialog.Show or ShowOneButton. AssignDialog fills it, and callers may replace
    /// OkAct or add CancelAct before showing it.
    /// </summary>
    public class DialogInfo
    {
        public string Title;
        public string Body;
        public Action OkAct;
        public Action CancelAct;
        public bool CloseCurrent = true;
        public string OkButtonText = "はい";
        public string CancelButtonText = "いいえ";
    }

    public void Awake()
	{
		if (instance == null)
        {
			instance = this;
			instance.currentOpenedDialogList = instance.currentOpenedDialogList ?? new List<Dialog2>();
            var btn = instance.bg.GetComponent<UIButton>();
			// Set replaces any existing click handlers on the background with OnToutchBg.
			EventDelegate.Set(btn.onClick, this.OnToutchBg);

			// false skips the close sound at startup. The background still starts its fade to
			// alpha 0, and the fade ends by deactivating it.
			CloseCommonDialog(false);

			AddChildDialogs();

			DontDestroyOnLoad(root);
		}
		else
        {
			// A second manager removes its own root, so the first instance stays the only one.
			Destroy(root);
		}
	}

	private void AddChildDialogs()
	{
		var childlenDialogs = this.gameObject.GetComponentsInChildren<Dialog2>();
		if (childlenDialogs == null || childlenDialogs.Length < 1)
        {
			return;
		}
		// CommonDialog children are left out because the common dialog is used through its own
		// field, not the dialogs list.
		var targetDialogs = childlenDialogs.Where(d => !(d is CommonDialog));
		foreach (var dlg in targetDialogs)
        {
			AddDialog(dlg);
		}
	}

    public void Update()
    {
        // SetParent runs every frame but only does work after a registration or while reactivation
        // is pending.
        SetParent();

		if (bg.activeSelf)
		{
			var bgSprite = bg.GetComponent<UISprite>();
			DebugText.PushLog("bg_alpha:" + bgSprite.alpha);
		}
    }

	/// <summary>
	/// シーンが変わるときに呼ばれるアクション、
	/// 現在のDialogsを全て閉じて次回のUpdateでDestroy対象を片っ端からDestroy
	/// Commonダイアログは現在開いていない時だけDestroy対象
	/// </summary>
	public static void OnChangeSceneAction()
	{
		// With no manager this does nothing. Otherwise every dialog closes with a background
		// fade-out, dialogs whose CheckDestroy is true are dropped, and the opened list is
		// emptied.
		if (instance == null)
        {
			return;
		}

		CloseAllDialog(true);

		instance.RefleshDialogs();
		instance.currentOpenedDialogList.Clear();
	}

	private void RefleshDialogs()
	{
		if (dialogs == null || dialogs.Count == 0)
        {
			return;
		}

		// ここでdestroyすると参照切れが起こるので、一度空オブジェクト見たいなものにparentを移してからdestroyする
		var tmp = new GameObject();
		// Dialogs to drop are moved under a temporary child object. Destroying that object
		// destroys the moved dialogs along with it.
		tmp.transform.parent = this.gameObject.transform;
		// Iterating backwards keeps the remaining indexes valid while entries are removed.
		for (var i = dialogs.Count - 1; i >= 0; i--)
        {
			if (dialogs[i].CheckDestroy())
            {
				dialogs[i].gameObject.transform.parent = tmp.transform;
				dialogs.Remove(dialogs[i]);
			}
		}
		Destroy(tmp);
	}

    /// <summary>
	/// CommonDialogの情報を登録する。
	/// CloseAllやOnDestroyなどでCommonDialogが閉じられると登録した情報は消えるので注意、
	/// 使用後、返却されたオブジェクトを保持すれば2度目以降の呼び出しで登録コストが減る
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="body">本文</param>
    /// <param name="onOk">OKボタン押下時の処理</param>
    /// <param name="closeCurrent">true:現在表示中のダイアログ/false:表示中のダイアログを残す</param>
    /// <param name="onClose">CommonDialog close時に実行する処理</param>
	/// <param name="okButtonText">OKボタンのラベル</param>
	/// <param name="cancelButtonText">キャンセルボタンのラベル(もしいるなら)</param>
	/// <returns>DialogInfoオブジェクト(共有します)</returns>
	public static DialogInfo AssignDialog(string title, string body, DialogManager.Action onOk = null, bool closeCurrent = true, System.Action onClose = null, string okButtonText = "はい", string cancelButtonText = "いいえ")
    {
		// Returns null when there is no manager or no common dialog, and every Show wrapper treats
		// null as failure.
		if (!CheckInstance())
        {
			Debug.LogError("Instance not found.");
			return null;
        }
        if (instance.commonDialog == null)
        {
            var msg = "instance.commonDialog is null";
            ShowDebugMessage(msg);
            return null;
        }
		// false keeps the background from fading out, since ApearBg shows it again right after.
		if (closeCurrent)
        {
			CloseAllDialog(false);
		}

		// A null onOk becomes a no-op, so the wrapper can always call it before closing the common
		// dialog.
		onOk = onOk ?? delegate() { };

		Action tmpOnOk = delegate()
        {
            onOk();
            CloseCommonDialog();
        };

        instance.ApearBg();

        // The common dialog joins the opened list before any caller shows it, so a background tap
        // can target it.
        instance.currentOpenedDialogList.Add(instance.commonDialog);
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySE("10005");
        }

		// CommonDialogは再利用されるのでオブジェクトを保持しても問題ない
		instance.commonDialog.SetOnClose(onClose);

		var info = new DialogInfo()
		{
			Title = title,
			Body = body,
			OkAct = tmpOnOk,
			CloseCurrent = closeCurrent,
			OkButtonText = okButtonText,
			CancelButtonText = cancelButtonText
		};
		return info;
	}



	public static bool ShowCommonDialog(string title, string body, Action onOk = null, Action onCancel = null, System.Action onClose = null, bool closeCurrent = true, string okButtonText = "はい", string cancelButtonText = "いいえ")
    {
		// AssignDialog can return null when there is no instance or common dialog, and false is
		// returned in that case.
		DialogInfo info = AssignDialog(title, body, onOk, closeCurrent, onClose, okButtonText, cancelButtonText);
		if (info == null) return false;

		// Cancel is wrapped the same way as OK: the caller's action runs first, then the common
		// dialog closes.
		onCancel = onCancel ?? delegate() { };
		info.CancelAct = delegate()
		{
			onCancel();
			CloseCommonDialog();
		};

		return instance.commonDialog.Show(info);
    }

    public static bool ShowCommonDialogOneButton(string title, string body, Action onOk = null, System.Action onClose = null, bool closeCurrent = true, string buttonText = "はい")
    {
		// buttonText is passed as the OK label. CancelAct stays null and the cancel label keeps
		// its default.
		DialogInfo info = AssignDialog(title, body, onOk, closeCurrent, onClose, buttonText);
		if (info == null) return false;

		return instance.commonDialog.ShowOneButton(info);
	}

	public static bool ShowCommonDialogWithConnectionErrorTemplate(Action onOk = null)
	{
		DialogInfo info = AssignDialog("実行に失敗しました", "通信環境の良いところで再度お試しください", onOk);
		if (info == null) return false;

		// AssignDialog received the raw onOk. The OkAct set below replaces its wrapper so that the
		// default, which moves to scene "2", applies when no handler is given.
		onOk = onOk ?? delegate()
		{
			SceneManager.sceneController.SetNextScene("2");
		};

		info.OkAct = delegate ()
		{
			onOk();
			CloseCommonDialog();
		};

		// 情報を入れて呼び出す
		return instance.commonDialog.ShowOneButton(info);
	}

	public static void SetCommonOnClose(System.Action onClose)
	{
		if (!CheckInstance())
		{
			Debug.LogError("Instance not found.");
			return;
		}
		if (instance.commonDialog == null)
		{
			var msg = "instance.commonDialog is null";
			ShowDebugMessage(msg);
			return;
		}
		instance.commonDialog.SetOnClose(onClose);
	}

    /// <summary>
    /// isPlaySe false skips the close sound. The background fades out even if other dialogs are
    /// still in the opened list.
    /// </summary>
    public static void CloseCommonDialog(bool isPlaySe = true)
    {
        if (!CheckInstance()) return;

        instance.HideBg();

        if (isPlaySe) if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");
        instance.commonDialog.Close();
        instance.currentOpenedDialogList.Remove(instance.commonDialog);
    }

    /// <summary>
    /// Dialog取得して開く
    /// </summary>
    /// <param name="dlg"></param>
    public static void ShowDialog(Dialog2 dlg)
    {
        // dlg does not have to be registered; it is appended to the opened list directly.
        if (!CheckInstance()) return;
        if (SoundManager.Instance) SoundManager.Instance.PlaySE("10005");

        instance.ApearBg();
        instance.currentOpenedDialogList.Add(dlg);
        dlg.Show();
    }

    /// <summary>
    /// index refers to registration order in dialogs. An out-of-range value throws from the List
    /// indexer.
    /// </summary>
    public static void ShowDialogAtIndex(int index)
    {
        if (!CheckInstance()) return;
        if (SoundManager.Instance) SoundManager.Instance.PlaySE("10005");

        instance.ApearBg();
        instance.currentOpenedDialogList.Add(instance.dialogs[index]);
        instance.dialogs[index].Show();
    }

    /// <summary>
    /// Matches the first registered dialog whose DialogName, the GameObject name stored at
    /// registration, equals dlgName. bgHasColor false fades the background to 0.01 instead of 0.66.
    /// </summary>
    public static void ShowDialogAtName(string dlgName, bool closeCurrent = true, bool bgHasColor = true)
    {
        if (!CheckInstance()) return;

		if (closeCurrent)
        {
			CloseAllDialog(false);
		}

		foreach (var dlg in instance.dialogs)
        {
			if (dlg.DialogName == dlgName)
            {
                // A dialog that is already shown is neither reopened nor added to the opened list
                // a second time.
                if (dlg.IsOnShow())
                {
                    var msg = "[" + dlgName + "] is already opend";
                    ShowDebugMessage(msg);
                    return;
                }
                if (SoundManager.Instance) SoundManager.Instance.PlaySE("10005");

                instance.ApearBg(bgHasColor);
				dlg.Show();
                instance.currentOpenedDialogList.Add(dlg);
                return;
			}
		}

        var msg2 = "DialogManager doesn't have [" + dlgName + "]";
        ShowDebugMessage(msg2);
    }

    public static void ShowDialogAtName(string dlgName, string changeText, bool closeCurrent = true, System.Action TweenFinish = null)
    {
        if (!CheckInstance()) return;

		if (closeCurrent)
        {
            CloseAllDialog(false);
		}

		foreach (var dlg in instance.dialogs)
        {
			if (dlg.DialogName == dlgName)
            {
                if (dlg.IsOnShow())
                {
                    var msg = "[" + dlgName + "] is already opend";
                    ShowDebugMessage(msg);
                    return;
                }
                if (SoundManager.Instance) SoundManager.Instance.PlaySE("10005");

                instance.ApearBg();

                // A given TweenFinish replaces OpenFinish before Show receives changeText; a null
                // one keeps the existing value.
                if (TweenFinish != null)
                    dlg.OpenFinish = TweenFinish;

                dlg.Show(changeText);
                instance.currentOpenedDialogList.Add(dlg);
                return;
			}
		}

        var msg2 = "DialogManager doesn't have [" + dlgName + "]";
        ShowDebugMessage(msg2);
    }

    public static void CloseDialog(Dialog2 dlg)
    {
        if (!CheckInstance()) return;

        // The background fades out whether or not other dialogs remain open.
        instance.HideBg();
        if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");

        dlg.Close();

        instance.currentOpenedDialogList.Remove(dlg);
    }

    public static void CloseDialogAtIndex(int index, bool bgClose = true)
    {
        if (!CheckInstance()) return;

        // bgClose false leaves the background visible, for example when another dialog stays open.
        if (bgClose) instance.HideBg();
        if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");

        instance.dialogs[index].Close();

        instance.currentOpenedDialogList.Remove(instance.dialogs[index]);
    }

    public static void CloseDialogAtName(string dlgName, bool bgClose = true)
    {
		// A null name returns before the instance check, so nothing is logged.
		if (dlgName == null)
        {
            return;
        }
        if (!CheckInstance()) return;

        if (bgClose)
        {
            instance.HideBg();
        }

        foreach (var dlg in instance.dialogs)
        {
            if (dlg.DialogName == dlgName)
            {
                if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");
                dlg.Close();
                instance.currentOpenedDialogList.Remove(dlg);
                return;
            }
        }

        var msg = "DialogManager doesn't have [" + dlgName + "]";
        ShowDebugMessage(msg);
    }

    /// <summary>
    /// indexs must be in ascending order. The loop walks dialogs once and only advances target when
    /// indexs[target] equals n, so [1, 3] closes 1 and 3, but [3, 1] closes only 3. Closed dialogs
    /// stay in currentOpenedDialogList.
    /// </summary>
    public static void CloseDialogs(int[] indexs, bool bgClose = true)
    {
        if (!CheckInstance()) return;

        if (bgClose) instance.HideBg();
        if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");

        int target = 0;
        for (int n = 0; n < instance.dialogs.Count && target < indexs.Length; ++n){
            if (indexs[target] == n){
                instance.dialogs[n].Close();
                ++target;
            }
            if (target >= indexs.Length) break;
        }
    }

    /// <summary>
    /// Only dialogs whose IsOnShow is true get Close. The common dialog is closed every time, and
    /// by default no sound plays.
    /// </summary>
    public static void CloseAllDialog(bool bgClose = true, bool isPlaySe = false)
    {
        if (!CheckInstance()) return;

		if (bgClose)
        {
			instance.HideBg();
		}

		if (instance.dialogs == null)
        {
			return;
		}

        if (isPlaySe)
        {
            if (SoundManager.Instance) SoundManager.Instance.PlaySE("10006");
        }

		foreach (var dlg in instance.dialogs)
        {
			if (!dlg.IsOnShow())
            {
				continue;
            }
				
			dlg.Close();
		}

		instance.commonDialog.Close();

		instance.currentOpenedDialogList.Clear();
	}
	
	/// <summary>
	/// ダイアログを追加
    /// DialogManagerは複数存在できないよ
	/// </summary>
	/// <param name="dlg"></param>
	public static bool AddDialog(Dialog2 dlg, bool SetParent = false)
    {
		if (dlg == null){
			var msg = "dialog is null.";
			ShowDebugMessage(msg);
			return false;
		}
		// A null dlg and a duplicate both return false with a log message.
		if (!CheckInstance()) return false;

		instance.dialogs = instance.dialogs ?? new List<Dialog2>();

		if (instance.dialogs.Contains(dlg))
        {
			var msg = "DialogManager already have [" + dlg.DialogName + "]";
			ShowDebugMessage(msg);
			return false;
		}

        // The GameObject name becomes the key used by the name-based show and close methods.
        dlg.DialogName = dlg.gameObject.name;

        if (SetParent)
            dlg.gameObject.transform.parent = instance.gameObject.transform;

        // Clearing the flag makes the next Update reparent and deactivate every registered dialog,
        // not just this one.
        setParent = false;
		instance.dialogs.Add(dlg);

		return true;
	}

	/// <summary>
	/// すぐに親Dialogを設定してしまう
	/// </summary>
	/// <param name="dlg"></param>
	/// <returns></returns>
	public static bool AddDialogJustNow(Dialog2 dlg)
	{
		if (dlg == null)
		{
			var msg = "dialog is null.";
			ShowDebugMessage(msg);
			return false;
		}
		if (!CheckInstance())
        {
			return false;
        }

		instance.dialogs = instance.dialogs ?? new List<Dialog2>();

		if (instance.dialogs.Contains(dlg))
		{
			var msg = "DialogManager already have [" + dlg.DialogName + "]";
			ShowDebugMessage(msg);
			return false;
		}

		// Unlike AddDialog, this reparents and sets layer 12 straight away and leaves setParent
		// untouched, so no deferred pass is triggered.
		dlg.DialogName = dlg.gameObject.name;
		// ShoDialogなどで直打したときの挙動を同じように
		dlg.gameObject.transform.parent = instance.gameObject.transform;
		dlg.gameObject.layer = 12;
		var children = dlg.GetChildren();
		foreach(var c in children)
		{
			c.layer = 12;
		}


		instance.dialogs.Add(dlg);

		return true;
	}

    /// <summary>
    /// dialog多すぎー用を複数一度で登録
    /// </summary>
    /// <param name="dialogList"></param>
    public static bool AddRangeDialog(ICollection<Dialog2> dialogList)
    {
        // An empty collection returns false. Otherwise the result is false if any single AddDialog
        // failed, and the other dialogs are still added.
        if (dialogList.Count == 0) return false;

        bool success = true;
        foreach (var dlg in dialogList)
        {
            if (!AddDialog(dlg))
                success = false;
        }
        return success;
    }

    private void SetParent()
    {
        if (!CheckInstance()) return;

        if (!setParent)
        {
            // Reparenting waits until no asset bundle download is running; Find returns null when
            // the object is missing, and then no downloader is assumed.
            var downloaderObject = GameObject.Find("assetbundleDownloader");
            var assetBundleDownloader = downloaderObject == null ? null : downloaderObject.GetComponent<AssetBundleDownloader>();
            // When no downloader object exists or no download is running, the deferred pass runs;
            // otherwise it retries next frame.
            if (assetBundleDownloader == null || !assetBundleDownloader.Downloading)
            {
                foreach (var dlg in instance.dialogs)
                {
                    var current = dlg.gameObject;
                    current.transform.parent = instance.gameObject.transform;
                    current.layer = 12;
                    var children = dlg.GetChildren();
                    foreach (var c in children)
                    {
                        c.layer = 12;
                    }
                    // Every registered dialog is deactivated here, including open ones. isInit
                    // false makes the block below reactivate the listed ones in the same call.
                    current.SetActive(false);
                }

                setParent = true;
                isInit = false;
            }
        }

        // Reactivates the dialogs in the opened list once after each reparent pass.
        if (!isInit && currentOpenedDialogList != null)
        {
            foreach (var opened in currentOpenedDialogList)
            {
                opened.gameObject.SetActive(true);
            }
            isInit = true;
        }
    }

    /// <summary>
    /// 背景がクリックされたときのアクション
    /// </summary>
    public void OnToutchBg()
    {
        if (!CheckInstance()) return;
        if (instance.currentOpenedDialogList == null || 
            instance.currentOpenedDialogList.Count == 0) return;

        // Only the last opened dialog is considered, and one with IsCloseOnTapBg false ignores the
        // tap. The background hides only once the list is empty.
        var targetDialog = instance.currentOpenedDialogList[instance.currentOpenedDialogList.Count - 1];
        if (!targetDialog.IsCloseOnTapBg) return;

        targetDialog.Close();
        instance.currentOpenedDialogList.Remove(targetDialog);
        if (instance.currentOpenedDialogList.Count >= 1) return;

        instance.HideBg();
    }

    private void ApearBg(bool hasColor = true)
    {
        // Alpha is reset to 0 before the 0.2 second fade. Removing DeactivateBg keeps a running
        // hide fade from deactivating the background that was just shown.
        bg.GetComponent<UISprite>().alpha = 0f;
        bg.SetActive(true);


        var color = hasColor ? 0.66f : 0.01f;
        var tween = TweenAlpha.Begin(bg, 0.2f, color);
        EventDelegate.Remove(tween.onFinished, DeactivateBg);
    }

    private void HideBg()
    {
        var tween = TweenAlpha.Begin(bg, 0.2f, 0f);

		// Set replaces the finish callbacks, so DeactivateBg runs once alpha reaches 0.
		EventDelegate.Set(tween.onFinished, DeactivateBg);
    }

    public static void DisableBg()
    {
        if (!CheckInstance()) return;
        // Deactivates the background at once, with no fade.
        instance.DeactivateBg();
    }

    private void DeactivateBg()
    {
        bg.SetActive(false);
    }

    private static bool CheckInstance()
    {
        if (instance == null)
        {
            var err = "DialogManager doesn't have instance";
            ShowDebugMessage(err);
            return false;
        }
        return true;
    }

	/// <summary>
	/// Looks at registered dialogs and the common dialog only; the opened list is not consulted.
	/// </summary>
	public static bool CheckAnyDialogShowing()
	{
		if (!CheckInstance()) return false;

		var dialogs = instance.dialogs;
		foreach (var dialog in dialogs)
		{
			if (dialog.IsOnShow())
			{
				return true;
			}
		}

		if (instance.commonDialog.IsOnShow())
		{
			return true;
		}

		return false;
	}

	public static void RemoveDialogFromOpendDialogs(Dialog2 d)
	{
		if (!CheckInstance()) return;

		if (instance.currentOpenedDialogList.Count > 0)
        {
			// List.Remove drops only the first matching entry.
			instance.currentOpenedDialogList.Remove(d);
		}
	}

    private static void ShowDebugMessage(string msg)
    {
        Debug.Log(msg);
        if (instance == null) return;
    }

}
