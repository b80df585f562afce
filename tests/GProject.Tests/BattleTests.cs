/*
 * Runs the battle level without its scene data: reflection fills the objects the level's inspector
 * would supply, then facts drive whole missions against the server stub, with unit checks of the
 * hit, penalty, attack, element, damage, timer and skill rules. Wire walks a component's
 * serialized fields and fills the empty ones. Build makes each object with the components the
 * parts table adds, then calls Wire on them to a set depth. The made table hands one shared
 * instance of each game-assembly type to every later single field of that type. OpenLevel and
 * Fighter both clear made and make a new prefabs root before building anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using GameServerStub;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;
using E = Monster.ELEMENT;
using G = Grader2AttackBtn.GOOD_NESS;
using T = SkillManager.TRIGGER_TYPE;

public class BattleTests : GameFixture
{
    /// <summary>
    /// Instance fields of any visibility; Wire adds DeclaredOnly so each class in the inheritance
    /// chain is read once.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// One component per type, filled by Build when share is true; Wire gives that same instance to
    /// each later non-array field of the type, so for example every BattleHeader field points at
    /// one header. Static, so it outlives a single fact until OpenLevel or Fighter clears it.
    /// </summary>
    internal static readonly Dictionary<Type, Component> made = new Dictionary<Type, Component>();

    /// <summary>The components the level puts on an object beside the one a field names (by field or type name).</summary>
    static readonly Dictionary<string, Type[]> parts = new Dictionary<string, Type[]>
    {
        ["backGround"] = new[] { typeof(UITexture) },
        ["turnMarkPl"] = new[] { typeof(MonsterStatusUI) },
        ["turnMarkNonPl"] = new[] { typeof(MonsterStatusUI) },
        ["opalObjects"] = new[] { typeof(Animator), typeof(TweenAlpha), typeof(TweenPosition) },
        ["stObjects"] = new[] { typeof(Animator), typeof(TweenAlpha), typeof(TweenPosition) },
        ["pinTransform"] = new[] { typeof(Pin) },
        ["wavePref"] = new[] { typeof(ReleaseWave) },
        ["playerMonsterPrefab"] = new[] { typeof(PlayerMonster) },
        ["nonPlayerMonsterPrefab"] = new[] { typeof(NonPlayerMonster) },
        ["hpBarPrefab"] = new[] { typeof(StatusUI2) },
        ["damageLabelPrefab"] = new[] { typeof(DamageNumAnimation) },
        [nameof(WaveStartAnimation)] = new[] { typeof(TweenAlpha) },
        [nameof(BattleStartAnimation)] = new[] { typeof(TweenScale) },
        [nameof(GoodNess)] = new[] { typeof(TweenAlpha) },
        [nameof(Grader2AttackBtn)] = new[] { typeof(UISprite), typeof(SphereCollider), typeof(UIButton) },
    };

    /// <summary>Gives every unset inspector field of c an object of its type, as the level would.</summary>
    static void Wire(Component c, int depth)
    {
        // Climbs from the concrete type up to, but not into, MonoBehaviour, so fields declared in
        // the game's own base classes are wired too.
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity serializes (public, or marked SerializeField) are ones an
                // inspector could have set; the rest are left as they are.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                // v is the field's current value, used below to decide whether the field is
                // already filled.
                object v = f.GetValue(c);
                // For an array field e is the element type, so a GameObject[] is handled like
                // GameObject, only with several objects.
                Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // UITweener is abstract, so the abstract check below would skip the field;
                // TweenScale is a concrete tween that AddComponent can create.
                if (e == typeof(UITweener)) e = typeof(TweenScale);
                // Skips filled fields: a Unity object that converts to true (not destroyed), a
                // non-empty array, or any other non-null value.
                if (v is UnityEngine.Object o ? o : v is Array arr ? arr.Length > 0 : v != null) continue;
                // Fields that are neither GameObject nor a concrete component: arrays of value
                // types or of types with a parameterless constructor get four default elements,
                // List<T> fields get an empty list, and all others stay null.
                if (!(e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e) && !e.IsAbstract))
                {
                    if (f.FieldType.IsArray && (e.IsValueType || e.GetConstructor(Type.EmptyTypes) != null))
                    {
                        var values = Array.CreateInstance(e, 4);
                        for (int i = 0; i < 4; i++) values.SetValue(Activator.CreateInstance(e), i);
                        f.SetValue(c, values);
                    }
                    else if (e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(e));
                    continue;
                }
                // A type already in made is reused for single fields; array fields always get
                // fresh objects of their own.
                if (made.TryGetValue(e, out Component shared) && !f.FieldType.IsArray) { f.SetValue(c, shared); continue; }
                // Only single fields whose type lives in BattleController's assembly are shared;
                // engine and UI library types such as UILabel get a new object per field.
                bool one = !f.FieldType.IsArray && e.Assembly == typeof(BattleController).Assembly;
                // Arrays get six elements; a single field goes through a one-element array whose
                // item is stored at the end.
                var a = Array.CreateInstance(f.FieldType.IsArray ? f.FieldType.GetElementType() : e, f.FieldType.IsArray ? 6 : 1);
                for (int i = 0; i < a.Length; i++)
                {
                    // The name is the field name plus the index; Build trims trailing digits 0 to
                    // 5, so "stObjects3" becomes "stObjects" and every element still matches its
                    // parts entry.
                    GameObject go = Build(c, f.Name + i, e, depth, one);
                    // Stores the object itself, its transform, or the first component on it that
                    // fits the element type.
                    a.SetValue(e == typeof(GameObject) ? go : e == typeof(Transform) ? go.transform : Part(go, e), i);
                }
                f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
            }
    }

    /// <summary>Where inspector-wired prefabs wait, out of the scene's running objects.</summary>
    static GameObject prefabs;

    /// <summary>
    /// Returns the first component on go that is an instance of t, subclasses included, or null
    /// when there is none.
    /// </summary>
    static Component Part(GameObject go, Type t) => go.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType);

    /// <summary>
    /// Creates the object inactive so its components' Awake and OnEnable wait until all components
    /// are added and wired; it is activated last.
    /// </summary>
    static GameObject Build(Component parent, string name, Type type, int depth, bool share = false)
    {
        // Strips only trailing digits 0 to 5 (the indices Wire appends); a name ending in another
        // digit keeps it.
        name = name.TrimEnd("012345".ToCharArray());
        var go = new GameObject(name);
        go.SetActive(false);
        // Objects whose name contains "Pref" go under the prefabs root, which OpenLevel keeps
        // inactive, so they wait there like prefab assets; all others become children of the
        // component being wired.
        go.transform.parent = name.Contains("Pref") ? prefabs.transform : parent.transform;
        var types = new List<Type>();
        // GameObject and Transform fields need no component of their own; their object gets only
        // what the parts table adds.
        if (type != typeof(GameObject) && type != typeof(Transform)) types.Add(type);
        // Extra components come from parts, looked up by the trimmed name and then by the type
        // name.
        foreach (string key in new[] { name, type.Name })
            if (parts.TryGetValue(key, out Type[] more)) types.AddRange(more);
        // Part is tried first so a component already on the object is reused instead of added
        // twice.
        var added = types.Select(t => Part(go, t) ?? go.AddComponent(t)).ToList();
        // Registered before recursing, so a field deeper down whose type is this one gets this
        // instance instead of building another, which keeps reference cycles from growing.
        if (share) made[type] = added[0];
        // depth bounds the recursion; at 0 the components are added but their own fields are left
        // unwired.
        if (depth > 0) foreach (Component c in added) Wire(c, depth - 1);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Reads a field of any visibility by name; a wrong name makes GetField return null and the
    /// call throw NullReferenceException.
    /// </summary>
    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, All).GetValue(o);

    /// <summary>Point 1001 from Scene2_2's StartMission into the battle level, through the navi, to the first wave's turns.</summary>
    BattleController OpenBattle(out CommunicationDataController com, Func<UserKaiju[], UserKaiju[]> slots = null)
    {
        // The title is booted first; the mission and battle calls below run on its communication
        // objects.
        BootTitle();
        PastTutorial(Server);
        com = MissionTests.MissionData(1001);
        // slots lets a fact rearrange or empty the party slots before the mission starts.
        if (slots != null) com.PartyMember = slots(com.PartyMember);
        com.gameObject.AddComponent<MonsterParamConverter>();
        UserKaijuList kaiju = null;
        // The kaiju list comes back through a callback; RunUntil keeps the engine running until
        // kaiju is set and fails the fact if it never is.
        SceneManager.ComManager.GetUserKaijuList(l => kaiju = l);
        Assert.True(EngineLoop.RunUntil(() => kaiju != null, 600));
        // Keyed by UserKaijuId; ToDictionary throws if the list repeats an id.
        com.UserKaijuSkillLevelOnMission = kaiju.UserKaijuSkillLevelList.ToDictionary(x => x.UserKaijuId);
        // Empty slots are skipped, so only filled slots' kaiju ids go into the StartMission
        // request.
        var party = com.PartyMember.Where(k => k != null).Select(k => k.KaijuId).ToList();
        Assert.Equal(1, MissionTests.StartMission(com, party));
        // Taken after StartMission returns; the first fact expects the stamina to be lower by the
        // point's St once the level has opened.
        stBefore = Player.User.UserStatus.St;
        var battle = OpenLevel(out NaviData[] bubbles);
        // The first bubble must carry point 1001's opening line.
        Assert.Equal("Point 1001: here they come.", bubbles[0].commentLabel.text);
        return battle;
    }

    /// <summary>A user past the tutorial who has seen the battle's first-time notes.</summary>
    internal static void PastTutorial(GameServer server)
    {
        // The tutorial state is set on both the client's copy of the user and the server's, so
        // both sides see the same user.
        SceneManager.ComManager.UserData.User.UserStatus.TutorialState = 6;
        server.State.Users[SceneManager.ComManager.User.UserId].User.UserStatus.TutorialState = 6;
        // These two prefs are the first-time flags the summary speaks of; with them set, the
        // battle's first-time notes are treated as already seen.
        PlayerPrefs.SetInt("isBattleAccessed", 1);
        PlayerPrefs.SetInt("isAccessedOn2.0", 1);
    }

    /// <summary>The battle level as the scene change opens it, run (the navi's comments tapped through) to the first wave's turns.</summary>
    internal static BattleController OpenLevel(out NaviData[] bubbles)
    {
        // Each of the four kaiju sprite assets gets the eight named clips, so the clip names the
        // battle plays can be found in its list.
        foreach (int id in new[] { 10101, 10201, 10301, 11801 })
            ((GameObject)Resources.LoadAsync<GameObject>($"SsObjects/Kaiju/{id}_anime_p/{id}_anime_Control").asset).GetComponent<Script_SpriteStudio_PartsRoot>().ListInformationPlay =
                new[] { "0stand", "attack1", "attack2", "attack3", "damage", "fade_in", "fade_out", "knockout" }.Select(n => new Library_SpriteStudio.AnimationInformationPlay { Name = n }).ToArray();
        // Bare objects under the names the level has in these places, parented where the level has
        // them.
        new GameObject("Camera").AddComponent<Camera>().transform.parent = GameObject.Find("dialogManager").transform;
        new GameObject("View(defaultLayer)");
        new GameObject("GUIforBattle");
        var root = new GameObject("Controller");
        // Kept inactive while BattleController is added and wired, so its own startup code sees a
        // complete set of fields.
        root.SetActive(false);
        var downloader = GameObject.Find("assetbundleDownloader");
        root.transform.parent = downloader.transform.Find("UI Root");
        // The battle level's downloader, which BattleController looks up in its parents (the title's, where the level opens in place).
        if (downloader.GetComponent<AssetBundleDownloader>() == null) downloader.AddComponent<AssetBundleDownloader>();
        var battle = root.AddComponent<BattleController>();
        // Resets the shared table and the prefab root left by any earlier build.
        made.Clear();
        prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // BattleController is registered first, so any wired field of its type points back at this
        // controller.
        made[typeof(BattleController)] = battle;
        Wire(battle, 8);
        // SkillManager and BattleShaker are built here only if no field on the wiring path reached
        // them.
        foreach (Type t in new[] { typeof(SkillManager), typeof(BattleShaker) })
            if (!made.ContainsKey(t)) Build(battle, t.Name, t, 8, true);
        NaviComment navi = battle.naviComment;
        // Two NaviData bubbles are built with depth 2, enough for their labels; bubbles hands them
        // to the caller.
        var naviData = bubbles = new[] { 0, 1 }.Select(_ => Build(navi, "naviData", typeof(NaviData), 2).GetComponent<NaviData>()).ToArray();
        // EventDelegate.Set replaces a tween's finish list with one callback; these links rebuild
        // the level's chain: navi move, then the gate's handle up, handle down and gate move, then
        // the navi comment state.
        EventDelegate.Set(navi.currentMove.onFinished, navi.MoveFinished);
        // Renamed so the header is found under that name.
        made[typeof(BattleHeader)].gameObject.name = "header";
        Build(Get<Dialog2>(battle, "continueDialog"), "bodyLabel", typeof(UILabel), 0);
        var gate = (GateAnimation)made[typeof(GateAnimation)];
        EventDelegate.Set(Get<UITweener>(gate, "handleUpRotTween").onFinished, gate.StartUnderHandleAnimation);
        EventDelegate.Set(Get<UITweener>(gate, "handleUnderRotTween").onFinished, gate.StartGateMoveOnFirstTime);
        // The gate move tween is built by hand and becomes the gate's only move; its finish hands
        // the battle over to the navi comments.
        var gateMove = Build(gate, "gateMove", typeof(TweenPosition), 0).GetComponent<TweenPosition>();
        typeof(GateAnimation).GetField("tweenMoves", All).SetValue(gate, new UITweener[] { gateMove });
        EventDelegate.Set(gateMove.onFinished, battle.ChangeBattleStateToNaviComment);
        var start = made[typeof(BattleStartAnimation)];
        // The start animation waits hidden; its scale tween's finish calls StartBattle.
        start.gameObject.SetActive(false);
        EventDelegate.Set(start.GetComponent<TweenScale>().onFinished, battle.StartBattle);
        // The state is static, so it is set before activation; a value left over from an earlier
        // fact would otherwise carry over.
        BattleController.battleState = BattleController.BATTLE_STATE.START_MISSION;
        root.SetActive(true);
        // The player reads the navi's comments through (a tap each).
        Assert.True(EngineLoop.RunUntil(() =>
        {
            // Taps only while the navi is shown with text, as the player would.
            if (navi.gameObject.activeSelf && naviData[0].commentLabel.text != "") navi.OnClicked();
            return BattleController.battleState == BattleController.BATTLE_STATE.TIME_COUNT_FOR_TURN;
        }, 3000), "the first wave did not start");
        return battle;
    }

    /// <summary>
    /// The server stub's state for the user the client is logged in as.
    /// </summary>
    PlayerState Player => Server.State.Users[SceneManager.ComManager.User.UserId];
    long stBefore;

    /// <summary>
    /// Body text of the common dialog, read through DialogManager's private static instance.
    /// </summary>
    static string Dialog() => ((UILabel)Get(Get(typeof(DialogManager).GetField("instance", All | BindingFlags.Static).GetValue(null), "commonDialog"), "bodyLabel")).text;

    /// <summary>A mission from Scene2_2's StartMission through BattleController's waves (auto mode) to EndMission16.</summary>
    [Fact]
    public void OneMissionRunsFromStartMissionToEndMission16()
    {
        var battle = OpenBattle(out CommunicationDataController com);
        var player = Player;
        long exp = player.User.UserStatus.Exp;
        // Opening the level took the point's stamina cost off the server's copy of the user.
        Assert.Equal(stBefore - com.PointMaster.St, player.User.UserStatus.St);
        ((Grader2AttackBtn)made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        // numCurrentWave reaching 2 means wave 1 was cleared.
        Assert.True(EngineLoop.RunUntil(() => Get<int>(battle, "numCurrentWave") == 2, 20000), "the first wave was not cleared");
        // Cleared means the state is WAITING, the count is still 2 and the background is hidden.
        Assert.True(EngineLoop.RunUntil(() => BattleController.battleState == BattleController.BATTLE_STATE.WAITING && Get<int>(battle, "numCurrentWave") == 2
            && !Get<GameObject>(battle, "backGround").activeSelf, 20000), "the mission was not cleared");
        // The touch on the finish scene sends EndMission16.
        battle.OnToutchAtFinishScene();
        // The server's mission point is cleared once EndMission16 has been handled.
        Assert.True(EngineLoop.RunUntil(() => player.MissionPoint == null, 600), "EndMission16 did not reach the server");
        Assert.Equal(exp + com.PointMaster.ExpUser, player.User.UserStatus.Exp);
        // The stub API's private ends map, keyed by user id, holds a (long, EndMissionResult)
        // pair; its first item must be non-zero.
        object api = typeof(GameServerStub.GameServer).GetField("api", All).GetValue(Server);
        var ends = (System.Collections.IDictionary)api.GetType().GetField("ends", All).GetValue(api);
        Assert.NotEqual(0L, (((long, EndMissionResult))ends[player.User.UserId]).Item1);
    }

    /// <summary>Sprite data without the knockout clip, so its playback fails: a knocked-out enemy still swaps out and the wave is cleared.</summary>
    [Fact]
    public void AKnockoutWithoutItsClipStillEndsTheSwap()
    {
        var battle = OpenBattle(out _);
        foreach (Monster m in Get<MonsterController>(battle, "mController").MainMembersNonPl.Where(m => m != null && m.SsObject != null))
        {
            var root = m.SsObject.GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
            // Drops the knockout clip from each enemy's sprite list, so that clip's playback finds
            // nothing to play.
            root.ListInformationPlay = root.ListInformationPlay.Where(a => a.Name != "knockout").ToArray();
        }
        ((Grader2AttackBtn)made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        Assert.True(EngineLoop.RunUntil(() => Get<int>(battle, "numCurrentWave") == 2, 20000), "the first wave was not cleared");
    }

    /// <summary>Level-3 enemies far stronger than the party: a continue costs 10 G-opals and brings the party back full; then a retire.</summary>
    [Fact]
    public void ALostBattleContinuesForTenGOpalsAndRetires()
    {
        // Level-3 kaiju rows get attack and HP of 1,000,000, and every enemy is set to level 3 so
        // the enemies use those rows.
        foreach (KaijuLevelMaster l in Server.Masters.Tables["kaiju_level_master"]) if (l.Level == 3) l.Attack = l.Hp = 1000000;
        foreach (EnemyMaster e in Server.Masters.Tables["enemy_master"]) e.Level = 3;
        var battle = OpenBattle(out CommunicationDataController com);
        PlayerState player = Player;
        var status = player.User.UserStatus;
        // Nine G-opals, one short of the ten a continue costs.
        status.GoldPoint = 9;
        ((Grader2AttackBtn)made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        // alreadyShowedContinue turns true once the party has fallen and the continue offer is
        // shown.
        Assert.True(EngineLoop.RunUntil(() => Get<bool>(battle, "alreadyShowedContinue"), 20000), "the party was not beaten");
        // The server refuses a continue short of 10 (what CheckCanContinue sends once the user's G-opals suffice).
        typeof(BattleController).GetMethod("CallContinueMission", All).Invoke(battle, new object[] { 0, "" });
        Assert.True(EngineLoop.RunUntil(() => Dialog() == "Gオパールが足りません。", 600), "no shortage dialog");
        // The refused continue leaves the nine G-opals untouched.
        Assert.Equal(9, status.GoldPoint);
        status.GoldPoint = 10;
        // With ten, CheckCanContinue sends the continue, which spends all ten (10 − 10 = 0).
        battle.CheckCanContinue();
        Assert.True(EngineLoop.RunUntil(() => BattleController.battleState != BattleController.BATTLE_STATE.GAME_OVER, 600), "the battle did not go on");
        Assert.Equal(0, status.GoldPoint);
        // Each party kaiju that has a master is back at 100% health.
        Assert.All(Get<MonsterController>(battle, "mController").MainMembersPl.Where(m => m.KaijuMaster != null), m => Assert.Equal(100, m.CurrentHealthPercent));
        long exp = status.Exp;
        battle.ShowRetireConfirm();
        battle.Retire();
        Assert.True(EngineLoop.RunUntil(() => player.MissionPoint == null, 600), "EndMission16 did not reach the server");
        // A retire gives no exp, no clear count for point 1001 and no win.
        Assert.Equal((exp, 0L, false), (status.Exp, player.Count("clear1001"), com.missionPrizeInfo.isWin));
    }

    /// <summary>
    /// The party clears wave 1 and falls to wave 2's level-2 boss, then retires: EndMission16 credits the money and the kaiju
    /// exp that the lose screen then shows (5% of the mission's money; 5% of the cleared wave's kaiju exp for each kaiju).
    /// </summary>
    [Fact]
    public void ARetireCreditsWhatTheLoseScreenShows()
    {
        // Wave 2's level-2 boss is given 1,000,000 attack and HP, and every enemy's money and
        // kaiju exp are raised (×100, ×200), so 5% gives whole numbers: 150 is 5% of 3,000 and 100
        // is 5% of 2,000.
        foreach (KaijuLevelMaster l in Server.Masters.Tables["kaiju_level_master"]) if (l.Level == 2) l.Attack = l.Hp = 1000000;
        foreach (EnemyMaster e in Server.Masters.Tables["enemy_master"]) (e.MoneyPoint, e.ExpMonster) = (e.MoneyPoint * 100, e.ExpMonster * 200);
        var battle = OpenBattle(out CommunicationDataController com);
        var player = Player;
        long money = player.User.UserStatus.MoneyPoint;
        var exps = player.Kaiju.ToDictionary(k => k.KaijuId, k => k.Exp);
        ((Grader2AttackBtn)made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        Assert.True(EngineLoop.RunUntil(() => Get<bool>(battle, "alreadyShowedContinue"), 30000), "the party was not beaten");
        // The party fell on wave 2, after clearing wave 1.
        Assert.Equal(2, Get<int>(battle, "numCurrentWave"));
        battle.ShowRetireConfirm();
        battle.Retire();
        Assert.True(EngineLoop.RunUntil(() => player.MissionPoint == null, 600), "EndMission16 did not reach the server");
        // The result level is entered after EndMission16 has been handled, so the screen shows
        // what the server credited.
        TitleTests.EnterLevel("p2-4_result");
        var scene = MissionTests.ResultScreen(com);
        var prize = Get<PrizeAnimationController>(scene, "prizeAnimationController");
        // Lets the prize animation run before its labels are read.
        Run(120);
        Assert.True(Get<GameObject>(prize, "loseMessage").activeSelf);
        Assert.Equal("" + (player.User.UserStatus.MoneyPoint - money), Get<UILabel>(prize, "moneyLabel").text);
        var rows = Get<GameObject>(Get<KaijuStatusObjectController>(scene, "kaijuStatusObjController"), "kaijuGridObj").transform.Cast<Transform>().ToList();
        // One row per party kaiju; each shows the +100 credited on the server.
        Assert.Equal(3, rows.Count);
        Assert.All(rows, r => Assert.Equal("+100", r.Find("expNum").GetComponent<UILabel>().text));
        Assert.Equal((150L, 100L), (player.User.UserStatus.MoneyPoint - money, player.Kaiju.First().Exp - exps[player.Kaiju.First().KaijuId]));
        Assert.All(com.PartyMember.Where(k => k != null), k => Assert.Equal(exps[k.KaijuId] + 100, player.FindKaiju(k.KaijuId).Exp));
    }

    /// <summary>Main slot 1 empty, its sub filled: a touch on that sub icon is ignored, so no swap is left queued and nothing throws.</summary>
    [Fact]
    public void ATouchOnASubIconBehindAnEmptyMainSlotIsIgnored()
    {
        // Slots 0 to 2 are the mains and 3 to 5 the subs: main 1 is empty while sub 1 (index 4)
        // holds the original second member.
        OpenBattle(out _, p => new[] { p[0], null, p[2], null, p[1], null });
        var header = (BattleHeader)made[typeof(BattleHeader)];
        var thrown = new List<string>();
        // Catches logged exceptions, since an error thrown inside the engine loop would not reach
        // the fact; the finally block removes the callback again.
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) thrown.Add(text); });
        try
        {
            header.OnKaijuIconToutch(Get<GameObject[]>(header, "subMemberIconArray")[1]);
            Run(120);
        }
        finally { Application.RegisterLogCallback(null); }
        // No action is left queued and nothing was logged as an exception.
        Assert.Equal((false, 0), (UserActionController.instance.HasAction(), thrown.Count));
    }

    /// <summary>A popup replayed at time rate 0.5 scales its digit and oku tweens from the first play's times; a count from 1000 down to 900 hides the thousands digit.</summary>
    [Fact]
    public void DamagePopupKeepsItsTweenTimesOnReplayAndHidesDigitsACountDownDrops()
    {
        // A fresh popup built with depth 2 under a new MonsterController.
        var popup = Build(Controller(), "damageLabel", typeof(DamageNumAnimation), 2).GetComponent<DamageNumAnimation>();
        var digits = Get<UISprite[]>(popup, "numberSprites");
        // TweenScale is added to the first digit and to the oku sprite so their durations can be
        // read.
        var pops = new[] { digits[0], Get<UISprite>(popup, "okuSprite") }.Select(s => s.gameObject.AddComponent<TweenScale>()).ToArray();
        // timeRate is static and is restored in finally; at 0.5 a tween's default duration of 1
        // becomes 0.5, while scaling the already scaled time on the second play would give 0.25.
        Grader2AttackBtn.timeRate = 0.5f;
        try
        {
            for (int play = 0; play < 2; play++)
            {
                // From 1000 down to 900 the thousands digit (index 3) must end fully transparent.
                popup.StartAnimation(1000, 900, false, 0, false);
                Run(60);
            }
        }
        finally { Grader2AttackBtn.timeRate = 1f; }
        Assert.Equal((0.5f, 0.5f, 0f), (pops[0].duration, pops[1].duration, digits[3].alpha));
    }

    /// <summary>Two party kaiju of one master and an enemy of that master give it one entry.</summary>
    [Fact]
    public void KaijuMastersOnAMissionHoldASharedMasterOnce()
    {
        var master = new KaijuMaster { KaijuMasterId = 7 };
        var kaiju = new UserKaiju { KaijuMasterId = 7 };
        // One KaijuMaster is reached through two party kaiju and an enemy; the result must hold it
        // once, as the same object.
        var masters = new GameObject("converter").AddComponent<MonsterParamConverter>()
            .SelectKaijuMasterOnMission(new[] { master }, new[] { kaiju, kaiju }, new[] { new EnemyMaster { KaijuMasterId = 7 } });
        Assert.Same(master, masters.Values.Single());
    }

    /// <summary>
    /// A new MonsterController on an object named "Controller", the name Fighter looks for.
    /// </summary>
    static MonsterController Controller() => new GameObject("Controller").AddComponent<MonsterController>();

    /// <summary>
    /// Avoid 100 in manual mode gives −1, a dodge; auto mode turns the same roll into 0, a plain
    /// hit; critical 100 with no avoid gives 1.
    /// </summary>
    [Theory]
    [InlineData(0, 100, false, -1)]
    [InlineData(0, 100, true, 0)]
    [InlineData(100, 0, false, 1)]
    public void HitStatusDodgesBeforeCriticalAndAutoModeNeverDodges(int critical, int avoid, bool auto, int status)
    {
        // IsAutoMode is static, so finally always turns it back off.
        Grader2AttackBtn.IsAutoMode = auto;
        try { Assert.Equal(status, Controller().CheckHitStatus(critical, avoid)); }
        finally { Grader2AttackBtn.IsAutoMode = false; }
    }

    /// <summary>
    /// Rows pair a catch grade with a release grade: both PERFECT costs nothing, MISS on the catch
    /// costs 1.0, and PERFECT then NICE (0.8) costs more than NICE then PERFECT (0.4).
    /// </summary>
    [Theory]
    [InlineData(G.PERFECT, G.PERFECT, 0.0f)]
    [InlineData(G.PERFECT, G.GREAT, 0.2f)]
    [InlineData(G.GREAT, G.GREAT, 0.4f)]
    [InlineData(G.NICE, G.PERFECT, 0.4f)]
    [InlineData(G.PERFECT, G.NICE, 0.8f)]
    [InlineData(G.MISS, G.PERFECT, 1.0f)]
    public void AvoidPenaltyFollowsCatchAndReleaseGrades(G catchGrade, G releaseGrade, float penalty)
    {
        Assert.Equal(penalty, Controller().CheckAvoidPenalty(catchGrade, releaseGrade));
    }

    /// <summary>
    /// Each call clears made and starts a new prefabs root, so popups and HP bars are never shared
    /// between fighters.
    /// </summary>
    static T Fighter<T>(int defence = 0, int speed = 60) where T : Monster
    {
        made.Clear();
        prefabs = new GameObject("prefabs");
        if (GameObject.Find("Controller") == null) Controller();
        // A SoundManager is made once, wired to depth 0, for the monsters' effects to find.
        if (UnityEngine.Object.FindObjectOfType(typeof(SoundManager)) == null) Wire(new GameObject("SoundManager").AddComponent<SoundManager>(), 0);
        var m = new GameObject("m").AddComponent<T>();
        m.DamageNum = Build(m, "damageLabel", typeof(DamageNumAnimation), 2).GetComponent<DamageNumAnimation>();
        m.SetUpStatusBar(Build(m, "hpBar", typeof(StatusUI2), 2));
        // Attack 1000 with 2,000,000 HP: the damage theory's maximum minus current health is the
        // damage of one hit.
        m.AttackParam = 1000;
        m.DefenceParam = defence;
        m.SpeedParam = speed;
        m.MaxHealthParam = m.CurrentHealthParam = 2000000;
        m.SkillBonusMul = 1;
        return m;
    }

    /// <summary>
    /// The skill's target, calc and status masters are set through their backing fields; standby 4
    /// and duration 2 are what the level theory scales.
    /// </summary>
    static Skill NewSkill(Monster owner, int type, int effect, int multiple = 0, T trigger = 0, int triggerParam = 0)
    {
        var s = owner.gameObject.AddComponent<Skill>();
        Set(s, "<targetMaster>k__BackingField", new SkillTargetMaster { TargetParamType = type });
        Set(s, "<calcMaster>k__BackingField", new SkillCalcMaster { EffectParam = effect, IsMultiple = multiple });
        Set(s, "<statusMaster>k__BackingField", new SkillStatusMaster { TriggerType = (int)trigger, TriggerParam = triggerParam, StandbyTurn = 4, Duration = 2 });
        Set(s, "ownerMonster", owner);
        Set(s, "effectiveTurnCounter", 1);
        return s;
    }

    /// <summary>Attack × (1 + catch + release + critical + combo + element ±4 steps + skill); skill 1: ATK_UP +100, 2: ATK_DOWN −10%.</summary>
    [Theory]
    [InlineData(false, G.PERFECT, new[] { G.MISS }, 0, false, 0, 0, 0)]
    [InlineData(false, G.NICE, new[] { G.NICE, G.PERFECT }, 0, false, 0, 0, 1340)]
    [InlineData(true, G.PERFECT, new[] { G.PERFECT }, 10, false, 0, 0, 1200)]
    [InlineData(true, G.NICE, new[] { G.NICE }, 0, true, -4, 0, 1100)]
    [InlineData(true, G.NICE, new[] { G.NICE }, 0, false, 0, 1, 1100)]
    [InlineData(true, G.NICE, new[] { G.NICE }, 0, false, 0, 2, 900)]
    public void AttackValueSumsItsRatesIntoOneMultiplier(bool auto, G catchGrade, G[] release, int combo, bool critical, int elem, int skill, int value)
    {
        var m = Fighter<PlayerMonster>();
        m.CheckCatchBonusRate(5);
        m.CheckReleaseBonusRate(5);
        // Skill 1 is a flat +100 (IsMultiple 0); skill 2 is a 10% cut (IsMultiple 1).
        if (skill != 0) m.AddActiveSkill(NewSkill(m, skill, skill == 1 ? 100 : 10, skill - 1));
        Grader2AttackBtn.IsAutoMode = auto;
        try { Assert.Equal(value, m.Attack(catchGrade, release, combo, critical, elem)); }
        finally { Grader2AttackBtn.IsAutoMode = false; }
    }

    [Fact]
    public void ElementsBeatOneAnotherInACycle()
    {
        var m = Fighter<NonPlayerMonster>();
        var all = new[] { E.BERSERK, E.CAREFULLY, E.CUNNING, E.WILD, E.NOBLE, E.OTHER };
        // Sets the monster's element to each one in turn and collects f's answer for it.
        E[] Each(Func<E> f) => all.Select(e => { m.Element = e; return f(); }).ToArray();
        // BERSERK, CAREFULLY and CUNNING each beat the next in a three-cycle, WILD and NOBLE point
        // at each other, and OTHER maps to itself; the weak list runs the cycle the other way.
        Assert.Equal(new[] { E.CAREFULLY, E.CUNNING, E.BERSERK, E.NOBLE, E.WILD, E.OTHER }, Each(m.CheckForteElement));
        Assert.Equal(new[] { E.CUNNING, E.BERSERK, E.CAREFULLY, E.NOBLE, E.WILD, E.OTHER }, Each(m.CheckWeekElement));
    }

    /// <summary>Defence is half the param less up to 10%; damage is attack − defence, at least a fifth of the raw attack, at most DAMAGE_LIMIT.</summary>
    [Theory]
    [InlineData(1000, 400, 800, 820)]
    [InlineData(1000, 1800, 200, 200)]
    [InlineData(2000000, 0, Monster.DAMAGE_LIMIT, Monster.DAMAGE_LIMIT)]
    public void DamageIsAttackLessDefenceWithinAFloorAndACap(int attackValue, int defence, int least, int most)
    {
        var target = Fighter<NonPlayerMonster>(defence);
        // The hit is an enumerator; draining MoveNext runs it to its end at once, without waiting
        // through any yields.
        var hit = target.DamageOnNormalAttack(1000, attackValue, target.Defend(), 0, 0);
        while (hit.MoveNext()) { }
        Assert.InRange(target.MaxHealthParam - target.CurrentHealthParam, least, most);
    }

    [Fact]
    public void FasterMonstersFillTheirTimerSoonerAndTheWeakestActsFirst()
    {
        var slow = Fighter<PlayerMonster>();
        var fast = Fighter<NonPlayerMonster>(speed: 150);
        var both = new Monster[] { slow, fast };
        // The private per-turn increment is computed from speed before the four timer ticks.
        foreach (Monster m in both) typeof(Monster).GetMethod("CalcActivateTimeAddOneTurn", All).Invoke(m, null);
        for (int turn = 0; turn < 4; turn++) foreach (Monster m in both) m.AddActivateTimer();
        var c = Controller();
        // After four ticks the faster monster (speed 150 against 60) is chosen.
        Assert.Same(fast, c.SelectActionMonster(both));
        // With the slow timer set to 2, the lower health percent decides; at an equal 50% the slow
        // one is chosen.
        slow.SetActivateTimer(2);
        slow.CurrentHealthPercent = 60;
        fast.CurrentHealthPercent = 50;
        Assert.Same(fast, c.SelectActionMonster(both));
        slow.CurrentHealthPercent = 50;
        Assert.Same(slow, c.SelectActionMonster(both));
    }

    /// <summary>A trigger fires from its param on (battle: turn 3, money 500, 2 players, 1 enemy; owner: 50%, level 10, rank 4), once the standby is over.</summary>
    [Theory]
    [InlineData(T.NONE, 1000)]
    [InlineData(T.HEALTH_PARCENT, 50)]
    [InlineData(T.PLAYER_NUM, 2)]
    [InlineData(T.ENEMY_NUM, 1)]
    [InlineData(T.ELAPSED_TURN, 3)]
    [InlineData(T.KAIJU_RANK, 4)]
    [InlineData(T.KAIJU_LV, 10)]
    [InlineData(T.USER_MONEY, 500)]
    public void SkillsFireFromTheirTriggerOnceTheirStandbyIsOver(T trigger, int param)
    {
        BootTitle();
        SceneManager.ComManager.UserData.User.UserStatus.TutorialState = 6;
        var m = Fighter<PlayerMonster>();
        m.CurrentHealthPercent = 50;
        m.Level = 10;
        m.Rank = 4;
        bool Fires(int p, int standby = 0)
        {
            var s = NewSkill(m, 1, 1, 0, trigger, p);
            s.StandbyTurnCounter = standby;
            // The battle values passed are turn 3, money 500, two players and one enemy.
            return s.CheckCanInvoke(3, 500, 2, 1);
        }
        Assert.Equal((true, trigger == T.NONE, false), (Fires(param), Fires(param + 1), Fires(param, 1)));
    }

    /// <summary>The level shortens the standby (4 − 50% = 2) and lengthens the duration (2 + 50% = 3); the buff holds until its counter goes below 0.</summary>
    [Fact]
    public void SkillWaitsItsStandbyTurnsAndLastsItsDuration()
    {
        var m = Fighter<PlayerMonster>();
        var s = NewSkill(m, 1, 100);
        Set(s, "levelMaster", new SkillLevelMaster { StanbyTurn = 50, Duration = 50 });
        // Auto mode makes a NICE/NICE attack worth 1000 (1100 with the +100 buff), as in the
        // attack theory.
        Grader2AttackBtn.IsAutoMode = true;
        try
        {
            PlayerMonster[] pl = { };
            NonPlayerMonster[] npl = { };
            // Empty monster arrays, new screen and target objects and a no-op callback.
            s.Invoke(pl, npl, pl, npl, new GameObject("screen"), new GameObject("target"), m.transform, () => { });
            Assert.Equal((false, true), (s.DecStandByTurnCounter(), s.DecStandByTurnCounter()));
            for (int turn = 0; turn < 5; turn++)
            {
                Assert.Equal(turn < 4 ? 1100 : 1000, m.Attack(G.NICE, new[] { G.NICE }, 0, false, 0));
                s.DecEffectiveTurnCounter();
                m.RemoveDeactiveSkill();
            }
        }
        finally { Grader2AttackBtn.IsAutoMode = false; }
    }
}
