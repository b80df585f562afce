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

    /// <summary>Gives every unset inspector field of c an object of its type, as the level would.</summary>
    static void Wire(Component c, int depth)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                object v = f.GetValue(c);
                if (v is UnityEngine.Object o ? o : v != null) continue;
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
                else if (IsComponent(f.FieldType)) f.SetValue(c, made.TryGetValue(f.FieldType, out Component one) ? one : made[f.FieldType] = Make(c, f.Name, f.FieldType, depth));
                else if (f.FieldType.IsArray && IsComponent(f.FieldType.GetElementType()))
                {
                    var a = Array.CreateInstance(f.FieldType.GetElementType(), 3);
                    for (int i = 0; i < 3; i++) a.SetValue(Make(c, f.Name + i, f.FieldType.GetElementType(), depth), i);
                    f.SetValue(c, a);
                }
            }
    }

    static bool IsComponent(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform);

    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static Component Make(Component parent, string name, Type type, int depth)
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        Component c = go.AddComponent(type);
        if (depth > 0) Wire(c, depth - 1);
        go.SetActive(true);
        return c;
    }

    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, All).GetValue(o);

    [Fact]
    public void OneMissionRunsFromStartMissionToEndMission16()
    {
        var log = new List<string>();
        Application.RegisterLogCallback((m, s, t) => log.Add(t + ": " + m + "\n" + s));
        try { RunMission(); }
        finally { System.IO.File.WriteAllText("/tmp/art-h17/log.txt", BattleController.battleState + "\n" + string.Join("\n", log)); }
    }

    void RunMission()
    {
        BootTitle();
        var com = MissionTests.MissionData(1001);
        com.gameObject.AddComponent<MonsterParamConverter>();
        var party = com.PartyMember.Where(k => k != null).Select(k => k.KaijuId).ToList();
        Assert.Equal(1, MissionTests.StartMission(com, party));

        new GameObject("View(defaultLayer)");
        new GameObject("GUIforBattle");
        var root = new GameObject("Controller");
        root.SetActive(false);
        root.transform.parent = GameObject.Find("assetbundleDownloader").transform.Find("UI Root");
        var battle = root.AddComponent<BattleController>();
        made.Clear();
        made[typeof(BattleController)] = battle;
        Wire(battle, 3);
        foreach (Type t in new[] { typeof(SkillManager), typeof(BattleShaker) })
            if (!made.ContainsKey(t)) Wire(made[t] = Make(battle, t.Name, t, 2), 2);
        ((MissionClearAnimation)made[typeof(MissionClearAnimation)]).MissionClearBGRoot.TableMaterial = new Material[0];
        Get<GameObject>(battle, "backGround").AddComponent<UITexture>();
        root.SetActive(true);
        EngineLoop.RunUntil(() => BattleController.battleState == BattleController.BATTLE_STATE.CLEAR_MISSION, 8000);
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
