using System.Collections;
using UnityEngine;
using Xunit;

public class StartTests
{
    const string Menu = "Client/UI Root/MainMenu";

    [Fact]
    public void FirstStartOpensTheMainMenuWithTheStartingAccount()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());

        Assert.NotNull(HallSys.Instance.GetUIMainMenu());
        Assert.Equal("20000", GameRun.Get<UILabel>(Menu + "/top/Sprite/spr_gold/gold").text);
        Assert.Equal("1000", GameRun.Get<UILabel>(Menu + "/top/Sprite/spr_diamond/diamond").text);
        player.Quit();
    }

    [Fact]
    public void SecondStartKeepsTheSavedValuesWithoutGrantingAgain()
    {
        string data = GameRun.NewDataFolder();
        var player = GameRun.ToMainMenu(data);
        // Spending 500 leaves 19500. The second start must show that instead of granting the
        // starting 20000 again.
        Assert.True(CurrencyMgr.Instance.UseGold(500));
        player.Quit();

        player = GameRun.ToMainMenu(data);
        Assert.Equal("19500", GameRun.Get<UILabel>(Menu + "/top/Sprite/spr_gold/gold").text);
        Assert.Equal("1000", GameRun.Get<UILabel>(Menu + "/top/Sprite/spr_diamond/diamond").text);
        player.Quit();
    }

    [Fact]
    public void TheHealthNoticeGivesWayAfterItsTimer()
    {
        GameRun.Restart();
        var player = new PlayerHost.Player(GameRun.NewDataFolder());
        player.Start();
        // At 120 frames the background is still hidden. By 180 the timer has shown it.
        player.Frames(120);
        GameObject background = GameRun.Get<Transform>("Client/UI Root/Warning").Find("beijing2").gameObject;
        Assert.False(background.activeSelf);

        player.Frames(60);
        Assert.True(background.activeSelf);
        player.Quit();
    }

    [Fact]
    public void ScreensStackWithTheGapAndRestackWhenTheLowerCloses()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        var warning = GameRun.Get<UIPanel>("Client/UI Root/Warning");
        var guide = GameRun.Get<UIPanel>("Client/UI Root/Guide");
        var menu = GameRun.Get<UIPanel>(Menu);
        var top = GameRun.Get<UIPanel>(Menu + "/top");
        // Screens sit 10 apart, and the menu's top panel sits 2 above the menu: 1, 11, 21, 23.
        Assert.Equal(new[] { 1, 11, 21, 23 }, new[] { warning.depth, guide.depth, menu.depth, top.depth });

        UIManager.Instance.CloseUI(warning.GetComponent<UIBase>());
        // Closing the lowest screen moves each one down a slot: guide 11→1, menu 21→11, top 23→13.
        Assert.Equal(new[] { 1, 11, 13 }, new[] { guide.depth, menu.depth, top.depth });
        player.Quit();
    }

    [Fact]
    public void CoroutinesNoLongerStartOnceTheClientIsGone()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Assert.NotNull(Client.StartMonoCoroutine(Idle()));

        player.Quit();
        // With the client gone, StartMonoCoroutine returns null instead of starting.
        Assert.Null(Client.StartMonoCoroutine(Idle()));
    }

    static IEnumerator Idle()
    {
        yield return null;
    }
}
