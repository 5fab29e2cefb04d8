using System.Linq;
using UnityEngine;
using Xunit;

public class PvpTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void ARankedMatchAgainstTheServersRobotsEndsWithItsScoreInTheRank()
    {
        var player = ToVersusModes(GameRun.NewDataFolder());
        Assert.Equal("积分:0", Label("PVPSelectMode/lblPVPScore"));
        Click(player, "PVPSelectMode/btnPvp");
        player.Frames(30);
        Assert.Equal("青铜", Label("ECSInfo/RightTop/lblScoreName"));

        // Matching shows the player, then the nine robots of the server's match one by one.
        Click(player, "StoryCommon/btnStart");
        player.Frames(10);
        Assert.Equal("老兵", Label("Matching/Grid/item1/lbl_name"));
        Agent hero = Battle(player);
        Assert.Equal(TeamType.Good, hero.Team);

        // The first match's sniper: a press of the fire stick raises its scope, the lift fires.
        Click(player, "Battle/inputpanel/btn_change");
        player.Frames(10);
        Assert.Equal("狙击枪", Label("Battle/weapon/weaponBG/lbl_gun_name"));
        int clip = hero.WeaponComponent.GetCurrentWeapon().ClipAmmo;
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        player.Frames(10);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        player.Frames(5);
        Assert.Equal(clip - 1, hero.WeaponComponent.GetCurrentWeapon().ClipAmmo);
        Click(player, "Battle/inputpanel/btn_change");
        player.Frames(10);
        Assert.Equal(4, GameZone.Instance.Enemies.Count(a => a.Team == TeamType.Good && a.GetComponent<ComponentRobot>() != null));
        Assert.Equal(5, GameZone.Instance.Enemies.Count(a => a.Team == TeamType.Bad && a.GetComponent<ComponentRobot>() != null));
        Assert.True(Fight(player, hero));

        // The result: the side that reached 30 kills wins; the points come from the server.
        int police = int.Parse(Label("PVPClearance/lblPoliceKill")), bandit = int.Parse(Label("PVPClearance/lblBanditKill"));
        Assert.Equal(30, System.Math.Max(police, bandit));
        Assert.Equal(police > bandit, PlayerHost.Player.Find(Root + "PVPClearance/sprSuccess") != null);
        Assert.Equal("老兵", Label("PVPClearance/Team/Grid/item1/lblNickName"));
        int total = MatchDataMgr.Instance.saveMatchData.Score;
        Assert.StartsWith("积分   " + total + "(", Label("PVPClearance/lblScore"));

        // Back in the hall the PVP screen and its rank show the uploaded score and grade.
        Click(player, "PVPClearance/btnReturn");
        player.Frames(60);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal(total.ToString(), Label("ECSInfo/RightTop/Score/lblNum"));
        Assert.Equal("1", Label("ECSInfo/Achievement/lblBattleNum"));
        Click(player, "ECSInfo/btnRank");
        player.Frames(10);
        Assert.Equal("老兵", Label("ScoreRank/MyRank/lblName"));
        Assert.Equal(total.ToString(), Label("ScoreRank/MyRank/lblScore"));
        Assert.Equal("青铜", Label("ScoreRank/MyRank/lblScoreName"));
        Assert.NotEqual("无排名", Label("ScoreRank/MyRank/lblRank"));
        Assert.Contains("老兵", Labels("ScoreRank/LoopScrollView/Grid", "lblName"));
        Click(player, "ScoreRank/btnClose");
        BackToModeSelect(player);
        Assert.Equal("积分:" + total, Label("PVPSelectMode/lblPVPScore"));
        Assert.NotEqual("排名:无排名", Label("PVPSelectMode/lblPVPRank"));
        BackToHall(player);
        player.Quit();
    }

    [Fact]
    public void AMeleeMatchEndsAtTwentyKillsAndItsKillsShowInTheMeleeRank()
    {
        var player = ToVersusModes(GameRun.NewDataFolder());
        Click(player, "PVPSelectMode/btnMelee");
        player.Frames(30);
        Assert.Equal("杀敌10人", Label("MeleeInfo/Down/Grid/box1/lblDes"));
        Click(player, "StoryCommon/btnStart");
        player.Frames(10);
        Assert.Null(PlayerHost.Player.Find(Root + "Matching/sprVS"));
        Agent hero = Battle(player);
        Assert.Equal(TeamType.Good, hero.Team);
        Assert.Equal(5, GameZone.Instance.Enemies.Count(a => a.Team == TeamType.None && a.GetComponent<ComponentRobot>() != null));
        Assert.True(Fight(player, hero));

        // Six rows in finishing order; the first reached 20 kills.
        string[] rows = Labels("MeleeClearance/Team/Grid", "lblKillInfo");
        Assert.Equal(6, rows.Length);
        Assert.StartsWith("20/", rows[0]);
        int ownRow = Enumerable.Range(1, 6).First(i => PlayerHost.Player.Find(Root + "MeleeClearance/Team/Grid/item" + i + "/sprOwn") != null);
        Assert.Equal("老兵", Label("MeleeClearance/Team/Grid/item" + ownRow + "/lblNickname"));
        string kills = rows[ownRow - 1].Split('/')[0];

        // Back in the hall the melee screen and its rank count the player's kills.
        Click(player, "MeleeClearance/btnReturn");
        player.Frames(60);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal(kills, Label("MeleeInfo/Achievement/lblKill"));
        Click(player, "MeleeInfo/btnRank");
        player.Frames(10);
        Assert.Equal(kills, Label("MeleeRank/MyRank/lblScore"));
        Assert.Equal("1", Label("MeleeRank/MyRank/lblBattleNum"));
        Click(player, "MeleeRank/btnClose");
        BackToModeSelect(player);
        Assert.Equal("杀敌:" + kills, Label("PVPSelectMode/lblMeleeScore"));
        Assert.NotEqual("排名:无排名", Label("PVPSelectMode/lblMeleeRank"));
        BackToHall(player);
        player.Quit();
    }

    [Fact]
    public void HonorFromAMatchBuysAPackageInTheHonorShop()
    {
        var player = ToVersusModes(GameRun.NewDataFolder());
        Click(player, "PVPSelectMode/btnMelee");
        player.Frames(30);
        Click(player, "StoryCommon/btnStart");
        player.Frames(10);
        Assert.True(Fight(player, Battle(player)));
        bool won = PlayerHost.Player.Find(Root + "MeleeClearance/Team/Grid/item1/sprOwn") != null;
        Click(player, "MeleeClearance/btnReturn");
        player.Frames(60);
        BackToModeSelect(player);
        Click(player, "PVPSelectMode/btnPvp");
        player.Frames(30);

        // A match earns 60 honor for a win, 40 for a loss; the copper parts cost 40.
        Click(player, "ECSInfo/btnShop");
        player.Frames(10);
        Assert.Equal(won ? "60" : "40", Label("HonorShop/money/Label"));
        Assert.Equal("铜质零件*5", Label("HonorShop/scroll/grid/3/name"));
        Assert.Equal("40", Label("HonorShop/scroll/grid/3/price"));
        int parts = ItemMgr.Instance.GetItemNum(3001);
        Click(player, "HonorShop/scroll/grid/3/btn_buy");
        player.Frames(10);
        Assert.Equal(won ? "20" : "0", Label("HonorShop/money/Label"));
        Assert.Equal(parts + 5, ItemMgr.Instance.GetItemNum(3001));

        // Nothing is left for the diamonds: the server refuses and the balance stays.
        Click(player, "HonorShop/scroll/grid/1/btn_buy");
        player.Frames(10);
        Assert.Equal(won ? "20" : "0", Label("HonorShop/money/Label"));
        Click(player, "HonorShop/btn_close");
        BackToModeSelect(player);
        BackToHall(player);
        player.Quit();
    }

    /// <summary>
    /// From a new game to the versus modes as a new player gets there: the first story level
    /// unlocks them, the first tap asks for a name, the second plays the scripted first match
    /// (level 210301, which hands out the sniper rifle) and the third opens the mode select.
    /// </summary>
    internal static PlayerHost.Player ToVersusModes(string data)
    {
        var player = GameRun.ToMainMenu(data);
        GameRun.PlayStory(player, 1);
        Click(player, "Award/btnClose");

        Click(player, "MainMenu/Container/btn_relax");
        player.Frames(10);
        Assert.Equal("", GameRun.Run(player, "type " + Root + "ChangeName/iptName 老兵"));
        Click(player, "ChangeName/btnYes");
        player.Frames(10);
        Assert.Equal("老兵", Label("MainMenu/top/Sprite/player_name"));

        Click(player, "MainMenu/Container/btn_relax");
        player.Frames(30);
        Assert.Equal("scene_crossroads", EngineHost.CurrentScene);
        Assert.Equal(LevelID.normalL210301, LevelSys.Instance.GetCurLevelID());
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "Battle/sprMissionSuccess") == null; i++) player.Frames(10);
        player.Frames(120);
        Click(player, "LevelClearance/success/btns/exit");
        player.Frames(30);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));
        Assert.True(GunMgr.Instance.HaveGun(1401));

        Click(player, "MainMenu/Container/btn_relax");
        player.Frames(10);
        Assert.Equal("排名:无排名", Label("PVPSelectMode/lblPVPRank"));
        return player;
    }

    /// <summary>Waits out the matching screen into the battle; the hero.</summary>
    internal static Agent Battle(PlayerHost.Player player)
    {
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "PVPBattle") == null; i++) player.Frames(10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "PVPBattle"));
        return LevelSys.Instance.GetHero();
    }

    /// <summary>
    /// Fires until the match is over and its result screen is up; whether the hero, killed, came
    /// back at a birth point as the mode does it.
    /// </summary>
    internal static bool Fight(PlayerHost.Player player, Agent hero)
    {
        Click(player, "Battle/view_option");
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        bool died = false, reborn = false;
        // A match ends at its kill target or at the level's 300 s (900 steps of 10 frames).
        for (int i = 0; i < 920 && PlayerHost.Player.Find(Root + "PVPBattle") != null; i++)
        {
            player.Frames(10);
            died |= !hero.IsAlive;
            reborn |= died && hero.IsAlive;
        }
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        player.Frames(60);
        return reborn;
    }

    /// <summary>Returns from the mode's screen to the mode select, which shows the new records.</summary>
    static void BackToModeSelect(PlayerHost.Player player)
    {
        Click(player, "PVPLevel/Top/return");
        player.Frames(10);
    }

    static void BackToHall(PlayerHost.Player player)
    {
        Click(player, "PVPSelectMode/Top/return");
        player.Frames(10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));
    }

    static void Click(PlayerHost.Player player, string path)
    {
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
    }

    static string Label(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }

    /// <summary>The texts of the named label in each active row under a grid.</summary>
    static string[] Labels(string grid, string label)
    {
        return PlayerHost.Player.Find(Root + grid).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.Find(label).GetComponent<UILabel>().text).ToArray();
    }
}
