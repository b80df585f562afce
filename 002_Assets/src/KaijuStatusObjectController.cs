/*
 * Drives the post-battle experience display for the party. Start asks the server for the updated
 * kaiju list. CreateKaijuInfomationObjects, called from outside, makes a hidden status object for
 * each non-null party member. Update polls each frame: until all objects are on standby it tries
 * to fill their parameters, which needs the level masters, the after-battle list and the
 * communication controller. Once all are ready it counts down the first delay and starts every
 * animation once. CheckAllKaijuAnimationFinished lets callers wait for the end.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

public class KaijuStatusObjectController : MonoBehaviour {
	[SerializeField] private GameObject kaijuGridObj;
	[SerializeField] private GameObject monsterPf;
	[SerializeField] private float firstExpAnimationStartDeray;
	[SerializeField] private float expAnimationStartInterval;
	[SerializeField] private int iconDepth = 10;

	/// <summary>
	/// Holds only non-null party members, in party order.
	/// </summary>
	private List<KaijuStatusAnimation> kaijuStatusAnimationList;
	private CommunicationDataController comDataCtlr;
	private bool isAnimationStarted;
	public KaijuLevelMaster[] AllkaijuLevelMasters {get;set;}
	private UserKaiju[] afterMissionUserkaiju;
	private bool isSettedparam;
	private bool isCreatedIcon;


	public void Start() {
		GetAfterUserKaiju();

	}


	private void GetAfterUserKaiju()
	{
		SceneManager.sceneController.EnableLoading(false, 0, true);
		SceneManager.ComManager.GetUserKaijuList(delegate(UserKaijuList userKaijus) {
			// Arrives asynchronously; SetKaisuStatusObjectParams returns early until it is set.
			this.afterMissionUserkaiju = userKaijus.UserKaiju;
		}, true);
	}


	public void Update() {
		
		if(this.IsStandbyAnimation())
		{
			this.StartAnimation();
		}
		else
		{
			if(!AllkaijuStatusObjIsStandby())
			{
				this.SetKaisuStatusObjectParams();
			}
			else {
				// The countdown starts only after every status object is on standby, so the delay
				// is measured from setup completion.
				this.CountDownTimer();				
			}
		}
	}




	private void SetKaisuStatusObjectParams()
	{
		// isCreatedIcon is set inside the master callback, so a later frame cannot start a second
		// setup while the first is pending.
		if(kaijuStatusAnimationList == null || kaijuStatusAnimationList.Count == 0 ||  AllkaijuLevelMasters == null || this.afterMissionUserkaiju == null || this.comDataCtlr == null || this.isSettedparam || this.isCreatedIcon)
		{
			return;
		}

		long exp = 0;	 
        SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(delegate(Dictionary<long, KaijuMaster> kaiju)
        {
            UserKaiju[] partyMember = comDataCtlr.PartyMember;
             this.isCreatedIcon = true;

            this.CreateKaijuIconsAtlas(kaiju, partyMember);

            // i counts only non-null members, matching kaijuStatusAnimationList, which skipped
            // null party slots.
            int i = 0;
            foreach (UserKaiju before in partyMember)
            {
                if (i >= kaijuStatusAnimationList.Count)
                {
                    break;
                }

                if (before == null)
                {
                    continue;
                }
                KaijuMaster kMaster = kaiju[before.KaijuMasterId];
                Dictionary<long, KaijuLevelMaster> levelMasters = this.SelectlevelMastersForOneKaiju(kMaster.AttributeId);

                // Copied so each asynchronous icon callback keeps its own index rather than the
                // loop's later value.
                int slot = i;
                SceneManager.sceneManager.IconFactory.CreateKaijuIcon(before, kaijuStatusAnimationList[i].gameObject, this.iconDepth, IconFactory.KAIJU_ICON_SIZE.MIDDLE, delegate(KaijuIcon2 icon)
                {
                    // Together with deray * slot below, slot n waits n intervals: with interval
                    // 0.3, slot 0 waits 0 and slot 2 waits 0.6.
                    float deray = slot == 0 ? 0 :this.expAnimationStartInterval;

                    UserKaiju setAfter = null;
                    exp = 0;

                    // Matched by both KaijuId and UserId. With no match, setAfter stays null and
                    // the animation shows the kaiju as a friend with no gain.
                    foreach (UserKaiju userKaiju in this.afterMissionUserkaiju)
                    {
                        if (userKaiju.KaijuId == before.KaijuId && userKaiju.UserId == before.UserId)
                        {
                            setAfter = userKaiju;
                            // PvP results show a kaiju exp gain of 0.
                            exp = comDataCtlr.pvpPrizaInfo != null ? 0 : this.comDataCtlr.missionPrizeInfo.getKaijuExp;
                        }
                    }
                    kaijuStatusAnimationList[slot].SetUpParam(icon.gameObject, levelMasters, kMaster, before, setAfter, exp, deray * slot);
                    kaijuStatusAnimationList[slot].gameObject.SetActive(true);

                });
                i++;
            }
            // Icon callbacks may still be pending here; the start also waits for each animation's
            // own IsStandby.
            isSettedparam = true;
            SceneManager.sceneController.DisableLoading(true);
        });
	}


	private void CreateKaijuIconsAtlas(Dictionary<long, KaijuMaster> kMasterOnMission,  UserKaiju[] partyMember)
	{
		int index = 0;
		long[] kaijuCharacterIds = new long[partyMember.Length];
		long[] kaijuVariationIds = new long[partyMember.Length];

		// index advances on null slots too, so array positions stay aligned with the party array.
		foreach (UserKaiju before in partyMember)
		{
			if(before == null)
			{
				index++;
				continue;
			}

			KaijuMaster kaiju = kMasterOnMission[before.KaijuMasterId];
			kaijuCharacterIds[index] = kaiju.CharacterMasterId;
			kaijuVariationIds[index] = kaiju.VariationId;
			index++;
		}
	}


	private Dictionary<long, KaijuLevelMaster> SelectlevelMastersForOneKaiju(int attributeId)
	{
		Dictionary<long, KaijuLevelMaster> table = new Dictionary<long, KaijuLevelMaster>();

		// The first master found for each level of the attribute is kept. The method returns null
		// if none match.
		foreach(KaijuLevelMaster master in this.AllkaijuLevelMasters)
		{
			if(master.AttributeId == attributeId)
			{
				if(!table.ContainsKey(master.Level))
				{
					table.Add(master.Level, master);
				}
			}
		}

		return table.Count > 0 ? table : null;
	}

	private void CountDownTimer()
	{
		// Counts down by frame time until the delay reaches zero or below.
		if(this.firstExpAnimationStartDeray > 0)
		{
			this.firstExpAnimationStartDeray -= Time.deltaTime;
		}


	}

	private bool IsStandbyAnimation()
	{
		bool ret = false;

		ret = !this.isAnimationStarted && this.firstExpAnimationStartDeray <= 0 && this.AllkaijuStatusObjIsStandby() && this.isSettedparam;
		return ret;
	}

	private bool AllkaijuStatusObjIsStandby()
	{
		if(kaijuStatusAnimationList == null || kaijuStatusAnimationList.Count == 0)
		{
			return false;
		}

		foreach(KaijuStatusAnimation anim in kaijuStatusAnimationList)
		{
			if(anim == null || !anim.IsStandby)
			{
				return false;
			}
		}

		return true;
	}

	private void StartAnimation()
	{
		foreach(KaijuStatusAnimation anim in kaijuStatusAnimationList)
		{
			anim.StartAnimationWithDeray();
		}

		isAnimationStarted = true;
	}


	public void CreateKaijuInfomationObjects(CommunicationDataController comDataCtlr)
	{
		this.comDataCtlr = comDataCtlr;
		UserKaiju[] userKaijus = null;
		// Without a controller, six slots are created and none are skipped.
		int count = 6;

		if(comDataCtlr != null)
		{
			userKaijus = comDataCtlr.PartyMember;
			count = userKaijus.GetLength(0);
		}

		kaijuStatusAnimationList = new List<KaijuStatusAnimation>();

		for(int i = 0; i < count; i++)
		{
			if(userKaijus != null && userKaijus[i] == null)
			{
				continue;
			}

			GameObject obj = (GameObject)Object.Instantiate(this.monsterPf, new Vector3(0,0,0), Quaternion.identity);
			obj.transform.parent = kaijuGridObj.transform;

			obj.transform.localScale = new Vector3(1, 1, 1);
			// Stays inactive until SetKaisuStatusObjectParams fills it.
			obj.SetActive(false);

			KaijuStatusAnimation script = obj.GetComponent<KaijuStatusAnimation>();
			kaijuStatusAnimationList.Add(script);

		}

        UIGrid grid = this.kaijuGridObj.GetComponent<UIGrid>();
        grid.repositionNow = true;
	}


	public bool CheckAllKaijuAnimationFinished()
	{
		// True only when every animation reports finished; an empty list gives true.
		foreach(KaijuStatusAnimation anim in kaijuStatusAnimationList)
		{
			if(!anim.isAnimationFinish())
			{
				return false;
			}
		}

		return true;
	}
}
