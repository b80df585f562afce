/*
 * Lazily loads master data tables and keeps each one as a static dictionary shared by every
 * CacheMaster instance. Each public getter hands the cached dictionary to its callback when it
 * holds entries. Otherwise it starts a coroutine that asks SceneManager.sceneManager.Comon to load
 * the table, waits in CheckLoadMaster until Cache reports that table prepared, builds the
 * dictionary from Cache.GetMaster and then invokes the callback. The callback may therefore run
 * inside the getter call or on a later frame. Every load path uses StartCoroutine, so the
 * component must sit on an active GameObject.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// The dictionaries are static, so a table loaded through one instance is returned from cache by
/// any other instance.
/// </summary>
public class CacheMaster : MonoBehaviour
{
	
	//マスタテーブル
	private const string ItemMasterTable = "item_master";
	/// <summary>
	/// Each Load method must pass the same constant to LoadMaster, CheckLoadMaster and GetMaster;
	/// otherwise it would wait on, or read, a different table than the one it requested.
	/// </summary>
	private const string kaijuMasterTable = "kaiju_master";
	private const string gWaveMasterTable = "kaiju_gwave_master";
	private const string kaijuLevelMasterTable = "kaiju_level_master";
	private const string skillTargetMasterTable = "skill_target_master";
	private const string skillCalcMasterTable = "skill_calc_master";
	private const string skillStatusMasterTable = "skill_status_master";
	private const string skillListMasterTable = "skill_list_master";
	private const string targetElementMasterTable = "target_element_master";
	private const string effectMasterTable = "effect_master";
	private const string skillLevelMasterTable = "skill_level_master";
	private const string charactermasterTable = "character_master";
	private const string rewarditemMasterTable = "reward_item_master";
	private const string rewardGroupMasterTable = "reward_group_master";
	private const string kaijuMaterialExpExtraRateMasterTable = "kaiju_material_exp_extra_rate_master";

	//キーはアイテムID
	private static Dictionary<long, ItemMaster> itemMasterDic;

	//キーは種別ID
	private static Dictionary<long, KaijuMaster> kaijuMasterDic;

	//キーはKaijuGwaveMasterId
	private static Dictionary<long, KaijuGwaveMaster> KaijuGwaveMasterDic;
	
	//キーは「AttributeId-Level」
	private static Dictionary<string, KaijuLevelMaster> kaijuLevelMasterDic;

	/// <summary>
	/// These keys come from each Load method's ToDictionary selector, for example
	/// SkillTargetMasterId for skillTargetMasterDic.
	/// </summary>
	private static Dictionary<long, SkillTargetMaster> skillTargetMasterDic;
	private static Dictionary<long, SkillCalcMaster> skillCalcMasterDic;
	private static Dictionary<long, SkillStatusMaster> skillStatusMasterDic;
	private static Dictionary<long, SkillListMaster> skillListMasterDic;
	private static Dictionary<long, TargetElementMaster> targetElementMasterDic;
	private static Dictionary<long, EffectMaster> effectMasterDic;
	/// <summary>
	/// Keyed as "SkillAttributeId-SkillLevel": attribute 3 at level 10 is stored under "3-10", so
	/// lookups must build the key with the same format.
	/// </summary>
	private static Dictionary<string, SkillLevelMaster> skillLevelMasterDic;
	/// <summary>
	/// Keyed as "CharacterMasterId-VariationId": character 101, variation 2 is stored under
	/// "101-2".
	/// </summary>
	private static Dictionary<string, CharacterMaster> characterMasterDic;
	private static Dictionary<long, RewardItemMaster> rewardItemMasterDic;
	private static Dictionary<long, RewardGroupMaster> rewardGroupMasterDic;
	/// <summary>
	/// Keyed by KaijuMasterId. ToDictionary throws on a duplicate key, so the table may hold at
	/// most one row per kaiju.
	/// </summary>
	private static Dictionary<long, KaijuMaterialExpExtraRateMaster> kaijuMaterialExpExtraRateMasterDic;

	/// <summary>素材経験値アップのマスタを取得する</summary>
	public void GetKaijuMaterialExpExtraRateMasterDictionary(Action<Dictionary<long, KaijuMaterialExpExtraRateMaster>> onFinish)
	{
		// Null and empty both count as not cached, so a table that loads with zero rows is
		// requested again on every call.
		if (kaijuMaterialExpExtraRateMasterDic == null || kaijuMaterialExpExtraRateMasterDic.Count <= 0)
		{
			// There is no in-progress flag, so two calls made before the first load finishes each
			// start a coroutine, and both rebuild the dictionary.
			StartCoroutine(LoadKaijuMaterialExpExtraRateMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(kaijuMaterialExpExtraRateMasterDic);
		}
	}
	/// <summary>
	/// Requests the table, waits until Cache has it, converts the rows to a dictionary, stores it
	/// in the static field and reports it. Every Load method below follows this same order.
	/// </summary>
	private IEnumerator LoadKaijuMaterialExpExtraRateMaster(Action<Dictionary<long, KaijuMaterialExpExtraRateMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaterialExpExtraRateMaster>(kaijuMaterialExpExtraRateMasterTable);
		// GetMaster is read only after this wait ends, because the rows are not available in Cache
		// until IsPrepared returns true.
		yield return StartCoroutine(CheckLoadMaster(kaijuMaterialExpExtraRateMasterTable));

		//作るのはこっち
		kaijuMaterialExpExtraRateMasterDic = Cache.GetMaster<KaijuMaterialExpExtraRateMaster>(kaijuMaterialExpExtraRateMasterTable).ToDictionary(x => x.KaijuMasterId);

		// Reached on the frame the table becomes ready, not inside the getter call that started
		// the load.
		if (onFinish != null) onFinish(kaijuMaterialExpExtraRateMasterDic);
	}

	/// <summary>アイテム報酬グループマスタを得る</summary>
	public void GetRewardGroupMasterDictionary(Action<Dictionary<long, RewardGroupMaster>> onFinish)
	{
		if (rewardGroupMasterDic == null || rewardGroupMasterDic.Count <= 0)
		{
			StartCoroutine(LoadRewardGroupMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(rewardGroupMasterDic);
		}
	}
	private IEnumerator LoadRewardGroupMaster(Action<Dictionary<long, RewardGroupMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<RewardGroupMaster>(rewardGroupMasterTable);
		// If Cache reports an error, CheckLoadMaster shows a dialog but keeps looping, so this
		// coroutine resumes only once the table is prepared.
		yield return StartCoroutine(CheckLoadMaster(rewardGroupMasterTable));

		//作るのはこっち
		rewardGroupMasterDic = Cache.GetMaster<RewardGroupMaster>(rewardGroupMasterTable).ToDictionary(x => x.RewardGroupMasterId);

		// The callback receives the same instance that was just stored, so later callers and this
		// one share one dictionary object.
		if (onFinish != null) onFinish(rewardGroupMasterDic);
	}

	/// <summary>アイテム報酬マスタを得る</summary>
	public void GetRewardItemMasterDictionary(Action<Dictionary<long, RewardItemMaster>> onFinish)
	{
		if (rewardItemMasterDic == null || rewardItemMasterDic.Count <= 0)
		{
			StartCoroutine(LoadRewardItemMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(rewardItemMasterDic);
		}
	}
	private IEnumerator LoadRewardItemMaster(Action<Dictionary<long, RewardItemMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<RewardItemMaster>(rewarditemMasterTable);
		// The wait covers only this table; other tables being loaded at the same time are tracked
		// by their own coroutines.
		yield return StartCoroutine(CheckLoadMaster(rewarditemMasterTable));

		//作るのはこっち
		rewardItemMasterDic = Cache.GetMaster<RewardItemMaster>(rewarditemMasterTable).ToDictionary(x => x.RewardItemId);

		// A null onFinish is allowed; the load still fills the cache for later getters.
		if (onFinish != null) onFinish(rewardItemMasterDic);
	}


	/// <summary>怪獣キャラマスタを得る</summary>
	public void GetCharacterMasterDictionary(Action<Dictionary<string, CharacterMaster>> onFinish)
	{
		if (characterMasterDic == null || characterMasterDic.Count <= 0)
		{
			StartCoroutine(LoadCharacterMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(characterMasterDic);
		}
	}
	private IEnumerator LoadCharacterMaster(Action<Dictionary<string, CharacterMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<CharacterMaster>(charactermasterTable);
		// After the wait the rows are turned into composite string keys rather than the numeric ID
		// alone.
		yield return StartCoroutine(CheckLoadMaster(charactermasterTable));
		
		//作るのはこっち
		characterMasterDic = Cache.GetMaster<CharacterMaster>(charactermasterTable).ToDictionary(
			x => string.Format("{0}-{1}", x.CharacterMasterId, x.VariationId));

		// Callers must look up entries with string.Format("{0}-{1}") on the same two fields, or
		// they will miss.
		if (onFinish != null) onFinish(characterMasterDic);
	}


	/// <summary>スキルレベルマスタを得る</summary>
	public void GetSkillLevelMasterDictionary(Action<Dictionary<string, SkillLevelMaster>> onFinish)
	{
		if (skillLevelMasterDic == null || skillLevelMasterDic.Count <= 0)
		{
			StartCoroutine(LoadSkillLevelMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(skillLevelMasterDic);
		}
	}
	private IEnumerator LoadSkillLevelMaster(Action<Dictionary<string, SkillLevelMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<SkillLevelMaster>(skillLevelMasterTable);
		// The wait ends only when this table is prepared; an error does not end it.
		yield return StartCoroutine(CheckLoadMaster(skillLevelMasterTable));
		
		//作るのはこっち
		skillLevelMasterDic = Cache.GetMaster<SkillLevelMaster>(skillLevelMasterTable).ToDictionary(
			x => string.Format("{0}-{1}", x.SkillAttributeId, x.SkillLevel));
		
		// Keys have the form "SkillAttributeId-SkillLevel".
		if (onFinish != null) onFinish(skillLevelMasterDic);
	}


	/// <summary>エフェクトマスタを得る</summary>
	public void GetEffectMasterDictionary(Action<Dictionary<long, EffectMaster>> onFinish)
	{
		if (effectMasterDic == null || effectMasterDic.Count <= 0)
		{
			StartCoroutine(LoadEffectMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(effectMasterDic);
		}
	}
	private IEnumerator LoadEffectMaster(Action<Dictionary<long, EffectMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<EffectMaster>(effectMasterTable);
		// Waits one frame at a time until the table is prepared.
		yield return StartCoroutine(CheckLoadMaster(effectMasterTable));
		
		//作るのはこっち
		effectMasterDic = Cache.GetMaster<EffectMaster>(effectMasterTable).ToDictionary(x => x.EffectMasterId);

		// Keyed by EffectMasterId.
		if (onFinish != null) onFinish(effectMasterDic);
	}

	/// <summary>属性マスタを得る</summary>
	public void GetTargetElementMasterDictionary(Action<Dictionary<long, TargetElementMaster>> onFinish)
	{
		if (targetElementMasterDic == null || targetElementMasterDic.Count <= 0)
		{
			StartCoroutine(LoadTargetElementMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(targetElementMasterDic);
		}
	}
	private IEnumerator LoadTargetElementMaster(Action<Dictionary<long, TargetElementMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<TargetElementMaster>(targetElementMasterTable);
		// Waits one frame at a time until the table is prepared.
		yield return StartCoroutine(CheckLoadMaster(targetElementMasterTable));
		
		//作るのはこっち
		targetElementMasterDic = Cache.GetMaster<TargetElementMaster>(targetElementMasterTable).ToDictionary(x => x.TargetElementMasterId);

		// Keyed by TargetElementMasterId.
		if (onFinish != null) onFinish(targetElementMasterDic);
	}

	/// <summary>技セット判別マスタを得る</summary>
	public void GetSkillListMasterDictionary(Action<Dictionary<long, SkillListMaster>> onFinish)
	{
		if (skillListMasterDic == null || skillListMasterDic.Count <= 0)
		{
			StartCoroutine(LoadSkillListMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(skillListMasterDic);
		}
	}
	private IEnumerator LoadSkillListMaster(Action<Dictionary<long, SkillListMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<SkillListMaster>(skillListMasterTable);
		yield return StartCoroutine(CheckLoadMaster(skillListMasterTable));
		
		//作るのはこっち
		skillListMasterDic = Cache.GetMaster<SkillListMaster>(skillListMasterTable).ToDictionary(x => x.SkillListMasterId);

		// Keyed by SkillListMasterId.
		if (onFinish != null) onFinish(skillListMasterDic);
	}
	
	
	/// <summary>技ステータスマスタを得る</summary>
	public void GetSkillStatusMasterDictionary(Action<Dictionary<long, SkillStatusMaster>> onFinish)
	{
		if (skillStatusMasterDic == null || skillStatusMasterDic.Count <= 0)
		{
			StartCoroutine(LoadSkillStatusMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(skillStatusMasterDic);
		}
	}
	private IEnumerator LoadSkillStatusMaster(Action<Dictionary<long, SkillStatusMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<SkillStatusMaster>(skillStatusMasterTable);
		yield return StartCoroutine(CheckLoadMaster(skillStatusMasterTable));
		
		//作るのはこっち
		skillStatusMasterDic = Cache.GetMaster<SkillStatusMaster>(skillStatusMasterTable).ToDictionary(x => x.SkillStatusMasterId);
		
		// Keyed by SkillStatusMasterId.
		if (onFinish != null) onFinish(skillStatusMasterDic);
	}
	
	
	/// <summary>技効果計算マスタを得る</summary>
	public void GetSkillCalcMasterDictionary(Action<Dictionary<long, SkillCalcMaster>> onFinish)
	{
		if (skillCalcMasterDic == null || skillCalcMasterDic.Count <= 0)
		{
			StartCoroutine(LoadSkillCalcMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(skillCalcMasterDic);
		}
	}
	private IEnumerator LoadSkillCalcMaster(Action<Dictionary<long, SkillCalcMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<SkillCalcMaster>(skillCalcMasterTable);
		yield return StartCoroutine(CheckLoadMaster(skillCalcMasterTable));
		
		//作るのはこっち
		skillCalcMasterDic = Cache.GetMaster<SkillCalcMaster>(skillCalcMasterTable).ToDictionary(x => x.SkillCalcMasterId);
		
		// Keyed by SkillCalcMasterId.
		if (onFinish != null) onFinish(skillCalcMasterDic);
	}
	
	
	/// <summary>技指定対象マスタを得る</summary>
	public void GetSkillTargetMasterDictionary(Action<Dictionary<long, SkillTargetMaster>> onFinish)
	{
		if (skillTargetMasterDic == null || skillTargetMasterDic.Count <= 0)
		{
			StartCoroutine(LoadSkillTargetMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(skillTargetMasterDic);
		}
	}
	private IEnumerator LoadSkillTargetMaster(Action<Dictionary<long, SkillTargetMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<SkillTargetMaster>(skillTargetMasterTable);
		yield return StartCoroutine(CheckLoadMaster(skillTargetMasterTable));
		
		//作るのはこっち
		skillTargetMasterDic = Cache.GetMaster<SkillTargetMaster>(skillTargetMasterTable).ToDictionary(x => x.SkillTargetMasterId);
		
		// Keyed by SkillTargetMasterId.
		if (onFinish != null) onFinish(skillTargetMasterDic);
	}
	
	
	/// <summary>怪獣レベルマスタを得る</summary>
	public void GetKaijuLevelMasterDictionary(Action<Dictionary<string, KaijuLevelMaster>> onFinish)
	{
		if (kaijuLevelMasterDic == null || kaijuLevelMasterDic.Count <= 0)
		{
			StartCoroutine(LoadKaijuLevelMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(kaijuLevelMasterDic);
		}
	}
	private IEnumerator LoadKaijuLevelMaster(Action<Dictionary<string, KaijuLevelMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<KaijuLevelMaster>(kaijuLevelMasterTable);
		// The wait ends only when the level table is prepared.
		yield return StartCoroutine(CheckLoadMaster(kaijuLevelMasterTable));
		
		//作るのはこっち
		kaijuLevelMasterDic = Cache.GetMaster<KaijuLevelMaster>(kaijuLevelMasterTable).ToDictionary(
			x => string.Format("{0}-{1}", x.AttributeId, x.Level));
		
		// Keys follow "AttributeId-Level": attribute 2 at level 15 is stored under "2-15".
		if (onFinish != null) onFinish(kaijuLevelMasterDic);
	}
	
	/// <summary>Gウェーブマスタを得る</summary>
	public void GetKaijuGWaveMasterDictionary(Action<Dictionary<long, KaijuGwaveMaster>> onFinish)
	{
		if (KaijuGwaveMasterDic == null || KaijuGwaveMasterDic.Count <= 0)
		{
			// The coroutine is LoadGWaveMaster, which fills KaijuGwaveMasterDic.
			StartCoroutine(LoadGWaveMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(KaijuGwaveMasterDic);
		}
	}
	private IEnumerator LoadGWaveMaster(Action<Dictionary<long, KaijuGwaveMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<KaijuGwaveMaster>(gWaveMasterTable);
		yield return StartCoroutine(CheckLoadMaster(gWaveMasterTable));
		
		//作るのはこっち
		KaijuGwaveMasterDic = Cache.GetMaster<KaijuGwaveMaster>(gWaveMasterTable).ToDictionary(
			x => x.KaijuGwaveMasterId);
		
		// Keyed by KaijuGwaveMasterId.
		if (onFinish != null) onFinish(KaijuGwaveMasterDic);
	}
	
	/// <summary>種別マスタを得る</summary>
	public void GetKaijuMasterDictionary(Action<Dictionary<long, KaijuMaster>> onFinish)
	{
		if (kaijuMasterDic == null || kaijuMasterDic.Count <= 0)
		{
			StartCoroutine(LoadKaijuMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(kaijuMasterDic);
		}
	}
	private IEnumerator LoadKaijuMaster(Action<Dictionary<long, KaijuMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<KaijuMaster>(kaijuMasterTable);
		yield return StartCoroutine(CheckLoadMaster(kaijuMasterTable));
		
		//作るのはこっち
		kaijuMasterDic = Cache.GetMaster<KaijuMaster>(kaijuMasterTable).ToDictionary(x => x.KaijuMasterId);

		// Keyed by KaijuMasterId.
		if (onFinish != null) onFinish(kaijuMasterDic);
	}

	/// <summary>アイテムマスタを得る</summary>
	public void GetItemMasterDictionary(Action<Dictionary<long, ItemMaster>> onFinish)
	{
		if (itemMasterDic == null || itemMasterDic.Count <= 0)
		{
			StartCoroutine(LoadItemMaster(onFinish));
		}
		else
		{
			// キャッシュが存在する場合はそのまま返却
			if (onFinish != null) onFinish(itemMasterDic);
		}
	}
	private IEnumerator LoadItemMaster(Action<Dictionary<long, ItemMaster>> onFinish)
	{
		//通信0
		SceneManager.sceneManager.Comon.LoadMaster<ItemMaster>(ItemMasterTable);
		// Waits one frame at a time until the item table is prepared.
		yield return StartCoroutine(CheckLoadMaster(ItemMasterTable));

		//作るのはこっち
		itemMasterDic = Cache.GetMaster<ItemMaster>(ItemMasterTable).ToDictionary(x => x.ItemMasterId);

		// Keyed by ItemMasterId.
		if (onFinish != null) onFinish(itemMasterDic);
	}

	/// <summary>
	/// Polls Cache until the given table is prepared. It is shared by every Load method, and each
	/// one yields on it before reading Cache.GetMaster.
	/// </summary>
	IEnumerator CheckLoadMaster(string table)
	{
		// IsPrepared is given a one-element array, so only this table's state decides when the
		// loop ends.
		while (!Cache.IsPrepared(new string[] { table }))
		{
			// An error does not break the loop; after the dialog is shown, polling carries on.
			if (Cache.HasError)
			{
				// The flag is cleared before the dialog, so the next frame does not open another
				// dialog for the same error; a new dialog appears only if Cache raises a new
				// error.
				Cache.ResetError();

				// Called here and again in revert, once when the error is seen and once when the
				// button is pressed.
				SceneManager.sceneController.DisableLoading(true);   //ロード中断

				// Runs only when the dialog button is pressed.
				Action revert = delegate() {
					SceneManager.sceneController.DisableLoading(true);
					// This only requests the next scene; the waiting coroutine keeps polling until
					// it is stopped or Cache becomes prepared.
					SceneManager.sceneController.SetNextScene("6");
					return;
				};
				
				// The delegate in the first callback slot calls revert when the dialog's button is
				// pressed.
				DialogManager.ShowCommonDialogOneButton("エラー", "通信エラーが発生しました。\nトップページに戻ります。", delegate() {
					//移動先
					revert();
					},
			        null, true, "はい");
			}

			// Yielding null waits one frame, so IsPrepared and HasError are checked at most once
			// per frame.
			yield return null;
		}
	}



}
