using Xunit;

/// <summary>The start: the Player's title level registers the device, logs in and caches the download lists.</summary>
public class StartTests : GameFixture
{
    [Fact]
    public void TheTitleRegistersLogsInAndLoadsTheDownloadLists()
    {
        int devices = Server.State.Devices.Count;
        GameApi api = BootTitle();

        Assert.True(api.userData.IsLogin);
        Assert.True(Device.IsRegistered);
        Assert.Equal(devices + 1, Server.State.Devices.Count);
        Assert.True(Cache.IsPrepared("download_masters_master", "download_list_2_master"));
        Assert.NotEmpty(Cache.GetMaster<Ixvorio.GProject.Client.Models.DownloadList2Master>("download_list_2_master"));
        long userId = api.userData.User.UserId;

        // A second start on the same data folder logs in with the stored device.
        UnityEngine.EngineLoop.Clear();
        api = BootTitle();

        Assert.Equal(userId, api.userData.User.UserId);
        Assert.Equal(devices + 1, Server.State.Devices.Count);
        Assert.True(Cache.IsPrepared("download_masters_master", "download_list_2_master"));
    }
}
