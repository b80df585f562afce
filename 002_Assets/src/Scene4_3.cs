/*
 * Shows the description and skills of the monster currently selected in a result screen. Reset
 * waits in a coroutine until the parent scene has its three master lists. It then swaps in a fresh
 * display object from resultScript and calls UpdateMonster, which looks up the description and
 * skill list for the current monster. OnClickedSkill opens a dialog for whichever skill button was
 * tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Messages;
using UnityEngine;
using Assets.Scripts.lib;
using System.Collections;
using Ixvorio.GProject.Client.Models;

public class Scene4_3 : Scene
{
	// inspector settings
	public Scene4 sceneScript = null;
	public Scene4_2 resultScript = null;
	public GachaResultKaijuStatus kaijuStatus;
	public GameObject ssParentObj = null;
	public UILabel kaijuDesc = null;
	public SkillData skillData = null;
	public GameObject[] skillBtn;
	public UILabel skillTitle = null;
	public UILabel skillBody = null;

	// local variables
	private int currentIdx = 0;
	private GameObject ssObj = null;

	// member functions
	public override void Awake()
	{
	}

	public override void Start()
	{
	}

	private IEnumerator LoadMasterData(Action onFinish = null)
	{
		SceneManager.sceneController.EnableLoading(671);
		// Polls once a frame while the loading indicator is shown. If a list never arrives,
		// onFinish is never called.
		while (sceneScript.DownloadListMaster == null || sceneScript.SkillListMasterList == null || sceneScript.CharacterMasterData == null)
		{
			yield return null;
		}
		SceneManager.sceneController.DisableLoading(671);
		if (onFinish != null)
		{
			onFinish();
		}
	}

	public override void Update()
	{
	}

	public override void Reset()
	{
		StartCoroutine(LoadMasterData(delegate
		{
			// The old object is destroyed first so each Reset leaves only one. The new one is
			// parented, placed at the local origin and given unit scale.
			if (ssObj != null)
			{
				UnityEngine.Object.Destroy(ssObj);
			}
			ssObj = resultScript.GetKaijuSS(kaijuStatus, ssParentObj);
			if (ssObj != null)
			{
				ssObj.transform.parent = ssParentObj.transform;
				ssObj.transform.SetLocalPosition(0f, 0f, 0f);
				ssObj.transform.SetLocalScale(1f, 1f, 1f);
			}
			currentIdx = resultScript.GetCurrentIdx();
			UpdateMonster();
		}));
	}

	public void UpdateMonster()
	{
		IEnumerable<CharacterMaster> source = sceneScript.CharacterMasterData.Where((CharacterMaster x) => x.CharacterMasterId == resultScript.GetCurrentUserKaiju().CharacterMasterId);
		if (source.Count() > 0)
		{
			// Escaped "\n" sequences in the master text become real line breaks.
			kaijuDesc.text = source.First().Description.Replace("\\n", "\n");
		}
		if (sceneScript.SkillListMasterList != null)
		{
			KaijuMaster currentKaijuMaster = resultScript.GetCurrentKaijuMaster();
			if (currentKaijuMaster != null)
			{
				IEnumerable<SkillListMaster> source2 = sceneScript.SkillListMasterList.Where((SkillListMaster x) => x.SkillListMasterId == currentKaijuMaster.SkillListId);
				if (source2.Count() > 0)
				{
					// The last argument is 2 for Rank 4 or lower and 3 above; for example, Rank 5
					// passes 3.
					skillData.Set(source2.First(), sceneScript.DownloadListMaster, (currentKaijuMaster.Rank <= 4) ? 2 : 3);
				}
			}
		}
	}

	public void SetCurrentIdx(int idx)
	{
		currentIdx = idx;
	}

	public void OnClickedSkill()
	{
		int num = 0;
		// Finds the tapped button's index. If none matches, index 0 is kept, so the first skill is
		// shown.
		for (int i = 0; i < skillBtn.Length; i++)
		{
			if (skillBtn[i] == UIButton.current.gameObject)
			{
				num = i;
			}
		}
		SkillListMaster skillListMaster = skillData.SkillListMaster;
		skillTitle.text = skillData.GetSkillName(skillListMaster, num);
		skillBody.text = skillData.GetSkillDetail(skillListMaster, num);
		DialogManager.ShowDialogAtName("SkillData");
	}
}
