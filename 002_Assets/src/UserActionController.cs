/*
 * Holds one pending player action and runs it only while the battle is in the turn time-count
 * state. Running or clearing the action hides the registered wait icons. Each construction
 * overwrites the static instance field with the newest object.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 4/11GODZILLA GTランキング
/// 2015年度 7月度開発
/// 
/// プレイヤーのアクションコントロール
/// </summary>
public class UserActionController {

    public static UserActionController instance;

    private Action userAction;

	List<GameObject> waitIconObjs;

    /// <summary>
    /// 初期化
    /// </summary>
    public UserActionController(Action act = null)
    {
        instance = this;
		waitIconObjs = new List<GameObject>();
        SetAction(act);
    }

    /// <summary>
    /// アクションが発生するかチェック
    /// </summary>
    /// <returns></returns>
    public bool DoAction()
    {
        if (HasAction() == false)
            return false;

        // When this check fails, the action stays pending, so a later call can still run it.
        if (BattleController.battleState != BattleController.BATTLE_STATE.TIME_COUNT_FOR_TURN)
            return false;

        // The action runs before ClearAction, so any action it sets during the call is cleared
        // immediately.
        userAction();
        ClearAction();
        return true;
    }


    /// <summary>
    /// アクションをセットする
    /// </summary>
    /// <param name="act"></param>
    public void SetAction(Action act)
    {
        userAction = act;
    }

    /// <summary>
    /// アクションをもっているかチェック
    /// </summary>
    /// <returns></returns>
    public bool HasAction()
    {
        return userAction != null;
    }

    /// <summary>
    /// アクションをクリアする
    /// </summary>
    public void ClearAction()
    {
        userAction = null;

		if(waitIconObjs == null || !waitIconObjs.Any())
			return;
		
		foreach(var icon in waitIconObjs)
			icon.SetActive(false);
	}


	public void AddIconObjects(GameObject[] iconObjs){ waitIconObjs.AddRange(iconObjs); }
	public void AddIconObject(GameObject iconObj) { waitIconObjs.Add(iconObj); }

	public void ChangeIconActive(GameObject target)
	{
		foreach(var g in waitIconObjs)
			g.SetActive(g==target);
	}
}
