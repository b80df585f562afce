/*
 * Drives the battle header HUD: the running totals for ST, gold points and money, the wave gauge
 * readout, the mode text, and the small party icons used for tag changes (swapping a front-row
 * monster with its back-row partner). SetUpIcons must run before any tag-change or touch method,
 * because those methods index the main and sub icon arrays it fills by slot. A tap on a main or
 * sub icon queues an action with UserActionController. When that action runs, it hides the slot's
 * wait marker and starts the tag-change effect, and the effect's callback asks MonsterController
 * to perform the swap.
 */
using Assets.script.Library;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleHeader : MonoBehaviour
{
    [SerializeField]
    private UILabel gOpalLabel;

    [SerializeField]
    private UILabel stLabel;

    [SerializeField]
    private UILabel moneyLabel;

    [SerializeField]
    private UILabel operateModeLabel;

    [SerializeField]
    private UILabel gwavePercentLabel;

    [SerializeField]
    private int iconDepth;

    [SerializeField]
    private MonsterController monsterController;

    [SerializeField]
    private Vector3[] iconPositons;

    [SerializeField]
    private Vector3 iconScale;

    [SerializeField]
    private GameObject pin;

    [SerializeField]
    private Vector3 stAndOpalTweenStartScale;

    [SerializeField]
    private GameObject stAndGoldpointEffect;

    [SerializeField]
    private UITweener[] tweens;

    [SerializeField]
    private Color[] uiFrameColors;

    [SerializeField]
    private UIWidget[] colorChangeTargets;

    [SerializeField]
    private TagChangeEffectController tagChangeEffectCtlr;

    [SerializeField]
    private GameObject[] tagChangeWaitObjs;

    /// <summary>
    /// Parent under which the clickable main and sub party icons are created.
    /// </summary>
    public GameObject MainKaijuIconParent;

    /// <summary>
    /// Clickable party icons indexed by slot (three per row, allocated in Awake); a null entry
    /// means the slot had no monster.
    /// </summary>
    private GameObject[] mainMemberIconArray;

    private GameObject[] subMemberIconArray;

    public void Awake()
    {
        this.mainMemberIconArray = new GameObject[3];
        this.subMemberIconArray = new GameObject[3];
    }

    public void Start()
    {
    }

    /// <summary>
    /// The wave percentage is read from the pin's Z rotation minus 8 degrees, so a pin at 58
    /// degrees shows "50%"; while the battle is stopped the label is left unchanged.
    /// </summary>
    public void Update()
    {
        if (BattleController.CheckBattleStop())
        {
            return;
        }
        this.gwavePercentLabel.text = string.Empty + (int)(this.pin.transform.localEulerAngles.z - 8f) + "%";
    }

    public void ChangeModeText(string modeText)
    {
        this.operateModeLabel.text = modeText;
    }

    private void CreateStAndGoldpointEffect(Vector3 instantatePosition)
    {
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.stAndGoldpointEffect);
        gameObject.transform.position = instantatePosition;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds to the shared ST total on BattleController and shows it. The label snaps to the start
    /// scale and tweens back to one over 0.5 s, with game time scale honoured, and a pickup effect
    /// is spawned at the label. A zero amount does nothing, so no pop appears.
    /// </summary>
    public void AddHeaderSt(int num)
    {
        if (num == 0)
        {
            return;
        }
        BattleController.dropSTCurrentSum += num;
        this.stLabel.text = string.Empty + BattleController.dropSTCurrentSum;
        this.stLabel.transform.localScale = this.stAndOpalTweenStartScale;
        TweenScale tweenScale = TweenScale.Begin(this.stLabel.gameObject, 0.5f, GameConst.VEC3_ONE);
        tweenScale.ignoreTimeScale = false;
        this.CreateStAndGoldpointEffect(this.stLabel.transform.position);
    }

    /// <summary>
    /// Same flow as AddHeaderSt, but for the shared gold point total and its label.
    /// </summary>
    public void AddHeaderGOpal(int num)
    {
        if (num == 0)
        {
            return;
        }
        BattleController.dropGoldPointCurrentSum += num;
        this.gOpalLabel.text = string.Empty + BattleController.dropGoldPointCurrentSum;
        this.gOpalLabel.transform.localScale = this.stAndOpalTweenStartScale;
        TweenScale tweenScale = TweenScale.Begin(this.gOpalLabel.gameObject, 0.5f, GameConst.VEC3_ONE);
        tweenScale.ignoreTimeScale = false;
        this.CreateStAndGoldpointEffect(this.gOpalLabel.transform.position);
    }

    /// <summary>
    /// Adds to the shared money total, then lets iTween count the label from the old value to the
    /// new one over 0.5 s by calling UpdateMoneyVal each step. For example, 100 plus 50 counts up
    /// from 100 to 150.
    /// </summary>
    public void AddHeaderMoney(int num)
    {
        if (num == 0)
        {
            return;
        }
        int beforeVal = BattleController.dropMoneyPointSum;
        int afterVal = BattleController.dropMoneyPointSum += num;
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "time",
            0.5f,
            "from",
            beforeVal,
            "to",
            afterVal,
            "onUpdate",
            "UpdateMoneyVal"
        }));
    }

    private void UpdateMoneyVal(int value)
    {
        this.moneyLabel.text = string.Empty + value;
    }

    /// <summary>
    /// Builds two icon sets for each side: clickable HUD icons for the player's main and sub
    /// members, and 1.3x-scaled icons for all four rows that are handed to the tag-change effect
    /// controller. The enumerables are copied to arrays once so that each one is walked only once
    /// here. When the icons are done, onFinish runs and the wait markers are registered with
    /// UserActionController.
    /// </summary>
    public void SetUpIcons(IEnumerable<Monster> mainMembers, IEnumerable<Monster> subMonsters, IEnumerable<KaijuMaster> enemyFront, IEnumerable<KaijuMaster> enemyRear, bool isLocal = false, Action onFinish = null)
    {

        Debug.Log("BattleHeader.SetUpIcons:1");
        
        List<long> characterMasterIds = new List<long>();
        List<long> variationIds = new List<long>();
        Monster[] mainTeam = (mainMembers as Monster[] ?? mainMembers.ToArray<Monster>());
        Monster[] subTeam = (subMonsters as Monster[] ?? subMonsters.ToArray<Monster>());
        KaijuMaster[] enemyFrontRow = (enemyFront as KaijuMaster[] ?? enemyFront.ToArray<KaijuMaster>());
        KaijuMaster[] enemyRearRow = (enemyRear as KaijuMaster[] ?? enemyRear.ToArray<KaijuMaster>());

        // Each non-null master adds its character and variation id, in the order main, sub, front
        // enemies, rear enemies.
        if (!isLocal)
        {
            foreach (Monster monster in mainTeam)
            {
                if (monster.KaijuMaster == null)
                {
                    continue;
                }
                characterMasterIds.Add(monster.KaijuMaster.CharacterMasterId);
                variationIds.Add(monster.KaijuMaster.VariationId);
            }
            foreach (Monster subMonster in subTeam)
            {
                if (subMonster.KaijuMaster == null)
                {
                    continue;
                }
                characterMasterIds.Add(subMonster.KaijuMaster.CharacterMasterId);
                variationIds.Add(subMonster.KaijuMaster.VariationId);
            }
            foreach (KaijuMaster kaijuMaster in enemyFrontRow)
            {
                if (kaijuMaster == null)
                {
                    continue;
                }
                characterMasterIds.Add(kaijuMaster.CharacterMasterId);
                variationIds.Add(kaijuMaster.VariationId);
            }
            foreach (KaijuMaster rearKaiju in enemyRearRow)
            {
                if (rearKaiju == null)
                {
                    continue;
                }
                characterMasterIds.Add(rearKaiju.CharacterMasterId);
                variationIds.Add(rearKaiju.VariationId);
            }
        }
        else
        {
            // In local mode every main and sub slot is forced to character 118 with BERSERK
            // element. subTeam is indexed with mainTeam's bounds, so the sub team must be at
            // least as long.
            for (int j = 0; j < mainTeam.Length; j++)
            {
                mainTeam[j].CharacrterId = 118L;
                mainTeam[j].Element = Monster.ELEMENT.BERSERK;
                subTeam[j].CharacrterId = 118L;
                subTeam[j].Element = Monster.ELEMENT.BERSERK;
            }
            for (int l = 0; l < characterMasterIds.Count; l++)
            {
                characterMasterIds.Add(118L);
            }
        }
        Debug.Log("BattleHeader.SetUpIcons:2");
        Debug.Log("BattleHeader.SetUpIcons:3");
        // The player arrays take their size from the slot arrays, which are fixed at three. The
        // enemy arrays take their size from their rows.
        GameObject[] iconMainPlForTagAnimation = new GameObject[this.mainMemberIconArray.Length];
        GameObject[] iconSubPlForTagAnimation = new GameObject[this.subMemberIconArray.Length];
        GameObject[] iconMainNonPlForTagAnimation = new GameObject[enemyFrontRow.Length];
        GameObject[] iconSubNonPlForTagAnimation = new GameObject[enemyRearRow.Length];
        // iconIdx is a slot counter, so empty slots still advance it and icons keep the index of
        // their slot.
        int iconIdx = 0;

        foreach (Monster mainMonster in mainTeam)
        {
            if (mainMonster.KaijuMaster == null)
            {
                iconIdx++;
                continue;
            }
            CreateIcon(mainMonster, (KaijuIcon2 icon) =>
            {
                // Main icons start hidden.
                icon.SetActive(false);
                this.mainMemberIconArray[iconIdx] = icon.gameObject;
            });

            CreateIconForTagChange(mainMonster.KaijuMaster, true, (KaijuIcon2 icon) =>
            {
                icon.SetScale(1.3f, 1.3f);
                iconMainPlForTagAnimation[iconIdx] = icon.gameObject;
            });
            iconIdx++;
        }
        iconIdx = 0;

        foreach (Monster subMonster in subTeam)
        {
            if (subMonster.KaijuMaster == null)
            {
                iconIdx++;
                continue;
            }
            CreateIcon(subMonster, (KaijuIcon2 icon) =>
            {
                this.subMemberIconArray[iconIdx] = icon.gameObject;
            });
            CreateIconForTagChange(subMonster.KaijuMaster, true, (KaijuIcon2 icon) =>
            {
                icon.SetScale(1.3f, 1.3f);
                iconSubPlForTagAnimation[iconIdx] = icon.gameObject;
            });
            iconIdx++;
        }
        iconIdx = 0;

        foreach (KaijuMaster frontKaiju in enemyFrontRow)
        {
            if (frontKaiju == null)
            {
                iconIdx++;
                continue;
            }
            CreateIconForTagChange(frontKaiju, false, (KaijuIcon2 icon) =>
            {
                icon.SetScale(1.3f, 1.3f);
                iconMainNonPlForTagAnimation[iconIdx] = icon.gameObject;
            });
            iconIdx++;
        }
        iconIdx = 0;

        foreach (KaijuMaster rearKaiju in enemyRearRow)
        {
            if (rearKaiju == null)
            {
                iconIdx++;
                continue;
            }
            CreateIconForTagChange(rearKaiju, false, (KaijuIcon2 icon) =>
            {
                icon.SetScale(1.3f, 1.3f);
                iconSubNonPlForTagAnimation[iconIdx] = icon.gameObject;
            });
            iconIdx++;
        }
        // The effect controller receives the player and enemy icons as front and rear pairs, in
        // the argument order shown.
        this.tagChangeEffectCtlr.SetIcons(iconMainPlForTagAnimation, iconMainNonPlForTagAnimation, iconSubPlForTagAnimation, iconSubNonPlForTagAnimation);
        if (onFinish != null)
        {
            onFinish();
        }
        UserActionController.instance.AddIconObjects(this.tagChangeWaitObjs);
    }

    /// <summary>
    /// Places the icon at iconPositons[IndexOnMonsterArray] and names it "main" or "sub" plus that
    /// index. OnKaijuIconToutch parses the name back, so a front monster at index 1 becomes "main1"
    /// and maps to slot 1. The click is bound to OnKaijuIconToutch with the icon itself as the
    /// argument.
    /// </summary>
    private void CreateIcon(Monster monster, Action<KaijuIcon2> onFinish)
    {
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(monster.KaijuMaster, this.MainKaijuIconParent, this.iconDepth, IconFactory.KAIJU_ICON_SIZE.MIDDLE, delegate (KaijuIcon2 icon)
        {
            icon.SetScale(this.iconScale);
            Debug.Log(string.Empty + monster.IndexOnMonsterArray);
            icon.SetPos(this.iconPositons[monster.IndexOnMonsterArray]);
            icon.name = (monster.IsOnFront ? ("main" + monster.IndexOnMonsterArray) : ("sub" + monster.IndexOnMonsterArray));
            UIButton component = icon.GetComponent<UIButton>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnKaijuIconToutch");
            EventDelegate.Parameter parameter = eventDelegate.parameters[0];
            parameter.obj = icon.gameObject;
            EventDelegate.Set(component.onClick, eventDelegate);
            onFinish(icon);
        });
    }

    /// <summary>
    /// Tag-change icons go under the effect controller's stock transform and get the same click
    /// binding; enemy icons have ReverseIcon applied.
    /// </summary>
    private void CreateIconForTagChange(KaijuMaster monster, bool isPlayer, Action<KaijuIcon2> onFinish)
    {
        SceneManager.sceneManager.IconFactory.CreateKaijuIcon(monster, this.tagChangeEffectCtlr.iconStockObjectTransform.gameObject, this.iconDepth, IconFactory.KAIJU_ICON_SIZE.MIDDLE, delegate (KaijuIcon2 icon)
        {
            icon.SetScale(this.iconScale);
            UIButton component = icon.GetComponent<UIButton>();
            EventDelegate eventDelegate = new EventDelegate(this, "OnKaijuIconToutch");
            EventDelegate.Parameter parameter = eventDelegate.parameters[0];
            parameter.obj = icon.gameObject;
            EventDelegate.Set(component.onClick, eventDelegate);
            if (!isPlayer)
            {
                icon.ReverseIcon();
            }
            onFinish(icon);
        });
    }

    /// <summary>
    /// Enables every configured tweener and plays it forward from its current state.
    /// </summary>
    public void StartTweens()
    {
        foreach (UITweener uitweener in this.tweens)
        {
            uitweener.enabled = true;
            uitweener.PlayForward();
        }
    }

    /// <summary>
    /// The sender's name must be an integer; for example, "2" applies uiFrameColors[2] to every
    /// target. A name that is not a number makes int.Parse throw, and an index past the colour
    /// table is ignored.
    /// </summary>
    public void SetFrameColor(GameObject o)
    {
        int num = int.Parse(o.name);
        if (num >= this.uiFrameColors.Length)
        {
            return;
        }
        Color color = this.uiFrameColors[num];
        foreach (UIWidget uiwidget in this.colorChangeTargets)
        {
            uiwidget.color = color;
        }
    }

    /// <summary>
    /// Taps are ignored in auto mode. Stripping the prefix means that "main1" and "sub1" both
    /// resolve to slot 1, so either icon of a pair starts the same swap.
    /// </summary>
    public void OnKaijuIconToutch(GameObject o)
    {
        if (Grader2AttackBtn.IsAutoMode)
        {
            return;
        }
        string text = o.name;
        if (text.Contains("main"))
        {
            text = text.Replace("main", string.Empty);
        }
        else if (text.Contains("sub"))
        {
            text = text.Replace("sub", string.Empty);
        }
        int idx = int.Parse(text);
        // A slot without a main icon holds no main monster, so there is nobody to swap with.
        if (idx == -1 || this.mainMemberIconArray[idx] == null)
        {
            return;
        }
        // The slot's wait marker is toggled now, and the swap itself is deferred to the action
        // queued with UserActionController.
        UserActionController.instance.ChangeIconActive(this.tagChangeWaitObjs[idx]);
        UserActionController.instance.SetAction(delegate ()
        {
            string swapName = o.name;
            if (swapName.Contains("main"))
            {
                swapName = swapName.Replace("main", string.Empty);
            }
            else if (swapName.Contains("sub"))
            {
                swapName = swapName.Replace("sub", string.Empty);
            }
            int swapIdx = int.Parse(swapName);
            if (swapIdx == -1)
            {
                return;
            }
            this.tagChangeWaitObjs[swapIdx].SetActive(false);
            // The swap is passed to the effect as its callback, so MonsterController swaps the
            // monsters through the effect rather than immediately.
            this.StartTagChangeEffect(swapIdx, true, delegate ()
            {
                this.monsterController.SwapOnIconToutch(swapIdx);
            });
        });
    }

    /// <summary>
    /// Runs the effect coroutine on this component from the main icon's local position, which must
    /// exist for this slot. For the player, the main and sub icons of the slot also flip
    /// visibility.
    /// </summary>
    public void StartTagChangeEffect(int index, bool isPlayer, Action swappingAction)
    {
        base.StartCoroutine(this.tagChangeEffectCtlr.StartEffect(this.mainMemberIconArray[index].transform.localPosition, index, isPlayer, swappingAction));
        if (!isPlayer)
        {
            return;
        }
        this.ChangeIconActive(index);
    }

    /// <summary>
    /// A knockout-safe variant: it tolerates a missing main icon (the effect then starts from the
    /// zero vector) and a missing effect controller. For the player, it also disables both icons'
    /// buttons so the slot cannot be tapped during the swap.
    /// </summary>
    public void StartTagChangeEffectOnKnockout(int index, bool isPlayer, Action swappingAction)
    {
        Vector3 position = (this.mainMemberIconArray[index] != null) ? this.mainMemberIconArray[index].transform.localPosition : default(Vector3);
        if (this.tagChangeEffectCtlr != null)
        {
            base.StartCoroutine(this.tagChangeEffectCtlr.StartEffect(position, index, isPlayer, swappingAction));
        }
        if (!isPlayer)
        {
            return;
        }
        this.ChangeIconActive(index);
        GameObject gameObject = this.mainMemberIconArray[index];
        if (gameObject != null)
        {
            gameObject.GetComponentsInChildren<UIButton>(true)[0].isEnabled = false;
        }
        this.subMemberIconArray[index].GetComponentsInChildren<UIButton>(true)[0].isEnabled = false;
    }

    /// <summary>
    /// Flips each icon of the slot between shown and hidden, so calling it twice restores the
    /// original state. Both icons must exist.
    /// </summary>
    public void ChangeIconActive(int idx)
    {
        this.mainMemberIconArray[idx].GetComponent<Icon>().SetActive(!this.mainMemberIconArray[idx].GetComponent<Icon>().activeSelf);
        this.subMemberIconArray[idx].GetComponent<Icon>().SetActive(!this.subMemberIconArray[idx].GetComponent<Icon>().activeSelf);
    }

    /// <summary>
    /// Searches inactive children too, so hidden icons are also switched; empty slots are skipped.
    /// </summary>
    public void SetAllIconTouchFlag(bool canTouch)
    {
        foreach (GameObject gameObject in this.mainMemberIconArray)
        {
            if (gameObject == null)
            {
                continue;
            }
            gameObject.GetComponentsInChildren<UIButton>(true)[0].isEnabled = canTouch;
        }
        foreach (GameObject subIcon in this.subMemberIconArray)
        {
            if (subIcon == null)
            {
                continue;
            }
            subIcon.GetComponentsInChildren<UIButton>(true)[0].isEnabled = canTouch;
        }
    }
}
