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
        Click(player, "MainMenu/Container/btn_story");
        player.Frames(10);
        Assert.Equal("1-1 城郊", Label("Level/ChapterMap/lblChapterName"));

        // Start, then tap through the two lines of the level's dialogue into the battle.
        Click(player, "StoryCommon/btnStart");
        player.Frames(5);
        Click(player, "Story/sprBg");
        Click(player, "Story/sprBg");
        player.Frames(30);
        Assert.Equal("scene_suburb", EngineHost.CurrentScene);
        Agent hero = LevelSys.Instance.GetHero();
        Assert.Equal(1101, hero.WeaponComponent.GetCurrentWeapon().WeaponID);
        Assert.NotNull(PlayerHost.Player.Find(Root + "Battle/RockerMove"));

        // Auto fire (on by default) fires at the soldiers in the line of fire until the level is won.
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "Battle/sprMissionSuccess") == null; i++) player.Frames(10);
        Assert.Empty(LevelSys.Instance.GetAllAliveNPC());
        Assert.True(hero.IsAlive);
        Assert.True(hero.WeaponComponent.GetCurrentWeapon().ClipAmmo < hero.WeaponComponent.GetCurrentWeapon().MaxAmmoInClip);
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

        // A restart reads the gold and the drop back from the saves.
        player = GameRun.ToMainMenu(data);
        Assert.Equal("20300", Label("MainMenu/top/Sprite/spr_gold/gold"));
        Assert.Equal(drop == "强化芯片*2" ? 2 : 0, ItemMgr.Instance.GetItemNum(5001));

        // 1-2's soldiers stand off the line of fire: the swipe stick turns the view to each.
        GameRun.PlayStory(player, 1);
        Assert.True(LevelPatternMgr.Instance.GetStarBylevelID(110102) > 0);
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
