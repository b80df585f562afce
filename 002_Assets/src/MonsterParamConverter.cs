/*
 * Builds battle Monster components from master data. ConvertMonsterParam scales the master's base
 * attack, HP and defence by the level row matching its attribute id and level, and decodes rank,
 * element and character id from the digits of the master id. For a player kaiju,
 * ConvertMonsterParamForPlayer then runs the G-wave bonus checks, applies the equipped power cores
 * and adds the bonus patterns those cores complete. The two Monster components live on this
 * GameObject and every conversion reuses them. The mission lookups cache their results until asked
 * to refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

/// <summary>
/// マスターから戦闘時に使うMonsterクラスに
/// パラメータを受け渡す。
/// プレイヤー、
/// 未ロードの相手星人、
/// </summary>
public partial class MonsterParamConverter : MonoBehaviour
{
	/// <summary>
	/// Holds the component last filled by the level-based overload; it is one of the two below,
	/// never a new object.
	/// </summary>
	private Monster monster;
	/// <summary>
	/// Created once by SetUp; each conversion writes into one of these, so converting a second
	/// kaiju of the same side overwrites the first one's stats.
	/// </summary>
	private PlayerMonster plMonster;
	private NonPlayerMonster nonPlMonster;
	/// <summary>
	/// Filled by SelectKaijuMasterOnMission and returned unchanged until a refresh is requested.
	/// </summary>
	private Dictionary<long, KaijuMaster> kaijuMasterOnMission;
	private HashSet<KaijuLevelMaster> kaijuLevelMasterOnMission;

	public void Awake()
	{
		SetUp();
	}
	/// <summary>
	/// Adds each Monster component only when it is missing, and Unity's bool test also treats a
	/// destroyed component as missing. The conversion methods call this too, so they work even
	/// before Awake has run.
	/// </summary>
	private void SetUp()
	{
		if (!plMonster)
		{
			plMonster = (PlayerMonster)gameObject.AddComponent(typeof(PlayerMonster));
		}
		if (!nonPlMonster)
		{
			nonPlMonster = (NonPlayerMonster)gameObject.AddComponent(typeof(NonPlayerMonster));
		}
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// Linear search for the first row with both the attribute id and the level; returns null when
	/// none matches and leaves the fallback to the caller.
	/// </summary>
	private KaijuLevelMaster ExploreLevelMaster(int attributeId, int level, List<KaijuLevelMaster> levelMaster)
	{
		foreach (KaijuLevelMaster levelMst in levelMaster)
		{
			if (levelMst.AttributeId == attributeId && levelMst.Level == level)
			{
				return levelMst;
			}
		}
		return null;
	}

	public Monster ConvertMonsterParam(KaijuMaster kaijuMaster, KaijuLevelMaster kaijuLevelMaster, Monster monster,int level)
	{
		// Level rows store rates in thousandths: 1000 keeps the base value and 500 halves it.
		// Example: base attack 2000 with row attack 1500 gives AttackParam 3000, and the cast
		// truncates any fraction.
		const float kPercent = 1000f;
		const float kPercentMax = 1000f;
		float atkpar = kaijuLevelMaster.Attack == kPercentMax ? 1f : kaijuLevelMaster.Attack / kPercent;
		float hppar = kaijuLevelMaster.Hp == kPercentMax ? 1f : kaijuLevelMaster.Hp / kPercent;
		float defpar = kaijuLevelMaster.Defense == kPercentMax ? 1f : kaijuLevelMaster.Defense / kPercent;
	
		monster.AttackParam = (int)(kaijuMaster.Attack * atkpar);

		// Current HP starts full, and the percentage is recomputed from the new values.
		monster.CurrentHealthParam = monster.MaxHealthParam = (int)(kaijuMaster.Hp * hppar);
		monster.CalcCurrentHealthPercent();
		monster.DefenceParam = (int)(kaijuMaster.Defense * defpar);

		monster.SpeedParam = kaijuMaster.Speed;
		monster.AvoidParam = kaijuMaster.Avoid;
		monster.CriticalParam = kaijuMaster.Critical;
		monster.CharacrterId = (int)kaijuMaster.CharacterMasterId;
		monster.CurrentRate = 10f;//仮想
		monster.MonsterName = kaijuMaster.Name;
		monster.Level = level;

		// The master id carries digits: for id 1234, rank is 4 (ones), the element digit is 3
		// (tens), and CharacrterId ends up as 12, replacing the character master id set above.
		long mstId = kaijuMaster.KaijuMasterId;
		monster.Rank = (int)(mstId % 10);

		long elementNum = mstId / 10;
		elementNum %= 10;
		// The tens digit is the element; 6 to 9 map to OTHER.
		monster.Element = elementNum <= 5 ? (Monster.ELEMENT)elementNum : Monster.ELEMENT.OTHER;
		monster.CharacrterId = mstId / 10 / 10;

		int grawtype = CheckGrawType(kaijuMaster.AttributeId);
		// Growth type values 4 and up fall back to OTHER.
		monster.GrawType = grawtype < 4 ? (Monster.GRAW_TYPE)grawtype : Monster.GRAW_TYPE.OTHER;
		return monster;
	}

	public Monster ConvertMonsterParam(int level, KaijuMaster kaijuMaster, List<KaijuLevelMaster> levelMasterList, bool isPlayer = false)
	{

		SetUp();

		// Player and non-player conversions fill different components, so one of each can be held
		// at the same time.
		if (isPlayer)
		{
			monster = plMonster;
		}
		else
		{
			monster = nonPlMonster;
		}

		var kaijuLevelMaster = this.ExploreLevelMaster(kaijuMaster.AttributeId, level, levelMasterList);

		// Without a matching row the stats are still built, but with rates of 1, which gives
		// 1/1000 of the base values.
		if (kaijuLevelMaster == null)
		{
			kaijuLevelMaster = new KaijuLevelMaster();
			Debug.Log("error levelMasterList doesn't have AttributeId = " + kaijuMaster.AttributeId + "level = " + level);
			kaijuLevelMaster.Attack = 1;
			kaijuLevelMaster.Hp = 1;
			kaijuLevelMaster.Defense = 1;
		}
		monster = ConvertMonsterParam(kaijuMaster, kaijuLevelMaster, monster, level);
		return monster;
	}

//GROWTYPE設定ルール（attribute_idの1の位で判定）
	//1≡A
//2≡B
//3≡C
//4≡S
	private int CheckGrawType(int attributeId)
	{
		return attributeId % 10;
	}

	/// <summary>
	/// Builds the player's monster in a fixed order: level stats, then the G-wave catch and release
	/// checks, then core bonuses, then pattern bonuses. CalcCoreBonus must come before
	/// CalcCorePatternBonus because it records the base stats and core sums that the pattern step
	/// reuses.
	/// </summary>
	public PlayerMonster ConvertMonsterParamForPlayer(UserKaiju userKaiju, KaijuMaster kaijuMaster, List<KaijuLevelMaster> levelMasterList, List<PowerCoreMaster> coreMasters, List<PowerCoreBonusPatternMaster> coreBonusMasters, UserPowerCore[] userCores, KaijuGwaveMaster gWaveMaster)
	{
		SetUp();
		var kaijuLevelMaster = ExploreLevelMaster(kaijuMaster.AttributeId, (int)userKaiju.Level, levelMasterList);
		if (kaijuLevelMaster == null)
		{
			Debug.Log("error levelMasterList doesn't have AttributeId = " + kaijuMaster.AttributeId + "level = " + userKaiju.Level);
			kaijuLevelMaster = new KaijuLevelMaster();
			kaijuLevelMaster.Attack = 1;
			kaijuLevelMaster.Hp = 1;
			kaijuLevelMaster.Defense = 1;
		}

		plMonster = (PlayerMonster)ConvertMonsterParam(kaijuMaster, kaijuLevelMaster, plMonster, userKaiju.Level);
		plMonster.CheckCatchBonusRate(gWaveMaster.TypeId);
		plMonster.CheckReleaseBonusRate(gWaveMaster.TypeId);

		var masters = SelectUserMonstersPowerCore(userKaiju, coreMasters, userCores);

		plMonster = CalcCoreBonus(plMonster, masters);
		// Holds one core type per selected master in the same order; a master that was not found
		// gives a null type.
		long?[] coreTypes = new long?[masters.Length];
		int i = 0;
		foreach (var master in masters)
		{
			if (i >= coreTypes.Length)
			{
				break;
			}
			coreTypes[i] = master?.CoreType;
			i++;
		}
		var patterns = ExploreCoreBonusPattern(coreTypes, coreBonusMasters);
		plMonster = CalcCorePatternBonus(plMonster, patterns);
		return plMonster;
	}

	/// <summary>
	/// Stats before any core and the summed core percentages, set by CalcCoreBonus and read by
	/// CalcCorePatternBonus and ApplyCoreBonus.
	/// </summary>
	private int[] coreBase;
	private int[] coreSum;

	/// <summary>
	/// Applies the bonuses of the equipped cores. A param is a percentage on a +100 baseline (115 is
	/// +15%, null is none); the cores' percentages add up, as SearchData.GetPlusRatePowerCore shows
	/// them, and scale HP, attack, defence, speed, critical and avoid. The skill param sets
	/// SkillBonusMul, 1 without one. The G-wave param has no battle stat to act on.
	/// </summary>
	private PlayerMonster CalcCoreBonus(PlayerMonster monster, PowerCoreMaster[] masters)
	{
		coreBase = new[] { monster.MaxHealthParam, monster.AttackParam, monster.DefenceParam, monster.SpeedParam, monster.CriticalParam, monster.AvoidParam };
		// Seven slots: the six stats in coreBase order, then skill.
		coreSum = new int[7];
		foreach (var m in masters)
		{
			if (m == null) continue;
			AddCoreParams(coreSum, m.HpParam, m.AttackParam, m.DefenseParam, m.SpeedParam, m.CriticalParam, m.AvoidParam, m.SkillParam);
		}
		return ApplyCoreBonus(monster, coreSum);
	}

	/// <summary>
	/// Adds the percentages of the patterns the cores form to the cores' own, both on the stats
	/// before any core (SearchData.GetPlusRatePowerCore sums them the same way).
	/// </summary>
	private PlayerMonster CalcCorePatternBonus(PlayerMonster monster, PowerCoreBonusPatternMaster[] patterns)
	{
		// Cloned so the pattern percentages start from the core total without changing coreSum; a
		// null pattern list adds nothing.
		int[] sum = (int[])coreSum.Clone();
		if (patterns != null)
		{
			foreach (var p in patterns)
			{
				AddCoreParams(sum, p.HpParam, p.AttackParam, p.DefenseParam, p.SpeedParam, p.CriticalParam, p.AvoidParam, p.SkillParam);
			}
		}
		return ApplyCoreBonus(monster, sum);
	}

	/// <summary>
	/// Adds each given percentage minus the 100 baseline, so 115 adds 15 and 90 takes off 10, and
	/// null leaves the slot unchanged. param needs at least as many entries as sum.
	/// </summary>
	private static void AddCoreParams(int[] sum, params int?[] param)
	{
		for (int i = 0; i < sum.Length; i++)
		{
			if (param[i].HasValue) sum[i] += param[i].Value - 100;
		}
	}

	/// <summary>
	/// Every stat is rebuilt from coreBase rather than from the monster's current values, so a
	/// second application replaces the first result instead of compounding it. Integer math
	/// truncates: base 99 with sum 15 gives 99 + 1485/100 = 113. A skill sum of 20 gives
	/// SkillBonusMul 1.2.
	/// </summary>
	private PlayerMonster ApplyCoreBonus(PlayerMonster monster, int[] sum)
	{
		monster.MaxHealthParam = coreBase[0] + coreBase[0] * sum[0] / 100;
		monster.CurrentHealthParam = monster.MaxHealthParam;
		monster.CalcCurrentHealthPercent();
		monster.AttackParam = coreBase[1] + coreBase[1] * sum[1] / 100;
		monster.DefenceParam = coreBase[2] + coreBase[2] * sum[2] / 100;
		monster.SpeedParam = coreBase[3] + coreBase[3] * sum[3] / 100;
		monster.CriticalParam = coreBase[4] + coreBase[4] * sum[4] / 100;
		monster.AvoidParam = coreBase[5] + coreBase[5] * sum[5] / 100;
		monster.SkillBonusMul = 1f + sum[6] / 100f;
		return monster;
	}

	private long?[] SelectCoreTypesById(long?[] coreMasterIds, PowerCoreMaster[] masters)
	{
		if (masters == null)
		{
			return null;
		}
		long?[] retval = new long?[coreMasterIds.Length];
		int i = 0;

		foreach (var id in coreMasterIds)
		{
			if (!id.HasValue)
			{
				continue;
			}
			foreach (PowerCoreMaster mst in masters)
			{
				if (null == mst)
				{
					continue;
				}
				if (mst.PowerCoreMasterId == id.Value && id.HasValue)
				{
					retval[i] = mst.CoreType;
				}
			}
		}
		return retval;
	}

	/// <summary>
	/// Returns every pattern the equipped core types complete. For each pattern, each of its six
	/// slots takes the first equal, unused equipped type, and both are cleared; the pattern counts
	/// when no slot is left. Example: pattern 1,1,2 matches types 2,1,1, but with types 1,2 the
	/// second 1 finds nothing and the pattern is left out. Extra equipped cores don't block a
	/// match.
	/// </summary>
	private PowerCoreBonusPatternMaster[] ExploreCoreBonusPattern(long?[] coreTypes, List<PowerCoreBonusPatternMaster> patternSet, bool reflesh = true)
	{
		// With reflesh false or no pattern list, no pattern bonus applies.
		if (!reflesh)
		{
			return null;
		}

		if (patternSet == null)
		{
			return null;
		}

		List<PowerCoreBonusPatternMaster> retval = new List<PowerCoreBonusPatternMaster>();
		foreach (PowerCoreBonusPatternMaster pat in patternSet)
		{
			// A fresh copy is made for each pattern, so cores used by one pattern stay free for
			// the next.
			long?[] types = (long?[])coreTypes.Clone();
			if (types == null || types.Length == 0)
			{
				return null;
			}

			long?[] ct1 =
			{
				pat.Core1.HasValue?pat.Core1.Value:(long?)null,
				pat.Core2.HasValue?pat.Core2.Value:(long?)null,
				pat.Core3.HasValue?pat.Core3.Value:(long?)null ,
				pat.Core4.HasValue?pat.Core4.Value:(long?)null ,
				pat.Core5.HasValue?pat.Core5.Value:(long?)null ,
				pat.Core6.HasValue?pat.Core6.Value:(long?)null ,
			};
	
			for (int j = 0; j < ct1.Length; j++)
			{
				for (int i = 0; i < types.Length; i ++ )
				{
					var flame = ct1[j];
					var id = types[i];
					if (flame.GetValueOrDefault() == id.GetValueOrDefault() && flame.HasValue == id.HasValue)
					{
						types[i] = null;
						ct1[j] = null;
						break;
					}
				}
			}
			if (CheckAllNull(ct1))
			{
				retval.Add(pat);
			}
		}
		return retval.ToArray();
	}

	private bool CheckAllNull(long?[] array)
	{
		foreach (long? flame in array)
		{
			if (flame != null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// For each of the kaiju's six core slots that holds an id, finds the user cores with that id
	/// and adds the master row for each one's master id and level. The result follows slot order
	/// and skips empty slots, and a user core without a master row adds null.
	/// </summary>
	private PowerCoreMaster[] SelectUserMonstersPowerCore(UserKaiju kaiju, List<PowerCoreMaster> coreMasters,UserPowerCore[] userCore)
	{
		List<PowerCoreMaster> returnCore = new List<PowerCoreMaster>();

		long?[] userCoreId = { kaiju.Core1, kaiju.Core2, kaiju.Core3, kaiju.Core4, kaiju.Core5, kaiju.Core6 };

		for (int i = 0; i < userCoreId.Length; i ++)
		{
			long? id = userCoreId[i];
			if (id.HasValue)
			{
				foreach (UserPowerCore core in userCore)
				{
					if (core.PowerCoreId == userCoreId[i].GetValueOrDefault() && userCoreId[i].HasValue)
					{
						returnCore.Add(
							ExploreCoreMaster(coreMasters, core.PowerCoreMasterId, core.Level)
						);
					}
				}
			}
		}

		return returnCore.ToArray();
	}

	/// <summary>
	/// A match needs both the master id and the level; a null list or no match gives null.
	/// </summary>
	private PowerCoreMaster ExploreCoreMaster(List<PowerCoreMaster> coreMasters, long id, int level)
	{
		if (null == coreMasters)
		{
			return null;
		}

		foreach (PowerCoreMaster core in coreMasters)
		{
			if (core.PowerCoreMasterId == id && core.Level == level)
			{
				return core;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search over a set such as the cached mission rows; a null set gives null.
	/// </summary>
	private KaijuLevelMaster ExploreLevelMaster(int attributeId, int level, HashSet<KaijuLevelMaster> levelMaster)
	{
		if (null == levelMaster)
		{
			return null;
		}

		foreach (KaijuLevelMaster levelMst in levelMaster)
		{
			if (levelMst.AttributeId == attributeId && levelMst.Level == level)
			{
				return levelMst;
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps the rows whose attribute id is in attributeIds and whose level is in levels, so every
	/// listed attribute gets every listed level. The set is cached and returned unchanged on later
	/// calls unless reflesh is true.
	/// </summary>
	public HashSet<KaijuLevelMaster> SelectLevelMasterOnMission(KaijuLevelMaster[] allLevelMasters, long[] attributeIds, int[] levels, bool reflesh)
	{
		if (kaijuLevelMasterOnMission != null && !reflesh)
		{
			return kaijuLevelMasterOnMission;
		}
		var retval = new HashSet<KaijuLevelMaster>();
		foreach (KaijuLevelMaster levelMasterDef in allLevelMasters)
		{
			foreach (long attributeId in attributeIds)
			{
				if (attributeId == levelMasterDef.AttributeId)
				{
					foreach (int lv in levels)
					{
						if (lv == levelMasterDef.Level)
						{
							retval.Add(levelMasterDef);
							break;
						}
					}
				}
			}
		}
		kaijuLevelMasterOnMission = retval;
		return retval;
	}

	/// <summary>
	/// Gathers the masters of the party and enemy kaiju, keyed by master id, skipping null entries;
	/// ids with no master are simply absent. reflesh defaults to false, so after the first call the
	/// cached map is returned whatever arguments are passed.
	/// </summary>
	public Dictionary<long, KaijuMaster> SelectKaijuMasterOnMission(KaijuMaster[] all, UserKaiju[] perty, EnemyMaster[] en, bool reflesh = false)
	{
		if (kaijuMasterOnMission != null && !reflesh)
		{
			return kaijuMasterOnMission;
		}

		Dictionary<long, KaijuMaster> retval = new Dictionary<long, KaijuMaster>();

		foreach (UserKaiju userKaiju in perty)
		{
			if (userKaiju == null)
			{
				continue;
			}
			foreach (KaijuMaster mst in all)
			{
				if (mst.KaijuMasterId == userKaiju.KaijuMasterId)
				{
					// Stored by master id, so two kaiju of the same master, or an enemy sharing a
					// master with one, keep one entry.
					retval[mst.KaijuMasterId] = mst;
					break;
				}
			}
		}

		foreach (EnemyMaster enMst in en)
		{
			if (enMst == null)
			{
				continue;
			}
			foreach (KaijuMaster mst in all)
			{
				if (mst.KaijuMasterId == enMst.KaijuMasterId)
				{
					retval[mst.KaijuMasterId] = mst;
					break;
				}
			}
		}

		kaijuMasterOnMission = retval;
		return retval;
	}

	public Dictionary<long, KaijuMaster> KaijuMasterOnMission
	{
		get { return kaijuMasterOnMission; }
	}

	public HashSet<KaijuLevelMaster> KaijuLevelMasterOnMission
	{
		get { return kaijuLevelMasterOnMission; }
	}
}
