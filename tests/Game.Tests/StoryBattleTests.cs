using UnityEngine;
using Xunit;

public class StoryBattleTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void TheFirstStoryLevelIsWonByAutoFireAndSavedAndTheSecondByTurning()
    {
        string data = GameRun.NewDataFolder();
        var player = GameRun.ToMainMenu(data);
        // A new account meets the guide: its finger beside the story button on its mask.
        Assert.NotNull(PlayerHost.Player.Find(Root + "Guide/bg/fingersClick"));
        GameRun.TapGuide(player, "btn_story");
        player.Frames(5);
        Assert.Equal("1-1 城郊", Label("Level/ChapterMap/lblChapterName"));

        // Start, then tap through the two lines of the level's dialogue into the battle.
        GameRun.TapGuide(player, "btnStart");
        Click(player, "Story/sprBg");
        Click(player, "Story/sprBg");
        player.Frames(30);
        Assert.Equal("scene_suburb", EngineHost.CurrentScene);
        Agent hero = LevelSys.Instance.GetHero();
        Assert.Equal(1101, hero.WeaponComponent.GetCurrentWeapon().WeaponID);
        Assert.NotNull(PlayerHost.Player.Find(Root + "Battle/RockerMove"));

        // The guide has switched auto-fire off; after a pause its arrow points at the fire button,
        // and the first kill with it ends the guide.
        for (int i = 0; i < 60 && PlayerHost.Player.Find(Root + "Battle/ef_dianji_kaihuo") == null; i++) player.Frames(1);
        Assert.Equal("", GameRun.Run(player, "press " + Root + "Battle/RockerFire"));
        for (int i = 0; i < 200 && PlayerHost.Player.Find(Root + "Battle/ef_dianji_kaihuo") != null; i++) player.Frames(1);
        Assert.Equal("", GameRun.Run(player, "press " + Root + "Battle/RockerFire up"));
        Assert.Equal(2, LevelSys.Instance.GetAllAliveNPC().Count);

        // The switch turns auto-fire on: it fires at the soldiers in the line of fire until the level
        // is won.
        Click(player, "Battle/view_option");
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "Battle/sprMissionSuccess") == null; i++) player.Frames(10);
        Assert.Empty(LevelSys.Instance.GetAllAliveNPC());
        Assert.True(hero.IsAlive);
        Assert.Equal("目标完成", Label("Battle/TargetPanel/finish/lblDes"));

        // The clearance: three stars, the level's gold and experience and one of two drops, all saved.
        player.Frames(120);
        Assert.Equal("X200", Label("LevelClearance/success/rewardcontainer/reward/item1/num"));
        Assert.Equal("X50", Label("LevelClearance/success/rewardcontainer/reward/item2/num"));
        for (int i = 1; i <= 3; i++) Assert.NotNull(PlayerHost.Player.Find(Root + "LevelClearance/success/task/item" + i + "/state1"));
        string drop = Label("LevelClearance/success/rewardcontainer/ScrollView/dropitem/itemReward1/Label");
        Assert.Contains(drop, new[] { "强化芯片*2", "M4A1碎片*1" });
        Assert.Equal(3, LevelPatternMgr.Instance.GetStarBylevelID(110101));

        // Back in the hall the chapter screen shows the stars; its return leads to the main menu.
        Click(player, "LevelClearance/success/btns/exit");
        player.Frames(30);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal("3/15", Label("Level/ChapterMap/bottom/BoxReward/lblNum"));
        Click(player, "Level/Top/return");
        player.Frames(10);
        Assert.Equal("20300", Label("MainMenu/top/Sprite/spr_gold/gold"));
        player.Quit();

        // A restart reads the gold, the drop and the guide's last step (2, the fire button's) back
        // from the saves; the guide, finished, only points at the story button.
        player = GameRun.ToMainMenu(data);
        Assert.Equal("20300", Label("MainMenu/top/Sprite/spr_gold/gold"));
        Assert.Equal(drop == "强化芯片*2" ? 2 : 0, ItemMgr.Instance.GetItemNum(5001));
        Assert.Equal(2, GuideRecordMgr.Instance.getGuideStep());
        Assert.Null(PlayerHost.Player.Find(Root + "Guide/bg"));
        Assert.NotNull(PlayerHost.Player.Find(Root + "Guide/fingersClick"));

        // 1-2's soldiers stand off the line of fire: the swipe stick turns the view to each.
        GameRun.PlayStory(player, 1);
        Assert.True(LevelPatternMgr.Instance.GetStarBylevelID(110102) > 0);
        player.Quit();
    }

    [Fact]
    public void TheFireButtonHeldThroughTheWinStopsFiringWhenTheBattleScreenCloses()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.TapGuide(player, "btn_story");
        player.Frames(5);
        GameRun.TapGuide(player, "btnStart");
        Click(player, "Story/sprBg");
        Click(player, "Story/sprBg");
        player.Frames(30);

        // The finger stays on the fire button through the win until the battle screen closes.
        for (int i = 0; i < 60 && PlayerHost.Player.Find(Root + "Battle/ef_dianji_kaihuo") == null; i++) player.Frames(1);
        Assert.Equal("", GameRun.Run(player, "press " + Root + "Battle/RockerFire"));
        for (int i = 0; i < 100 && PlayerHost.Player.Find(Root + "Battle") != null; i++) player.Frames(5);
        Assert.Null(PlayerHost.Player.Find(Root + "Battle"));
        Assert.Empty(LevelSys.Instance.GetAllAliveNPC());
        WeaponBase gun = LevelSys.Instance.GetHero().WeaponComponent.GetCurrentWeapon();
        int clip = gun.ClipAmmo;
        player.Frames(30);
        Assert.Equal(clip, gun.ClipAmmo);
        player.Quit();
    }

    static void Click(PlayerHost.Player player, string path)
    {
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
    }

    static string Label(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }
}
