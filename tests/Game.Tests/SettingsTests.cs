using System.Collections.Generic;
using Xunit;

public class SettingsTests
{
    const string Panel = "Client/UI Root/SettingPanel";

    [Fact]
    public void AGiftCodeIsAcceptedOnceAndAnUnknownOneRefusedWithTheServersMessage()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder(), new Dictionary<string, string> { { "GIFT", "1:0:100" } });
        GameRun.Run(player, "click Client/UI Root/MainMenu/btn_setting");
        player.Frames(5);
        GameRun.Run(player, "click " + Panel + "/main_setting/btn_CDKEY");
        Assert.Equal("兑换码无效", Redeem(player, "NO SUCH CODE"));
        // An unknown code leaves the starting 1000 diamonds untouched.
        Assert.Equal(1000, CurrencyMgr.Instance.Diamond);

        // The code given to the server pays its 100 diamonds, once.
        Assert.Equal("兑换成功", Redeem(player, "GIFT"));
        Assert.Equal(1100, CurrencyMgr.Instance.Diamond);
        // A second use of the same code is refused like an unknown one.
        Assert.Equal("兑换码无效", Redeem(player, "GIFT"));
        Assert.Equal(1100, CurrencyMgr.Instance.Diamond);
        player.Quit();
    }

    /// <summary>Types the code into the gift-code box and confirms it; the tip shown.</summary>
    static string Redeem(PlayerHost.Player player, string code)
    {
        // Only the typing is asserted. The result is read from the tip.
        Assert.Equal("", GameRun.Run(player, "type " + Panel + "/Cdkey/Input " + code));
        GameRun.Run(player, "click " + Panel + "/Cdkey/btnYes");
        // 10 frames let the server's answer show its tip.
        player.Frames(10);
        return GameRun.Get<UILabel>("Client/UI Root/Tip/show/Label").text;
    }
}
