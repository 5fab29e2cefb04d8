using UnityEngine;
using Xunit;

/// <summary>The hall's reward jobs from the main menu: sign-in, tasks, activities, the draw and the month card.</summary>
public class RewardTests
{
    const string Root = "Client/UI Root/";

    static string Text(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }

    /// <summary>
    /// Returns Run's output. It is empty when the click landed, and starts with "no click" when the
    /// button can't take it.
    /// </summary>
    static string Click(PlayerHost.Player player, string path, int frames = 5)
    {
        string output = GameRun.Run(player, "click " + Root + path);
        player.Frames(frames);
        return output;
    }

    [Fact]
    public void SigningInGrantsTheDaysRewardOnlyOnceADay()
    {
        string data = GameRun.NewDataFolder();
        var player = GameRun.ToMainMenu(data);
        Assert.Equal("", Click(player, "MainMenu/GiftGrid/btn_sign", 10));
        int gold = CurrencyMgr.Instance.Gold;
        Assert.Equal("", Click(player, "SignIn/Container/ScrollView/Grid/1/canGet"));

        Assert.Equal(gold + 500, CurrencyMgr.Instance.Gold);
        Assert.Equal("黄金*500", Text("Award/Grid/item(Clone)/content"));
        // A second claim the same day is refused, and the sign button leaves the menu.
        Assert.StartsWith("no click", Click(player, "SignIn/Container/ScrollView/Grid/1/canGet"));
        Assert.Null(PlayerHost.Player.Find(Root + "MainMenu/GiftGrid/btn_sign"));
        player.Quit();

        // Starting again on the same folder keeps the same day. Day 2 is not yet claimable, and
        // gold is unchanged.
        player = GameRun.ToMainMenu(data);
        Click(player, "MainMenu/GiftGrid/btn_sign", 10);
        Assert.NotNull(PlayerHost.Player.Find(Root + "SignIn/Container/ScrollView/Grid/2/cantGet"));
        Assert.StartsWith("no click", Click(player, "SignIn/Container/ScrollView/Grid/2/canGet"));
        Assert.Equal(gold + 500, CurrencyMgr.Instance.Gold);
        Click(player, "SignIn/Container/btnClose");
        player.Quit();
    }

    /// <summary>The main task row that shows the description.</summary>
    static string TaskRow(string description)
    {
        foreach (Transform row in PlayerHost.Player.Find(Root + "Jobs/RightContent/JobsScrollMain/Grid").transform)
            if (row.gameObject.activeSelf && row.Find("lblDes").GetComponent<UILabel>().text == description)
                return "Jobs/RightContent/JobsScrollMain/Grid/" + row.name + "/";
        return null;
    }

    [Fact]
    public void ClaimingAFinishedTaskPaysItsReward()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        // Levelling a gun once in the armory finishes the task claimed below.
        Click(player, "MainMenu/base/btn_weapon", 10);
        Click(player, "Storage/down_scrollview/down_grid/1101");
        Click(player, "Storage/info/underInfo/afterBuy/levelup/Ubtn_noob");
        Click(player, "Storage/Top/return");
        Click(player, "MainMenu/base/btn_task", 10);
        string task = TaskRow("升级1次枪械");
        int gold = CurrencyMgr.Instance.Gold;
        Assert.Equal("", Click(player, task + "btnGet"));

        Assert.Equal(gold + 500, CurrencyMgr.Instance.Gold);
        Assert.Equal("恭喜获得以下奖励", Text("Award/lblDes"));
        // The row is found again by description and must now show its finished button.
        Assert.NotNull(PlayerHost.Player.Find(Root + TaskRow("升级1次枪械") + "btnFinish"));
        Click(player, "Award/btnClose");
        Click(player, "Jobs/Top/return");
        player.Quit();
    }

    [Fact]
    public void AWeeklyChestShowsOpenedOnlyOnceClaimed()
    {
        const string weekly = "Jobs/RightContent/WeeklyActive/";
        string data = GameRun.NewDataFolder();
        var player = GameRun.ToMainMenu(data);
        Click(player, "MainMenu/base/btn_task", 10);
        Click(player, "Jobs/LeftBtns/btnDay");
        Assert.Null(PlayerHost.Player.Find(Root + weekly + "Box1/Open"));
        Assert.Null(PlayerHost.Player.Find(Root + weekly + "Box2/Open"));

        // The 200 weekly points that daily tasks would bring over a week.
        TaskMgr.Instance.WeeklyActiveValue = 200;
        // With 200 points, Box1 can be claimed while Box2 stays closed.
        Click(player, weekly + "Box1");
        Assert.Equal("恭喜获得以下奖励", Text("Award/lblDes"));
        Click(player, "Award/btnClose");
        Assert.NotNull(PlayerHost.Player.Find(Root + weekly + "Box1/Open"));
        Assert.Null(PlayerHost.Player.Find(Root + weekly + "Box2/Open"));
        player.Quit();

        // Box1's opened state must survive a restart on the same data folder.
        player = GameRun.ToMainMenu(data);
        Click(player, "MainMenu/base/btn_task", 10);
        Click(player, "Jobs/LeftBtns/btnDay");
        Assert.NotNull(PlayerHost.Player.Find(Root + weekly + "Box1/Open"));
        Assert.Null(PlayerHost.Player.Find(Root + weekly + "Box2/Open"));
        player.Quit();
    }

    [Fact]
    public void TheActivityCentreListsTheServersEventsAndPaysACheckInDay()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/GiftGrid/btnActive", 10);
        const string tabs = "Active/tagScrollView/tagGrid/TagItem(Clone)";
        Assert.Equal("收集兑换", Text(tabs + "/lblTitle"));
        Assert.Equal("七日签到", Text(tabs + "#3/lblTitle"));
        Click(player, tabs + "#3", 10);
        // The event ends 30 days after the server started, a second or so ago.
        Assert.Contains(Text("ActiveCheckinInfo/lblTime"), new[] { "活动剩余时间: 30天00时", "活动剩余时间: 29天23时" });
        const string day = "ActiveCheckinInfo/dayScrollView/dayGrid/checkinItem/";
        Assert.Equal("黄金*500", Text(day + "awardItem/content"));
        int gold = CurrencyMgr.Instance.Gold;
        Assert.Equal("", Click(player, day + "btnCanGet", 10));

        Assert.Equal(gold + 500, CurrencyMgr.Instance.Gold);
        Assert.Equal("领取成功", Text("Tip/show/Label"));
        Assert.NotNull(PlayerHost.Player.Find(Root + day + "btnGot"));
        Click(player, "Active/windowTop/return");
        player.Quit();
    }

    [Fact]
    public void ADrawSpendsItsCostAndAddsAPrizeFromThePool()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/btn_equipment", 10);
        Assert.Equal("黄金*1000", Text("Gamble/rightContent/awardItems/item1/Label"));
        Click(player, "Gamble/btnsLeft/Grid/active2");
        Assert.Equal("100钻石", Text("Gamble/constant/ActiveTwo/btnStart/Num"));
        int diamond = CurrencyMgr.Instance.Diamond, gold = CurrencyMgr.Instance.Gold;
        // 200 frames let the draw finish before the award list is read.
        Assert.Equal("", Click(player, "Gamble/constant/ActiveTwo/btnStart", 200));

        int diamonds = 0, golds = 0;
        // Sums diamonds and gold over the shown prizes. Inactive items count as nothing.
        // Substring(3) drops the two-character name and the '*', so "钻石*20" gives 20.
        foreach (Transform item in PlayerHost.Player.Find(Root + "Award/Grid").transform)
        {
            string prize = item.gameObject.activeSelf ? item.Find("content").GetComponent<UILabel>().text : "";
            if (prize.StartsWith("钻石*")) diamonds += int.Parse(prize.Substring(3));
            if (prize.StartsWith("黄金*")) golds += int.Parse(prize.Substring(3));
        }
        // The draw costs the 100 diamonds its button shows. Prizes add back on top of that.
        Assert.Equal(diamond - 100 + diamonds, CurrencyMgr.Instance.Diamond);
        Assert.Equal(gold + golds, CurrencyMgr.Instance.Gold);
        Click(player, "Award/btnClose");
        Click(player, "Gamble/constant/Top/return");
        player.Quit();
    }

    [Fact]
    public void TheMonthCardStaysUnboughtWhenBillingAnswersUnpaid()
    {
        // An mno of "1" is what makes billing answer unpaid here. The finally block removes it so
        // later tests don't see it.
        AndroidJavaObject.Args["mno"] = "1";
        try
        {
            var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
            Assert.Equal("", Click(player, "MainMenu/GiftGrid_3/btn_CMCCVip", 10));
            Assert.Equal("20元/月 购买", Text("MonthCard/Mianu/Btnbuy/BtnYesLabel"));
            int diamond = CurrencyMgr.Instance.Diamond, gold = CurrencyMgr.Instance.Gold;
            Click(player, "MonthCard/Mianu/Btnbuy", 10);

            // Unpaid leaves the buy offer showing and both currencies as they were.
            Assert.True(MonthCardMag.Instance.IsShowBuy());
            Assert.NotNull(PlayerHost.Player.Find(Root + "MonthCard/Mianu/Btnbuy"));
            Assert.Equal(new[] { diamond, gold }, new[] { CurrencyMgr.Instance.Diamond, CurrencyMgr.Instance.Gold });
            Click(player, "MonthCard/Mianu/BtnClose");
            player.Quit();
        }
        finally
        {
            AndroidJavaObject.Args.Remove("mno");
        }
    }
}
