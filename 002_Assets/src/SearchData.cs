/*
 * Computes monster stats. GetKaijuStatus scales base stats by level ratios. GetPlusRatePowerCore
 * sums stat offsets from equipped power cores, then adds the offsets of each bonus pattern whose
 * core types are all present. GetCoreType reads the core type from digits of the master ID.
 */
using Ixvorio.GProject.Client.Messages;
using System;
using System.Linq;
using UnityEngine;
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;
using Assets.script.Library;

public class SearchData : MonoBehaviour 
{
	#region Loading

	public void Awake()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{

	}
	#endregion

	/// <summary>
	/// 怪獣のステータスを取得
	/// </summary>
	/// <returns>The kaiju status.</returns>
	/// <param name="km">Km.</param>
	/// <param name="klm">Klm.</param>
	public int[] GetKaijuStatus(KaijuMaster km, KaijuLevelMaster klm)
	{
		// Level values are per mille: base HP 500 with level HP 1200 gives 500 × 1.2 = 600,
		// truncated by the cast. Speed, critical and avoid are returned unscaled.
		float ratioMax = 1000f;
		int[] temp = new int[] {km.Hp, km.Attack, km.Defense, km.Speed, km.Critical, km.Avoid};
		temp[0] = (int)(temp[0]*(klm.Hp/ratioMax));
		temp[1] = (int)(temp[1]*(klm.Attack/ratioMax));
		temp[2] = (int)(temp[2]*(klm.Defense/ratioMax));

		return temp;
	}

	/// <summary>
	/// パワーコアによる補正値を取得
	/// </summary>
	/// <returns>The plus rate power core.</returns>
	/// <param name="uk">Uk.</param>
	/// <param name="upcl">Upcl.</param>
	/// <param name="pcml">Pcml.</param>
	/// <param name="cbpml">Cbpml.</param>
	public int[] GetPlusRatePowerCore(UserKaiju uk, Dictionary<long, UserPowerCore> upcl, PowerCoreMaster[] pcml, PowerCoreBonusPatternMaster[] cbpml = null)
	{
		//パワーコア効果によるステータス上昇量（HP、攻撃、防御、速度、ｸﾘﾃｨｶﾙ、回避、Gｼｰﾙﾄﾞ、必殺ﾒｰﾀｰ）
		int effectNum = 8;
		//補正がデフォルトの場合の数値
		int defaultValue = 100;
		int[] temp = new int[effectNum];

		//一つずつパワーコアのステータスを足し算していく
		var cs = new long?[] {
			uk.Core1, uk.Core2, uk.Core3, uk.Core4, uk.Core5, uk.Core6
		};
		List<int> core_type = new List<int>();
		foreach(var i in cs)
		{
			// Skips empty slots, non-positive IDs and cores the user does not own.
			if (!i.HasValue || i.Value <= 0 || !upcl.ContainsKey(i.Value)) continue;
			var c = upcl[i.Value];
			// Uses the first master row that matches both the core ID and its level; a core with
			// no row adds nothing and no type.
			var pdc = pcml.Where(x => x.PowerCoreMasterId == c.PowerCoreMasterId && x.Level == c.Level);
			if(!pdc.Any()) continue;
			var pc = pdc.First();

			var pcs = new int?[]
			{
				pc.HpParam
				, pc.AttackParam
				, pc.DefenseParam
				, pc.SpeedParam
				, pc.CriticalParam
				, pc.AvoidParam
				, pc.GwaveParam
				, pc.SkillParam
			};

			//通常分を加算
			for (int j = 0; j < effectNum; j++)
			{
				if (!pcs[j].HasValue) continue;
				// Params are percentages where 100 is neutral: 115 adds 15 and 90 subtracts 10.
				temp[j] += (pcs[j].Value - defaultValue);
			}
			//コアの属性を格納
			core_type.Add(GetCoreType(c.PowerCoreMasterId));
		}
		int cnt = core_type.Count();

		//パワーコアに対してのボーナスがなければ終了
		if (cbpml == null || cnt <= 0) return temp;

		//パワーコアのボーナスを足し算
		foreach (var cbp in cbpml)
		{
			// One flag per equipped core, so each core can satisfy only one slot of a pattern. A
			// pattern needing type 3 twice with one type-3 core matches 1 of 2 and gives no bonus.
			bool[] flag = new bool[cnt];
			var cbpd = new int?[]
			{
				cbp.Core1, cbp.Core2, cbp.Core3, cbp.Core4, cbp.Core5, cbp.Core6
			};
			//複数のマスターデータのうちどがマッチするかを調べる（for）ように
			foreach (var cbp_type in cbpd)
			{
				if (!cbp_type.HasValue) continue;
				//属性コアか属性コアではないか true:属性コア, false:属性コアを含まない
				for (int i = 0; i < cnt; i++)
				{
					if (flag[i]) continue;
					if (core_type[i] == cbp_type.Value)
					{
						flag[i] = true;
						break;
					}
				}
			}

			//マッチしたデータの数を調べる
			if (cbpd.Where(x => x.HasValue).Count() <= flag.Where(x => x == true).Count())
			{
				// Reached when every non-null pattern slot has been matched by a distinct equipped
				// core.
				var cbps = new int?[]
				{
					cbp.HpParam
					, cbp.AttackParam
					, cbp.DefenseParam
					, cbp.SpeedParam
					, cbp.CriticalParam
					, cbp.AvoidParam
					, cbp.GwaveParam
					, cbp.SkillParam
				};

				//足し算開始
				for (int j = 0; j < effectNum; j++)
				{
					if (!cbps[j].HasValue) continue;
					temp[j] += (cbps[j].Value - defaultValue);
				}
			}
		}

		return temp;
	}

	/// <summary>
	/// パワーコアの属性を取得
	/// </summary>
	/// <returns>The core type.</returns>
	/// <param name="coreMasterId">Cmid.</param>
	public int GetCoreType(long coreMasterId)
	{
		// Takes the thousands and ten-thousands digits: 1203045 / 1000 = 1203, and 1203 % 100 = 3.
		return (int)(coreMasterId / 1000) % 100;
	}
}
