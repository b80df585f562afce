using System.IO;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using UnityEngine;
using Xunit;

public class ApiTests : GameFixture
{
    [Fact]
    public void CacheFetchesATableThroughGetProtoAndFetchesAgainWhenItsRevIsOld()
    {
        NewGameApi();
        RunCoroutine(Cache.LoadDownloadMastersMaster(null, null));
        Cache.LoadMaster<KaijuMaster>("kaiju_master", null);
        Assert.True(EngineLoop.RunUntil(() => Cache.IsPrepared("kaiju_master"), 600));
        Assert.Equal(Server.Masters.Tables["kaiju_master"].Length, Cache.GetMaster<KaijuMaster>("kaiju_master").Length);
        string file = Path.Combine(Application.temporaryCachePath, "tables", "kaiju_master.protobuf");
        Assert.True(File.Exists(file));
        Assert.Equal("1", File.ReadAllText(file + ".rev").Trim());

        // The server raises the table's version: the next check of the version list drops the old copy,
        // and the next load fetches the table again and records the new rev.
        Server.Masters.Get<DownloadMastersMaster>("download_masters_master").Single(m => m.MasterName == "kaiju_master").Version = 2;
        // The last-check field is private and static; clearing it makes the next
        // LoadDownloadMastersMaster read the version list again, as the fixture does for a new
        // world.
        typeof(Cache).GetField("LastDownloadMastersMasterLoaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        RunCoroutine(Cache.LoadDownloadMastersMaster(null, null));
        // The raised version made the cached copy stale, so it is gone until the table is loaded
        // again.
        Assert.Null(Cache.GetMaster<KaijuMaster>("kaiju_master"));
        Cache.LoadMaster<KaijuMaster>("kaiju_master", null);
        Assert.True(EngineLoop.RunUntil(() => Cache.IsPrepared("kaiju_master"), 600));
        Assert.Equal("2", File.ReadAllText(file + ".rev").Trim());
    }

    [Fact]
    public void CommunicationManagerGetsTheNewUsersMonstersThroughGameApi()
    {
        BootTitle();
        UserKaijuList list = null;
        SceneManager.ComManager.GetUserKaijuList(x => list = x);
        Assert.True(EngineLoop.RunUntil(() => list != null, 600));
        long userId = SceneManager.ComManager.User.UserId;
        Assert.Equal(Server.State.Users[userId].Kaiju.Count, list.UserKaiju.Length);
        Assert.NotEmpty(list.UserKaiju);
        Assert.All(list.UserKaiju, k => Assert.Equal(userId, k.UserId));
    }

    [Fact]
    public void ACommunicationManagerMadeAfterALevelChangeSetsItsOwnStateAndEndsTheLoadingWithItsCall()
    {
        BootTitle();
        CommunicationManager first = SceneManager.ComManager;
        Application.LoadLevel("p1_monsterTop");
        Run(1);
        Obj("Camera", Obj("UI Root"));
        Run(70);
        CommunicationManager second = SceneManager.ComManager;
        // The title's manager did not survive the level change; the one the new level made is a
        // different object with its own drawParam.
        Assert.True(first == null);
        Assert.NotNull(second.drawParam);

        UserKaijuList list = null;
        second.GetUserKaijuList(x => list = x, true);
        Assert.True(EngineLoop.RunUntil(() => list != null, 600));
        // Right after the answer, loading id 737 is still on; the next assertions require it to go
        // within 60 frames and no other loading to remain.
        Assert.True(SceneManager.sceneController.IsLoading(737));
        Assert.True(EngineLoop.RunUntil(() => !SceneManager.sceneController.IsLoading(737), 60), "the loading overlay stayed on");
        Assert.False(SceneManager.sceneController.IsLoading());
    }
}
