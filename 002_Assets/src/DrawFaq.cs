/*
 * Builds an NGUI FAQ list from help data loaded through SceneManager.ComManager and animates its
 * rows to open and close answers. OnEnable clears isLoad, and Update then polls the "helpList"
 * status each frame until HelpList has categories, then calls Set. Set creates a title row per
 * category and a question row per help entry, stacking them downward. Each row and its
 * TweenPosition go into two parallel lists that share indexes. Rows call OpenContent or
 * CloseContent with their own object and a height, and the rows below them slide by that height.
 */
using UnityEngine;
using Ixvorio.OnlineGameBase.Client.ClientModels.Help;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Utilities;

public class DrawFaq : MonoBehaviour
{
	public GameObject titlePf;
	public GameObject bodyPf;

	public int titleWidth;
	public int bodyWidth;
	public Transform parentTrans;

	private List<GameObject> faqList;
	private List<TweenPosition> faqTween;

	private HelpResult helpList;

	private bool inAnimation;
	/// <summary>
	/// true means nothing is pending. OnEnable sets it to false, which starts polling.
	/// </summary>
	private bool isLoad = true;

	public void Awake()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
		if(!isLoad)
		{
			if (helpList == null)
			{
				var status = SceneManager.ComManager.GetStatus("helpList");
				// A missing or negative status stops polling until the next OnEnable.
				if (status != null && status.status >= 0)
				{
					helpList = SceneManager.ComManager.HelpList;
				}
				else
				{
					isLoad = true;
				}
			}
			if ((helpList == null) || 
				(helpList.HelpCategory == null))
			{
				return;
			}
			isLoad = true;
			Set();
		}
	}

	public void OnEnable()
	{
		isLoad = false;
	}

	private void Set()
	{
		// The faqList null check makes Set build rows only once per component, so re-enabling does
		// not duplicate them.
		if ((faqList == null) && 
			(helpList != null) && 
			(helpList.HelpCategory != null))
		{
			faqList = new List<GameObject>();
			faqTween = new List<TweenPosition>();
			// Rows start at y 520 and move by titleWidth after each title and bodyWidth after each
			// question, so with 520 and 100 the second row lands at 420.
			var posY = 520;
			var scrollView = parentTrans.GetComponent<UIScrollView>();
			foreach (var helpCategory in helpList.HelpCategory)
			{
				var titleRow = (GameObject)Instantiate(titlePf, new Vector3(0f, 0f, 0f), Quaternion.identity);
				titleRow.transform.parent = parentTrans;
				titleRow.transform.SetLocalPosition(0, posY, 0);
				titleRow.transform.SetLocalScale(1f, 1f, 1f);
				var category = titleRow.GetComponent<FaqTitle>();
				if (category != null)
				{
					category.Set(helpCategory.CategoryName);
				}
				faqList.Add(titleRow);
				faqTween.Add(titleRow.GetComponent<TweenPosition>());
				posY = posY - titleWidth;
				foreach (var helpMaster in helpCategory.HelpList)
				{
					var questionRow = (GameObject)Instantiate(bodyPf, new Vector3(0f, 0f, 0f), Quaternion.identity);
					questionRow.transform.parent = parentTrans;
					questionRow.transform.SetLocalPosition(0, posY, 0);
					questionRow.transform.SetLocalScale(1f, 1f, 1f);
					var dragScroll = questionRow.GetComponent<UIDragScrollView>();
					if (dragScroll != null)
					{
						dragScroll.scrollView = scrollView;
					}
					var body = questionRow.GetComponent<FaqBody>();
					if (body != null)
					{
						body.Set(helpMaster, this);
					}
					faqList.Add(questionRow);
					var tween = questionRow.GetComponent<TweenPosition>();
					// Only question rows report to OnFinished, which clears inAnimation. Title
					// tweens have no callback.
					tween.onFinished.Add(new EventDelegate(this, "OnFinished"));
					faqTween.Add(tween);
					posY = posY - bodyWidth;
				}
			}
		}
	}

	public void OpenContent(GameObject obj, int height)
	{
		// An object that is not in the list resolves to index 0.
		var idx = GetIdxFromObj(obj);
		var count = faqList.Count();
		// Rows after the tapped one slide down by height, so a row at y 420 with height 150 moves
		// to 270. If the tapped row is last, it and every row above it move up instead.
		if (idx < (count - 1))
		{
			for (var i = idx + 1; i < count; i++)
			{
				var localPos = faqList[i].transform.localPosition;
				faqTween[i].from = localPos;
				faqTween[i].to = new Vector3(localPos.x, -height + localPos.y, localPos.z);
				// Each tween restarts from the row's current position, so successive moves add up.
				faqTween[i].ResetToBeginning();
				faqTween[i].PlayForward();
			}
		}
		else
		{
			for (var i = 0; i <= idx; i++)
			{
				var localPos = faqList[i].transform.localPosition;
				faqTween[i].from = localPos;
				faqTween[i].to = new Vector3(localPos.x, height + localPos.y, localPos.z);
				faqTween[i].ResetToBeginning();
				faqTween[i].PlayForward();
			}
		}
	}

	public void CloseContent(GameObject obj, int height)
	{
		// Mirrors OpenContent: rows after the tapped one move up and the last-row case moves down.
		// The same height therefore undoes an open.
		var idx = GetIdxFromObj(obj);
		var count = faqList.Count();
		if (idx < (count - 1))
		{
			for (var i = idx + 1; i < count; i++)
			{
				var localPos = faqList[i].transform.localPosition;
				faqTween[i].from = localPos;
				faqTween[i].to = new Vector3(localPos.x, height + localPos.y, localPos.z);
				faqTween[i].ResetToBeginning();
				faqTween[i].PlayForward();
			}
		}
		else
		{
			for (var i = 0; i <= idx; i++)
			{
				var localPos = faqList[i].transform.localPosition;
				faqTween[i].from = localPos;
				faqTween[i].to = new Vector3(localPos.x, -height + localPos.y, localPos.z);
				faqTween[i].ResetToBeginning();
				faqTween[i].PlayForward();
			}
		}
	}

    public void OnFinished()
	{
		inAnimation = false;
	}

	public int GetIdxFromObj(GameObject obj)
	{
		var count = faqList.Count();
		for (var i = 0; i < count; i++)
		{
			if (faqList[i] == obj)
			{
				return i;
			}
		}
		// 0 is returned both for the first row and for an object that is not found.
		return 0;
	}

	/// <summary>
	/// Cleared by OnFinished. Nothing in this class sets it to true, so it is only set through this
	/// setter.
	/// </summary>
	public bool InAnimation
	{
		get
		{
			return inAnimation;
		}
		set
		{
			inAnimation = value;
		}
	}
}
