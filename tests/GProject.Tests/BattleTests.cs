using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;
using G = Grader2AttackBtn.GOOD_NESS;

public class BattleTests : GameFixture
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Dictionary<Type, Component> made = new Dictionary<Type, Component>();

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
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                object v = f.GetValue(c);
                Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (e == typeof(UITweener)) e = typeof(TweenScale);
                if (v is UnityEngine.Object o ? o : v is Array arr ? arr.Length > 0 : v != null) continue;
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
                if (made.TryGetValue(e, out Component shared) && !f.FieldType.IsArray) { f.SetValue(c, shared); continue; }
                bool one = !f.FieldType.IsArray && e.Assembly == typeof(BattleController).Assembly;
                var a = Array.CreateInstance(f.FieldType.IsArray ? f.FieldType.GetElementType() : e, f.FieldType.IsArray ? 4 : 1);
                for (int i = 0; i < a.Length; i++)
                {
                    GameObject go = Build(c, f.Name + i, e, depth, one);
                    a.SetValue(e == typeof(GameObject) ? go : e == typeof(Transform) ? go.transform : Part(go, e), i);
                }
                f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
            }
    }

    /// <summary>Where inspector-wired prefabs wait, out of the scene's running objects.</summary>
    static GameObject prefabs;

    static Component Part(GameObject go, Type t) => go.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType);

    static GameObject Build(Component parent, string name, Type type, int depth, bool share = false)
    {
        name = name.TrimEnd("0123".ToCharArray());
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = name.Contains("Pref") ? prefabs.transform : parent.transform;
        var types = new List<Type>();
        if (type != typeof(GameObject) && type != typeof(Transform)) types.Add(type);
        foreach (string key in new[] { name, type.Name })
            if (parts.TryGetValue(key, out Type[] more)) types.AddRange(more);
        var added = types.Select(t => Part(go, t) ?? go.AddComponent(t)).ToList();
        if (share) made[type] = added[0];
        if (depth > 0) foreach (Component c in added) Wire(c, depth - 1);
        go.SetActive(true);
        return go;
    }

    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, All).GetValue(o);

    /// <summary>A mission from Scene2_2's StartMission through BattleController's waves (auto mode) to EndMission16.</summary>
    [Fact]
    public void OneMissionRunsFromStartMissionToEndMission16()
    {
        BootTitle();
        // A player past the tutorial who has seen the battle guide.
        SceneManager.ComManager.UserData.User.UserStatus.TutorialState = 6;
        Server.State.Users[SceneManager.ComManager.User.UserId].User.UserStatus.TutorialState = 6;
        PlayerPrefs.SetInt("isBattleAccessed", 1);
        PlayerPrefs.SetInt("isAccessedOn2.0", 1);
        var com = MissionTests.MissionData(1001);
        com.gameObject.AddComponent<MonsterParamConverter>();
        UserKaijuList kaiju = null;
        SceneManager.ComManager.GetUserKaijuList(l => kaiju = l);
        Assert.True(EngineLoop.RunUntil(() => kaiju != null, 600));
        com.UserKaijuSkillLevelOnMission = kaiju.UserKaijuSkillLevelList.ToDictionary(x => x.UserKaijuId);
        var party = com.PartyMember.Where(k => k != null).Select(k => k.KaijuId).ToList();
        Assert.Equal(1, MissionTests.StartMission(com, party));

        foreach (int id in new[] { 10101, 10201, 10301, 11801 })
            ((GameObject)Resources.LoadAsync<GameObject>($"SsObjects/Kaiju/{id}_anime_p/{id}_anime_Control").asset).GetComponent<Script_SpriteStudio_PartsRoot>().ListInformationPlay =
                new[] { "0stand", "attack1", "attack2", "attack3", "damage", "fade_in", "fade_out", "knockout" }.Select(n => new Library_SpriteStudio.AnimationInformationPlay { Name = n }).ToArray();
        new GameObject("Camera").AddComponent<Camera>().transform.parent = GameObject.Find("dialogManager").transform;
        new GameObject("View(defaultLayer)");
        new GameObject("GUIforBattle");
        var root = new GameObject("Controller");
        root.SetActive(false);
        root.transform.parent = GameObject.Find("assetbundleDownloader").transform.Find("UI Root");
        var battle = root.AddComponent<BattleController>();
        made.Clear();
        prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        made[typeof(BattleController)] = battle;
        Wire(battle, 8);
        foreach (Type t in new[] { typeof(SkillManager), typeof(BattleShaker) })
            if (!made.ContainsKey(t)) Build(battle, t.Name, t, 8, true);
        battle.naviComment = null;
        made[typeof(BattleHeader)].gameObject.name = "header";
        var gate = (GateAnimation)made[typeof(GateAnimation)];
        EventDelegate.Set(Get<UITweener>(gate, "handleUpRotTween").onFinished, gate.StartUnderHandleAnimation);
        EventDelegate.Set(Get<UITweener>(gate, "handleUnderRotTween").onFinished, gate.StartGateMoveOnFirstTime);
        var gateMove = Build(gate, "gateMove", typeof(TweenPosition), 0).GetComponent<TweenPosition>();
        typeof(GateAnimation).GetField("tweenMoves", All).SetValue(gate, new UITweener[] { gateMove });
        EventDelegate.Set(gateMove.onFinished, battle.ChangeBattleStateToNaviComment);
        var start = made[typeof(BattleStartAnimation)];
        start.gameObject.SetActive(false);
        EventDelegate.Set(start.GetComponent<TweenScale>().onFinished, battle.StartBattle);
        var player = Server.State.Users[SceneManager.ComManager.User.UserId];
        long st = player.User.UserStatus.St, exp = player.User.UserStatus.Exp;
        root.SetActive(true);
        Assert.True(EngineLoop.RunUntil(() => BattleController.battleState == BattleController.BATTLE_STATE.TIME_COUNT_FOR_TURN, 3000), "the first wave did not start");
        Assert.Equal(st - com.PointMaster.St, player.User.UserStatus.St);
        ((Grader2AttackBtn)made[typeof(Grader2AttackBtn)]).ChangeAutoManual();
        Assert.True(EngineLoop.RunUntil(() => Get<int>(battle, "numCurrentWave") == 2, 20000), "the first wave was not cleared");
        Assert.True(EngineLoop.RunUntil(() => BattleController.battleState == BattleController.BATTLE_STATE.WAITING && Get<int>(battle, "numCurrentWave") == 2
            && !Get<GameObject>(battle, "backGround").activeSelf, 20000), "the mission was not cleared");
        battle.OnToutchAtFinishScene();
        Assert.True(EngineLoop.RunUntil(() => player.MissionPoint == null, 600), "EndMission16 did not reach the server");
        Assert.Equal(exp + com.PointMaster.ExpUser, player.User.UserStatus.Exp);
        object api = typeof(GameServerStub.GameServer).GetField("api", All).GetValue(Server);
        var ends = (System.Collections.IDictionary)api.GetType().GetField("ends", All).GetValue(api);
        Assert.NotEqual(0L, (((long, EndMissionResult))ends[player.User.UserId]).Item1);
    }

    static MonsterController Controller()
    {
        var go = new GameObject("Controller");
        go.SetActive(false);
        return go.AddComponent<MonsterController>();
    }

    [Theory]
    [InlineData(0, 100, false, -1)]
    [InlineData(0, 100, true, 0)]
    [InlineData(100, 0, false, 1)]
    [InlineData(0, 0, false, 0)]
    public void HitStatusDodgesBeforeCriticalAndAutoModeNeverDodges(int critical, int avoid, bool auto, int status)
    {
        Grader2AttackBtn.IsAutoMode = auto;
        try { Assert.Equal(status, Controller().CheckHitStatus(critical, avoid)); }
        finally { Grader2AttackBtn.IsAutoMode = false; }
    }

    [Theory]
    [InlineData(G.PERFECT, G.PERFECT, 0.0f)]
    [InlineData(G.PERFECT, G.GREAT, 0.2f)]
    [InlineData(G.GREAT, G.GREAT, 0.4f)]
    [InlineData(G.NICE, G.PERFECT, 0.4f)]
    [InlineData(G.PERFECT, G.NICE, 1.0f)]
    [InlineData(G.MISS, G.PERFECT, 1.0f)]
    public void AvoidPenaltyFollowsCatchAndReleaseGrades(G catchGrade, G releaseGrade, float penalty)
    {
        Assert.Equal(penalty, Controller().CheckAvoidPenalty(catchGrade, releaseGrade));
    }
}
