/*
 * Manages the battle's six player and six enemy monster slots: three front (main) and three rear
 * (sub) per side, built from prefabs, linked to loaded animation objects and filled from master
 * data. Initialize is the entry point. It caches the character masters, then MakeObjectsFromPrefab
 * loads one animation object per map entry into sSObjectDic, MakeMembers creates the monsters and
 * their UI, and InitializeMember waits for every master dictionary before SetData fills the player
 * slots and the header icons are set up. Between waves, SetUpWaveMonsters refills the enemy slots
 * from either the flat per-wave info arrays or the PvP arrays. During play the class picks actors
 * and targets, rolls hits, runs per-turn skill upkeep across all four arrays, and swaps a front
 * monster with the rear one in the same slot, using the static isOnSwap and swapAnimControllFlag
 * to keep knockout swaps from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

using UnityEngine;

public class MonsterController : MonoBehaviour
{
	private const string KaijuMasterDictionary = "KaijuMaster";
	private const string KaijuGWaveMasterDictionary = "KaijuGWaveMaster";
	private const string KaijuLevelMasterDictionary = "KaijuLevelMaster";
	private const string SkillListMasterDictionary = "SkillListMaster";
	private const string SkillCalcMasterDictionary = "SkillCalcMaster";
	private const string SkillStatusMasterDictionary = "SkillStatusMaster";
	private const string SkillTargetMasterDictionary = "SkillTargetMaster";
	private const string TargetElementMasterDictionary = "TargetElementMaster";
	private const string EffectMasterDictionary = "EffectMaster";

	/// <summary>
	/// Static, so it is shared by every instance and readable from other classes. It is true from
	/// the moment a swap starts, and Awake resets it so a value left over from an earlier battle
	/// does not carry into this one.
	/// </summary>
	public static bool isOnSwap = false;

	/// <summary>
	/// Slot counts per side: Awake sizes the main and sub arrays with these, and the slot loops in
	/// this class run to them.
	/// </summary>
	public const int	NUM_MONSTER_FRONT_MAX = 3;
	public const int	NUM_MONSTER_REAR_MAX = 3;
	/// <summary>
	/// Also the stride of the flat enemy info arrays: the entries for wave n start at index 3 * (n
	/// - 1).
	/// </summary>
	public const int NUM_ENEMY_MAX_ON_ONE_WAVE = 3;										//１ウェーブで出る敵の最大数

	/// <summary>
	/// Local positions under the view transform for player slots 0–2. A rear member is placed at
	/// the same position as the front member of its slot.
	/// </summary>
	public static readonly Vector3[] PLAYER_KAIJU_POSITIONS =
	{
		new Vector3(-110f,  92f, 300f),
		new Vector3(-255f, 219f, 400f),
		new Vector3(-222f, -73f, 200f),
	};

	/// <summary>
	/// Enemy slot positions. Their x and y are also copied onto each enemy's HP gauge in
	/// MakeMembers.
	/// </summary>
	public static readonly Vector3[] NON_PLAYER_KAIJU_POSITIONS =
	{
		new Vector3(97f,   138f, 1300f),
		new Vector3(225f,  232f, 1400f),
		new Vector3(247f,   26f, 1200f),
	};

	[SerializeField]
	private GameObject playerMonsterPrefab;
	[SerializeField]
	private GameObject nonPlayerMonsterPrefab;
	[SerializeField]
	private GameObject hpBarPrefab;
	[SerializeField]
	private GameObject damageLabelPrefab;
	[SerializeField]
	private SkillListDialog skillListDialog;
	[SerializeField]
	private SkillDetailDialog skillDetailDialog;
	[SerializeField]
	private SkillDialogLineEffect skillDialogLineEffet;
	[SerializeField]
	private BattleHeader battleHeader;
	[SerializeField]
	private BattleController battleController;
	[SerializeField]
	private TextAsset monsterDataText;
	private battleDataControllerForAlpha dataControllerAlp;

	/// <summary>
	/// The enemy the player has marked. SelectTargetMonster prefers it for player attacks while it
	/// is alive and shown, and knocking it out clears it.
	/// </summary>
	private Monster targettingMonster;

	// player monsters
	[SerializeField]
	private PlayerMonster[] mainMembersPl;
	// nonplayer monsters
	[SerializeField]
	private NonPlayerMonster[] mainMembersNonPl;

	/// <summary>
	/// Indexed by slot. The front and rear enemy in the same slot share one entry, so MakeMembers
	/// reads indices 0–2.
	/// </summary>
	[SerializeField]
	private DropInfoAnimation[] dropInfoAnimations;

	//各ウェーブのモンスターたちのデータ.
	private CommunicationDataController.EnemyInfo[] enemyFrontInfoArray;
	/// <summary>
	/// Flat per-wave enemy lists with three entries per wave, where null means an empty slot. For
	/// example, wave 2 slot 1 is index 4.
	/// </summary>
	private CommunicationDataController.EnemyInfo[] enemyRearInfoArray;
	private PvpConfirmResult[] pvpEnemyFront;//PVP用.
	/// <summary>
	/// In PvP one lineup is held here and reused for every SetUpWaveMonsters call.
	/// </summary>
	private PvpConfirmResult[] pvpEnemyRear;//PVP用.
	private MonsterParamConverter converter;

	// subメンバ
	private PlayerMonster[] subMembersPl;
	/// <summary>
	/// Rear members. Slot i here swaps with slot i of the matching main array.
	/// </summary>
	private NonPlayerMonster[] subMembersNonPl;

	/// <summary>
	/// Loaded animation objects by slot key. Players use 0–2 for the front and 3–5 for the rear.
	/// Enemies use wave * 10 + slot, plus 3 for the rear, so wave 2 rear slot 1 is 24.
	/// </summary>
	private Dictionary<long, GameObject> sSObjectDic;

	// パワーコア情報
	private UserPowerCoreList		userPowerCoreList;
	/// <summary>
	/// Power core data passed to the converter. SetData throws if either this or the list above is
	/// null when it fills a player slot.
	/// </summary>
	private PowerCoreBonusPatternMaster[]	allPowerCoreBonusMaster;

	// 三匹同時交代制御用
	private bool	swapAnimControllFlag;

	//マスタデータをゲームスタート時にキャッシュで持っておく
	private Dictionary<long, KaijuMaster>				kaiju;
	/// <summary>
	/// The nine master caches are filled through callbacks in InitializeMember. SetData reads them,
	/// so it must not run until all nine are non-null.
	/// </summary>
	private Dictionary<long, KaijuGwaveMaster>			gwave;
	private Dictionary<string, KaijuLevelMaster>		kaijuLevel;
	private Dictionary<long, SkillListMaster>			skillListDic;
	private Dictionary<long, SkillCalcMaster>			calcMaster;
	private Dictionary<long, SkillStatusMaster>			statusMaster;
	private Dictionary<long, SkillTargetMaster>			targetMaster;
	private Dictionary<long, TargetElementMaster>		elem;
	private Dictionary<long, EffectMaster>				effect;

	/// <summary>
	/// Runs before Initialize. The arrays get their fixed length here, but their elements stay null
	/// until MakeMembers fills them.
	/// </summary>
	public void Awake()
	{
		isOnSwap = false;

		// 初期化
		mainMembersPl = new PlayerMonster[NUM_MONSTER_FRONT_MAX];
		mainMembersNonPl = new NonPlayerMonster[NUM_MONSTER_FRONT_MAX];
		subMembersPl = new PlayerMonster[NUM_MONSTER_REAR_MAX];
		subMembersNonPl = new NonPlayerMonster[NUM_MONSTER_REAR_MAX];
		sSObjectDic = new Dictionary<long, GameObject>();
	}

	/*メンバーが死んだときに変わるかどうか*/
	public void SwapOnKnockOut(Monster knockOutMonster, int index)
	{
		//変わった場合はvoidで終了.

		bool result = false;

		// Routes by side: a player knockout swaps the same-slot pair of the player arrays, an
		// enemy knockout the enemy pair. The slot index comes from the caller.
		if (knockOutMonster is PlayerMonster)//自キャラ.
		{
			result = SwapMainSubOnKnockOut(mainMembersPl[index], subMembersPl[index], knockOutMonster, true);
		}
		else//敵キャラ.
		{
			// A knocked-out enemy can no longer stay the marked target.
			if (targettingMonster == knockOutMonster)
			{
				targettingMonster = null;
			}
			result = SwapMainSubOnKnockOut(mainMembersNonPl[index], subMembersNonPl[index], knockOutMonster, false);
		}

		// If a swap coroutine was started, DoSwapOnKnockOut takes over. Otherwise the fallen
		// monster is hidden and isOnSwap is cleared below.
		if (result)
		{
			return;
		}

		//変わらなかったときの処理.
		knockOutMonster.SetObjectsActiveSelf(false);

		isOnSwap = false;
	}

	/*アイコンが押されたときに交代する*/
	public void SwapOnIconToutch(int idx)//交代処理シーケンス.
	{
		// -1 means no icon was chosen. Any other value is used directly as a player slot index.
		if (idx == -1)
		{
			return;
		}

		SwapMainSub(mainMembersPl[idx], subMembersPl[idx]);
	}

	/// <summary>
	/// Manual swap: both members must pass CheckCanSwap, except that with onKnockOut the main
	/// member is exempt because it is the one that fell. The swap runs at once and sets isOnSwap,
	/// with none of the animation gating in DoSwapOnKnockOut.
	/// </summary>
	public void SwapMainSub(Monster main, Monster sub, bool onKnockOut = false)//指定したメンバ同士を交代.
	{
		//交代処理前にHP確認を行う-------
		if (!onKnockOut)//攻撃されて交代するときは不要.
		{
			if (!CheckCanSwap(main))
			{
				return;//main側が交代できないなら終了.
			}
		}
		if (!CheckCanSwap(sub))
		{
			return;//sub側が交代できないなら終了.
		}
		//------------------------------------

		isOnSwap = true;

		//キャラのデータ入れ替え.
		main.Swap(onKnockOut);
		sub.Swap(onKnockOut);
	}

	/// <summary>
	/// Checks only the member that did not fall: when main fell, sub must be swappable, otherwise
	/// main must be. It returns true as soon as the coroutine starts, before any animation has run.
	/// </summary>
	public bool SwapMainSubOnKnockOut(Monster main, Monster sub, Monster knockOut, bool isPlayer)//指定したメンバ同士を交代.
	{
		//交代処理前にHP確認を行う-------
		bool mianIsKnockOut = (knockOut == main);//mainがやられたときは、mainのHPチェックはスキップ
		if (mianIsKnockOut)
		{
			if (!CheckCanSwap(sub))
			{
				return false;//sub側が交代できないなら終了.
			}
		}
		else
		{
			if (!CheckCanSwap(main))
			{
				return false;//main側が交代できないなら終了.
			}
		}
		//------------------------------------

		StartCoroutine(DoSwapOnKnockOut(main, sub, knockOut, isPlayer));

		return true;
	}

	private IEnumerator DoSwapOnKnockOut(Monster main, Monster sub, Monster knockOut, bool isPlayer)
	{
		//先ほどタグチェンジしていても、来たモンスターの交代に任せることによって、お互いの位置が混ざることを回避
		while (swapAnimControllFlag)
		{
			yield return null;
		}

		// The slot is read after the wait, from the fallen monster, and tells the header where to
		// play the tag-change effect.
		int index = knockOut.IndexOnMonsterArray;

		//キャラのデータ入れ替え.
		isOnSwap = true;

		//アニメ入れ替え制御用フラグ 立てる
		swapAnimControllFlag = true;

		//入れ替えアニメ開始
		battleHeader.StartTagChangeEffectOnKnockout(index, isPlayer, () =>
		{
			// The data swap runs inside the effect callback, so the monsters change places at the
			// moment the effect invokes it, not when the coroutine starts.
			main.Swap(true);
			sub.Swap(true);
		});

		//入れ替わるまで待機
		while (isOnSwap)
		{
			// Polls until isOnSwap reads false again. Only then is swapAnimControllFlag lowered,
			// which lets a waiting knockout swap go ahead.
			yield return null;
		}

		//アニメ入れ替え制御用フラグ 下ろす
		swapAnimControllFlag = false;
	}

	/// <summary>
	/// A null monster or one with no master (an empty slot) fails without logging. A dead monster
	/// or one barred by a skill fails with a log line naming it.
	/// </summary>
	private bool CheckCanSwap(Monster kaiju)
	{
		if (kaiju == null || kaiju.KaijuMaster == null)
		{
			return false;
		}

		if (!kaiju.IsAlive())
		{
			Debug.Log(string.Empty + kaiju.KaijuMaster.Name + " is not alive");
			return false;
		}

		if (!kaiju.CanSwap())
		{
			Debug.Log("Swap with " + kaiju.KaijuMaster.Name + " is prohibited by skill");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Fades out every alive front member in all four arrays except the acting monster and its
	/// target, so only those two stay visible. AppearNonFeatureMonsters reverses this with the same
	/// filter.
	/// </summary>
	public void HideNonFeatureMonsters(Monster act, Monster target = null)
	{
		foreach (PlayerMonster m in mainMembersPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードアウト
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeOut();
			}
		}

		foreach (NonPlayerMonster m in mainMembersNonPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードアウト
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeOut();
			}
		}
		foreach (PlayerMonster m in subMembersPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードアウト
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeOut();
			}
		}
		foreach (NonPlayerMonster m in subMembersNonPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードアウト
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeOut();
			}
		}
	}

	/// <summary>
	/// Same filter as HideNonFeatureMonsters, but it fades in. The arrays are visited in a
	/// different order, which does not change the result.
	/// </summary>
	public void AppearNonFeatureMonsters(Monster act, Monster target = null)
	{
		foreach (PlayerMonster m in mainMembersPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードイン
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeIn();
			}
		}

		foreach (NonPlayerMonster m in mainMembersNonPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードイン
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeIn();
			}
		}
		foreach (NonPlayerMonster m in subMembersNonPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードイン
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeIn();
			}
		}
		foreach (PlayerMonster m in subMembersPl)
		{
			if (m == act || m == target)
			{
				continue;
			}
			// 生存していて前衛にいる場合フェードイン
			if (m.IsAlive() &&
				m.IsOnFront)
			{
				m.FadeIn();
			}
		}
	}

	/// <summary>
	/// Refreshes every player member that has a master, skipping null slots and empty ones, then
	/// re-enables icon taps. Always returns true.
	/// </summary>
	public bool Continue()
	{
		foreach (PlayerMonster pl in mainMembersPl)
		{
			if (pl == null) continue;
			if (pl.KaijuMaster != null)
			{
				pl.Reflesh();
			}
		}
		foreach (PlayerMonster pl in subMembersPl)
		{
			if (pl == null) continue;
			if (pl.KaijuMaster != null)
			{
				pl.Reflesh();
			}
		}

		//アイコンも押せるようにする.
		battleHeader.SetAllIconTouchFlag(true);

		return true;
	}

	/*ウェーブごとのモンスターのセッティングを行う(データベースで行うことになる)*/
	public void SetUpWaveMonsters(int waveNum)
	{
		// PvP ignores waveNum and sets up the same lineup on each call.
		if (BattleController.isPvpMode)
		{
			for (int i = 0; i < NUM_MONSTER_FRONT_MAX; ++i)
			{
				SetUpOneEnemy(mainMembersNonPl[i], pvpEnemyFront[i], i, true);
				SetUpOneEnemy(subMembersNonPl[i], pvpEnemyRear[i], i, false);
			}
		}
		else
		{
			// Example: wave 2 gives a start of 3, so slots 0–2 read entries 3–5 of both the front
			// and rear arrays.
			int waveStartIdx = NUM_ENEMY_MAX_ON_ONE_WAVE * (waveNum - 1);
			for (int i = 0; i < NUM_MONSTER_FRONT_MAX; ++i)
			{
				int chooseIdx = waveStartIdx + i;
				SetUpOneEnemy(mainMembersNonPl[i], enemyFrontInfoArray[chooseIdx], waveNum, i, true);
				SetUpOneEnemy(subMembersNonPl[i], enemyRearInfoArray[chooseIdx], waveNum, i, false);
			}
		}
	}

	//別で作ろうかと思ったけどデータベースから毎回拾ってくるのより、ここで持った方が軽いような…
	//PT画面の character_master に追加
	static Dictionary<string, CharacterMaster> allCharacterMasters = null;

	/// <summary>
	/// The key has the form "characterId-variationId", so 1001 and 2 give "1001-2". The dictionary
	/// indexer throws if Initialize has not filled the static table yet or the key is absent.
	/// </summary>
	private static CharacterMaster SearchCharacterMaster(long characterMasterId, long variationId)
	{
		string key = GetCharacterKey(characterMasterId, variationId);
		return allCharacterMasters[key];
	}

	private static string GetCharacterKey(long characterMasterId, long variationId)
	{
		return string.Format("{0}-{1}", characterMasterId, variationId);
	}

	/// <summary>
	/// Null info hides the slot and clears enemyInfo and KaijuMaster, so CheckCanSwap and
	/// GetExpOnLose treat the slot as empty.
	/// </summary>
	private void SetUpOneEnemy(NonPlayerMonster targetMonster, CommunicationDataController.EnemyInfo info, int waveNum, int index, bool isFront)
	{
		//enemy情報がない場合は敵キャラを出さない
		if (info == null)
		{
			targetMonster.SetObjectsActiveSelf(false);
			targetMonster.enemyInfo = null;
			targetMonster.KaijuMaster = null;
			return;
		}

		KaijuMaster kMaster = null;
		EnemyMaster eMaster = info.enemyMaster;
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
		{
			// A master id missing from the cache throws here rather than leaving a half-built
			// slot.
			if (!kaiju.ContainsKey(eMaster.KaijuMasterId))//通常倍数突破時には検出.
			{
				throw new NullReferenceException(string.Format(
					"kaijuMaster doesn't contain  kaijuMasterId {0} from Enemymaster",
					eMaster.KaijuMasterId));
			}
			kMaster = kaiju[eMaster.KaijuMasterId];

			if (kMaster == null)
			{
				targetMonster.SetObjectsActiveSelf(false);
				Debug.LogError("kaijuMasterDicForMission に enemy_master_id[" + eMaster.EnemyMasterId + "]の怪獣が見つかりません");
				return;
			}

			SceneManager.sceneManager.CacheMaster.GetKaijuLevelMasterDictionary(kaijuLevel =>
			{
				// Stats come from the converter for the enemy's level and are then copied onto the
				// existing scene object rather than replacing it.
				NonPlayerMonster mon = (NonPlayerMonster)converter.ConvertMonsterParam(eMaster.Level, kMaster, kaijuLevel.Values.ToList());
				mon.DropExpPoint = info.dropKaijuExp;//拾ったときに獲得できるExp

				mon.DropMoneyPoint = info.dropMoney;//拾ったときに獲得できるマネー

				targetMonster.enemyInfo = info;

				targetMonster.characterMaster = SearchCharacterMaster(kMaster.CharacterMasterId, kMaster.VariationId);

				targetMonster.CopyParam(mon);
				targetMonster.CurrentRate = 10;//魂力倍率の初期値.
				targetMonster.TargettingType = (NonPlayerMonster.TARGETTING_TYPE)eMaster.TargettingType;//攻撃対象となる条件.

				// Any nonzero IsBoss value in the enemy master counts as a boss.
				targetMonster.IsBoss = eMaster.IsBoss != 0;

				// ssobjの指定
				int objIndex = waveNum * 10 + index;

				// Example: wave 3 slot 2 gives key 32, or 35 for the rear. If no object was stored
				// under the key, SsObject keeps whatever was assigned before.
				if (!isFront)
				{
					objIndex += 3;
				}

				if (sSObjectDic.ContainsKey(objIndex))
				{
					targetMonster.SsObject = sSObjectDic[objIndex];
				}

				SceneManager.sceneManager.CacheMaster.GetKaijuGWaveMasterDictionary(gwave =>
				{
					// Runs only once the gwave cache answers. Front enemies are repositioned and
					// faded in; rear ones are initialized but stay hidden until swapped in.
					targetMonster.Initialize(isFront, index, this, kMaster, gwave[kMaster.KaijuGwaveMasterId], battleHeader, battleController);

					if (isFront)
					{
						targetMonster.SsObject.GetComponent<KaijuPositionAdjuster>().ReAdjustPosition();
						targetMonster.IsOnFront = true;
						targetMonster.FadeIn();
					}
					else
					{
						targetMonster.IsOnFront = false;
						targetMonster.SetObjectsActiveSelf(false);
					}
				});
			});
		});
	}

	/// <summary>
	/// PvP version: the enemy is built from the opponent's owned kaiju at its own level. It drops
	/// no exp or money, is never a boss, and always targets with TARGETTING_TYPE.OTHER.
	/// </summary>
	private void SetUpOneEnemy(NonPlayerMonster targetMonster, PvpConfirmResult pvpConf, int index, bool isFront)
	{
		//enemy情報がない場合は敵キャラを出さない
		if (pvpConf == null)
		{
			targetMonster.SetObjectsActiveSelf(false);
			targetMonster.enemyInfo = null;
			targetMonster.KaijuMaster = null;

			return;
		}

		KaijuMaster kMaster = null;
		UserKaiju userKaiju = pvpConf.userKaiju;
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
		{
			if (!kaiju.ContainsKey(userKaiju.KaijuMasterId))
			{
				throw new NullReferenceException(string.Format(
				"kaijuMaster doesn't contain  kaijuMasterId {0} from Enemymaster",
				userKaiju.KaijuMasterId));
			}

			kMaster = kaiju[userKaiju.KaijuMasterId];
			if (kMaster == null)
			{
				targetMonster.SetObjectsActiveSelf(false);
				// Unlike the wave version, this returns without logging.
				return;
			}

			SceneManager.sceneManager.CacheMaster.GetKaijuLevelMasterDictionary(kaijuLevel =>
			{
				NonPlayerMonster mon = (NonPlayerMonster)converter.ConvertMonsterParam(userKaiju.Level, kMaster, kaijuLevel.Values.ToList());
				mon.DropExpPoint = 0;//拾ったときに獲得できるExp
				mon.DropMoneyPoint = 0;//拾ったときに獲得できるマネー

				targetMonster.pvpConfirmResult = pvpConf;
				targetMonster.characterMaster = SearchCharacterMaster(kMaster.CharacterMasterId, kMaster.VariationId);

				targetMonster.CopyParam(mon);
				targetMonster.CurrentRate = 10;//魂力倍率の初期値.
				targetMonster.TargettingType = NonPlayerMonster.TARGETTING_TYPE.OTHER;//攻撃対象となる条件.

				targetMonster.IsBoss = false;

				// ssobjの指定
				int objIndex = 1 * 10 + index;

				// The wave part of the key is fixed at 1, so PvP enemies use keys 10–12 for the
				// front and 13–15 for the rear.
				if (!isFront)
				{
					objIndex += 3;
				}

				if (sSObjectDic.ContainsKey(objIndex))
				{
					targetMonster.SsObject = sSObjectDic[objIndex];
				}

				SceneManager.sceneManager.CacheMaster.GetKaijuGWaveMasterDictionary(gwave =>
				{
					targetMonster.Initialize(isFront, index, this, kMaster, gwave[kMaster.KaijuGwaveMasterId], battleHeader, battleController);

					if (isFront)
					{
						targetMonster.SsObject.GetComponent<KaijuPositionAdjuster>().ReAdjustPosition();
						targetMonster.IsOnFront = true;
						targetMonster.FadeIn();

					}
					else
					{
						targetMonster.IsOnFront = false;
						targetMonster.SetObjectsActiveSelf(false);
					}
				});
			});
		});
	}

	public void Update()
	{
	}

	/// <summary>
	/// Only alive front members gain activation time, on both sides.
	/// </summary>
	public void AddActivateTimer()
	{
		// 生存している前衛のモンスターにActivateを加算
		AddTimerOneGroup(mainMembersPl);
		AddTimerOneGroup(mainMembersNonPl);
		AddTimerOneGroup(subMembersPl);
		AddTimerOneGroup(subMembersNonPl);
	}

	private static void AddTimerOneGroup(IEnumerable<Monster> group)
	{
		// Rear members are skipped because IsOnFront is false for them.
		var len = group.Where(script => script.IsAlive() && script.IsOnFront);

		foreach (Monster script in len)
		{
			script.AddActivateTimer();
		}
	}

	// 全員がターン経過による再使用可までのカウントを行う
	public void AddTurnCounterForSkill()
	{
		// Unlike AddActivateTimer, this counts for every alive member, rear ones included.
		foreach (PlayerMonster pl in mainMembersPl)
		{
			if (pl.IsAlive())
			{
				pl.AddTurnCounterForSkill();
			}
		}
		foreach (NonPlayerMonster pl in mainMembersNonPl)
		{
			if (pl.IsAlive())
			{
				pl.AddTurnCounterForSkill();
			}
		}
		foreach (PlayerMonster pl in subMembersPl)
		{
			if (pl.IsAlive())
			{
				pl.AddTurnCounterForSkill();
			}
		}
		foreach (NonPlayerMonster pl in subMembersNonPl)
		{
			if (pl.IsAlive())
			{
				pl.AddTurnCounterForSkill();
			}
		}
	}

	// 魂力がたまっているモンスターがいるかを調べる
	public bool CheckMonsterActivate()
	{
		// The player check runs first and short-circuits the enemy check.
		if (CheckPlayerActivate())
		{
			return true;
		}
		return CheckEnemyActivate();
	}

	public bool CheckEnemyActivate()
	{
		//メイングループから魂力が MAX なモンスターを一体探して返す
		if (CheckActiveOnOneGroup(mainMembersNonPl))
		{
			return true;
		}
		return CheckActiveOnOneGroup(subMembersNonPl);
	}

	public bool CheckPlayerActivate()
	{
		//メイングループから魂力が MAX なモンスターを一体探して返す
		if (CheckActiveOnOneGroup(mainMembersPl))
		{
			return true;
		}
		return CheckActiveOnOneGroup(subMembersPl);
	}

	/// <summary>
	/// A monster counts when its gauge is full (IsActive), it is alive and its object is shown, so
	/// hidden rear members never count.
	/// </summary>
	private bool CheckActiveOnOneGroup(IEnumerable<Monster> group)
	{
		return group.Any(script => script.IsActive() && script.IsAlive() && script.gameObject.activeSelf);
	}

	//与えられた攻撃にヒットしたかどうか調べる
	public int CheckHitStatus(int criticalParam, int avoidParam)
	{
		// Range with int bounds excludes the upper bound, so both rolls fall in 1–100. With
		// avoidParam 30 the attack is evaded on rolls 1–30, a 30% chance, unless auto mode is on.
		int hitRand = UnityEngine.Random.Range(1, 101);
		int criticalRand = UnityEngine.Random.Range(1, 101);
		if (avoidParam >= hitRand && !Grader2AttackBtn.IsAutoMode)
		{//オートモードなら回避ペナルティなし
			return -1;
		}
		else if (criticalParam >= criticalRand)
		{
			// Critical is rolled independently and is only reached when there is no evasion. The
			// result is 1 for critical, 0 for a normal hit and -1 for evaded.
			return 1;
		}
		return 0;
	}

	//回避のリリース精度によるペナルティを算出
	public float CheckAvoidPenalty(Grader2AttackBtn.GOOD_NESS catchGoodness, Grader2AttackBtn.GOOD_NESS releaseGoodness)
	{
		//リリース G が GOOD だったらそもそも回避発生しない
		if (releaseGoodness == Grader2AttackBtn.GOOD_NESS.MISS) return 1.0f;

		// Returns the penalty factor. For example, catch GREAT with release NICE gives 0.9. A MISS
		// release already returned 1.0 above, and any catch grade other than the three listed
		// falls through to 1.0.
		switch (catchGoodness)
		{
			case Grader2AttackBtn.GOOD_NESS.PERFECT://キャッチで Perfect を取った場合
				switch (releaseGoodness)
				{
					case Grader2AttackBtn.GOOD_NESS.PERFECT:
						return 0.0f;//0%
					case Grader2AttackBtn.GOOD_NESS.GREAT:
						return 0.2f;//2割
					case Grader2AttackBtn.GOOD_NESS.NICE:
						return 0.8f;//8割
					default:
						return 1.0f;
				}
			case Grader2AttackBtn.GOOD_NESS.GREAT://キャッチで Great を取った場合
				switch (releaseGoodness)
				{
					case Grader2AttackBtn.GOOD_NESS.PERFECT:
						return 0.2f;
					case Grader2AttackBtn.GOOD_NESS.GREAT:
						return 0.4f;
					case Grader2AttackBtn.GOOD_NESS.NICE:
						return 0.9f;
					default:
						return 1.0f;
				}
			case Grader2AttackBtn.GOOD_NESS.NICE://キャッチで NICE を取った場合
				switch (releaseGoodness)
				{
					case Grader2AttackBtn.GOOD_NESS.PERFECT:
						return 0.4f;
					case Grader2AttackBtn.GOOD_NESS.GREAT:
						return 0.6f;
					case Grader2AttackBtn.GOOD_NESS.NICE:
						return 0.95f;
					default:
						return 1.0f;
				}
		}
		return 1.0f;
	}

	//モンスター選択.
	public void SetActiveSign(Monster m)
	{
		//アイコンを全て消す.
		foreach (Monster m2 in AllMonster)
		{
			// All signs are cleared first, so at most one remains, and an enemy argument leaves
			// none shown.
			m2.SetActiveSignEnable(false);
		}

		if (m is NonPlayerMonster) return;

		//選ばれたモンスターの上にだけ出す.
		m.SetActiveSignEnable(true);
	}

	public void SetActiveSign()
	{
		// Candidates are player members whose gauge is full, who are alive and shown, and whose UI
		// is not yet marked active. Each of them gets its sign.
		var len = (from script in AllMembersMonsters where script.IsActive() && script.IsAlive() && script.gameObject.activeSelf && !script.Ui.IsAlreadyAcitive() select script).ToArray();

		if (!len.Any())
		{
			return;
		}

		//アクティブモンスターが選ばれている
		foreach (PlayerMonster pl in len)
		{
			pl.SetActiveSignEnable(true);
		}
	}

	public Monster SelectActionMonster()
	{
		// Considers both sides, so the next actor may be a player or an enemy.
		return SelectActionMonster(AllMonster);
	}

	public Monster SelectActionMonster(IEnumerable<Monster> monsters)
	{
		// Only monsters with a full gauge that are alive and shown take part; with none, the
		// result is null.
		var sings = from script in monsters where script.IsActive() && script.IsAlive() && script.gameObject.activeSelf select script;

		Monster[] sortedMonsters = sings.ToArray();

		if (!sortedMonsters.Any())
		{
			return null;
		}
		// Order: lowest health percent first, then lower max HP, then higher CurrentRate, then
		// players before enemies, then lower character id. Example: a monster at 40% health beats
		// one at 70%, whatever its side.
		System.Array.Sort(sortedMonsters, (a, b) =>
		{
			if (a.CurrentHealthPercent != b.CurrentHealthPercent) return a.CurrentHealthPercent - b.CurrentHealthPercent;
			if (a.MaxHealthParam != b.MaxHealthParam) return a.MaxHealthParam - b.MaxHealthParam;
			if (a.CurrentRate != b.CurrentRate) return a.CurrentRate > b.CurrentRate ? -1 : 1;
			if (a is PlayerMonster != b is PlayerMonster) return a is PlayerMonster ? -1 : 1;
			return a.CharacrterId < b.CharacrterId ? -1 : 1;
		});

		return sortedMonsters[0];
	}

	private class MonsterComparer : IComparer<Monster>
	{
		public int Compare(Monster x, Monster y)
		{
			return 1;
		}
	}

	public Monster SelectActionMonsterFromEnemy()
	{
		// Same selection, limited to the six enemy slots.
		return SelectActionMonster(AllMembersEnemies.Cast<Monster>());
	}

	/// <summary>
	/// Main members come before sub members. Used for player-wide counts and sums.
	/// </summary>
	private IEnumerable<PlayerMonster> AllMembersMonsters
	{
		get
		{
			return mainMembersPl.Concat(subMembersPl);
		}
	}

	private IEnumerable<NonPlayerMonster> AllMembersEnemies
	{
		get
		{
			return mainMembersNonPl.Concat(subMembersNonPl);
		}
	}

	private IEnumerable<Monster> AllFrontMembers
	{
		get
		{
			return mainMembersNonPl.Cast<Monster>().Concat(mainMembersPl);
		}
	}

	/// <summary>
	/// Players come first, then enemies: twelve entries once MakeMembers has run.
	/// </summary>
	private IEnumerable<Monster> AllMonster
	{
		get
		{
			return AllMembersMonsters.Cast<Monster>().Concat(AllMembersEnemies.Cast<Monster>());
		}
	}

	// 敵が攻撃対象に使うメソッド
	public Monster SelectTargetMonster(Monster actionMonster, bool isPlayer)
	{
		// isPlayer means a player is acting and needs an enemy target. The marked enemy wins while
		// it is alive and shown.
		if (isPlayer)//プレイヤー攻撃対象.
		{
			if (targettingMonster != null && targettingMonster.IsAlive() && targettingMonster.gameObject.activeSelf)//黄色ならそれ.
			{
				return targettingMonster;
			}
			var len = SelectAliveMonsters(mainMembersNonPl);
			len.AddRange(SelectAliveMonsters(subMembersNonPl));

			// Otherwise the acting monster chooses among alive, shown enemies, with main members
			// listed before rear ones.
			return actionMonster.SelectTarget(len);
		}
		else
		{
			// An enemy actor chooses among alive, shown player members, main before rear.
			var len = SelectAliveMonsters(mainMembersPl);
			len.AddRange(SelectAliveMonsters(subMembersPl));
			return actionMonster.SelectTarget(len);
		}
	}

	private static List<Monster> SelectAliveMonsters(IEnumerable<Monster> monsters)
	{
		return (from monster in monsters where monster.IsAlive() && monster.gameObject.activeSelf select monster).ToList();
	}



	/// <summary>
	/// Clears the marks on all six enemy slots, stores t, and marks t only if it is an enemy; a
	/// player t is stored but not marked.
	/// </summary>
	public void SetTargettingMonster(Monster t)
	{
		//出ていたらすべて消す処理.
		foreach (NonPlayerMonster pl in mainMembersNonPl)
		{
			pl.SetTargettingMarkActive(false);
		}
		//出ていたらすべて消す処理.
		foreach (NonPlayerMonster pl in subMembersNonPl)
		{
			pl.SetTargettingMarkActive(false);
		}

		targettingMonster = t;

		NonPlayerMonster nnt = targettingMonster as NonPlayerMonster;
		if (nnt != null)
		{
			nnt.SetTargettingMarkActive(true);
		}


		Debug.Log(string.Empty + targettingMonster.MonsterName);
	}

	//初期化.
	public void Initialize(UserKaiju[] plFront, UserKaiju[] plRear, CommunicationDataController.EnemyInfo[] eFront, CommunicationDataController.EnemyInfo[] eRear, PvpConfirmResult[] ePvpFront, PvpConfirmResult[] ePvpRear, Dictionary<long, long> plMap, Dictionary<long, long> nonPlMap, UserPowerCoreList userCoreList, PowerCoreBonusPatternMaster[] coreBonusMasters, MonsterParamConverter conv, int maxLayer, Action onFinish)
	{
		Debug.Log("batteleTime:monster check1");

		// Checked here because SetData later depends on this list, and that runs only after
		// several asynchronous steps.
		if (userCoreList == null)
		{
			throw new ArgumentNullException("userCoreList");
		}

		enemyFrontInfoArray = eFront;
		enemyRearInfoArray = eRear;

		pvpEnemyFront = ePvpFront;
		pvpEnemyRear = ePvpRear;

		//通常コンテンツ用.
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
		{
			Debug.Log("batteleTime:monster check2");

			// The converter and the character table are set inside the callback, so they can only
			// be used after the kaiju cache answers.
			converter = conv;
			allCharacterMasters = Cache.GetMaster<CharacterMaster>("character_master").ToDictionary(x => GetCharacterKey(x.CharacterMasterId, x.VariationId));

			userPowerCoreList = userCoreList;
			allPowerCoreBonusMaster = coreBonusMasters;

			Debug.Log("batteleTime:monster check3");

			// The enemy master arrays mirror the input arrays by index, leaving null wherever an
			// entry or its record is missing, so the header can show empty slots.
			KaijuMaster[] enemyFrontKaijuMaster = new KaijuMaster[BattleController.isPvpMode ? ePvpFront.Length : eFront.Length];
			KaijuMaster[] enemyRearKaijuMaster = new KaijuMaster[BattleController.isPvpMode ? ePvpRear.Length : eRear.Length];

			int i = 0;

			if (BattleController.isPvpMode)
			{
				foreach (var e in ePvpFront)
				{
					if (e != null && e.userKaiju != null)
					{
						// The dictionary indexer throws if an enemy's master id is not cached.
						enemyFrontKaijuMaster[i] = kaiju[e.userKaiju.KaijuMasterId];
					}
					++i;
				}
				i = 0;
				foreach (var e in ePvpRear)
				{
					if (e != null && e.userKaiju != null)
					{
						enemyRearKaijuMaster[i] = kaiju[e.userKaiju.KaijuMasterId];
					}
					++i;
				}
			}
			else
			{
				foreach (var e in eFront)
				{
					if (e != null && e.enemyMaster != null)
					{
						enemyFrontKaijuMaster[i] = kaiju[e.enemyMaster.KaijuMasterId];
					}
					++i;
				}
				i = 0;
				foreach (var e in eRear)
				{
					if (e != null && e.enemyMaster != null)
					{
						enemyRearKaijuMaster[i] = kaiju[e.enemyMaster.KaijuMasterId];
					}
					++i;
				}
			}

			// Order matters: animation objects load first, then monsters and UI are built, then
			// InitializeMember fills the player slots. Slot 0 is made leader and the header icons
			// are set up last, and that setup receives onFinish.
			MakeObjectsFromPrefab(plMap, nonPlMap, maxLayer, () => StartCoroutine(InitializeMember(plFront, plRear, () =>
			{
				mainMembersPl[0].IsLeader = true;
				battleHeader.SetUpIcons(mainMembersPl, subMembersPl, enemyFrontKaijuMaster, enemyRearKaijuMaster, false, onFinish);
			})));
		});
	}

	private IEnumerator InitializeMember(UserKaiju[] plFront,
		UserKaiju[] plRear, Action onFnish)
	{
		Debug.Log("batteleTime:InitializeMember check1");

		/*データベースからの代わりのマスタ情報取得.*/
		CacheMaster cacheMaster = SceneManager.sceneManager.CacheMaster;
		// The nine caches are requested through callbacks that may answer at once or later; the
		// loop below waits until every field is set.
		cacheMaster.GetKaijuMasterDictionary(k => kaiju = k);

		cacheMaster.GetKaijuGWaveMasterDictionary(g => gwave = g);
		cacheMaster.GetKaijuLevelMasterDictionary(kl => kaijuLevel = kl);
		cacheMaster.GetSkillListMasterDictionary(sl => skillListDic = sl);
		cacheMaster.GetSkillCalcMasterDictionary(sc => calcMaster = sc);
		cacheMaster.GetSkillStatusMasterDictionary(ss => statusMaster = ss);
		cacheMaster.GetSkillTargetMasterDictionary(st => targetMaster = st);
		cacheMaster.GetTargetElementMasterDictionary(tl => elem = tl);
		cacheMaster.GetEffectMasterDictionary(e => effect = e);
		// Waits one frame at a time until all nine caches are present.
		while (kaiju == null || gwave == null ||
				kaijuLevel == null || skillListDic == null ||
				calcMaster == null || statusMaster == null ||
				targetMaster == null || elem == null ||
				effect == null)
		{
			yield return null;
		}

		Debug.Log("batteleTime:InitializeMember check100");

		// The front pass runs first. onFnish goes only to the rear pass, so it fires after both
		// passes.
		SetData(mainMembersPl, plFront, true);
		Debug.Log("batteleTime:InitializeMember check101");
		SetData(subMembersPl, plRear, false, onFnish);
		Debug.Log("batteleTime:InitializeMember check102");
	}

	/// <summary>
	/// Fills the three slots from userKaijus by index; a missing or null entry leaves the slot
	/// hidden. Rear members are always hidden afterwards, whether filled or not.
	/// </summary>
	private void SetData(PlayerMonster[] players, UserKaiju[] userKaijus, bool isFront, Action onFinish = null)
	{
		for (int i = 0; i < NUM_MONSTER_FRONT_MAX; ++i)
		{
			if (i < userKaijus.Length && userKaijus[i] != null)//Nullチェックは安全のため仕入れておく.
			{
				long masterId = userKaijus[i].KaijuMasterId;
				// A missing master, or any missing dependency below, throws instead of building a
				// partial monster.
				if (!kaiju.ContainsKey(masterId) ||
					kaiju[masterId] == null)
				{
					// master なし
					throw new Exception("KaijuMaster not found in Cached kaijuMasterDic.");
				}
				KaijuMaster kMaster = kaiju[masterId];

				if (converter == null)
				{
					throw new NullReferenceException("converter");
				}
				if (userPowerCoreList == null)
				{
					throw new NullReferenceException("userPowerCoreList");
				}
				if (userPowerCoreList.PowerCoreParam == null)
				{
					throw new NullReferenceException("userPowerCoreList.PowerCoreParam");
				}
				if (allPowerCoreBonusMaster == null)
				{
					throw new NullReferenceException("allPowerCoreBonusMaster");
				}
				if (kMaster == null)
				{
					throw new NullReferenceException("kMaster");
				}
				/*マスタデータ変換メソッドを噛ませてプロパティを整える.*/
				PlayerMonster mon = (PlayerMonster)converter.ConvertMonsterParamForPlayer(userKaijus[i], kMaster, kaijuLevel.Values.ToList(), userPowerCoreList.PowerCoreParam.ToList(), allPowerCoreBonusMaster.ToList(), userPowerCoreList.UserPowerCoreData, gwave[kMaster.KaijuGwaveMasterId]);

				if (mon == null)
				{
					throw new Exception("converted data is null");
				}

				//ステータスコピー.
				players[i].CopyParam(mon);
				players[i].CurrentRate = 10;//魂力倍率の初期値.

				players[i].characterMaster = SearchCharacterMaster(kMaster.CharacterMasterId, kMaster.VariationId);

				// ssobjの指定
				int objIndex = isFront ? i : i + 3;
				// Player keys are 0–2 for the front and 3–5 for the rear, matching the keys
				// MakeOnePlayer linked.
				if (sSObjectDic.ContainsKey(objIndex))
				{
					players[i].SsObject = sSObjectDic[objIndex];

					KaijuPositionAdjuster position = players[i].SsObject.GetComponent<KaijuPositionAdjuster>();
					// An aura is chosen only for kaiju awakened at least once.
					// SetIsAdjusted(false) then resets the adjuster's adjusted flag.
					if (userKaijus[i].AwakeCount >= 1)
					{
						position.AwakenAura = players[i].SelectAura(kMaster);
					}
					position.SetIsAdjusted(false);
				}

				// The skillListDic indexer throws if the kaiju's skill list id is not cached.
				SkillListMaster skillList = skillListDic[kMaster.SkillListId];
				/*スキル情報も同時に確認*/
				UserKaijuSkillLevel skillLv = SkillManager.instance.GetUserKaijuSkillLevel(userKaijus[i].KaijuId);

				// スキルビューをセット
				players[i].SetUpSkillDialog(skillListDialog, skillDetailDialog, skillDialogLineEffet);

				players[i].Initialize(isFront, i, userKaijus[i], this, kMaster, gwave[kMaster.KaijuGwaveMasterId], skillList, skillLv, targetMaster, calcMaster, statusMaster, elem, effect, battleController);//各パラメータと、Arrayを受け渡す.
			}
			else//プレイヤーモンスターが指定されていない枠の場合.
			{
				//invalidにしておく.
				players[i].SetObjectsActiveSelf(false);
			}

			if (!isFront)
			{
				//バックのモンスターは全て出さない.
				players[i].SetObjectsActiveSelf(false);
			}
		}

		if (onFinish == null) return;
		onFinish();
	}

	private void MakeObjectsFromPrefab(Dictionary<long, long> plMap, Dictionary<long, long> nonPlMap, int maxWave, Action onFinish)
	{
		Transform viewTransform = GameObject.Find("View(defaultLayer)").transform;

		//通常コンテンツ用の処理.
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(kaiju =>
		{
			StartCoroutine(MakeKaijuSsObj(plMap, nonPlMap, kaiju, () =>
			{
				// 味方、敵モンスターそれぞれのGameObjectを生成
				MakeMembers(PLAYER_KAIJU_POSITIONS, NON_PLAYER_KAIJU_POSITIONS, maxWave);

				onFinish();
			}));
		});
	}

	private IEnumerator MakeKaijuSsObj(Dictionary<long, long> plMap, Dictionary<long, long> nonPlMap, Dictionary<long, KaijuMaster> kaijuMasters, Action onFinish)
	{
		// Players load completely before enemies. onFinish runs after both, though texture
		// coroutines started by WaitCreate may still be running.
		yield return StartCoroutine(MakeKaijuSSObj(plMap, kaijuMasters, true));
		yield return StartCoroutine(MakeKaijuSSObj(nonPlMap, kaijuMasters, false));

		onFinish();
	}

	private void MakeMembers(Vector3[] plPositions, Vector3[] nonPlPositions, int maxWave)
	{
		// Requires scene objects named "View(defaultLayer)" and "GUIforBattle"; GameObject.Find
		// returns null otherwise, and the .transform access throws.
		Transform viewTransform = GameObject.Find("View(defaultLayer)").transform;
		Transform guiTransform = GameObject.Find("GUIforBattle").transform;

		for (int i = 0; i < NUM_MONSTER_FRONT_MAX; ++i)
		{
			// MonsterArrayにMonsterを配置する
			mainMembersPl[i]
				= MakeOnePlayer(viewTransform, plPositions[i], GameConst.VEC3_ONE, i);
			mainMembersNonPl[i]
				= MakeOneNonPlayer(viewTransform, nonPlPositions[i], GameConst.VEC3_ONE, i, maxWave);

			// 味方のUIオブジェクトを作成.
			MakeUIObjects(mainMembersPl[i], guiTransform, true);
			// 敵のUIオブジェクトを作成.
			GameObject[] ui = MakeUIObjects(mainMembersNonPl[i], guiTransform, false);
			// Each enemy gauge is moved to its enemy's x and y, with z set to 0.
			ui[0].transform.SetLocalPosition(nonPlPositions[i].x, nonPlPositions[i].y, 0f);

			// Enemies start faded out; SetUpOneEnemy fades in the front ones.
			mainMembersNonPl[i].FadeOut();

			mainMembersNonPl[i].DropInfoAnimation = dropInfoAnimations[i];
		}

		for (int i = 0; i < NUM_MONSTER_REAR_MAX; ++i)
		{
			// MonsterArrayにMonsterを配置する
			subMembersPl[i]
				= MakeOnePlayer(viewTransform, plPositions[i], GameConst.VEC3_ONE, i + 3);
			MakeUIObjects(subMembersPl[i], guiTransform, true);
			// Rear players stay hidden until swapped in; SetData hides them again.
			subMembersPl[i].SetObjectsActiveSelf(false);
			subMembersNonPl[i]
				= MakeOneNonPlayer(viewTransform, nonPlPositions[i], GameConst.VEC3_ONE, i + 3, maxWave);
			GameObject[] ui = MakeUIObjects(subMembersNonPl[i], guiTransform, false);
			// UIをマイナスの座標の場所で作るとパーティクルの位置もずれるので位置を再調整
			ui[0].transform.SetLocalPosition(nonPlPositions[i].x, nonPlPositions[i].y, 0f);
			subMembersNonPl[i].IsOnFront = false;
			subMembersNonPl[i].FadeOut();

			// The front and rear enemy in a slot share one drop animation.
			subMembersNonPl[i].DropInfoAnimation = dropInfoAnimations[i];
		}
	}

	/// <summary>
	/// Links the preloaded animation object for this key to the new monster and its shadow. With no
	/// entry, the monster is still created but unlinked, and its scale and OrgPos keep the prefab's
	/// values.
	/// </summary>
	private PlayerMonster MakeOnePlayer(Transform viewTransform, Vector3 pos, Vector3 scale, int index)
	{
		GameObject monster = (GameObject)Instantiate(playerMonsterPrefab);

		PlayerMonster playerScript = monster.transform.GetComponent<PlayerMonster>();

		monster.transform.parent = viewTransform;

		monster.transform.localPosition = pos;

		if (sSObjectDic.ContainsKey(index))
		{
			KaijuPositionAdjuster position = sSObjectDic[index].gameObject.GetComponent<KaijuPositionAdjuster>();
			position.KaijuParent = monster;

			monster.transform.localScale = scale;

			playerScript.OrgPos = pos;

			position.KaijuShadow = playerScript.ShadowSprite.gameObject;
		}

		return playerScript;
	}

	/// <summary>
	/// One enemy object serves all waves: it is linked to every loaded wave object for its slot,
	/// from key 1*10+index up to maxLayer*10+index. Example: index 4 with maxLayer 3 checks keys
	/// 14, 24 and 34. The object starts inactive.
	/// </summary>
	private NonPlayerMonster MakeOneNonPlayer(Transform viewTransform, Vector3 pos, Vector3 scale, int index, int maxLayer)
	{
		GameObject monster = (GameObject)Instantiate(nonPlayerMonsterPrefab);

		NonPlayerMonster nonPlayerScript = monster.transform.GetComponent<NonPlayerMonster>();

		monster.transform.parent = viewTransform;

		monster.transform.localPosition = pos;

		for (int i = 1; i <= maxLayer; i++)
		{
			int objIndex = i * 10 + index;
			if (sSObjectDic.ContainsKey(objIndex))
			{
				KaijuPositionAdjuster position = sSObjectDic[objIndex].gameObject.GetComponent<KaijuPositionAdjuster>();
				position.KaijuParent = monster;

				monster.transform.localScale = scale;

				nonPlayerScript.OrgPos = pos;

				position.KaijuShadow = nonPlayerScript.ShadowSprite.gameObject;
			}
		}

		monster.SetActive(false);

		return nonPlayerScript;
	}

	public static string GetKaijuPath(long kaijuMasterId, Dictionary<long, KaijuMaster> masters)
	{
		long characterMasterId = 11801;
		bool arms = false;

		// A missing dictionary or id logs an error and falls back to the id set at the top.
		if (masters == null ||
			!masters.ContainsKey(kaijuMasterId))
		{
			Debug.LogError("kaijuMaster not found in kaijuMasterDicForMission:" + kaijuMasterId);
		}
		else
		{
			KaijuMaster m = masters[kaijuMasterId];
			long masterCharacterMasterId = m.CharacterMasterId;
			long masterVariationId = m.VariationId;

			// The id is CharacterMasterId * 100 + VariationId. Example: 300512 with variation 2
			// gives 30051202, and since 300512 / 10000 is 30 the Arms/front folder is used.
			characterMasterId = masterCharacterMasterId * 100 + masterVariationId;
			arms = masterCharacterMasterId / 10000 == 30;
		}

		string atrr = arms ? "Arms/front" : "Kaiju";
		return string.Format("SsObjects/{0}/{1}_anime_p/{1}_anime_Control", atrr, characterMasterId);

	}

	private IEnumerator MakeKaijuSSObj(Dictionary<long, long> idMap, Dictionary<long, KaijuMaster> kaijuMasters, bool isPlayer)
	{
		// Entries are handled one at a time, each waiting for its async resource load. Map values
		// are master ids, and map keys become sSObjectDic keys.
		foreach (var item in idMap)
		{
			long kaijuMasterId = item.Value;


			string path = GetKaijuPath(kaijuMasterId, kaijuMasters);

			Debug.Log("path:" + path);

			ResourceRequest rr = Resources.LoadAsync<GameObject>(path);
			while (!rr.isDone)
			{
				yield return null;
			}
			GameObject obj = rr.asset as GameObject;
			GameObject SSObj = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
			// The size code is the kaiju master's, as in Scene2_2 and DrawSSKaiju.
			long gwave = kaijuMasters[kaijuMasterId].Size;
			/*怪獣の大きさ調整*/
			SSObj.layer = LayerMask.NameToLayer("Kaiju");
			// Scale is reset to 1 before SetKaijuScale applies the size-based value.
			SSObj.transform.SetLocalScale(1.0f, 1.0f, 1f);
			SetKaijuScale(SSObj, (int)gwave);
			SSObj.transform.SetLocalRotationO();
			KaijuPositionAdjuster position = SSObj.AddComponent<KaijuPositionAdjuster>();
			position.SSObject = SSObj;
			// The adjuster stays disabled until WaitCreate has gone through its texture requests.
			position.enabled = false;

			//お手製MADOグレーシェーダとアウトラインシェーダを分離
			if (isPlayer)
			{
				// Player objects list renderer 9 in the gray group; enemies do not.
				position.MadoGrayRendererIdx = new int[] { 0, 1, 2, 3, 4, 5, 9 };
				position.MadoAttackViewRendererIdx = new int[] { 6, 7, 8 };
			}
			else
			{
				position.MadoGrayRendererIdx = new int[] { 0, 1, 2, 3, 4, 5 };
				position.MadoAttackViewRendererIdx = new int[] { 6, 7, 8 };
			}

			if (isPlayer)
			{
				// The key is cast to int and must match the int keys that MakeOnePlayer and
				// MakeOneNonPlayer look up.
				sSObjectDic[(int)item.Key] = SSObj;
			}
			else
			{
				// Enemy keys are already wave * 10 + slot (+3 for the rear).
				sSObjectDic[(int)item.Key] = SSObj;
			}

			if (!isPlayer)
			{
				SSObj.SetLayerDeeper();
			}

			// Each object waits for the download list in its own coroutine, so the loop does not
			// block on it.
			SceneManager.ComManager.GetDownLoadList(res => StartCoroutine(WaitCreate(SSObj, res)));
		}
	}

	/// <summary>
	/// Polls until an animation root component exists under the object, then uses the material
	/// table of the first one found. Each material name minus its last four characters forms the
	/// lookup name, duplicates are dropped, and each name found in the download list requests its
	/// texture.
	/// </summary>
	private IEnumerator WaitCreate(GameObject SSObj, Dictionary<string, Ixvorio.GProject.Client.Models.DownloadList2Master> downloadList)
	{
		while (SSObj.GetComponentInChildren<Script_SpriteStudio_PartsRoot>() == null)
		{
			yield return null;
		}

		Script_SpriteStudio_PartsRoot[] t = SSObj.GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();

		var TableMaterial = t[0].TableMaterial;

		// A material name shorter than four characters makes Remove throw.
		var nameList = TableMaterial.Select(x => x.name.Remove(x.name.Length - 4)).ToArray();

		nameList = new HashSet<string>(nameList).ToArray();

		// The downloader is looked up on this object or its parents.
		var url = GetComponentInParent<AssetBundleDownloader>();

		var dlDic = downloadList;

		foreach (var item in nameList)
		{
			if (dlDic.ContainsKey(item))
			{
				Ixvorio.GProject.Client.Models.DownloadList2Master dl = dlDic[item];

				url.GetTextureSS(dl, (res) =>
				{
					foreach (var men in TableMaterial)
					{

						// The callback assigns the texture to every material whose trimmed name
						// equals the texture's name, so materials sharing a base name share one
						// texture.
						if (res.name == men.name.Remove(men.name.Length - 4))
						{
							men.mainTexture = res;
						}
					}
				});
			}
		}
		// Enabled once the request loop has finished.
		SSObj.GetComponent<KaijuPositionAdjuster>().enabled = true;
	}

	public static void SetKaijuScale(GameObject ssobj, int kaijuSize)
	{
		int scaleValue = kaijuSize;
		//とりあえずこんな感じ？
		float x = 0;
		// Sizes 0–3 map to 0.6, 0.64, 0.7 and 0.78. Any other value logs an error and leaves x at
		// 0, so the object is scaled to 0 on x and y.
		switch (scaleValue)
		{
			case 0:
				x = 0.6f;
				break;
			case 1:
				x = 0.64f;
				break;
			case 2:
				x = 0.7f;
				break;
			case 3:
				x = 0.78f;
				break;
			default:
				Debug.LogError("EROOR [SetKaijuScale] UnknownScale [" + scaleValue + "]");
				break;


		}
		ssobj.transform.SetLocalScale(x, x, 1f);
	}

	/// <summary>
	/// Builds the HP gauge and the damage label under the GUI root, ties the gauge to the monster's
	/// transform, and returns them as [gauge, label] so callers can reposition the gauge.
	/// </summary>
	private GameObject[] MakeUIObjects(Monster monster, Transform guiTransform, bool isPlayer)
	{
		Vector3 uIScale = new Vector3(1, 1, 1);

		GameObject obj = monster.gameObject;

		// ゲージの生成
		GameObject gaugeObj = (GameObject)Instantiate(hpBarPrefab);

		Transform gaugeTrans = gaugeObj.transform;
		gaugeTrans.parent = guiTransform;
		gaugeTrans.localScale = uIScale;

		StatusUI2 ui = gaugeTrans.GetComponent<StatusUI2>();
		ui.MonsterTransForm = obj.transform;

		// ダメージ表示用のテキストを生成
		GameObject labelObj = (GameObject)Instantiate(damageLabelPrefab);
		Transform labelTrans = labelObj.transform;
		DamageNumAnimation dam = labelTrans.GetComponent<DamageNumAnimation>();
		dam.SetColor(isPlayer);

		labelTrans.parent = guiTransform;
		labelTrans.localScale = uIScale;

		//味方なら100 の座標にテキストを配置
		Vector3 numPos;
		// Player labels sit 100 units right and 100 up from the monster; enemy labels sit 100 up
		// only.
		if (monster is PlayerMonster)
			numPos = new Vector3(obj.transform.localPosition.x + 100.0f, obj.transform.localPosition.y + 100.0f, 0.0f);
		else
			numPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 100.0f, 0.0f);

		dam.SetPosition(numPos);

		monster.SetUpStatusBar(gaugeObj);//ゲージのアニメーションを制御出来るスクリプトのコンポーネントをゲット.

		monster.StatusBar.SetActive(false);//ゲージを誰もいないときは出ないようにする.

		monster.DamageNum = dam;
		
		// Each gauge's wait icon is registered with the action controller singleton.
		UserActionController.instance.AddIconObject(ui.WaitIconObj);

		return new GameObject[] { gaugeObj, labelObj };
	}

	//敵が死んでいるか生きているか判定するデータを作成する
	public string CreateWaveMonsterDeadAlive()
	{
		// Rear data comes first, then "-", then front data, each encoded by
		// CreateDeadAliveOnOneArray.
		string dat = string.Empty;
		dat += CreateDeadAliveOnOneArray(enemyRearInfoArray);
		dat += "-";
		dat += CreateDeadAliveOnOneArray(enemyFrontInfoArray);

		return dat;
	}

	/// <summary>
	/// Wave 1 yields 0. For wave n, it sums the drop exp of the first (n - 1) * 3 entries of both
	/// arrays (the earlier waves), adds the current enemies that are dead and have enemyInfo, and
	/// keeps 5%, truncated. Example: a total of 1000 gives 50.
	/// </summary>
	public long GetExpOnLose(int waveNum)
	{
		if (waveNum == 1)
		{
			return 0;
		}

		long ret = 0;
		for (int i = 0; i < (waveNum - 1) * NUM_ENEMY_MAX_ON_ONE_WAVE; i++)
		{
			if (enemyFrontInfoArray[i] == null) continue;
			ret += enemyFrontInfoArray[i].dropKaijuExp;

			if (enemyRearInfoArray[i] == null) continue;
			ret += enemyRearInfoArray[i].dropKaijuExp;
		}

		var fNni = mainMembersNonPl.Where(m => !m.IsAlive() && m.enemyInfo != null);
		foreach (NonPlayerMonster m in fNni)
		{
			ret += m.enemyInfo.dropKaijuExp;
		}
		var rNni = subMembersNonPl.Where(m => !m.IsAlive() && m.enemyInfo != null);
		foreach (NonPlayerMonster m in rNni)
		{
			ret += m.enemyInfo.dropKaijuExp;
		}

		ret = (long)(ret * 0.05f);

		return ret;
	}

	/// <summary>
	/// One digit per entry: 1 for dead, 0 for alive or empty. A comma separates entries within a
	/// group of three, "#" separates groups, and nothing follows the last group. Example: dead,
	/// alive, empty, alive, dead, dead gives "1,0,0#0,1,1".
	/// </summary>
	private string CreateDeadAliveOnOneArray(CommunicationDataController.EnemyInfo[] infoArray)
	{
		string dat = string.Empty;
		int i = 0;
		int totalCount = 0;
		foreach (CommunicationDataController.EnemyInfo info in infoArray)
		{
			totalCount++;

			i++;

			/*1体出来上がったので情報を＋*/
			if (info == null)//このあたりは元の情報がなく出てこなかった敵キャラクターの分
			{
				dat += "0";
			}
			else
			{
				dat += info.isDead ? "1" : "0";
			}
			/*もし三人目なら次の列に送る記号＃、二人目以前ならカンマを挿入*/

			if (i < 3)
			{
				dat += ",";
			}
			else
			{
				if (totalCount < infoArray.Length)
				{
					dat += "#";
					i = 0;
				}
			}
		}
		return dat;
	}

	/// <summary>
	/// Toggles each member's GameObject on both sides and in both rows.
	/// </summary>
	public void SetAllMonsterActive(bool b)
	{
		foreach (Monster m in this.AllMonster)
		{
			m.gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// Same "id-variation" format as GetCharacterKey, so its keys match allCharacterMasters.
	/// </summary>
	public static string GetCharaKey(long characterMasterId, long variationId)
	{
		return string.Format("{0}-{1}", characterMasterId, variationId);
	}

	/// <summary>
	/// Returns the live array, not a copy; changing its elements changes this controller's slots.
	/// </summary>
	public PlayerMonster[] MainMembersPl
	{
		get
		{
			return this.mainMembersPl;
		}
	}

	public NonPlayerMonster[] MainMembersNonPl
	{
		get
		{
			return this.mainMembersNonPl;
		}
	}

	public PlayerMonster GetLeader()
	{
		// Initialize flags slot 0 as leader. Returns null if no main member is flagged.
		return this.mainMembersPl.FirstOrDefault(m => m.IsLeader);
	}

	public bool CheckAllMonsterStandby()
	{
		// True when no monster on either side is in the middle of an action.
		return AllMonster.All(x => !x.OnAction);
	}

	public void DispSubMembersActive(string place)
	{
		// Writes the shown state of the three rear player slots to the debug text.
		DebugInfo.SetNullCheckText(place + " [0] = " + subMembersPl[0].gameObject.activeSelf + "[1] = " + subMembersPl[1].gameObject.activeSelf + "[2] = " + subMembersPl[2].gameObject.activeSelf);
	}

	//スキルアクティブ実行(HP回復・変更のタイミング)
	public void ChangeHealthOnActiveSkill()
	{
		//まず、各価を回復する、バフをかけるのとは違うのです.
		foreach (Monster m in this.AllMonster)
		{
			// For each alive monster, recovery runs first, then skill damage, fixed damage and
			// cost damage, in that order, so one monster finishes all four before the next starts.
			if (m.IsAlive())
			{
				//バフで上がるタイプの回復値再計算.
				m.RecoverHelthOnSkill();

				//HPにダメージを与える.
				m.DamageOnSkill();

				//割合ではない固定ダメージを受ける.
				m.DamageConstOnSkill();

				//コストにダメージを受ける.
				m.DamageOnCost();
			}
		}
	}


	//スキルアクティブ実行(変更のタイミング)
	public void ChangeSkillStandbyTurnOnActiveSkill()
	{
		// Applies to alive members in either row.
		foreach (Monster m in this.AllMonster)
		{
			if (m.IsAlive())
			{
				//通常のスキル待機ターン状態も変更する.
				m.ChangeSkillStandbyTurnOnSkill();//スキルの待機ターン変化のタイミング.
			}
		}
	}

	public void DecSkillStandbyTurn()
	{
		// Takes a snapshot first. Only alive front members tick down, and CheckSkillStandby runs
		// right after each decrement.
		var members = this.AllMonster.ToArray();

		foreach (Monster m in members.Where(m => m.IsAlive() && m.IsOnFront))
		{
			m.DecSkillStandbyTurn();
			m.CheckSkillStandby();
		}
	}

	public void RemoveDeactiveSkill()
	{
		foreach (Monster m in this.AllMonster)
		{
			// Covers alive members on both sides, rear ones included.
			if (m.IsAlive())
			{
				m.RemoveDeactiveSkill();
			}
		}

	}

	public void DecSkillCostTurn()
	{
		foreach (Monster m in this.AllMonster)
		{
			// Covers alive members on both sides, rear ones included.
			if (m.IsAlive())
			{
				m.DecTurnAtActiveCost();
			}
		}

	}

	//どこかの陣営が生きているか

	public int GetAlivePlayerNum()
	{
		// Counts both rows. GetAliveEnemyNum does the same for enemies; zero means that side has
		// no monster left alive.
		return AllMembersMonsters.Count(x => x.IsAlive());
	}

	public int GetAliveEnemyNum()
	{
		return AllMembersEnemies.Count(x => x.IsAlive());
	}

	public void UpdateSkillTurnDisp()
	{
		// Refreshes the skill-turn display of alive monsters only.
		foreach (Monster m in this.AllMonster)
		{
			if (m.IsAlive())
			{
				m.Ui.UpdateSkillTurnDisp();
			}
		}

	}

	/// <summary>
	/// Public overload for callers that hold a KaijuMaster; it uses the same key and throws in the
	/// same cases as the private one.
	/// </summary>
	public static CharacterMaster SearchCharacterMaster(KaijuMaster kaiju)
	{
		string key = GetCharacterKey(kaiju.CharacterMasterId, kaiju.VariationId);
		return allCharacterMasters[key];
	}


	/*倒した怪獣のドロップアイテム回収*/
	public void CollectAllDropItem(Action onFinish)
	{
		// Starts collection on every enemy slot, then hands a list of them to a coroutine that
		// calls onFinish afterwards.
		foreach (NonPlayerMonster m in this.AllMembersEnemies)
		{
			m.CollectDropItem();
		}
		var enemys = this.AllMembersEnemies.ToList();
		StartCoroutine(CheckAllCollect(enemys, onFinish));
	}

	/// <summary>
	/// Goes through the enemies in order, yielding one frame for each whose collection has not
	/// finished, and then calls onAllCollected.
	/// </summary>
	private IEnumerator CheckAllCollect(List<NonPlayerMonster> enemys, Action onAllCollected)
	{
		foreach (NonPlayerMonster o in enemys)
		{
			if (!o.CheckCollectFinish())
			{
				yield return null;
			}
		}

		onAllCollected();
	}

	public PlayerMonster[] SubMembersPl
	{
		get
		{
			return this.subMembersPl;
		}
		// Replaces the whole array. Swap and setup code index it by slots 0–2, so a new array
		// needs at least three entries.
		set
		{
			this.subMembersPl = value;
		}
	}

	public NonPlayerMonster[] SubMembersNonPl
	{
		get
		{
			return this.subMembersNonPl;
		}
		set
		{
			this.subMembersNonPl = value;

		}
	}

	public List<long> GetAllEnemysKaijuMasterId()
	{
		var dics = new List<long>();
		// Non-null enemy master ids, front entries before rear ones, with duplicates kept.
		dics.AddRange(enemyFrontInfoArray.Where(x => x != null && x.enemyMaster != null).Select(x => x.enemyMaster.KaijuMasterId));

		dics.AddRange(enemyRearInfoArray.Where(x => x != null && x.enemyMaster != null).Select(x => x.enemyMaster.KaijuMasterId));
		return dics;
	}

	public List<long> GetAllEnemysKaijuMasterIdForPvp()
	{
		var dics = new List<long>();
		// PvP equivalent, read from the opponent's kaiju entries, front before rear.
		dics.AddRange(pvpEnemyFront.Where(x => x != null && x.userKaiju != null).Select(x => x.userKaiju.KaijuMasterId));

		dics.AddRange(pvpEnemyRear.Where(x => x != null && x.userKaiju != null).Select(x => x.userKaiju.KaijuMasterId));
		return dics;
	}

	/// <summary>
	/// Negative health counts as 0, so an overkilled monster does not lower the sum.
	/// </summary>
	public int GetAllKaijuHpSum() => AllMembersMonsters.Sum(m => m.CurrentHealthParam >= 0 ? m.CurrentHealthParam : 0);

	public int GetAllEnemyHpSum() => AllMembersEnemies.Sum(m => m.CurrentHealthParam >= 0 ? m.CurrentHealthParam : 0);

	public void HideWaitIcon(Monster m)
	{
		// Hides the wait icon of every player member except m.
		var ml = AllMembersMonsters.Where(pl => pl != m);
		foreach (PlayerMonster pl in ml)
		{
			pl.Ui.HideWaitIcon();
		}
	}

	public void SetActiveSighEnableForAll(bool b)
	{
		// Sets the activate sign on all six player slots, shown or not.
		foreach (PlayerMonster pl in this.AllMembersMonsters)
		{
			pl.Ui.SetMonsterActivateSign(b);
		}
	}
}
