using System;
using UnityEngine;
using Xunit;

/// <summary>The leaderboards and the rewards of the ranks: endless, ranked grades and summer points.</summary>
public class RankTests
{
    const string Root = "Client/UI Root/";

    [Fact]
    public void AnEndlessRunPutsThePlayerOnTopOfTheEndlessRank()
    {
        var player = ChallengeModeTests.ToChallengeModes();
        Click(player, "ChallengeModeSelect/btnEndless", 10);
        Click(player, "StoryCommon/btnStart", 30);
        Click(player, "Battle/view_option", 0);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        for (int i = 0; i < 30 && Label("Battle/OtherEffect/waveBG/wave") == "1"; i++) player.Frames(10);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        for (int i = 0; i < 150 && LevelSys.Instance.GetHero().IsAlive; i++) player.Frames(30);
        player.Frames(60);
        Click(player, "LevelClearance/success/btns/exit", 30);

        // The only entry: the player's name, the waves passed and the score, first.
        Click(player, "Endless/show/btnRank", 10);
        string name = UserMgr.Instance.GetNickName();
        Assert.Equal(name, Label("Rank/rank/rank1/name"));
        Assert.Equal("1", Label("Rank/rank/rank1/wave"));
        Assert.Equal("250", Label("Rank/rank/rank1/score"));
        Assert.Null(PlayerHost.Player.Find(Root + "Rank/rank/rank2/name"));
        Assert.Equal("1", Label("Rank/rank/myrank/rank"));
        Assert.Equal(name, Label("Rank/rank/myrank/name"));
        Click(player, "Rank/btnClose", 30);
        Assert.Null(PlayerHost.Player.Find(Root + "Rank"));
        Click(player, "Endless/Top/return", 10);
        Click(player, "ChallengeModeSelect/Top/return", 10);
        AtHall(player);
    }

    [Fact]
    public void TheGradeRewardIsClaimedOnceADayAndTheSeasonsRankRewardOnceItEnds()
    {
        string data = GameRun.NewDataFolder();
        var player = PvpTests.ToVersusModes(data);
        Click(player, "PVPSelectMode/btnPvp", 30);
        Click(player, "StoryCommon/btnStart", 10);
        PvpTests.Fight(player, PvpTests.Battle(player));
        bool won = PlayerHost.Player.Find(Root + "PVPClearance/sprSuccess") != null;
        Click(player, "PVPClearance/btnReturn", 60);
        // The sniper rifle's reward from the first match is still up.
        Click(player, "Award/btnClose", 5);

        // A match's points stay under 301: bronze, whose reward is 500 gold; silver starts at 301.
        Click(player, "ECSInfo/btnAward", 10);
        Assert.Equal("青铜", Label("HonorAward/rank/rank"));
        Assert.Equal(MatchDataMgr.Instance.saveMatchData.Score.ToString(), Label("HonorAward/rank/now_exp"));
        Assert.Equal("黄金*500", Label("HonorAward/scroll/grid/item/Label"));
        Click(player, "HonorAward/rank/right", 0);
        Assert.Equal("白银", Label("HonorAward/rank/rank"));
        Assert.Equal("301", Label("HonorAward/rank/next_exp"));
        Assert.Null(PlayerHost.Player.Find(Root + "HonorAward/btn_get"));
        Click(player, "HonorAward/rank/left", 0);

        int gold = CurrencyMgr.Instance.Gold;
        Click(player, "HonorAward/btn_get", 10);
        Assert.Equal(gold + 500, CurrencyMgr.Instance.Gold);
        Click(player, "Award/btnClose", 10);
        Assert.Null(PlayerHost.Player.Find(Root + "HonorAward/btn_get"));
        Assert.NotNull(PlayerHost.Player.Find(Root + "HonorAward/btn_had"));
        Click(player, "HonorAward/btn_close", 0);

        // Reopened the same day, the reward reads as claimed.
        Click(player, "ECSInfo/btnAward", 10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "HonorAward/btn_had"));
        Click(player, "HonorAward/btn_close", 0);

        // The last season's reward: a player of this season only took no part in the last.
        Click(player, "ECSInfo/btnRank", 10);
        Click(player, "ScoreRank/Right/btnAward", 5);
        Assert.Equal("您未参与上个赛季挑战赛", Label("Tip/show/Label"));
        Click(player, "ScoreRank/btnClose", 10);
        Click(player, "PVPLevel/Top/return", 10);
        string place = Label("PVPSelectMode/lblPVPRank");
        Click(player, "PVPSelectMode/Top/return", 10);

        // The activity centre's rank event: its turn button leads on to the ranked screen.
        Click(player, "MainMenu/GiftGrid/btnActive", 10);
        Click(player, "Active/tagScrollView/tagGrid/TagItem(Clone)#9", 10);
        Click(player, "ActivePVPInfo/btnTurn", 30);
        Assert.NotNull(PlayerHost.Player.Find(Root + "PVPLevel"));
        Click(player, "PVPLevel/Top/return", 10);
        Click(player, "PVPSelectMode/Top/return", 10);

        // A season later the ranked screen's last-season award holds this season's reward.
        ServerClockAhead(31 * 86400);
        try
        {
            Click(player, "MainMenu/Container/btn_relax", 10);
            Click(player, "PVPSelectMode/btnPvp", 30);
            Click(player, "ECSInfo/btnRank", 10);
            Click(player, "ScoreRank/Right/btnAward", 10);
            Assert.StartsWith("第", Label("PVPActiveReward/lblRank"));
            string prize = Label("PVPActiveReward/HaveReward/Grid/item(Clone)/content");
            int diamond = CurrencyMgr.Instance.Diamond;
            Click(player, "PVPActiveReward/HaveReward/btnGet", 10);
            Assert.Equal("钻石*" + (CurrencyMgr.Instance.Diamond - diamond), prize);
            Assert.NotNull(PlayerHost.Player.Find(Root + "PVPActiveReward/HaveReward/btnFinish"));
            Click(player, "PVPActiveReward/btnClose", 10);
            Click(player, "ScoreRank/btnClose", 10);
            Click(player, "PVPLevel/Top/return", 10);
            Click(player, "PVPSelectMode/Top/return", 10);
        }
        finally
        {
            ServerClockAhead(0);
        }
        AtHall(player);

        // Started again as a new process, on a new server over the same folder: the place, the
        // claim and the honor (60 a win, 40 a loss) stay, and the role starts a match.
        player = GameRun.ToMainMenu(data);
        Click(player, "MainMenu/Container/btn_relax", 10);
        Assert.Equal(place, Label("PVPSelectMode/lblPVPRank"));
        Click(player, "PVPSelectMode/btnPvp", 30);
        Click(player, "ECSInfo/btnAward", 10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "HonorAward/btn_had"));
        Click(player, "HonorAward/btn_close", 0);
        Click(player, "ECSInfo/btnShop", 10);
        Assert.Equal(won ? "60" : "40", Label("HonorShop/money/Label"));
        Click(player, "HonorShop/btn_close", 0);
        Click(player, "StoryCommon/btnStart", 10);
        PvpTests.Battle(player);
        player.Quit();
    }

    [Fact]
    public void SummerPointsFromATreasureRunShowInThePointsRank()
    {
        var player = SpecialModeTests.ToUnlockedMainMenu();
        Click(player, "MainMenu/Container/btn_challenge", 10);
        Click(player, "ModeArderSelect/btnTreasure", 10);
        // A new player names the role first.
        Click(player, "ArderLevel/CenterContent/btnRankingList", 10);
        Click(player, "ChangeName/btnYes", 10);

        // Each box opened in the summer event drops points, uploaded at the end of the run.
        Click(player, "StoryCommon/btnStart", 150);
        for (int i = 0; i < 550 && PlayerHost.Player.Find(Root + "TreasureClearance") == null; i++) player.Frames(10);
        int points = ItemMgr.Instance.GetItemNum(2035);
        Assert.True(points > 0);
        Click(player, "TreasureClearance/success/btns/exit", 40);

        Click(player, "ArderLevel/CenterContent/btnRankingList", 10);
        string name = UserMgr.Instance.GetNickName();
        Assert.Equal(name, Label("ActiveIntegralRank/root/myRank/LblName"));
        Assert.Equal(points.ToString(), Label("ActiveIntegralRank/root/myRank/LblScore"));
        Assert.Equal(name, Label("ActiveIntegralRank/root/LoopScrollView/Grid/RankItem/LblName"));
        Assert.Equal("icon_1", GameRun.Get<UISprite>(Root + "ActiveIntegralRank/root/myRank/SprRank").spriteName);
        Click(player, "ActiveIntegralRank/btnClose", 30);
        Assert.Null(PlayerHost.Player.Find(Root + "ActiveIntegralRank"));
        Click(player, "ArderLevel/Top/return", 10);
        Click(player, "ModeArderSelect/Top/return", 10);
        AtHall(player);
    }

    /// <summary>Moves the clock of the server that the Player runs in this process.</summary>
    static void ServerClockAhead(uint seconds)
    {
        Type.GetType("GameServer.Server, GameServer").GetField("Ahead").SetValue(null, seconds);
    }

    static void AtHall(PlayerHost.Player player)
    {
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu/Container/btn_story"));
        player.Quit();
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
