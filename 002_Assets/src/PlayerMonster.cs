/*
 * Player-side monster. Initialize builds up to five Skill components from the skill-list master
 * and the per-skill lookup tables, capped by how many skills the owner's awakening has unlocked,
 * and then runs the base setup. In battle it targets the lowest-health enemy, using element to
 * break ties, and drives the skill list and detail dialogs, which SetUpSkillDialog must supply
 * first. Tapping an icon or confirming in the detail dialog stores the chosen slot in
 * currentSkillIndex, which InvokeSkill uses to hand the skill to SkillManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client;

public class PlayerMonster : Monster {

    //モンスターの所有エージェントの情報
    public UserKaiju UserKaiju{get;private set;}
    public SkillListMaster SkillList{get;private set;}

    //モンスターのリーダー情報
    public bool IsLeader{get;set;}
    
    public bool IsFriend{get;set;}

    private const int SKILL_LIST_DIALOG_INDEX = 2;
    private const int SKILL_DITAIL_DIALOG_INDEX = 3;

    [SerializeField]
    private GameObject awakenAuraL;
    [SerializeField]
    private GameObject awakenAuraS;
    [SerializeField]
    private UILabel debugLabel;

    private SkillListDialog skillListDialog = null;
    private SkillDetailDialog skillDetailDialog = null;

    private SkillDialogLineEffect skillDialogEffect = null;

    /// <summary>
    /// The slot chosen by the last detail or icon tap; InvokeSkill reads it, and it stays -1 until
    /// then.
    /// </summary>
    private int currentSkillIndex = -1;

    public PlayerMonster() : base()
    {
        UserKaiju = null;
    }

    public override void Start()
    {
        base.Start();
    }

     
    public void CopyParam(PlayerMonster monster)
    {
        base.CopyParam(monster);
        this.IsLeader = monster.IsLeader;
        this.IsFriend = monster.IsFriend;
    }
    
    public override void Update()
    {
        base.Update();
    }

    public GameObject SelectAura(KaijuMaster kaijuMaster)
    {
        // Size 3 gets the large aura and any other size the small one; the chosen object is
        // activated and returned.
        if( kaijuMaster.Size == 3 )
        {
            awakenAuraL.SetActive(true);
            return awakenAuraL;
        }
        else
        {
            awakenAuraS.SetActive(true);
            return awakenAuraS;
        }
    }

    /// <summary>
    /// モンスターの初期設定
    /// </summary>
    public void Initialize(bool isFront, int index, UserKaiju userKaiju, MonsterController mController, KaijuMaster kMaster, KaijuGwaveMaster gWaveMaster, SkillListMaster list, UserKaijuSkillLevel skillLevelList, Dictionary<long,SkillTargetMaster> targetMaster, Dictionary<long,SkillCalcMaster> calcMaster,Dictionary<long,SkillStatusMaster> statusMaster, Dictionary<long,TargetElementMaster> elementMaster, Dictionary<long,EffectMaster> effectMaster, BattleController bController )
    {
        // UserKaiju must be set before CheckSkillNum below reads it.
        this.UserKaiju = userKaiju;
        this.SkillList = list;
        this.userKaijuSkillLevel = skillLevelList;


        // The object cast compares the reference directly, skipping any overloaded == operator.
        if ((object)SkillList == null)
        {
            throw new System.NullReferenceException("SkillListMaster is Null");
        }

        // Empty slots become -1 so the loop can skip them while the five positions stay aligned
        // with the name, detail, level, effect and icon arrays.
        long[] skillIdArray = new long[5] {
            list.SkillId0.HasValue ? list.SkillId0.Value : -1L,
            list.SkillId1.HasValue ? list.SkillId1.Value : -1L, 
            list.SkillId2.HasValue ? list.SkillId2.Value : -1L, 
            list.SkillId3.HasValue ? list.SkillId3.Value : -1L,
            list.SkillId4.HasValue ? list.SkillId4.Value : -1L
        };

        string[] nameArray = new string[5]
            {list.SkillName0,list.SkillName1,list.SkillName2,list.SkillName3,list.SkillName4};

        string[] detailArray = new string[5]
            {list.SkillDetail0,list.SkillDetail1,list.SkillDetail2,list.SkillDetail3,list.SkillDetail4};

        // スキルレベルをセット
        int[] skillLevelArray = new int[5];
        if ((object)skillLevelList != null)
        {
            skillLevelArray[0] = skillLevelList.Skill0;
            skillLevelArray[1] = skillLevelList.Skill1;
            skillLevelArray[2] = skillLevelList.Skill2;
            skillLevelArray[3] = skillLevelList.Skill3;
            skillLevelArray[4] = skillLevelList.Skill4;
        }
        else
        {
            throw new System.NullReferenceException("UserKaijuSkillLevel is Null");
        }

        long?[] effectMasterIdArray = new long?[5]
            {list.SkillEffectMasterId0,list.SkillEffectMasterId1,list.SkillEffectMasterId2,list.SkillEffectMasterId3,list.SkillEffectMasterId4};

        // icon用のスプライト
        string[] skillIconSpriteArray = new string[5]
            {list.SkillIconFileName0, list.SkillIconFileName1,list.SkillIconFileName2,list.SkillIconFileName3,list.SkillIconFileName4};


        // arrayCounter counts the skills created and is checked against the unlocked count.
        // slotIndex is the source position in the five-slot arrays. skillArrayCounter is the write
        // position in skillArray and advances only when SetUp's callback fires.
        int arrayCounter = 0;
        int skillArrayCounter = 0;
        int slotIndex = -1;

        // When CheckSkillNum returns -1 (no UserKaiju), the first non-empty slot already meets the
        // limit, so no skills are created.
        int checkNum = CheckSkillNum();

        // Example: ids 10, -1, 20, 30, -1 with checkNum 2. Slots 0 and 2 become skills, slot 1 is
        // skipped without being counted, and slot 3 breaks the loop. Empty slots are skipped
        // before the limit test, so they never use up the allowance.
        foreach( long skillId in skillIdArray )
        {
            slotIndex++;
            if( skillId == -1L )
            {
                continue;
            }
            else if( arrayCounter >= checkNum )
            {
                break;
            }
            else
            {

                // A new Skill component is added to this GameObject for each slot that is used.
                Skill skill = (Skill) gameObject.AddComponent( "Skill" );

                // These checks only log; the dictionary lookups below still throw
                // KeyNotFoundException for a missing id.
                if( !targetMaster.ContainsKey(skillId) )
                {
                    Debug.LogError(string.Format("targetmaster[{0}] is not found",skillId));
                }
        
                if( !calcMaster.ContainsKey(skillId) )
                {
                    Debug.LogError(string.Format("calcMaster[{0}] is not found",skillId));
                }
        
                if( !statusMaster.ContainsKey(skillId) )
                {
                    Debug.LogError(string.Format("statusMaster[{0}] is not found",skillId));
                }
                    
                Skill firstSkill = skill;
                SkillTargetMaster skillTargetMaster = targetMaster[skillId];
                SkillCalcMaster skillCalcMaster = calcMaster[skillId];
                SkillStatusMaster skillStatusMaster = statusMaster[skillId];
                // The element master is keyed by the target master's TargetElementMasterId, not by
                // the skill id.
                TargetElementMaster skillElementMaster = elementMaster[targetMaster[skillId].TargetElementMasterId];
                // Names, details, levels and effects are read by the slot the id came from.
                string skillName = nameArray[slotIndex];
                string skillDetail = detailArray[slotIndex];
                int skillLevel = skillLevelArray[slotIndex];

                EffectMaster skillEffectMaster;
                // A slot without an effect id passes a null EffectMaster.
                if( effectMasterIdArray[slotIndex].HasValue )
                {
                    skillEffectMaster = effectMaster[effectMasterIdArray[slotIndex].Value];
                }
                else
                {
                    skillEffectMaster = null;
                }

                // Icon names get a skill_ prefix, and an empty file name gives null. skillArray is
                // filled in the order the callbacks fire, so entries are packed from index 0
                // rather than placed at their slot positions.
                firstSkill.SetUp(skillTargetMaster, skillCalcMaster, skillStatusMaster, skillElementMaster,
                                 skillName, skillDetail, skillLevel, skillEffectMaster, this, 
                                 string.IsNullOrEmpty(skillIconSpriteArray[slotIndex]) ? null : "skill_" + skillIconSpriteArray[slotIndex],
                                    (resultSkill) =>
                    {
                        this.skillArray[skillArrayCounter] = resultSkill;
                        skillArrayCounter++;
                    }
                );

                arrayCounter++;

            }
        }


        // The base setup runs last, with true as its first argument, after the skills are in
        // place.
        Initialize(true, isFront, index, mController, kMaster, gWaveMaster, bController);
    }

    /// <summary>
    /// Unlocked count = FirstSkillNum + AwakeCount × the gain per awakening. Example: FirstSkillNum
    /// 2, AwakeCount 2 and AwakeRank 5 (gain 2) give 6. A rank outside 1–6 makes the gain -1, which
    /// lowers the count.
    /// </summary>
    private int CheckSkillNum()
    {
        if( UserKaiju == null ) {
            Debug.Log ("PlayerMonster[" + MonsterName + "] doesn't have userKaiju");
            return -1;
        } 
        else
        {
            int skillnum = this.UserKaiju.FirstSkillNum;
            int awake = this.UserKaiju.AwakeCount;
            if( awake >= 1 )
            {
                int addNum = CheckReleaseSkillNumOnOneAwake();
                for( int i = 0 ; i < awake ; i++ ) {
                    skillnum += addNum; 
                }
            }

            return skillnum;
        }
    }

    private int CheckReleaseSkillNumOnOneAwake()
    {
        int awakeRank = this.UserKaiju.AwakeRank;
        // Ranks 1–4 unlock one skill per awakening and ranks 5–6 unlock two; any other rank logs
        // an error and returns -1.
        switch( awakeRank )
        {
            case 1:
            case 2:
            case 3:
            case 4: 
                return 1;
            case 5:
            case 6:
                return 2;
            default: 
                Debug.LogError( "[ERROR : CheckReleaseSkillNumOnOneAwake] unknown rank [" + awakeRank + "]" );
                return -1;
        }
    }

    /// <summary>
    /// モンスターの思考ルーチンを回す
    /// </summary>
    /// <returns>The target.</returns>
    public override Monster SelectTarget( List<Monster> monsters )
    {
        // Zero or one enemy is answered directly. With two or more, the list is sorted in place by
        // CurrentHealthPercent, ascending, which changes the caller's order.
        if( monsters.Count == 0 )
        {
            return null;
        }
        else if( monsters.Count == 1 )
        {
            return monsters[0];
        }

        monsters.Sort( 
            delegate(Monster m1,Monster m2 ) 
        {
            return m1.CurrentHealthPercent - m2.CurrentHealthPercent;
        });

        // A unique lowest is returned regardless of element; element only matters when several
        // monsters tie for the lowest.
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

            // The tied monsters are narrowed to those whose Element equals CheckForteElement().
            // One left is returned, and several are picked between at random.
            Monster.ELEMENT forteEle = CheckForteElement();

            for( int i = lawHealths.Count - 1 ; i >= 0 ; i-- )
            {
                if( lawHealths[i].Element != forteEle )
                {
                    lawHealths.RemoveAt(i);
                }
            }

            int randomRange = 0;

            if( lawHealths.Count == 1) 
            {
                return lawHealths[0];
            }else if(lawHealths.Count <= 0){
                // If no tied monster matches, the search widens to the whole list minus monsters
                // whose Element equals CheckWeekElement(), and falls back to any monster if that
                // removes them all. Example: A and B tie at 20% but neither has the forte element,
                // so a random non-weak monster is chosen from the full list, possibly one with
                // more health.
                List<Monster> lawHealths2 = new List<Monster>(monsters);
                Monster.ELEMENT weekEle = CheckWeekElement();
                for( int i = lawHealths2.Count - 1 ; i >= 0 ; i-- )
                {
                    if( lawHealths2[i].Element == weekEle )
                    {
                        lawHealths2.RemoveAt(i);
                    }
                }

                if( lawHealths2.Count <= 0 )
                {
                    randomRange = Random.Range(0,monsters.Count);
                    return monsters[randomRange];
                }
                else
                {
                    randomRange = Random.Range(0,lawHealths2.Count);
                    return lawHealths2[randomRange];    
                }
            }
            randomRange = Random.Range(0,lawHealths.Count);
            return lawHealths[randomRange];
        }
    }

    public void OpenSkillListDialog()
    {
        // Only a living front-line monster opens the list; SkillManager is switched into skill
        // mode before the dialog is set up and shown.
        if( !IsAlive() || !IsOnFront ){ return; }
        SkillManager.instance.ChangeOnSkill(true);
        this.skillListDialog.Setup(this);
        DialogManager.ShowDialogAtName(this.skillListDialog.name,false);
    }

    public void OpenSkillDetailDialog(GameObject o)
    {
        // The slot index comes from the tapped object's name, so skill2 gives 2. int.Parse throws
        // FormatException if the rest is not a number, and indexes 4 and above are ignored.
        string numStr = o.name.Replace("skill","");
        int arrayIndex = int.Parse(numStr);
        int arrayMax = 4;
        if(arrayIndex >= arrayMax ) return;


        Skill i = this.skillArray[arrayIndex];

        if( i == null )
        {
            Debug.Log( "skillArray[" + arrayIndex + "] is null");
            return;
        }

        // Stored so that InvokeSkill, called from the detail dialog, knows which slot to use.
        currentSkillIndex = arrayIndex;
        
        //使用可能スキルのスキル詳細ボタンが押されたら
        //詳細ダイアログを表示
        int standyT = i.StandbyTurnCounter;
        // The standby turns and whether the skill can be invoked now are passed to the detail
        // dialog along with its name and text.
        bool isInvokable = SkillManager.instance.CheckSkillCanInvoke(i);

        this.skillDetailDialog.SetUp( i.SkillName, i.Detail, standyT, this, isInvokable );
        DialogManager.ShowDialogAtName(this.skillDetailDialog.name,false,true);
    }

    /// <summary>
    /// Must run before either dialog is opened, because both open methods use these fields.
    /// </summary>
    public void SetUpSkillDialog( SkillListDialog listDialog, SkillDetailDialog detailDialog, SkillDialogLineEffect effect )
    {
        this.skillListDialog = listDialog;
        this.skillDetailDialog = detailDialog;
    }

    /// <summary>
    /// Hands the skill at currentSkillIndex to SkillManager, then closes the detail dialog and
    /// closes the list dialog through CloseWithNoFlagChange.
    /// </summary>
    public void InvokeSkill( )
    {
        Debug.Log( string.Empty + CharacrterId + " " + MonsterName + "'s skill of " + this.currentSkillIndex + " is Invoke!!" );
        SkillManager.instance.Invoke( this.skillArray[this.currentSkillIndex] );
  
        DialogManager.CloseDialogAtName(skillDetailDialog.name,true);
        this.skillListDialog.CloseWithNoFlagChange();
    }

    public void InvokeSkillOnIconTap( GameObject o )
    {
        // The battle state is set to WAITING before any check, so it holds even when the tap
        // returns early.
        BattleController.battleState = BattleController.BATTLE_STATE.WAITING;

        // Uses the same name parsing and the same 0–3 range as OpenSkillDetailDialog.
        string numStr = o.name.Replace("skill","");
        int arrayIndex = int.Parse(numStr);
        int arrayMax = 4;
        if(arrayIndex >= arrayMax ) return;

        Skill i = this.skillArray[arrayIndex];

        if( i == null )
        {
            Debug.Log( "skillArray[" + arrayIndex + "] is null");
            return;
        }

        if( !SkillManager.instance.CheckSkillCanInvoke( skillArray[arrayIndex] ))
        {
            Debug.Log( "skillArray[" + arrayIndex + "] can't invoke");
            return;
        }

        LongTapButton ltb = o.GetComponent<LongTapButton>();
        // A long tap only logs. A short tap records the slot and invokes the skill directly,
        // without the detail dialog.
        if( ltb.IsLongTap )
        {
            Debug.Log("LongTapAction");
        }
        else
        {
            Debug.Log( string.Empty + CharacrterId + " " + MonsterName + "'s skill of " + arrayIndex + " is Invoke!!" );
            this.currentSkillIndex = arrayIndex;
            InvokeSkill();

        }
    }
}
