using System;
using UnityEngine;
using Xunit;

public class ChallengeModeTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void AnEndlessRunCountsWavesAndScoreAndSavesItsRecord()
    {
        var player = ToChallengeModes();
        Click(player, "ChallengeModeSelect/btnEndless");
        player.Frames(10);
        Assert.Equal("0", Label("Endless/show/highest/score"));
        Click(player, "StoryCommon/btnStart");
        player.Frames(30);
        Assert.Equal("scene_endless", EngineHost.CurrentScene);

        // Wave 1 (two soldiers) falls to the fire button; six seconds later wave 2 comes.
        Click(player, "Battle/view_option");
        Assert.Equal("", GameRun.Run(player, "press " + Root + "Battle/RockerFire"));
        for (int i = 0; i < 30 && Label("Battle/OtherEffect/waveBG/wave") == "1"; i++) player.Frames(10);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        Assert.Equal("2", Label("Battle/OtherEffect/waveBG/wave"));
        Assert.Equal("250", Label("Battle/OtherEffect/score/Label"));
        Assert.Equal("250", Label("Battle/OtherEffect/highest_score/Label"));

        // Without fire the hero falls to wave 2; the run ends with its score, saved and uploaded.
        for (int i = 0; i < 150 && LevelSys.Instance.GetHero().IsAlive; i++) player.Frames(30);
        player.Frames(60);
        Assert.Equal("本次积分：250", Label("LevelClearance/success/endless/score"));
        Assert.Equal("250", Saved(GoodsFactory.Types.TFire_Max_Score));
        Assert.Equal("1", Saved(GoodsFactory.Types.TFire_Max_Wave));
        Click(player, "LevelClearance/success/btns/exit");
        player.Frames(30);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal("250", Label("Endless/show/highest/score"));
        BackToHall(player, "Endless/Top/return");
    }

    [Fact]
    public void ABossChallengeIsWonAgainstTheBossAndItsCalledSoldiers()
    {
        // 1-3 unlocks the bosses.
        var player = ToChallengeModes(3);
        Click(player, "ChallengeModeSelect/btnBoss");
        player.Frames(10);
        // The mech opens on Sunday, Monday, Wednesday and Friday, the scorpion on the other days.
        int day = (int)DateTime.Now.DayOfWeek;
        bool mech = day == 0 || day % 2 == 1;
        string item = "BossChallenge/Grids/BossItem" + (mech ? "0" : "1");
        Click(player, item);
        Assert.Equal(mech ? "机甲巨兽" : "钢铁毒蝎", Label(item + "/lblName"));
        Assert.Equal("3", Label("BossChallenge/lblRemainTimes"));
        Click(player, "StoryCommon/btnStart");
        player.Frames(30);
        Assert.Equal("scene_boss", EngineHost.CurrentScene);
        int bossLevel = mech ? 180101 : 180201;
        Assert.Equal(bossLevel, LevelSys.Instance.GetCurLevelID());

        // Fire brings the boss down; meanwhile its skills (skill graphs chosen by its skill AI graph)
        // call soldiers to its side.
        Assert.True(BeatBoss(player));

        // The reward: the level's gold and experience and one of the boss's drops; one attempt is
        // used and the next fight is a level harder.
        player.Frames(150);
        Assert.Equal("挑战成功", Label("LevelClearance/success/title/level"));
        Assert.Equal("X200", Label("LevelClearance/success/rewardcontainer/reward/item1/num"));
        Assert.Contains(Label("LevelClearance/success/rewardcontainer/ScrollView/dropitem/itemReward1/Label"), new[] { "火箭筒碎片*2", "强化芯片*3" });
        var record = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData).GetLocalData(bossLevel);
        Assert.Equal(2, (int)record.Times);
        Assert.Equal(2, (int)record.Difficulty);
        Click(player, "LevelClearance/success/btns/exit");
        player.Frames(30);
        Assert.Equal("Main", EngineHost.CurrentScene);

        // A second win: the screen opens on difficulty 3 with its power, and its fight starts.
        Click(player, item);
        Click(player, "StoryCommon/btnStart");
        player.Frames(30);
        BeatBoss(player);
        player.Frames(150);
        Click(player, "LevelClearance/success/btns/exit");
        player.Frames(30);
        // The screen reopens on its first boss, the mech; the boss of the day is chosen again.
        Click(player, item);
        Assert.Equal(mech ? "1100" : "1200", Label("BossChallenge/lblHonor"));
        Assert.Equal("1", Label("BossChallenge/lblRemainTimes"));
        Click(player, "StoryCommon/btnStart");
        player.Frames(30);
        Assert.Equal(3, (int)record.Difficulty);
        Assert.NotNull(BattleMgr.Ins.GetBoss());

        // The boss calls its next soldier only when its call skill's 15 s cooldown is over.
        for (int i = 0; i < 30 && LevelSys.Instance.GetAllAliveNPC().Count < 2; i++) player.Frames(10);
        player.Frames(360);
        Assert.Equal(2, LevelSys.Instance.GetAllAliveNPC().Count);

        // A loss: without fire the hero falls, the revive is declined, and the fight is one level easier.
        for (int i = 0; i < 200 && LevelSys.Instance.GetHero().IsAlive; i++) player.Frames(30);
        player.Frames(90);
        Click(player, "ClearanceFail/btns/exit");
        player.Frames(30);
        Assert.Equal(2, (int)record.Difficulty);
        player.Quit();
    }

    /// <summary>Holds fire, reloading when the clip runs dry, until the boss falls; whether it called soldiers.</summary>
    static bool BeatBoss(PlayerHost.Player player)
    {
        Click(player, "Battle/view_option");
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        bool called = false;
        for (int i = 0; i < 150 && BattleMgr.Ins.GetBoss() != null; i++)
        {
            player.Frames(10);
            called |= LevelSys.Instance.GetAllAliveNPC().Count > 1;
            if (LevelSys.Instance.GetHero().WeaponComponent.GetCurrentWeapon().ClipAmmo == 0) Click(player, "Battle/inputpanel/btn_reload");
        }
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        Assert.Null(BattleMgr.Ins.GetBoss());
        return called;
    }

    /// <summary>
    /// A new game wins 1-1 (which opens the challenge modes) and the story levels after it up to
    /// the given count, then taps the challenge button: a new player first takes a name, and the
    /// next tap opens the mode screen.
    /// </summary>
    internal static PlayerHost.Player ToChallengeModes(int storyLevels = 1)
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.PlayStory(player, 1);
        Assert.Equal("无尽挑战", Label("Award/lblDes"));
        Click(player, "Award/btnClose");
        GameRun.PlayStory(player, storyLevels - 1);

        Click(player, "MainMenu/Container/btn_athletics");
        player.Frames(10);
        Click(player, "ChangeName/btnYes");
        player.Frames(10);
        Click(player, "MainMenu/Container/btn_athletics");
        player.Frames(10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "ChallengeModeSelect/btnEndless"));
        return player;
    }

    /// <summary>The mode's return leads to the challenge modes, whose return leads to the hall.</summary>
    static void BackToHall(PlayerHost.Player player, string modeReturn)
    {
        Click(player, modeReturn);
        player.Frames(10);
        Click(player, "ChallengeModeSelect/Top/return");
        player.Frames(10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu/Container/btn_athletics"));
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

    static string Saved(GoodsFactory.Types type)
    {
        return LocalStorageMgr.Instance.GetLocalData<StorageModel>(type).SaveValue;
    }
}
