using Assets.Scripts.lib;
using Xunit;

public class TitleTests : GameFixture
{
    [Fact]
    public void InitMasterWithTheMaintenanceFlagCallsOnMaint()
    {
        Server.Flags["maint"] = true;
        bool maint = false, failed = false;
        RunCoroutine(Options.LoadInitMaster(() => maint = true, () => failed = true));
        Assert.True(maint);
        Assert.False(failed);
        Assert.True(Options.Is("maint"));

        Server.Flags["maint"] = false;
        maint = false;
        RunCoroutine(Options.LoadInitMaster(() => maint = true, () => failed = true));
        Assert.False(maint);
        Assert.NotNull(Options.InitMaster);
    }
}
