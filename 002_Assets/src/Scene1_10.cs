/*
 * Shows the detail page for the collection entry currently selected in UserData_p1: status panel,
 * character sprite, description and skill buttons. Update draws all of it on one frame and then
 * sets a flag that stops it until Reset clears the flag. OnClickedSkill fills the skill dialog
 * from the SkillData that Update loaded.
 */
using Ixvorio.GProject.Client.Models;
using System.Linq;
using UnityEngine;

public class Scene1_10 : Scene
{
	// MEMO: get UserData script
	public UserData_p1 userDataScript;
	public StatusDraw statusDraw;
	public GameObject SSParentObj;
	public UILabel kaijuDesc;
	public GameObject[] skillBtn;
	public SkillData skillData;
	public UILabel skillTitle, skillBody, skillTurn, skillDuration;

	private bool isStatusSet;
	
	public override void Awake()
	{
	}

	// Use this for initialization
	public override void Start () {
	}

	// Update is called once per frame
	public override void Update () {
		if(isStatusSet) { return; }
		
        KaijuMaster km = userDataScript.CurrentCollectionKM;
        KaijuLevelMaster klm = userDataScript.CurrentCollectionKLM;
        CharacterMaster cm = userDataScript.CurrentCollectionCM;
		
		// If any of the three entries is missing, the scene is switched and the flag stays false,
		// so nothing below runs with a null entry.
		if(km == null || klm == null || cm == null)
		{	
            SceneManager.sceneController.SetScene("1");
            return;
		}
		
        int[] status = SceneManager.SearchData.GetKaijuStatus(km, klm);
        statusDraw.SetStatus(km.Rank, new string[] { cm.CharacterName, "0", km.MaxLevel.ToString(), status[0].ToString(), status[1].ToString(), status[2].ToString() }, km.ElementId);	

		userDataScript.SetKaijuSS(SSParentObj.transform, km, false);
		kaijuDesc.text = cm.Description.Replace("\\n", "\n");

        // スキル
        if (userDataScript.SkillListMasterList != null)
        {
            var ret = from x in userDataScript.SkillListMasterList
                      where x.SkillListMasterId == km.SkillListId
                      select x;
            if (ret.Count() > 0)
            {
                // The last argument depends on rank: rank 4 gives 2 and rank 5 gives 3. Only the
                // first matching skill list is used, and with no match the skill data is left
                // unchanged.
                skillData.Set(ret.First(), userDataScript.DownloadListMasterList, km.Rank <= 4 ? 2 : 3);
            }
        }
		isStatusSet = true;
	}
	public override void Reset()
	{
		isStatusSet = false;
	}
	public void OnClickedSkill()
	{
		// The index stays 0 if no button matches the pressed one, so the first skill is shown in
		// that case.
		int index = 0;
		for(int i=0; i<skillBtn.Length; i++)
		{
			if(skillBtn[i] == UIButton.current.gameObject){
				index = i;
			}
		}
		
		SkillListMaster skillList = skillData.SkillListMaster;
		long skillId = skillData.GetSkillId(skillList, index);
		SkillStatusMaster skillData2 = userDataScript.SkillStatusDic[skillId];
		// Level data is always read for level 1 under the key "attribute-1", so attribute 7 gives
		// "7-1". Both dictionary lookups throw if their key is absent.
		SkillLevelMaster skillLevelData = userDataScript.SkillLevelDic[string.Format("{0}-{1}", skillData2.SkillAttributeId, 1)];
		
        int duration = SceneManager.sceneManager.Comon.GetSkillDuration(skillData2, skillLevelData);
		string turnText = string.Format("発動ターン数:{0}", SceneManager.sceneManager.Comon.GetSkillStandbyTurn(skillData2, skillLevelData));
        string durationText = string.Format("持続ターン数:{0}", duration == 0 ? "-" : duration.ToString());

		skillTitle.text = skillData.GetSkillName(skillList, index) + "Lv.1";
		skillBody.text = skillData.GetSkillDetail(skillList, index);
		skillTurn.text = turnText;
		skillDuration.text = durationText;
		
		DialogManager.ShowDialogAtName("SkillData");	
	}
}
