using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class MissionTests : GameFixture
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The first level's roots that SceneManager needs, and a logged-in user.</summary>
    internal static void Boot()
    {
        var dl = new GameObject("assetbundleDownloader");
        new GameObject("UI Root").transform.parent = dl.transform;
        new GameObject("Camera").transform.parent = dl.transform.Find("UI Root");
        new GameObject("sceneManager").AddComponent<SceneManager>();
        LogIn(SceneManager.ComManager.GameApi);
    }

    /// <summary>The mission select's CommunicationDataController carrying a party of the user's first three kaiju and a point.</summary>
    internal static CommunicationDataController MissionData(long pointId)
    {
        typeof(CommunicationDataController).GetField("created", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        var com = new GameObject("CommunicationDataController").AddComponent<CommunicationDataController>();
        UserKaijuList kaiju = null;
        SceneManager.ComManager.GetUserKaijuList(l => kaiju = l);
        Assert.True(EngineLoop.RunUntil(() => com.DataSetId == 3 && kaiju != null, 600), "mission masters");
        com.PartyMember = kaiju.UserKaiju.Take(3).Concat(new UserKaiju[3]).ToArray();
        com.PointMaster = com.PointMasterList.FirstOrDefault(p => p.PointMasterId == pointId) ?? new PointMaster { PointMasterId = pointId };
        return com;
    }

    /// <summary>Scene2_2's own StartMission call, as its OK button makes it; returns the screen's status code.</summary>
    internal static int StartMission(CommunicationDataController com, List<long> kaijuIds)
    {
        var go = new GameObject("Scene2-2");
        go.SetActive(false);
        var scene = go.AddComponent<Scene2_2>();
        typeof(Scene2_2).GetField("comDataCtrl", All).SetValue(scene, com);
        typeof(Scene2_2).GetMethod("StartMission", All).Invoke(scene, new object[] { com.PointMaster.PointMasterId, new List<long>(), new List<long>(), kaijuIds });
        var status = (List<int>)typeof(Scene2_2).GetField("comStatus", All).GetValue(scene);
        Assert.True(EngineLoop.RunUntil(() => status[0] != 0, 600), "StartMission did not answer");
        return status[0];
    }

    static List<long> Party(CommunicationDataController com) => com.PartyMember.Where(k => k != null).Select(k => k.KaijuId).ToList();

    [Fact]
    public void AreaInfoLoadsTheKaijuMasterAsKaiju()
    {
        Boot();
        var go = new GameObject("Scene2-1");
        go.SetActive(false);
        var scene = go.AddComponent<Scene2_1>();
        typeof(Scene2_1).GetMethod("SetUpAreaInfoDialog", All).Invoke(scene, new object[] { 1L });
        Assert.True(EngineLoop.RunUntil(() => Cache.IsPrepared("kaiju_master"), 600));
        Assert.NotEmpty(Cache.GetMaster<KaijuMaster>("kaiju_master"));
    }

    [Theory]
    [InlineData(50, new[] { 20, 10 }, "36")]
    [InlineData(10, new[] { 15 }, "8")]
    [InlineData(5, new int[0], "5")]
    public void PointStaminaCostMultipliesTheEnergyEventRates(int st, int[] rates, string shown)
    {
        var go = new GameObject("point");
        go.SetActive(false);
        var disp = go.AddComponent<PointDisp>();
        var label = new GameObject("st").AddComponent<UILabel>();
        typeof(PointDisp).GetField("stNumlabel", All).SetValue(disp, label);
        typeof(PointDisp).GetField("nameLabel", All).SetValue(disp, new GameObject("name").AddComponent<UILabel>());
        typeof(PointDisp).GetField("pointStatus", All).SetValue(disp, new[] { new GameObject("a"), new GameObject("b") });
        typeof(PointDisp).GetField("eventObj", All).SetValue(disp, new GameObject("event"));
        disp.beginnerEventObj = new GameObject("beginner");
        disp.eventLabel = new GameObject("eventLabel").AddComponent<UILabel>();
        var events = rates.Select(r => new PointEventMaster { EventType = 1, Param = r }).ToArray();
        disp.SetData(new PointMaster { St = st, Name = "p" }, events, false, null);
        Assert.Equal(shown, label.text);
    }

    [Fact]
    public void StartMissionSetsUpTheWavesOfThePoint()
    {
        Boot();
        var com = MissionData(1001);
        Assert.Equal(1, StartMission(com, Party(com)));
        Assert.Equal(2, com.numWaveMax);
        Assert.Equal(1, com.enemyMainMembers[0].enemyMaster.EnemyMasterId);
        Assert.Equal(2, com.enemyMainMembers[3].enemyMaster.EnemyMasterId);
        Assert.Null(com.enemyMainMembers[1]);
        Assert.All(com.enemySubMembers, Assert.Null);
        Assert.Equal(30, com.missionPrizeInfo.getKaijuExp);
    }

    [Theory]
    [InlineData(9999, 30, -14)]
    [InlineData(1001, 0, -15)]
    [InlineData(1001, 30, -13)]
    [InlineData(1001, 30, -16)]
    public void StartMissionRefusalsBecomeTheScreensCodes(long point, int st, int code)
    {
        Boot();
        var com = MissionData(point);
        SceneManager.ComManager.User.UserStatus.St = st;
        Server.State.Users[SceneManager.ComManager.User.UserId].User.UserStatus.St = st;
        var ids = code == -13 ? new List<long>() : code == -16 ? new List<long> { 424242 } : Party(com);
        Assert.Equal(code, StartMission(com, ids));
    }

    [Fact]
    public void EndMission16GrantsOnceForOneNonce()
    {
        Boot();
        var api = SceneManager.ComManager.GameApi;
        var com = MissionData(1001);
        var party = Party(com);
        StartMission(com, party);
        Answer<ResultMassage>((ok, ng) => api.ConfirmMission(ok, ng));
        var player = Server.State.Users[SceneManager.ComManager.User.UserId];
        Assert.Equal(25, player.User.UserStatus.St);
        EndMissionResult first = Answer<EndMissionResult>((ok, ng) => api.EndMission16(true, party, "0,0,0", false, 40, 0, 77, ok, ng));
        long exp = player.Kaiju[0].Exp, items = player.Items.Values.Sum();
        EndMissionResult again = Answer<EndMissionResult>((ok, ng) => api.EndMission16(true, party, "0,0,0", false, 40, 0, 77, ok, ng));
        Assert.Equal(30, exp);
        Assert.Equal(3, first.resMission["rewardGroupMasterId"]);
        Assert.Equal(first.resMission, again.resMission);
        Assert.Equal(exp, player.Kaiju[0].Exp);
        Assert.Equal(items, player.Items.Values.Sum());
        Assert.Equal("confirm mission not start mission", Refusal<ResultMassage>((ok, ng) => api.ConfirmMission(ok, ng)).ErrorMessage);
    }
}
