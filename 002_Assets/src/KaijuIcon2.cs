/*
 * Fills a kaiju icon from a player kaiju, a kaiju master or an enemy master. Each Init first shows
 * or hides the level labels and the training badge. It then builds the background, frame and
 * character sprite names from the kaiju master, passes them to the base Icon.Init and sets the
 * rank stars. The player and enemy forms look the master up through the cached master dictionary
 * callback, so their sprites are set inside that callback, while the master form sets them
 * directly. SetDepth stacks the extra sprites above the base icon.
 */
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class KaijuIcon2 : Icon
{
	private const int RANK_DEPTH = 5;
	private const int LEVEL_DEPTH = 5;
	private const int TRAINING_DEPTH = 5;

	/// <summary>
	/// Prefix of the frame sprite name; for example "s" with element 2 gives s_frame_2.
	/// </summary>
	[Popup("s","l")]
	public string IconSize;
	public UISprite Rank;
	public UILabel LevelNum;
	public UILabel Level;
	public UISprite Training;

	public void Init(UserKaiju userKaiju)
	{
		SetLevel(userKaiju.Level);
		SetTraining(userKaiju);
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(dic => {
			var kaijuMasterId = userKaiju.KaijuMasterId;
			var kaijuMaster = dic[kaijuMasterId];

			var elementId = kaijuMaster.ElementId;
			// Example: rank 3 and element 2 give bg_rank3_2, and character 12 with variation 3
			// gives a_1203, because D2 pads the variation to two digits.
			var iconImageName = string.Format("bg_rank{0}_{1}", kaijuMaster.Rank, elementId);
			var frameName = string.Format("{0}_frame_{1}", IconSize, elementId);
			var imgapName = string.Format("a_{0}{1:D2}", kaijuMaster.CharacterMasterId, kaijuMaster.VariationId);
			Init(iconImageName, frameName, imgapName);
			// Any awakening, that is AwakeCount above 0, switches the stars to their awakened
			// sprite.
			SetRank(kaijuMaster.Rank,userKaiju.AwakeCount > 0);
		});
	}

	public void Init(KaijuMaster kaijuMaster)
	{
		// A master has no level, so passing 0 hides both level labels.
		SetLevel(0);
		SetTraining(kaijuMaster);

		var kaijuMasterId = kaijuMaster.KaijuMasterId;
		var elementId = kaijuMaster.ElementId;
		var iconImageName = string.Format("bg_rank{0}_{1}", kaijuMaster.Rank, elementId);
		var frameName = string.Format("{0}_frame_{1}", IconSize, elementId);
		var imgapName = string.Format("a_{0}{1:D2}", kaijuMaster.CharacterMasterId, kaijuMaster.VariationId);
		Init(iconImageName, frameName, imgapName);
		SetRank(kaijuMaster.Rank,false);
	}

	public void Init(EnemyMaster enemyMaster)
	{
		SetLevel(enemyMaster.Level);
		SetTraining(enemyMaster);
		ReverseIcon();
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary(dic => {
			var kaijuMasterId = enemyMaster.KaijuMasterId;
			var kaijuMaster = dic[kaijuMasterId];

			var elementId = kaijuMaster.ElementId;
			var iconImageName = string.Format("bg_rank{0}_{1}", kaijuMaster.Rank, elementId);
			var frameName = string.Format("{0}_frame_{1}", IconSize, elementId);
			var imgapName = string.Format("a_{0}{1:D2}", kaijuMaster.CharacterMasterId, kaijuMaster.VariationId);
			Init(iconImageName, frameName, imgapName);
			SetRank(kaijuMaster.Rank,false);
		});
	}

	/// <summary>
	/// Shows the training badge only when the kaiju's master id is a key of the material exp extra
	/// rate master, once that dictionary is delivered; icons without a badge sprite are left alone.
	/// </summary>
	public void SetTraining(UserKaiju userKaiju)
	{
		if (Training == null)
		{
			return;
		}
		SceneManager.sceneManager.CacheMaster.GetKaijuMaterialExpExtraRateMasterDictionary(dic =>
		{
			Training.gameObject.SetActive(dic.Keys.Any(x => x == userKaiju.KaijuMasterId));
		});
	}

	public void SetTraining(KaijuMaster kaijuMaster)
	{
		if (Training == null)
		{
			return;
		}
		SceneManager.sceneManager.CacheMaster.GetKaijuMaterialExpExtraRateMasterDictionary(dic =>
		{
			Training.gameObject.SetActive(dic.Keys.Any(x => x == kaijuMaster.KaijuMasterId));
		});
	}

	public void SetTraining(EnemyMaster enemyMaster)
	{
		if (Training == null)
		{
			return;
		}
		SceneManager.sceneManager.CacheMaster.GetKaijuMaterialExpExtraRateMasterDictionary(dic =>
		{
			Training.gameObject.SetActive(dic.Keys.Any(x => x == enemyMaster.KaijuMasterId));
		});
	}

	public void SetTraining(bool active)
	{
		if (Training == null)
		{
			return;
		}
		Training.gameObject.SetActive(active);
	}

	public void SetNew(bool active)
	{
	}

	public void SetLevel(int level)
	{
		if (LevelNum == null)
		{
			return;
		}
		// A level of 0 or below hides both the caption and the number.
		if (level <= 0)
		{
			Level.gameObject.SetActive(false);
			LevelNum.gameObject.SetActive(false);
			return;
		}
		LevelNum.text = string.Empty + level;
		Level.gameObject.SetActive(true);
		LevelNum.gameObject.SetActive(true);
	}

	public void ChangeIcon(UserKaiju userKaiju)
	{
	}

	public void ChangeIcon(EnemyMaster enemyMaster)
	{
	}

	public void SetRank(int rank, bool awake)
	{
		if (Rank == null)
		{
			return;
		}
		// Example: rank 4 awakened gives star_rank4_1, and not awakened gives star_rank4_0.
		Rank.spriteName = string.Format("star_rank{0}_{1}", rank, awake?1:0);
	}

	/// <summary>
	/// Rank, level and training sprites go 5 above the given depth, so they draw over sprites
	/// placed at that depth.
	/// </summary>
	public override void SetDepth(int depth)
	{
		base.SetDepth(depth);

		if (Rank != null)
		{
			Rank.depth = depth + RANK_DEPTH;
		}
		if (Level != null)
		{
			Level.depth = depth + LEVEL_DEPTH;
		}
		if (LevelNum != null)
		{
			LevelNum.depth = depth + LEVEL_DEPTH;
		}

		if (Training != null)
		{
			Training.depth = depth + TRAINING_DEPTH;
		}
	}
}
