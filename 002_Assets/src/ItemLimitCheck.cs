/*
 * Shows one capped-item dialog at a time for each item ID in a list, then calls onFinish. Each
 * dialog's close action recurses on the shortened list, so the list passed in is empty when the
 * chain ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using global::Ixvorio.GProject.Client.Models;

/// <summary>
/// アイテムの所持数上限確認
/// </summary>
public class ItemLimitCheck : MonoBehaviour
{
    private const int POWER_CORE_SEARCH_VALUE = 100000;
    private const int AWAKE_SEARCH_VALUE = 10000;
    private const int POWER_CORE = 3; // パワーコア
    private const int AWAKE = 1; // 覚醒

	/// <summary>
	/// 所持上限による、所持上限ダイアログを表示
	/// </summary>
	/// <param name='limitItems'>所持上限のアイテムリスト</param>
    public static void ItemLimitDialog(List<long> limitItems, Dictionary<long, ItemMaster> ItemMasterDic, Action onFinish) 
    {
        // 限界突破による所持上限の場合
        if (limitItems != null && limitItems.Count > 0)
        {
            var limitItemId = limitItems.First();
            // The category comes from the ID's leading digits. For 312345, 312345 / 100000 = 3
            // matches POWER_CORE. For 15000 that division gives 0, but 15000 / 10000 = 1 matches
            // AWAKE. Any other ID gets the generic wording.
            long system = limitItemId / POWER_CORE_SEARCH_VALUE;
            long code = limitItemId / AWAKE_SEARCH_VALUE;

            var type = string.Empty;
            if (system == POWER_CORE) type = "セットや売却など";
            else if (code == AWAKE) type = "覚醒";
            else type = "使用するなど";

            // limitItemId must be a key in ItemMasterDic, because the Dictionary indexer throws
            // when it is missing.
            var limitItemIdMessage = string.Format("【{0}】は所持上限に達しているためプレゼントBOXに送られました。受け取るには{1}で所持数を減らし、期限内にプレゼントBOXよりお受け取りください。", ItemMasterDic[limitItemId].Name, type);

            // The ID is removed before the dialog is shown, so the next recursion starts at the
            // following ID. This changes the caller's list.
            limitItems.RemoveAt(0);
            Action action = () =>
            { 
                ItemLimitDialog(limitItems, ItemMasterDic, onFinish);
            };

            DialogManager.ShowCommonDialogOneButton("所持上限オーバー", limitItemIdMessage, null, action, false, "はい");
        }
		else
		{
			
			// Also reached when limitItems is null, which ends the chain at once.
			if (onFinish != null) onFinish();
		}
    }
}
