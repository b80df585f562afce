/*
 * Shows a summoned kaiju's stats on the gacha result screen. SetUpkaijuStatus converts the master
 * data into a level 1 Monster and fills the name, growth type and four stat labels. It then builds
 * and animates the rank stars through the star controller and sets the element icon.
 */
using Ixvorio.GProject.Client.Models;
using System.Collections.Generic;
using UnityEngine;

public class GachaResultKaijuStatus : MonoBehaviour {

    [SerializeField]
    private MonsterParamConverter converter;

    [SerializeField]
    private GachaResultStarAnimationController starController;
    [SerializeField]
    private SetElementIcon elementIcon;

    [SerializeField]
    private UILabel kaijuNameAndLevel;
    [SerializeField]
    private UILabel grawType;
    [SerializeField]
    private UILabel hp;
    [SerializeField]
    private UILabel attack;
    [SerializeField]
    private UILabel defence;
    [SerializeField]
    private UILabel speed;

    [SerializeField]
    private string[] typeStringArray;
	// Use this for initialization
	public void Start () {
		
	}
	
	public void SetUpkaijuStatus(KaijuMaster kaijuMaster,List<KaijuLevelMaster> levelMasterSet)
    {
        // Stats are computed for level 1, so the labels show starting values.
        const int LEVEL = 1;
        Monster convertedMonster = converter.ConvertMonsterParam(LEVEL, kaijuMaster, levelMasterSet, true);
        // MakeStars must run before StartAnimation, since it creates the star objects that the
        // animation uses.
        starController.MakeStars(convertedMonster.Rank);

        SetKaijuInfomation(convertedMonster, kaijuMaster);
        starController.StartAnimation();
        elementIcon.ChangeIcon(convertedMonster.Element);
    }
	// Update is called once per frame
	public void Update () {
		
	}
    public void SetKaijuInfomation(Monster monster, KaijuMaster km)
    {
        kaijuNameAndLevel.text = string.Empty + monster.MonsterName + "　Lv" + monster.Level;
        // The growth type text comes from the master's AttributeId, not from the converted
        // Monster.
        grawType.text = Scene1_8.GetGrowType(km.AttributeId);
        hp.text = string.Empty + monster.MaxHealthParam;
        attack.text = string.Empty + monster.AttackParam;
        defence.text = string.Empty + monster.DefenceParam;
        speed.text = string.Empty + monster.SpeedParam;
    }
}
