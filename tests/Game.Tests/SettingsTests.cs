using Xunit;

public class SettingsTests
{
    const string Panel = "Client/UI Root/SettingPanel";

    [Fact]
    public void AnUnknownGiftCodeIsRefusedWithTheServersMessage()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.Run(player, "click Client/UI Root/MainMenu/btn_setting");
        player.Frames(5);
        GameRun.Run(player, "click " + Panel + "/main_setting/btn_CDKEY");
        Assert.Equal("", GameRun.Run(player, "type " + Panel + "/Cdkey/Input NO SUCH CODE"));
        GameRun.Run(player, "click " + Panel + "/Cdkey/btnYes");
        player.Frames(10);

        Assert.Equal("兑换码无效", GameRun.Get<UILabel>("Client/UI Root/Tip/show/Label").text);
        Assert.Equal(1000, CurrencyMgr.Instance.Diamond);
        player.Quit();
    }
}
