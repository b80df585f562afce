/*
 * Enemy-side monster. It computes attack damage from its active attack skills and picks a target
 * among the opposing monsters by a weighted chance and its targetting type. On knock-out it plays
 * a drop animation that credits money and the gold-point and st rewards to the battle header.
 * Initialize must run first to store that header, and DropInfoAnimation must be assigned before
 * KnockOut, CollectDropItem or CheckCollectFinish are called.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;

public class NonPlayerMonster : Monster {

    public enum TARGETTING_TYPE
    {
        LOW_HEALTH = 0,
        COUNTER,
        WEEK_ELEMENT,
        OTHER
    }
    
    [SerializeField]
    private TARGETTING_TYPE targettingType;
    [SerializeField]
    private bool isBoss;
	
	private EnemyMaster enemyMaster;
    [SerializeField]
    private GameObject targettingMark;

	CommunicationDataController.EnemyInfo _enemyInfo;
	public CommunicationDataController.EnemyInfo enemyInfo{
		get{
			return _enemyInfo;
		}
		set{
			_enemyInfo = value;
		}
	}

	private int dropMoneyPoint;
	private int dropExpPoint;
    
    private Ixvorio.GProject.Client.Messages.PvpConfirmResult _pvpConfirmResult;
    public Ixvorio.GProject.Client.Messages.PvpConfirmResult pvpConfirmResult{
        get{
            return _pvpConfirmResult;
        }
        set{
            _pvpConfirmResult = value;
        }
    }

    
    public TARGETTING_TYPE TargettingType
    {
        get
        {
            return targettingType;
        }
        set
        {
            this.targettingType = value;
        }
    }

    public bool IsBoss
    {
        get
        {
            return this.isBoss;
        }
        set
        {
            this.isBoss = value;
        }
    }

    public int DropMoneyPoint
    {
        set
        {
            this.dropMoneyPoint = value;
        }
    }

    public int DropExpPoint
    {
        set
        {
            this.dropExpPoint = value;
        }
    }

	BattleHeader header;
    DropInfoAnimation dropInfoAnimation;
    public DropInfoAnimation DropInfoAnimation {
        set {
            dropInfoAnimation = value;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Runs the base attack for its side effects, discards its result and returns this monster's
    /// own damage value.
    /// </summary>
    public override int Attack(bool isCritical, int elem)
    {
        base.Attack(isCritical,elem);
        return CalcAttackValue(isCritical,elem);
    }
    
    /// <summary>
    /// Damage = (attack after cost + flat skill bonus) × (1 + 0.5 if critical + 0.1 per element
    /// step + percentage skill bonus) × a random 0.9–1.1, floored at 0. Example: param 100, a flat
    /// +20, a multiple skill of 30 (0.3), critical, and elemStatus 2 (0.2) give 120 × 2.0 = 240, or
    /// 216 to 264 after the random factor.
    /// </summary>
    private int CalcAttackValue(bool isCritical, int elemStatus)
    {
        float criticalValue = isCritical ? 0.5f : 0f;
        float randomValue = Random.Range(0.9f,1.1f);
        float elemTipValue = (float)elemStatus * 0.1f;


        int plusIncreaseRate = 0;
        float extraIncreaseRate = 0f;


        List<Skill> upSkills = new List<Skill> ();
        List<Skill> downSkills = new List<Skill> ();


        // One active skill is fetched per parameter type; up and down skills go into separate
        // lists so the loops below can add or subtract them.
        Skill workSkill = GetSkillInActiveSkill (SkillManager.SKILL_PARAM_TYPE.ATK_UP);
        AddSkillToWorkList (upSkills, workSkill);

        workSkill = GetSkillInActiveSkill (SkillManager.SKILL_PARAM_TYPE.ATK_DEF_UP);
        AddSkillToWorkList (upSkills, workSkill);

        workSkill = GetSkillInActiveSkill (SkillManager.SKILL_PARAM_TYPE.ATK_DOWN);
        AddSkillToWorkList (downSkills, workSkill);

        workSkill = GetSkillInActiveSkill (SkillManager.SKILL_PARAM_TYPE.ATK_DEF_DOWN);
        AddSkillToWorkList (downSkills, workSkill);


        foreach (Skill s in upSkills) {
            // Null entries fail Unity's object truth test and are skipped. A multiple skill adds a
            // percentage (effect 30 gives 0.3), and any other skill adds a flat amount to the base
            // value.
            if( s )
            {
                if( s.IsMultiple() )
                {
                    extraIncreaseRate += s.GetEffectParam()*0.01f;
                }
                else
                {
                    plusIncreaseRate += s.GetEffectParam();
                }
            }
        }

        // Mirrors the up loop with the signs reversed, so equal up and down effects cancel out.
        foreach (Skill s in downSkills) {
            if( s )
            {
                if( s.IsMultiple() )
                {
                    extraIncreaseRate -= s.GetEffectParam()*0.01f;
                }
                else
                {
                    plusIncreaseRate -= s.GetEffectParam();
                }
            }
        }

        int param = GetParamWithCost(AttackParam,SkillManager.COST_TYPE.ATK_DOWN);

        float damage = (float)(param + plusIncreaseRate)*(1f + criticalValue + elemTipValue + extraIncreaseRate)* randomValue;

        // The float-to-int cast truncates toward zero, and Max keeps heavy debuffs from producing
        // negative damage.
        return Mathf.Max((int)damage,0);
    }


    /// <summary>
    /// モンスターの初期化。
    /// </summary>
	public void Initialize(bool isFront, int index, MonsterController mController, KaijuMaster kMaster, KaijuGwaveMaster gWaveMaster, BattleHeader battleHeader, BattleController bController)
    {
		// Passes false as the base overload's first argument, where PlayerMonster passes true; the
		// header stored next is the one KnockOut credits drops to.
		Initialize (false, isFront, index, mController, kMaster, gWaveMaster, bController);
        this.header = battleHeader;

    }


    /// <summary>
    /// 攻略法則による行動
    /// </summary>
    /// <returns>The target.</returns>
    public override Monster SelectTarget( List<Monster> monsters )
    {
        // Zero or one candidate is answered without using the random generator; the selection
        // helpers below rely on there being at least two.
        if( monsters.Count == 0 )
        {
            return null;
        }
        else if( monsters.Count == 1 )
        {
            return monsters[0];
        }
        else
        {
            // The int overload of Random.Range excludes the upper bound, giving 0–9. Values 0–3
            // (40%) pick at random, and the other 60% follow targettingType.
            int randomVal = Random.Range(0,10);

            if( randomVal < 4 )
            {
                return SelectAtRandom(monsters);
            }

            switch(this.targettingType)
            {
            case TARGETTING_TYPE.LOW_HEALTH:
                return SelectAtLawHealth(monsters);
            case TARGETTING_TYPE.COUNTER:
                return SelectAtCounter(monsters);
            case TARGETTING_TYPE.WEEK_ELEMENT:
                return SelectAtForteElement(monsters);
            default:
                return SelectAtRandom(monsters);
            }
        }
    }

    /// <summary>
    /// Keeps the candidates whose Element equals CheckForteElement(). A single match is returned,
    /// no match falls back to a random pick from all, and several matches are chosen between at
    /// random. The filtering works on a copy, so the caller's list keeps its order.
    /// </summary>
    private Monster SelectAtForteElement( List<Monster> monsters )
    {
        Monster.ELEMENT forteEle = CheckForteElement();

        List<Monster> weekMonsters = new List<Monster>(monsters);
        for( int i = weekMonsters.Count - 1 ; i >= 0 ; i-- )
        {
            if( weekMonsters[i].Element != forteEle )
            {
                weekMonsters.RemoveAt(i);
            }
        }

        if( weekMonsters.Count == 1) 
        {
            return weekMonsters[0];
        }
        else if(weekMonsters.Count == 0)
        {
            return SelectAtRandom(monsters);
        }

        int randomRange = Random.Range(0,weekMonsters.Count);
        return weekMonsters[randomRange];
    }

    /// <summary>
    /// Sorts the caller's list in place by CurrentHealthPercent, ascending, and needs at least two
    /// entries. A unique lowest is returned. On a tie, every monster sharing the lowest percent is
    /// gathered and one is picked at random; for 30, 30, 80 it picks one of the two 30s.
    /// </summary>
    private Monster SelectAtLawHealth( List<Monster> monsters )
    {
        monsters.Sort( 
            delegate(Monster m1,Monster m2 ) 
        {
            return m1.CurrentHealthPercent - m2.CurrentHealthPercent;
        });
        
        if( monsters[0].CurrentHealthPercent < monsters[1].CurrentHealthPercent )
        {
            return monsters[0];
        }
        else
        {
            List<Monster> lawHealths = new List<Monster>();
            int lawCurHpPercent = monsters[0].CurrentHealthPercent;
            foreach( Monster m in monsters )
            {
                if( m.CurrentHealthPercent == lawCurHpPercent)
                {
                    lawHealths.Add(m);
                }
            }

            int randomRange = Random.Range(0,lawHealths.Count);
            return lawHealths[randomRange];
        }
    }

    private Monster SelectAtCounter( List<Monster> monsters )
    {
        // Uses CounterTarget when one is set, otherwise falls back to a random pick.
        if( CounterTarget != null )
        {
            return CounterTarget;
        }
        else
        {
            return SelectAtRandom(monsters);
        }
        
    }

    private Monster SelectAtRandom( List<Monster> monsters )
    {
        int randomRange = Random.Range(0,monsters.Count);
        return monsters[randomRange];
    }
    
    public void SetPlayerTargettingMonster()
    {
        this.monsterController.SetTargettingMonster(this);
    }

    public void SetTargettingMarkActive( bool b )
    {
        this.ui.ActivateTargetMark(b);
    }

    /// <summary>
    /// The base knock-out runs first; in PvP mode no drops are shown or credited.
    /// </summary>
    public override void  KnockOut()
    {
        base.KnockOut();
		if(BattleController.isPvpMode)return;
		// The drop flags become counts of 0 or 1 for the gold-point and st rewards.
		int goldPoint = enemyInfo.isgoldPointDrop ? 1 : 0;
		int st = enemyInfo.isStDrop ? 1 : 0;
        // Each callback credits the header when its own tween finishes, so the totals rise as the
        // animation lands rather than all at once; the callbacks are assigned before the coroutine
        // starts.
        dropInfoAnimation.onGCoinTweenPosFinished = ()=>{header.AddHeaderMoney (enemyInfo.dropMoney);};
        dropInfoAnimation.onGOpalTweenPosFinished = ()=>{header.AddHeaderGOpal(goldPoint);};
        dropInfoAnimation.onStTweenPosFinished =() => {header.AddHeaderSt(st);}; 
		StartCoroutine(dropInfoAnimation.StartAnimations (enemyInfo.dropKaijuExp, enemyInfo.dropMoney,goldPoint,st));
		// The shared enemy info is marked dead right after the animation starts, not when it ends.
		enemyInfo.isDead = true;
    }

    public void CollectDropItem()
    {
        this.dropInfoAnimation.StartDropItemCollectAnimations();
    }

    /// <summary>
    /// The caller can poll this after CollectDropItem to learn when the collect animation has
    /// finished.
    /// </summary>
    public bool CheckCollectFinish()
    {
        return dropInfoAnimation.CheckCollectFinish();
    }

	
}
