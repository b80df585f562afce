/*
 * Builds and edits a party formation screen of up to six slots. Each allowed member gets a slot
 * object, and each remaining grid position gets a locked placeholder labelled with its unlock
 * level. memberSetId is the shared record of the party: for each slot it holds a kaiju id (-1 when
 * empty) and a flag for player (0) or friend (1) ownership. That record is restored from
 * PlayerPrefs, written back on every change, and passed to the scene through UpdateParty. Tapping
 * a slot opens the monster selector, and tapping a list entry opens a detail dialog whose buttons
 * call SetMonster or SetFriend. CreateParty must run before any slot handler, because it allocates
 * every per-slot array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;

public class Party : MonoBehaviour {

    public Scene2_10 detailScript;
    public MonsterScroll pScrollScript;
    public MonsterScroll fScrollScript;
    public GameObject parentObj;
    public PartyStatus partyStatus;
    public GameObject memberPf;
    public GameObject lockPf;
    public int massOffset;
    public int spaceX;
    public Scene2_2 sceneScript;
    public KaijuSelect selectMonster;
    public GameObject monsterDialog;
    public StatusDraw statusDraw;
    public GameObject iconParent;
    public GameObject[] setKaijuButton;
    public PertyAnimationController pertyAnimationController;
	public GameObject detailBtnObj;
	
    /// <summary>
    /// Level rows passed into CreateParty; SetKaijuStatus picks a row by level and attribute to
    /// compute a slot's stats.
    /// </summary>
    private KaijuLevelMaster[] kaijuLevelMasterList;
    private GameObject[] member;
    /// <summary>
    /// Index of the slot chosen for editing, or -1 when none; SetMonster and SetFriend fall back to
    /// it when no index is passed.
    /// </summary>
    private int memberIdx = -1;
	/// <summary>
	/// Holds every slot object created in CreateParty, not only empty ones; ResetEmptyTween
	/// restarts the tweens found beneath them.
	/// </summary>
	public List<GameObject> emptyIcons = new List<GameObject>();
    /// <summary>
    /// selected, memberButton and iconObj are allocated only for the player's own party.
    /// </summary>
    private GameObject[] selected;
    private UserKaiju[] memberData;
    private UIButton[] memberButton;
    private GameObject[] iconObj;
    /// <summary>
    /// Column 0 is the kaiju id, -1 for an empty slot; column 1 is 0 for a player kaiju and 1 for a
    /// friend's.
    /// </summary>
    private long[,] memberSetId;
    private int[,] max3offset = new int[,] { { 1, 0 }, { 1, 2 }, { 1, -2 } };
    private int[,] max4offset = new int[,] { { 1, 0 }, { 1, 2 }, { 1, -2 }, { -1, 0 } };
    private int[,] max5offset = new int[,] { { 1, 0 }, { 1, 2 }, { 1, -2 }, { -1, 0 }, { -1, 2 } };
    /// <summary>
    /// Each row is a {column, row} multiplier pair for one slot. The first value picks the front
    /// (1) or back (-1) column, the second a row offset of 0, +2 or -2 in massOffset units, so slot
    /// i+3 sits directly behind slot i.
    /// </summary>
    private int[,] max6offset = new int[,] { { 1, 0 }, { 1, 2 }, { 1, -2 }, { -1, 0 }, { -1, 2 }, { -1, -2 } };
    private int memberMax;
    private int friendMax;
    private bool inSetParty;
    /// <summary>
    /// Id of the last tapped list entry; OnClickUnsetMonsterDialog sets it to -1 so SetMonster or
    /// SetFriend take their clearing branch.
    /// </summary>
    private long currentId;
    /// <summary>
    /// Icon shown in the detail dialog; it is replaced each time CreateMonsterData succeeds.
    /// </summary>
    private GameObject dialogIconObj;
    /// <summary>
    /// Makes the setup in Update run only once.
    /// </summary>
    private bool isStartAnimation;


    public void Awake()
    {

    }


    public void Start()
    {
        // Only when a selector is wired: it is closed if left open, and its box limit is filled in
        // once user data has arrived.
        if (selectMonster != null)
        {
            if (selectMonster.gameObject.activeSelf)
            {
                selectMonster.Close();
            }
            StartCoroutine(SetBoxLimit());
        } 
    }


    private System.Collections.IEnumerator SetBoxLimit() 
    { 
        // Polls every frame until the communication manager holds the user, because the box limit
        // comes from the user status.
        while (SceneManager.ComManager.User == null) 
        { 
            yield return null; // 次のフレームまで待つ 
        }

        UserStatus userStatus = SceneManager.ComManager.User.UserStatus;
        // The selector's limit is the base box size plus the added capacity, e.g. 100 + 20 gives
        // 120.
        selectMonster.BoxLimit = userStatus.BoxLimit + userStatus.BoxLimitAdd;
    }
    public void Update()
    {
        // Runs once, on the first frame after scene loading ends: it clears inSetParty and starts
        // the party animation.
        if(SceneManager.sceneController.IsLoading() == false && isStartAnimation == false)
        {
            inSetParty = false;
            if(pertyAnimationController != null)  pertyAnimationController.StartPertyCrashAnimation();
            isStartAnimation = true;
        }
    }

    public void CreateParty(int memMax, int friMax, bool isPlayer, KaijuLevelMaster[] klmList)
    {
        kaijuLevelMasterList = klmList;
        inSetParty = true;
        memberMax = memMax;
        friendMax = friMax;
        // Every per-slot array is sized by memMax, while the slot loop below still walks all six
        // grid positions.
        member = new GameObject[memberMax];
        memberData = new UserKaiju[memberMax];
        memberSetId = new long[memberMax, 2];
        if (isPlayer)
        {
            selected = new GameObject[memberMax];
            memberButton = new UIButton[memberMax];
            iconObj = new GameObject[memberMax];
        }

        // manOffset stays {0,0}, so positions come purely from the grid table; a dirUp of -1
        // mirrors the opposing party horizontally.
        int[] manOffset = { 0, 0 };
        int dirUp = 1;
        if (!isPlayer)
        {
            dirUp *= -1;
        }

        const int GACHA_MAN_SIZE = 6;
        // Grid positions at or past memMax get a lock placeholder instead of a slot.
        for (int i = 0; i < GACHA_MAN_SIZE; i++)
        {
            if(i >= memberMax)
            {
                GameObject lockObj = (GameObject)Instantiate(lockPf, new Vector3(0, 0, 0), Quaternion.identity);
                lockObj.transform.parent = parentObj.transform;
                // Position is ((massOffset + spaceX) * column * dirUp, massOffset * row). For
                // example, massOffset 100 and spaceX 20 put player slot 1 at (120, 200) and slot 3
                // at (-120, 0).
                lockObj.transform.SetLocalPosition(((massOffset + spaceX) * max6offset[i, 0] + manOffset[0]) * dirUp, massOffset * max6offset[i, 1] + manOffset[1], 0);
                lockObj.transform.localScale = new Vector3(1, 1, 1);

                UILabel lockLabel = lockObj.GetComponentInChildren<UILabel>();
                if (lockLabel != null)
                {
                    // Shows the player level that unlocks this slot, zero-padded to two digits,
                    // e.g. level 5 gives "Lv.05".
                    lockLabel.text = string.Format("Lv.{0:D2}", GetUnlockLevel(i));
                }
            }
            else
            {
                
                // Starts empty; for the player's party it is overwritten from saved prefs below.
                memberSetId[i, 0] = -1;
                member[i] = (GameObject)Instantiate(memberPf, new Vector3(0, 0, 0), Quaternion.identity);
                member[i].transform.parent = parentObj.transform;
                member[i].transform.localPosition = new Vector3(((massOffset + spaceX) * max6offset[i, 0] + manOffset[0]) * dirUp, massOffset * max6offset[i, 1] + manOffset[1], 0);
				emptyIcons.Add(member[i]);
                member[i].transform.localScale = new Vector3(1, 1, 1);
                // Opposing slots are made non-interactive, and the button's disabled tint is set
                // to white so they are not greyed out.
                if (!isPlayer)
                {
                    BoxCollider col = member[i].GetComponent<BoxCollider>();
                    col.enabled = false;
                    UIButton butt = member[i].GetComponent<UIButton>();
                    butt.disabledColor = new Color(1, 1, 1);
                }
                else
                {
                    selected[i] = member[i].transform.Find("Selected").gameObject;
                    memberButton[i] = member[i].GetComponent<UIButton>();
                    memberButton[i].onClick.Add(new EventDelegate(this, "OnClicked"));
                    // Restores the saved id and ownership flag, defaulting to an empty player slot
                    // when nothing was stored.
                    memberSetId[i, 0] = long.Parse(PlayerPrefs.GetString("PartyPlayer" + i, "-1"));
                    memberSetId[i, 1] = long.Parse(PlayerPrefs.GetString("PartyIsPlayer" + i, "0"));
                    GameObject emptyObj = member[i].transform.Find("EmptyIcon").gameObject;
                    if (memberSetId[i, 0] >= 0)
                    {
                        // Only player kaiju are restored. A saved friend slot is emptied, and a
                        // player id the scene can no longer resolve is cleared. A restored kaiju
                        // is marked as taken in the player list.
                        if (memberSetId[i, 1] == 0)
                        {
                            memberData[i] = sceneScript.GetPlayerData(memberSetId[i, 0]);
                            if (memberData[i] != null)
                            {
                                pScrollScript.SetEnable(memberSetId[i, 0], false);
                            }else
                            {
                                memberSetId[i, 0] = -1;
                            }
                        } else
                        {
                            memberData[i] = null;
                            memberSetId[i, 0] = -1;
                        }
                        if(memberData[i] != null)
                        {
                            SetIconChild(i, true);
                            emptyObj.SetActive(false);
                            SetKaijuStatus(i, memberData[i]);
                        } else
                        {
                            DeleteIconObj(i);
                            emptyObj.SetActive(true);
                            SetKaijuStatus(i);
                        }
                    } else
                    {
                        // A slot that was never filled gets no icon and shows the empty marker;
                        // its stats are not touched here.
                        DeleteIconObj(i);
                        emptyObj.SetActive(true);
                    }
                    // Every slot but the first hides its background window and recentres the empty
                    // label vertically.
                    if(i != 0)
                    {
                        GameObject bg = member[i].transform.Find("BgWindow").gameObject;
                        if (bg != null)
                        {
                            UISprite sprite = bg.GetComponent<UISprite>();
                            if (sprite != null)
                            {
                                sprite.enabled = false;
                            }
                        }
                        emptyObj.GetComponentsInChildren<UILabel>(true)[0].transform.SetLocalPositionY(0);
                    }
                }
            }
        }
        // Refreshes list availability for the current selection (normally -1 on first build) and
        // publishes the restored party to the scene.
        UpdateScrollEnable(memberIdx);
        UpdateParty();
    }


    /// <summary>
    /// Finds the first player-level row whose mission monster limit equals idx + 1, i.e. the level
    /// that allows this slot; for idx 4 it looks for limit 5. Returns 0 when there is no master or
    /// no such row.
    /// </summary>
    private int GetUnlockLevel(int idx)
    {
        var plms = sceneScript.PlayerLevelMaster;
        if (plms == null)
        {
            return 0;
        }

        var query = plms.Where(x => x.MissionMonsterLimit == idx + 1);
        if (query.Count() <= 0)
        {
            return 0;
        }

        return query.First().Level;
    }


    /// <summary>
    /// Fills the four stat readouts of a slot. With no kaiju they are zeroed at once. Otherwise
    /// they are set later, when the master dictionary callback runs, and only if the communication
    /// controller and the level list exist.
    /// </summary>
    private void SetKaijuStatus(int idx, UserKaiju uk = null)
    {
        if (uk != null)
        {
            CommunicationDataController comDataCtrl = CommunicationDataController.ComDataCtrl;

			SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary((kaiju) => {
					if (comDataCtrl != null && kaijuLevelMasterList != null )
					{
						KaijuMaster km = kaiju.Where(x => x.Key == uk.KaijuMasterId).First().Value;
						KaijuLevelMaster de = kaijuLevelMasterList.Where(x => x.Level == uk.Level
							&& x.AttributeId == km.AttributeId).First();
						// The returned array is read as HP, attack, defence and speed, in that
						// order.
						int[] status = SceneManager.SearchData.GetKaijuStatus(km, de);
						partyStatus.SetHp(idx, status[0]);
						partyStatus.SetAttack(idx, status[1]);
						partyStatus.SetDefence(idx, status[2]);
						partyStatus.SetSpeed(idx, status[3]);
					}
				}
			);
        }
        else
        {
            partyStatus.SetHp(idx, 0);
            partyStatus.SetAttack(idx, 0);
            partyStatus.SetDefence(idx, 0);
            partyStatus.SetSpeed(idx, 0);
        }
    }


    /// <summary>
    /// Destroys the slot's current icon, if any; out-of-range indexes are ignored.
    /// </summary>
    private void DeleteIconObj(int idx)
    {
        if(idx >= 0 && idx < memberMax)
        {
            if (iconObj[idx] != null)
            {
                Destroy(iconObj[idx]);
                iconObj[idx] = null;
            }
        }
    }

    /// <summary>
    /// Builds the slot's icon asynchronously, so iconObj[idx] stays null until the callback runs,
    /// and a DeleteIconObj issued before then finds nothing to destroy.
    /// </summary>
    public void SetIconChild(int idx, bool isInit = false)
    {
        if (idx >= 0 && idx < memberMax)
        {
			SceneManager.sceneManager.IconFactory.CreateKaijuIcon(memberData[idx], member[idx], 20, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icon) =>
            {
                iconObj[idx] = icon.gameObject;
                icon.SetScale(1.0f, 1.0f);
                icon.SetPos(0, 0);
                // Puts the icon and all its children on layer 12, and disables its collider and
                // button so taps reach the slot button underneath.
                iconObj[idx].layer = 12;
                GameObject[] childres = iconObj[idx].GetChildren(true);
                foreach (GameObject childre in childres)
                {
                    childre.layer = 12;
                }
                BoxCollider col = iconObj[idx].GetComponent<BoxCollider>();
                if (col != null)
                {
                    col.enabled = false;
                }
                UIButton butt = iconObj[idx].GetComponent<UIButton>();
                if (butt != null)
                {
                    butt.enabled = false;
                }
            });
            
        }
    }

    public void OnClicked()
    {
        // Identifies the tapped slot by comparing the sending button's object with each member
        // object.
        GameObject current = UIButton.current.gameObject;
        int setIdx = -1;
        for (int i = 0; i < memberMax; i++)
        {
            if (member[i] == current)
            {
                // Slots 3 to 5 sit behind slots 0 to 2 and open only once the slot in front (i -
                // 3) holds a kaiju; for example, tapping slot 4 while slot 1 is empty does
                // nothing.
                int friIdx = i - 3;
                if (friIdx < 0 || memberSetId[friIdx, 0] > 0) // 触った怪獣が友達かそうでない場合の処理
                {
                    setIdx = i;
                    UpdateScrollEnable(setIdx);
                    memberIdx = setIdx;
                    selectMonster.Open();
                    // For a slot holding a friend's kaiju, the selector switches to the friend tab
                    // 0.6 seconds later, after it has opened.
                    if (memberSetId[i, 0] > 0 && memberSetId[i, 1] == 1)
                    {
                        selectMonster.Invoke("SelectFriendKaiju", 0.6f);
                    }
                    // All slot buttons stay disabled until SetMonster or SetFriend places a kaiju,
                    // or ActivateMemberButton is called.
                    SetMemberButtonEnable(false);
                }
                break;
            }
        }
    }

    void SetMemberButtonEnable(bool b)
    {
        foreach (var butt in memberButton)
        {
            butt.isEnabled = b;
        }
    }

    public void ActivateMemberButton()
    {
        SetMemberButtonEnable(true);
    }

	public void DeactivateMemberButton()
    {
        SetMemberButtonEnable(false);
    }

    public void OnClickSetMonster()
    {
        // Tapping the already selected slot, or a back slot whose front slot is empty, leaves
        // setIdx at -1 and so deselects. The previous slot's highlight is switched off before
        // memberIdx changes.
        GameObject current = UIButton.current.gameObject;
        int setIdx = -1;
        for (int i = 0; i < memberMax; i++)
        {
            if (member[i] == current)
            {
                if (memberIdx != i) // 選択中の枠をタップした場合は処理なし
                {
                    int friIdx = i - 3;
                    if (friIdx < 0 || memberSetId[friIdx, 0] > 0)
                    {
                        setIdx = i;
                    }
                }
                break;
            }
        }
        UpdateScrollEnable(setIdx);
        if (memberIdx >= 0) // 選択中の枠の強調を終了
        {
            selected[memberIdx].SetActive(false);
        }
        memberIdx = setIdx;
    }

    /// <summary>
    /// Decides whether the player and friend lists accept another pick for slot selIdx (-1 for
    /// none). It first counts the party's player and friend ids, and if a count overflows its
    /// array, the scene's party is reset instead. The counts are then adjusted: replacing an
    /// occupied slot frees one place of its kind, an empty slot 0 reserves a player place, and
    /// selecting slot 0 closes the friend list and frees a player place. Each list stays enabled
    /// while its adjusted count is below its maximum.
    /// </summary>
    private void UpdateScrollEnable(int selIdx)
    {
        long[] pIds = new long[memberMax];
        long[] fIds = new long[friendMax];
        int pIdx = 0;
        int fIdx = 0;
        for(int i = 0; i < memberMax; i++)
        {
            if(memberSetId[i,0] > 0)
            {
                if(memberSetId[i,1] == 0)
                {
                    if (pIdx >= pIds.Length)
                    {
                        sceneScript.ResetParty();
                        return;
                    }
                    pIds[pIdx] = memberSetId[i, 0];
                    pIdx++;
                } else
                {
                    if (fIdx >= fIds.Length)
                    {
                        sceneScript.ResetParty();
                        return;
                    }
                    fIds[fIdx] = memberSetId[i, 0];
                    fIdx++;
                }
            }
        }
        // isNotEmpty becomes false when the slot behind the selected one (selIdx + 3) is occupied,
        // and both lists receive it as their third argument. With selIdx at -1, the check looks at
        // slot 2.
        bool isNotEmpty = true;

        int friIdx2 = selIdx + 3;
        if (friIdx2 < memberMax && memberSetId[friIdx2, 0] > 0)
        {
            isNotEmpty = false;
        }
        if (selIdx > 0)
        {
            if(memberSetId[selIdx, 0] > 0)
            {
                if (memberSetId[selIdx, 1] == 0)
                {
                    pIdx--;
                } else
                {
                    fIdx--;
                }
            }
            if(memberSetId[0, 0] <= 0)
            {
                pIdx++;
            }
        } else if (selIdx == 0)
        {
            pIdx--;
            fIdx = friendMax;
        }

        // Example: memberMax 4, friendMax 1, a player kaiju in slot 0, a friend in slot 1, nothing
        // selected. That gives pIdx 1 and fIdx 1, so the player list is enabled (4 > 1) and the
        // friend list disabled (1 > 1 is false).
        if (memberMax > pIdx)
        {
            pScrollScript.SetEnable(true, pIds, isNotEmpty);
        } else
        {
            pScrollScript.SetEnable(false, null, isNotEmpty);
        }
        if (friendMax > fIdx)
        {
            fScrollScript.SetEnable(true, fIds, isNotEmpty);
        } else
        {
            fScrollScript.SetEnable(false, null, isNotEmpty);
        }
    }

    /// <summary>
    /// Makes the kaiju currently in slot idx selectable again in its own list. Callers run this
    /// before overwriting memberSetId[idx], because afterwards the old id is gone.
    /// </summary>
    private void SetScrollEnable(int idx)
    {
        if(idx >= 0 && idx < memberMax)
        {
            if(memberSetId[idx,0] > 0)
            {
                if(memberSetId[idx,1] == 0)
                {
                    pScrollScript.SetEnable(memberSetId[idx,0], true);
                } else
                {
                    fScrollScript.SetEnable(memberSetId[idx, 0], true);
                }
            }
        }
    }

    /// <summary>
    /// Loads the kaiju with currentId from friend or player data, depending on the selector's open
    /// tab, then fills the detail script and status dialog from the master-data callback. A missing
    /// controller or kaiju returns early; missing master, character or level rows leave the dialog
    /// unchanged.
    /// </summary>
    private void CreateMonsterData()
    {
        CommunicationDataController comDataCtrl = CommunicationDataController.ComDataCtrl;
        if(comDataCtrl == null)
        {
            return;
        }
        UserKaiju uk = null;
        KaijuMaster km = null;
        if (selectMonster.IsOpenFriend)
        {
            uk = sceneScript.GetFriendData(currentId);
        } else
        {
            uk = sceneScript.GetPlayerData(currentId);
        }
        if (uk == null)
        {
            return;
        }
			
		SceneManager.sceneManager.CacheMaster.GetKaijuMasterDictionary((kaiju) => {
			var charaMaster = sceneScript.CharacterMaster.Where(x => x.CharacterMasterId == uk.CharacterMasterId);
			if (kaiju.ContainsKey(uk.KaijuMasterId) && charaMaster != null && charaMaster.Any())
			{
				km = kaiju[uk.KaijuMasterId];
				var ukDes = sceneScript.KaijuLevelMasterList.Where(x => x.AttributeId == km.AttributeId
					&& x.Level == uk.Level);
				if (ukDes != null && ukDes.Any())
				{
					KaijuLevelMaster de = ukDes.First();
					CharacterMaster chara = charaMaster.First();
					if (uk != null && km != null && de != null && chara != null)
					{
						detailScript.CurrentUK = uk;
						detailScript.CurrentKM = km;
						detailScript.CurrentKLM = de;
						detailScript.CurrentCM = chara;
						int[] status = SceneManager.SearchData.GetKaijuStatus(km, de);
						// Speed is taken straight from the kaiju master, while HP, attack and
						// defence come from the level-adjusted status; the last argument flags an
						// awakened kaiju.
						statusDraw.SetStatus(uk.Rank, new string[] { chara.CharacterName, "HP：" + status[0], "攻撃力：" + status[1], "防御力：" + status[2], "素早さ：" + km.Speed },
							km.ElementId, uk.AwakeCount > 0 );

						// The previous dialog icon is destroyed before the new one is requested,
						// so only the latest icon stays under iconParent.
						if (dialogIconObj != null)
						{
							Destroy(dialogIconObj);
							dialogIconObj = null;
						}

						SceneManager.sceneManager.IconFactory.CreateKaijuIcon(uk, iconParent, 10, IconFactory.KAIJU_ICON_SIZE.MIDDLE, (icon) =>
						{
							dialogIconObj = icon.gameObject;
							icon.SetPos(0, 0);
							icon.SetScale(1.0f, 1.0f);
						});
					}
					else
					{
						Debug.Log("kaiju data get error");
					}
				}
			}
			
		});
    }

    /// <summary>
    /// Returns the first slot whose id equals kaijuId, or -1; passing -1 therefore finds the first
    /// empty slot.
    /// </summary>
    int GetSetMonsterIdx(long kaijuId)
    {
        for (int i = 0; i < memberMax; i++)
        {
            if (memberSetId[i, 0] == kaijuId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// True only when the id resolves to a friend's kaiju whose friend entry has a mission limit
    /// time later than the server time; player kaiju give false.
    /// </summary>
    bool IsFriendWait(long kaijuId)
    {
        UserKaiju friUk = sceneScript.GetFriendData(kaijuId);
        if(friUk != null)
        {
            var friList = SceneManager.ComManager.FriendList.Friends.Where(
                x => x.kaijuFavoriteId == kaijuId);
            var friend = friList.First();
			// This computed time is used only when the user record, and so its server time, is
			// unavailable.
			System.DateTime serverdate = System.DateTime.Now.AddHours(-9);// サーバー日時
			if (SceneManager.ComManager != null && SceneManager.ComManager.User != null)//>現在日時再取得
			{
				serverdate = SceneManager.ComManager.User.CurrentServerTime; 
			}
			if (friend.missionLimitTime > serverdate)
            {
                return true;
            }
        }
        return false;
    }

    public void OnClickMonster()
    {
        // The tapped entry's object name is parsed as the kaiju id. A positive id opens the detail
        // dialog, and any other value goes straight to the set path, which then clears the target
        // slot.
        currentId = long.Parse(UIButton.current.name);
        if(currentId > 0)
        {
            CreateMonsterData();
            if(GetSetMonsterIdx(currentId) < 0)
            {
                // For a kaiju not yet in the party, the set button shows unless a friend's kaiju
                // is still busy, and the unset button hides; a kaiju already in the party shows
                // only the unset button.
                if (IsFriendWait(currentId) )
                {
                    setKaijuButton[0].SetActive(false);
                }
                else
                {
                    
                    setKaijuButton[0].SetActive(true);
                }
                setKaijuButton[1].SetActive(false);
            }
            else
            {
                setKaijuButton[0].SetActive(false);
                setKaijuButton[1].SetActive(true);
            }
			// The detail button appears only for the player's own kaiju.
			detailBtnObj.SetActive(!selectMonster.IsOpenFriend);
            DialogManager.ShowDialogAtName(monsterDialog.name);

		}
        else
        {
            OnClickSetMonsterDialog();
        }
    }

    private static DialogManager.Action aja;

    public void OnClickSetMonsterDialog()
    {
		// Places currentId in the selected slot, or the first free one, through SetFriend when the
		// friend tab is open and SetMonster otherwise.
		ResetEmptyTween();
		if (selectMonster.IsOpenFriend)
        {
            SetFriend();
        }
        else
        {
            SetMonster();
        }
    }

    public void OnClickUnsetMonsterDialog()
    {
        // Clears the slot holding currentId. With currentId at -1 the set methods take their
        // clearing branch, and if the kaiju is in no slot, only the list refresh runs.
        int idx = GetSetMonsterIdx(currentId);
        currentId = -1;
        if (selectMonster.IsOpenFriend)
        {
            SetFriend(idx);
        }
        else
        {
            SetMonster(idx);
        }
    }


	/// <summary>
	/// Restarts every tween under each slot from the beginning, including those on inactive
	/// children, so the empty-slot animations stay in step.
	/// </summary>
	private void ResetEmptyTween()
	{
		foreach (var emptyIcon in emptyIcons)
		{
			UITweener[] emptyTweens = emptyIcon.GetComponentsInChildren<UITweener>(true);
			foreach (var emptyTween in emptyTweens)
			{
				emptyTween.ResetToBeginning();
				emptyTween.enabled = true;
				emptyTween.PlayForward();
			}
		}
	}


    public void SetMonster(int idx = -2, long kaijuId = -2)
    {
        // -2 marks an argument as not given: idx then falls back to memberIdx, and kaijuId leaves
        // currentId as it is.
        if(idx <= -2)
        {
            idx = memberIdx;
        }
        if(kaijuId > -2)
        {
            currentId = kaijuId;
        }
        // With a kaiju to place and no slot chosen, it goes to the first empty slot from slot 0.
        // If none is free, idx stays below 0 and only the refresh at the end runs.
        if(currentId >= 0 && idx < 0) // 追加
        {
            for (int i = 0; i < memberMax; i++)
            {
                if (memberSetId[i, 0] < 0)
                {
                    idx = i;
                    break;
                }
            }
        }
        if (idx >= 0 && idx < memberMax)
        {
            // A kaiju sharing a character with another party member is refused; the error dialog
            // opens 0.1 seconds later and nothing else changes.
            if (currentId > 0 && sceneScript.CheckSameCharacter(currentId, idx))
            {
                Invoke("ShowSameKaijuError", 0.1f);
                return;
            }
            DeleteIconObj(idx);
            if (currentId > 0)
            {
                memberData[idx] = sceneScript.GetPlayerData(currentId);
                if (memberData[idx] == null)
                {
                    return;
                }
                SetIconChild(idx);
                member[idx].transform.Find("EmptyIcon").gameObject.SetActive(false);
				ResetEmptyTween();
				// The previous occupant is released in its list before the new id overwrites the
				// slot, and then the new kaiju is marked as taken.
				SetScrollEnable(idx);
                pScrollScript.SetEnable(currentId, false);
                memberSetId[idx,0] = currentId;
                // The id and ownership flag are saved under the slot's keys, which CreateParty
                // reads back.
                PlayerPrefs.SetString("PartyPlayer" + idx, currentId.ToString());
                memberSetId[idx,1] = 0;
                PlayerPrefs.SetString("PartyIsPlayer" + idx, "0");
                SetKaijuStatus(idx, memberData[idx]);
                selectMonster.Close();
                SetMemberButtonEnable(true);

                StartCoroutine(pertyAnimationController.StartKaijuSetEffect(1.0f, member[idx].transform,GameConst.VEC3_ZERO));



            }
            else
            {
                // Clearing releases the old kaiju in its list, shows the empty marker and zeroes
                // the stats; only the id key is reset in prefs.
                SetScrollEnable(idx);
				member[idx].transform.Find("EmptyIcon").gameObject.SetActive(true);
				ResetEmptyTween();
				memberSetId[idx, 0] = -1;
                PlayerPrefs.SetString("PartyPlayer" + idx, "-1");
                SetKaijuStatus(idx);
            }
        }
            
        // Refreshes list availability for the current selection and pushes the updated record to
        // the scene.
        UpdateScrollEnable(memberIdx);
        UpdateParty();
    }

    void ShowSameKaijuError()
    {
        DialogManager.ShowCommonDialogOneButton("編成エラー", "同種の怪獣は編成できません", () =>
        {
            return;
        }
        );
    }


    /// <summary>
    /// Follows SetMonster, but the kaiju comes from friend data and is flagged 1. The free-slot
    /// search starts at slot 1, so slot 0 is never auto-filled by a friend's kaiju.
    /// </summary>
    public void SetFriend(int idx = -2)
    {
        if (idx <= -2)
        {
            idx = memberIdx;
        }
        if (currentId >= 0 && idx < 0) // 追加
        {
            for (int i = 1; i < memberMax; i++)
            {
                if (memberSetId[i, 0] < 0)
                {
                    idx = i;
                    break;
                }
            }
        }
        if (idx >= 0 && idx < memberMax)
        {
            DeleteIconObj(idx);
            if (currentId > 0)
            {
                memberData[idx] = sceneScript.GetFriendData(currentId);
                if (memberData[idx] == null)
                {
                    return;
                }
                CommunicationDataController comDataCtrl = CommunicationDataController.ComDataCtrl;
                
                if (comDataCtrl != null)
                {
                    // The friend's power core data is stored on the communication controller along
                    // with the pick.
                    comDataCtrl.FriendPowerCoreList = sceneScript.GetFriendPowerCoreData(currentId);
                    }
                SetIconChild(idx);
				
				member[idx].transform.Find("EmptyIcon").gameObject.SetActive(false);
				ResetEmptyTween();
				SetScrollEnable(idx);
                fScrollScript.SetEnable(currentId, false);
                memberSetId[idx,0] = currentId;

				PlayerPrefs.SetString("PartyPlayer" + idx, currentId.ToString());
				memberSetId[idx, 1] = 1;
                PlayerPrefs.SetString("PartyIsPlayer" + idx, "1");
                SetKaijuStatus(idx, memberData[idx]);
                selectMonster.Close();
                SetMemberButtonEnable(true);

                StartCoroutine(pertyAnimationController.StartKaijuSetEffect(1.0f, member[idx].transform, GameConst.VEC3_ZERO));


            }
            else
            {
                SetScrollEnable(idx);
                memberSetId[idx, 0] = -1;
                PlayerPrefs.SetString("PartyPlayer" + idx, "-1");
				member[idx].transform.Find("EmptyIcon").gameObject.SetActive(true);
				ResetEmptyTween();
				SetKaijuStatus(idx);
            }
        }

        UpdateScrollEnable(memberIdx);
        UpdateParty();
    }

    public void ResetParty()
    {
        // Empties every slot. Each occupant is released in its list before its id is wiped, icons
        // are destroyed, and prefs are reset to an empty player slot; the selection is then
        // cleared.
        for (int i = 0; i < memberMax; i++)
        {

			member[i].transform.Find("EmptyIcon").gameObject.SetActive(true);
			ResetEmptyTween();
            DeleteIconObj(i);
			SetScrollEnable(i);
			memberSetId[i, 0] = -1;
            memberSetId[i, 1] = 0;
            PlayerPrefs.SetString("PartyPlayer" + i, "-1");
            PlayerPrefs.SetString("PartyIsPlayer" + i, "0");
            SetKaijuStatus(i);
        }
        memberIdx = -1;
        UpdateScrollEnable(memberIdx);
        UpdateParty();
    }

    private void UpdateParty()
    {
        // Hands the scene the same memberSetId array used here, after every party change.
        sceneScript.SetPartyMember(memberSetId);
    }

}
