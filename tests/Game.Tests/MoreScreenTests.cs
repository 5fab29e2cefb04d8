using UnityEngine;
using Xunit;

/// <summary>
/// Achievements, the start's notice, the battle's pause panel, the gun and revive offers, the level
/// gift and the claim of a prize sent by post.
/// </summary>
public class MoreScreenTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void TheEndlessAchievementsShowEachTasksProgressAndReward()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.PlayStory(player, 1);
        Click(player, "MainMenu/Container/btn_athletics", 10);
        // The first athletics click asks for a name. It is confirmed, then clicked again to reach
        // the mode select.
        Click(player, "ChangeName/btnYes", 10);
        Click(player, "MainMenu/Container/btn_athletics", 10);
        Click(player, "ChallengeModeSelect/btnEndless", 10);
        Click(player, "Endless/btnAchieve", 10);
        const string row = "Achievement/TaskScroll/Grids/Task";
        // Task rows are numbered from 0. A task at 0 progress shows no claim button.
        Assert.Equal("无尽模式得分达到1000", Label(row + "0/lblDes"));
        Assert.Equal("0/1000", Label(row + "0/lblProgress"));
        Assert.Equal("钻石*20", Label(row + "1/RewardOne/lblRewardOne"));
        Assert.Null(Find(row + "0/btnGet"));
        Click(player, "Achievement/btnClose", 2);
        Assert.Null(Find("Achievement"));
        Click(player, "Endless/Top/return", 10);
        Click(player, "ChallengeModeSelect/Top/return", 10);
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    [Fact]
    public void TheNoticeShowsAtTheStartOnceItsLevelIsWon()
    {
        string data = GameRun.NewDataFolder();
        var player = GameRun.ToMainMenu(data);
        // Winning story level 2 is what brings up the notice on the next start.
        GameRun.PlayStory(player, 2);
        player.Quit();

        // The start waits on the notice: the start prompt only takes a tap once it is closed.
        player = GameRun.ToMainMenu(data);
        // No main menu yet, because the notice is in front of it.
        Assert.Null(Find("MainMenu"));
        Assert.Equal("欢迎来到战场！活动期间每日登录领取奖励。", Label("GameNotice/Scroll View/lblContent"));
        Click(player, "GameNotice/btnClose", 10);
        // 30 frames let the main menu load after the prompt.
        Click(player, "Warning/btn_enter/Enter", 30);
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    [Fact]
    public void ThePausePanelStopsTheBattleSwitchesAutoFireOnAndQuitsToTheHall()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.TapGuide(player, "btn_story");
        GameRun.TapGuide(player, "btnStart");
        // The two taps on the story background pass its dialogue before the battle.
        Click(player, "Story/sprBg");
        Click(player, "Story/sprBg", 30);
        Click(player, "Battle/btn_setting", 2);
        Assert.Equal("1-1 城郊", Label("Setting/Container/lbl_level"));
        // Time.time standing still over 10 frames shows the battle is paused while the panel is
        // open.
        float time = Time.time;
        player.Frames(10);
        Assert.Equal(time, Time.time);
        // The guide has switched auto-fire off; the panel's switch turns it on.
        Assert.NotNull(Find("Battle/RockerFire"));
        Click(player, "Setting/Container/switch3", 1);
        Assert.Null(Find("Battle/RockerFire"));
        // The sensitivity's minus stops at 0, the slider's end.
        for (int i = 0; i < 80; i++) Click(player, "Setting/Container/slider/minus", 0);
        Assert.Equal(0f, CVar.GetSafeCvar(GameSet.SetSensitivity, 71f).Floating);
        Click(player, "Setting/Container/btn_continue", 2);
        Assert.True(Time.time > time);

        Click(player, "Battle/btn_setting", 2);
        Click(player, "Setting/Container/btn_quit", 30);
        // Quitting loads the Main scene, which opens on the level screen.
        Assert.Equal("Main", EngineHost.CurrentScene);
        Click(player, "Level/Top/return", 10);
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    [Fact]
    public void AHurtHeroIsOfferedTheLevelsGunAndFightsOnWithIt()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.PlayStory(player, 1);
        Click(player, "MainMenu/Container/btn_story", 10);
        Assert.Equal("1-2 街区", Label("Level/ChapterMap/lblChapterName"));
        Click(player, "StoryCommon/btnStart", 5);
        Click(player, "Story/sprBg", 30);
        // The first hit that leaves the hero under 90% of his health pauses on 1-2's gun.
        for (int i = 0; i < 30 && Find("PushGun") == null; i++) player.Frames(10);
        float time = Time.time;
        player.Frames(5);
        // The offer pauses the battle the same way the settings panel does.
        Assert.Equal(time, Time.time);
        Click(player, "PushGun/blackbg/clickUse", 5);
        Assert.Null(Find("PushGun"));
        // Using the offer puts gun 1201 in the hero's hand.
        Assert.Equal(1201, LevelSys.Instance.GetHero().WeaponComponent.GetCurrentWeapon().WeaponID);
        Assert.True(Time.time > time);

        // Not firing, the hero falls (at half health the guide points at the cure, which only delays
        // it): the revive offer is a screen under the UI root like the others.
        for (int i = 0; i < 60 && Find("Guide/bg/btn_props2") == null; i++) player.Frames(10);
        GameRun.TapGuide(player, "btn_props2");
        // The wait is capped at 600 frames.
        for (int i = 0; i < 60 && Find("ClearanceFail") == null; i++) player.Frames(10);
        Assert.Equal("X10", Label("ClearanceFail/btns/relive/num"));
        // 150 frames let the fail screen's exit finish before the clearance screen is used.
        Click(player, "ClearanceFail/btns/exit", 150);
        Click(player, "LevelClearance/fail/btns/exit", 30);
        Click(player, "Level/Top/return", 10);
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    [Fact]
    public void TheLevelGiftDrawsOneOfItsPrizesOnce()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/LevelGift/levelAction", 10);
        Assert.Equal("通关即可抽取礼包", Label("LevelAction/LuckyDraw/actionDes"));
        Assert.Equal("2000", Label("LevelAction/LuckyDraw/item/item1/content"));
        int gold = CurrencyMgr.Instance.Gold, diamond = CurrencyMgr.Instance.Diamond;
        // Both currencies are recorded so the prize can be checked whichever one is drawn.
        Click(player, "LevelAction/LuckyDraw/StartDraw", 10);

        string prize = Label("Award/Grid/item(Clone)/content");
        Assert.Contains(prize, new[] { "黄金*2000", "钻石*10", "夺宝徽章*1" });
        // Only a gold or diamond prize changes that currency. The badge changes neither.
        Assert.Equal(prize == "黄金*2000" ? gold + 2000 : gold, CurrencyMgr.Instance.Gold);
        Assert.Equal(prize == "钻石*10" ? diamond + 10 : diamond, CurrencyMgr.Instance.Diamond);
        Assert.Null(Find("LevelAction"));
        Click(player, "Award/btnClose", 5);
        // The gift's entry leaves the menu once drawn, so it can be drawn only once.
        Assert.Null(Find("MainMenu/LevelGift/levelAction"));
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    [Fact]
    public void APrizeSentByPostIsClaimedWithAPhoneNumber()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/GiftGrid/btnActive", 10);
        // The '#n' suffix picks among clones that share a name.
        Click(player, "Active/tagScrollView/tagGrid/TagItem(Clone)#2", 10);
        const string row = "ActiveOnlineRewardInfo/rightContent/scrollView/Grid/ActiveTaskItem(Clone)#4/";
        Assert.Equal("话费卡*1", Label(row + "Grid/AwardItem/content"));
        Click(player, row + "btnCanGet", 10);
        Assert.Equal("领取奖励", Label("UploadPhone/lblTitle"));
        // Run returns empty text when the typing landed.
        Assert.Equal("", GameRun.Run(player, "type " + Root + "UploadPhone/Input 13800138000"));
        // The number is sent two seconds after the check tip.
        Click(player, "UploadPhone/Commite", 80);
        Assert.Equal("领取成功", Label("Tip/show/Label"));
        Assert.Null(Find("UploadPhone"));
        // The row's claim button gives way to its finished one.
        Assert.NotNull(Find(row + "btnFinish"));
        Click(player, "Active/windowTop/return", 10);
        Assert.NotNull(Find("MainMenu"));
        player.Quit();
    }

    /// <summary>
    /// Defaults to no frames, so each caller passes the wait its screen needs.
    /// </summary>
    static void Click(PlayerHost.Player player, string path, int frames = 0)
    {
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
        player.Frames(frames);
    }

    static GameObject Find(string path)
    {
        return PlayerHost.Player.Find(Root + path);
    }

    static string Label(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }
}
