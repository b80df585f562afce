/*
 * Adds destroy-mode results to the reward dialog. Assing fills the shared reward content, writes
 * the attack count and total damage to the detail label, and stores the clear rank. Show then
 * reveals that many rank stars one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class DestroyRewardDialog : RewardDialog
{
	[SerializeField] private GameObject[] rankStars;
	[SerializeField] private UILabel destroyDetailLabel;

	private long clearRank;

	public override void Start()
	{
	}


	public void Assing(RewardGroupMaster groupMaster, List<RewardItemMaster> rewardItemMasters, Dictionary<long, ItemMaster> itemMasters, Dictionary<long, PowerCoreMaster> coreMasters, Dictionary<long, AwakeItemMaster> awakeMasters, Dictionary<long, KaijuMaster> kaijuMasters
		, CommunicationDataController.DestroyModeInfo destroyInfo)
	{

		this.Assing(groupMaster, rewardItemMasters, itemMasters, coreMasters, awakeMasters, kaijuMasters);
		this.destroyDetailLabel.text = string.Format("攻撃回数：{0}回\n総与ダメージ値：{1}", destroyInfo.attackNum, destroyInfo.damageSum);

		this.clearRank = destroyInfo.clearRank;
	}

	public override void Show()
	{
		base.Show();

		// clearRank is only set by Assing, so Assing must run before Show, or the rank is still 0.
		this.StartCoroutine(this.ActivateRankStar(this.clearRank));
	}

	IEnumerator ActivateRankStar(long rank)
	{
		// Lower ranks earn more stars: rank 1 gives 5, rank 5 gives 1, and rank 6 or higher gives
		// none. The array length also caps the count, with one star every 0.15 seconds.
		long starNum = 6 - rank;

		foreach (GameObject o in this.rankStars)
		{
			if (starNum <= 0) break;

			o.SetActive(true);

			yield return new WaitForSeconds(0.15f);
			starNum--;
		}
	}
}
