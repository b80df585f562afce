using UnityEngine;
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;

/// <summary>
/// 種別 API
/// </summary>
public class KaijuApi : MonoBehaviour
{
	//怪獣リスト
	static UserKaijuList userKaijuList = null;

	//パワーコア
	static UserPowerCoreList userPowerCoreList;

	//パワーコアボーナス
	static PowerCoreBonusPatternMaster[] powerCoreBonusList;

	// Use this for initialization
	public void Awake() {
	}

	// Use this for initialization
	public void Start() {
	}
	
	// Update is called once per frame
	public void Update() {
	}
}
