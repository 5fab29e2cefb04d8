using UnityEngine;
using Xunit;

/// <summary>The common bag, the piece sources, the gun lucky draw and the robot match panel.</summary>
public class BagTests
{
    const string Root = "Client/UI Root/";

    static string Text(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }

    static void Click(PlayerHost.Player player, string path, int frames = 10)
    {
        // Any answer from the click command other than an empty one fails the test; the frames
        // after it let the UI react.
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
        player.Frames(frames);
    }

    [Fact]
    public void TheLevelEntrysBagBuysAndDressesAGunForItsSlot()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        GameRun.TapGuide(player, "btn_story");
        Click(player, "StoryCommon/RoleInfo/Sprite");
        Assert.Equal("角色库", Text("BagCommon/Sprite/Sprite/Label"));
        Assert.Equal("杰克", Text("BagCommon/ScrollView/Grid/10001/lbl_name"));
        Click(player, "StoryCommon/WeaponInfo/weaponType1");
        Assert.Equal("突击枪", Text("BagCommon/Sprite/Sprite/Label"));
        // Read before buying; the check below expects the diamonds to drop by exactly this
        // displayed price.
        int price = int.Parse(Text("BagCommon/ScrollView/Grid/1102/btnBuy/lblPrice"));
        int diamond = CurrencyMgr.Instance.Diamond;
        Click(player, "BagCommon/ScrollView/Grid/1102/btnBuy");
        Assert.Equal(diamond - price, CurrencyMgr.Instance.Diamond);
        Click(player, "Buy/Container/btn_no");
        Click(player, "BagCommon/ScrollView/Grid/1102/btn_dress");

        Assert.Equal(1102, (int)GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponID);
        Assert.NotNull(PlayerHost.Player.Find(Root + "BagCommon/ScrollView/Grid/1102/btn_undress"));
        Assert.StartsWith("AK47", Text("StoryCommon/WeaponInfo/weaponType1/subItem/name"));
        // The roles, shown on the cards the guns had, carry no gun's not-for-sale note.
        Click(player, "StoryCommon/WeaponInfo/weaponType4");
        Click(player, "StoryCommon/RoleInfo/Sprite");
        Assert.Null(PlayerHost.Player.Find(Root + "BagCommon/ScrollView/Grid/10001/sprFor"));
        Click(player, "BagCommon/btnClose");
        Assert.Null(PlayerHost.Player.Find(Root + "BagCommon"));
        Click(player, "Level/Top/return");
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));
        player.Quit();
    }

    [Fact]
    public void AGunsPieceSourcesLeadFromTheArmoryToTheLevelThatDropsThem()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/btn_weapon");
        Click(player, "Storage/down_scrollview/down_grid/1101", 2);
        Click(player, "Storage/info/underInfo/upMat/btn_add");
        Assert.Equal("M4A1", Text("Pieces/title/Label"));
        Assert.Equal("0", Text("Pieces/count"));
        Assert.Equal("【剧情模式】", Text("Pieces/scroll/grid/110102/difficulty"));
        Assert.Equal("1-2 街区", Text("Pieces/scroll/grid/110102/title"));
        Click(player, "Pieces/scroll/grid/110102/btn_goto", 20);

        Assert.Equal("1-2 街区", Text("Level/ChapterMap/lblChapterName"));
        Assert.Null(PlayerHost.Player.Find(Root + "Pieces"));
        Assert.Null(PlayerHost.Player.Find(Root + "Storage"));
        Click(player, "Level/Top/return");
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));
        player.Quit();
    }

    [Fact]
    public void TheGunLuckyDrawRefusesADrawBeforeTheGiftIsBoughtAndLeadsToTheClaimFormAfter()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/GiftGrid_3/btnBingSha");
        Assert.Equal("[FFFFFFFF]活动奖励:[-][9EAECBFF]冰煞枪礼包抽奖[-]", Text("GunLuckyDraw/textScroll/Table/sprReward/lblReward"));
        Click(player, "GunLuckyDraw/btnDraw", 2);
        Assert.Equal("您未获得冰煞枪，无法抽奖，可点击立即参与购买礼包", Text("Tip/show/Label"));
        Click(player, "GunLuckyDraw/btnContinue");
        Assert.Null(PlayerHost.Player.Find(Root + "GunLuckyDraw/btnDraw/Dot"));
        Click(player, "GunLuckyDraw/btnCancel");
        Assert.Null(PlayerHost.Player.Find(Root + "GunLuckyDraw"));
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));

        // Paid for (billing takes a request three seconds after the last), the ice gift brings the
        // 冰煞 gun, and the draw leads on to the prize's claim form.
        AndroidJavaObject.AnswerPaid = true;
        // 90 frames at the fixed step of 1/30 s give the three seconds billing waits before taking
        // the next request.
        Click(player, "MainMenu/GiftGrid_3/btnBingSha", 90);
        Click(player, "GunLuckyDraw/btnContinue");
        Click(player, "Buy/Container/btn_no");
        Assert.True(GunMgr.Instance.HaveGun(1106));
        Click(player, "GunLuckyDraw/btnCancel");
        Click(player, "MainMenu/GiftGrid_3/btnBingSha");
        Click(player, "GunLuckyDraw/btnDraw");
        Assert.Equal("购枪抽奖", Text("UploadPhone/lblTitle"));
        player.Quit();
    }

    [Fact]
    public void ARobotPracticeMatchScoresNothingAndTheBagsStrengthenOpensTheArmoryOnItsSniper()
    {
        var player = PvpTests.ToVersusModes(GameRun.NewDataFolder());
        Click(player, "PVPSelectMode/btnRobot", 30);
        Assert.NotNull(PlayerHost.Player.Find(Root + "RobotInfo"));
        Assert.Equal("练习模式下无奖励", Text("StoryCommon/RewardInfo/rewardDes"));
        Click(player, "StoryCommon/btnStart");
        // Waits at most 40 × 10 = 400 frames (about 13 s of stepped time) for the battle panel to
        // appear.
        for (int i = 0; i < 40 && PlayerHost.Player.Find(Root + "PVPBattle") == null; i++) player.Frames(10);
        Assert.Null(PlayerHost.Player.Find(Root + "RobotInfo"));

        // Fire until the kills or the level's time end the match.
        Click(player, "Battle/view_option", 0);
        GameRun.Run(player, "press " + Root + "Battle/RockerFire");
        // Waits at most 1000 × 10 = 10000 frames (about 333 s) for the match to end and the battle
        // panel to close.
        for (int i = 0; i < 1000 && PlayerHost.Player.Find(Root + "PVPBattle") != null; i++) player.Frames(10);
        // Releases the press started above; without it the fire button stays held into the
        // clearance screen.
        GameRun.Run(player, "press " + Root + "Battle/RockerFire up");
        player.Frames(60);
        // Practice matches score nothing, so the score must read 0 however many kills the firing
        // made.
        Assert.StartsWith("积分   0(", Text("PVPClearance/lblScore"));
        Click(player, "PVPClearance/btnReturn", 60);
        Assert.NotNull(PlayerHost.Player.Find(Root + "RobotInfo"));
        Click(player, "PVPLevel/Top/return");
        Click(player, "PVPSelectMode/Top/return");
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));

        // The sniper the practice level gave: the bag's 强化 on it opens the armory on it.
        Click(player, "MainMenu/Container/btn_story");
        Click(player, "StoryCommon/WeaponInfo/weaponType4");
        Click(player, "BagCommon/ScrollView/Grid/1401/btnStrengthen", 30);
        Assert.Equal("[00FF3C]狙击枪", Text("Storage/show_item/spr_name/lbl_name"));
        player.Quit();
    }
}
