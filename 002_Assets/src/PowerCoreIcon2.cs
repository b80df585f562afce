/*
 * Builds a power core icon from its master row. The background, frame and core sprite names go to
 * the base Icon.Init, and then the symbol and rarity sprites are set. SetDepth places the extra
 * sprites above the base icon.
 */
using Ixvorio.GProject.Client.Models;
using UnityEngine;

public class PowerCoreIcon2 : Icon
{
	private const int RANK_DEPTH = 5;
	private const int LEVEL_DEPTH = 5;
	private const int SYMBOL_DEPTH = 3;

	public UISprite Symbol;
	public UISprite Rank;
	public UILabel Level;

	public void Init(PowerCoreMaster powerCoreMaster)
	{
		if (Symbol != null)
		{
			Symbol.gameObject.SetActive(false);
		}
		// Example: master id 1234 with core type 5 and rank 3 gives core_bg_5, core_5_2_4,
		// symbol_5_2 and rare3. The hundreds digit picks the symbol and the ones digit picks the
		// core.
		var coreNumber = powerCoreMaster.PowerCoreMasterId%10;
		var symbol = powerCoreMaster.PowerCoreMasterId/100%10;
		var iconImageName = "core_bg_" + powerCoreMaster.CoreType;
		var frameName = "core_frame_l";
		Init(iconImageName, frameName, "core_" + powerCoreMaster.CoreType + "_" + symbol + "_" + coreNumber);
		var symbolFlameName = "symbol_" + powerCoreMaster.CoreType + "_" + symbol;
		var rank = "rare" + powerCoreMaster.Rank;
		SetSymbol(symbolFlameName);
		SetRank(rank);
	}

	private void SetSymbol(string imageName)
	{
		if (Symbol == null)
		{
			return;
		}
		Symbol.spriteName = imageName;
		Symbol.gameObject.SetActive(true);
	}

	public void SetLevel(int level)
	{
		if (Level == null)
		{
			return;
		}
		Level.text = string.Empty + level;
	}

	public void HideLevel()
	{
		if (Level == null)
		{
			return;
		}
		// Clears the text but leaves the label active.
		Level.text = string.Empty;
	}

	public void SetRank(string imageName)
	{
		if (Rank == null)
		{
			return;
		}
		Rank.spriteName = imageName;
	}

	public void ChangeIcon(PowerCoreMaster powerCoreMaster)
	{
	}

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
		if (Symbol != null)
		{
			// The symbol sits at plus 3, under the rank and level at plus 5.
			Symbol.depth = depth + SYMBOL_DEPTH;
		}
	}
}
