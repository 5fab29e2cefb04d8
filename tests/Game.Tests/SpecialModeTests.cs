using UnityEngine;
using Xunit;

/// <summary>The modes the first story level unlocks: treasure hunt, gun king and weapon master.</summary>
public class SpecialModeTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void ATreasureRunOpensTheBoxTheHeroStandsByAndPaysItsDropWhenTheTimeIsUp()
    {
        var player = ToUnlockedMainMenu();
        int gold = CurrencyMgr.Instance.Gold, diamond = CurrencyMgr.Instance.Diamond;
        Click(player, "MainMenu/Container/btn_challenge", 10);
        Click(player, "ModeArderSelect/btnTreasure", 10);
        Assert.Equal("3", Label("ArderLevel/CenterContent/lblCount"));

        // The random map is the pool party; standing by the box at the start opens it, auto-fire off
        // so that the hero only stands by.
        Click(player, "StoryCommon/btnStart", 0);
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "Battle/view_option") == null; i++) player.Frames(1);
        Click(player, "Battle/view_option", 150);
        Assert.Equal(170102, LevelSys.Instance.GetCurLevelID());
        Assert.Equal("X1", Label("TreasureBattle/sprTreasure/Label"));
        Until(player, "TreasureClearance", 5500);
        Assert.Equal("获得补给箱:1", Label("TreasureClearance/success/lblTitle"));
        Click(player, "TreasureClearance/success/btnDetail", 1);
        Assert.StartsWith("第1个补给箱获得:", Label("TreasureClearance/panelDetail/LabelScrollView/lblDetail"));
        Click(player, "TreasureClearance/panelDetail/btnClose", 1);
        Assert.Equal(gold + int.Parse(Label("TreasureClearance/success/reward/item1/num")), CurrencyMgr.Instance.Gold);
        Assert.Equal(diamond + int.Parse(Label("TreasureClearance/success/reward/item2/num")), CurrencyMgr.Instance.Diamond);
        Assert.Equal("2", Label("TreasureClearance/awardCounts/lblCount"));

        // Back in the hall the treasure screen shows the runs left today.
        Click(player, "TreasureClearance/success/btns/exit", 40);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal("2", Label("ArderLevel/CenterContent/lblCount"));
        player.Quit();
    }

    [Fact]
    public void AGunKingRunIsEnrolledForFreeItsLossesRecordedAndTheMoneyEntryLeftUnpaid()
    {
        var player = ToUnlockedMainMenu();
        // A player without a role is asked for a name first.
        Click(player, "MainMenu/Container/btn_athletics", 30);
        Click(player, "ChangeName/btnYes", 30);
        Click(player, "MainMenu/Container/btn_athletics", 30);
        Assert.Equal("未参赛", Label("ChallengeModeSelect/btnBking/lblGunking"));
        Click(player, "ChallengeModeSelect/btnBking", 30);
        Click(player, "UIEnroll/btnFree", 30);
        Assert.NotNull(PlayerHost.Player.Find(Root + "BKingInfo"));

        // Six fighters, each for himself, until one has fifteen kills or the five minutes are up.
        Click(player, "StoryCommon/btnStart", 300);
        Assert.Equal(LevelType.Level_GunKing_type, LevelSys.Instance.GetLevelType());
        Assert.Equal("15", Label("PVPBattle/MatchInfo/lblTotalKill"));
        Until(player, "MeleeClearance", 9000);
        Assert.Equal(UserMgr.Instance.GetNickName().ToString(), OwnRow(6));

        // The loss went to the server: back in the hall (the game opens the shop there) the record
        // reads it.
        Click(player, "MeleeClearance/btnReturn", 60);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Click(player, "Shop/top/return", 10);
        Click(player, "MainMenu/Container/btn_athletics", 30);
        Assert.Equal("参赛中：0胜    1负", Label("ChallengeModeSelect/btnBking/lblGunking"));

        // Two more losses end the run; the next entry is offered for money or diamonds. The money
        // entry goes to billing, which answers unpaid: nothing is spent and nothing entered.
        for (int fight = 2; fight <= 3; fight++)
        {
            Click(player, "ChallengeModeSelect/btnBking", 30);
            Click(player, "StoryCommon/btnStart", 300);
            Until(player, "MeleeClearance", 9000);
            Click(player, "MeleeClearance/btnReturn", 60);
            Click(player, "Shop/top/return", 10);
            Click(player, "MainMenu/Container/btn_athletics", 30);
        }
        int diamond = CurrencyMgr.Instance.Diamond;
        Click(player, "ChallengeModeSelect/btnBking", 30);
        Click(player, "UIEnroll/btnRmb", 30);
        Assert.Equal(diamond, CurrencyMgr.Instance.Diamond);
        Assert.Null(PlayerHost.Player.Find(Root + "BKingInfo"));
        Assert.NotNull(PlayerHost.Player.Find(Root + "UIEnroll"));
        player.Quit();
    }

    [Fact]
    public void AWeaponMasterMatchArmsTheMastersByTheirKillsAndPaysTheRuleDrop()
    {
        var player = ToUnlockedMainMenu();
        int gold = CurrencyMgr.Instance.Gold;
        Click(player, "MainMenu/Container/btn_challenge", 10);
        Click(player, "ModeArderSelect/btnArder", 30);
        Assert.NotNull(PlayerHost.Player.Find(Root + "MasterInfo"));

        // The hero, firing straight ahead, and the two masters, until one has twenty-five kills or
        // the fifteen minutes are up.
        Click(player, "StoryCommon/btnStart", 300);
        Assert.Contains(LevelSys.Instance.GetCurLevelID(), new[] { 200101, 200201, 200301 });
        Click(player, "Battle/view_option", 0);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        Until(player, "MeleeClearance", 27300);

        // A master switches to the gun of the rule for two kills (the match may end on a kill
        // before a later switch, so only that one is checked).
        var battle = LevelSys.Instance.GetPlayMode().GetComponent<MasterBattleComp>(ModeComponentType.COMP_MASTER_BATTLE);
        int masterKills = 0;
        foreach (Agent master in GameZone.Instance.Enemies)
        {
            int kills = battle.GetMasterBattleDic()[master.DiffModeAIId].killList.Count;
            masterKills += kills;
            if (kills == 2 || kills == 3) Assert.Equal(1102, master.WeaponComponent.CurrentWeapon);
        }
        Assert.True(masterKills >= 2);
        Assert.Equal(MasterActorMgr.Instance.ActorProperly()[0].name, OwnRow(3));

        // The gold of the match and the drop of the rule the hero's kills reached, both saved.
        string reward = Label("MeleeClearance/Labels/lblGold");
        Assert.Equal(gold + int.Parse(reward.Substring(reward.IndexOf('+') + 1, reward.LastIndexOf('[') - reward.IndexOf('+') - 1)), CurrencyMgr.Instance.Gold);
        Assert.EndsWith("*1", Label("MeleeClearance/drop/awardGrid/award1/content"));

        // The hall returns to the weapon master screen.
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        Click(player, "MeleeClearance/btnReturn", 60);
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.NotNull(PlayerHost.Player.Find(Root + "MasterInfo"));
        player.Quit();
    }

    /// <summary>The main menu after the first story level is won, which unlocks the modes.</summary>
    internal static PlayerHost.Player ToUnlockedMainMenu()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.PlayStory(player, 1);
        // The reward for the modes unlocked shows over the menu once its box has opened.
        Click(player, "Award/btnClose", 5);
        return player;
    }

    /// <summary>The name in the result row marked as the player's, among the first rows.</summary>
    static string OwnRow(int rows)
    {
        string own = null;
        for (int i = 1; i <= rows; i++)
            if (PlayerHost.Player.Find(Root + "MeleeClearance/Team/Grid/item" + i + "/sprOwn") != null) own = Label("MeleeClearance/Team/Grid/item" + i + "/lblNickname");
        return own;
    }

    static void Until(PlayerHost.Player player, string path, int frames)
    {
        for (int i = 0; i < frames && PlayerHost.Player.Find(Root + path) == null; i += 10) player.Frames(10);
        Assert.NotNull(PlayerHost.Player.Find(Root + path));
    }

    static void Click(PlayerHost.Player player, string path, int frames)
    {
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
        player.Frames(frames);
    }

    static string Label(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }
}
