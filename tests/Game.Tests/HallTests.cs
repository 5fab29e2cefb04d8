using UnityEngine;
using Xunit;

/// <summary>The hall screens opened from the main menu: shop, armory, equipment, role talents, backpack.</summary>
public class HallTests
{
    const string Root = "Client/UI Root/";

    static string Text(string path)
    {
        return GameRun.Get<UILabel>(Root + path).text;
    }

    /// <summary>
    /// Run returns empty text when the click landed. The frames let the screen react before the
    /// next check.
    /// </summary>
    static void Click(PlayerHost.Player player, string path, int frames = 2)
    {
        Assert.Equal("", GameRun.Run(player, "click " + Root + path));
        player.Frames(frames);
    }

    [Fact]
    public void TheShopSellsAGunForTheGoldShownAndRefusesWhatTheGoldCannotPay()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/btn_shop", 10);
        Click(player, "Shop/left_tool/btn_weapon");
        // Price and gold are read from the screen before buying, so the check holds whatever
        // values the config sets.
        int price = int.Parse(Text("Shop/right_tab/scroll/Grid/4/price/lbl_num"));
        int gold = int.Parse(Text("Shop/top/Sprite/spr_gold/gold"));
        Click(player, "Shop/right_tab/scroll/Grid/4/btn_dress");

        Assert.Equal((gold - price).ToString(), Text("Shop/top/Sprite/spr_gold/gold"));
        Assert.Equal("是否立即装备刚购买枪械", Text("Buy/Container/lbl_confirm"));
        Click(player, "Buy/Container/btn_no");
        Click(player, "Shop/left_tool/btn_item");
        Click(player, "Shop/right_tab/scroll/Grid/6/btn_dress", 5);
        Assert.Equal("0", Text("Shop/top/Sprite/spr_gold/gold"));
        Assert.Equal(0, ItemMgr.Instance.GetItemNum(5001));
        Click(player, "Shop/top/return");
        // The save key is read while the game still runs. After Quit, a fresh model loads it to
        // prove the purchase reached storage.
        string key = LocalStorageMgr.Instance.GetLocalData<StorageGunModel>(GoodsFactory.Types.TFire_Gun).SaveKey;
        player.Quit();

        var saved = new StorageGunModel();
        saved.Load(key);
        // The gun bought from row 4 must be saved as weapon 1201.
        Assert.Contains(saved.Datas, d => d.WeaponID == 1201);
    }

    [Fact]
    public void TheArmoryRaisesAGunsLevelForGoldAndPromotesItForDiamonds()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/btn_weapon", 10);
        Click(player, "Storage/down_scrollview/down_grid/1101");
        int cost = int.Parse(Text("Storage/info/underInfo/price/lbl_num"));
        // Both currencies are taken before the level-up, so each step's cost can be checked
        // against them.
        int gold = CurrencyMgr.Instance.Gold, diamond = CurrencyMgr.Instance.Diamond;
        Click(player, "Storage/info/underInfo/afterBuy/levelup/Ubtn_noob");

        Assert.Equal("Lv.2", Text("Storage/show_item/lbl_levelup"));
        Assert.Equal((gold - cost).ToString(), Text("Storage/Top/Sprite/spr_gold/gold"));
        int price = int.Parse(Text("Storage/info/underInfo/afterBuy/advance/btnDiamond/lblNum"));
        Click(player, "Storage/info/underInfo/afterBuy/advance/btnDiamond");
        Assert.Equal(2, (int)GunMgr.Instance.GetGunByWeaponID(1101).WeaponQualityGrade);
        Assert.Equal(diamond - price, CurrencyMgr.Instance.Diamond);
        Click(player, "Storage/Top/return");
        // Return must bring the main menu back, not only close the armory.
        Assert.NotNull(PlayerHost.Player.Find(Root + "MainMenu"));
        player.Quit();
    }

    [Fact]
    public void TheEquipmentScreenUpgradesAPartForItsGoldCost()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/equip", 10);
        int cost = int.Parse(Text("EquipMent/info/up/cost"));
        int gold = CurrencyMgr.Instance.Gold;
        Click(player, "EquipMent/info/up/upNext");

        // The head part is the one selected when the screen opens. Its level and its description
        // must both show 2.
        Assert.Equal("2", Text("EquipMent/dresEquip/head/level"));
        Assert.Equal("LV: 2", Text("EquipMent/info/selectEquipBg/equipDes/discription"));
        Assert.Equal((gold - cost).ToString(), Text("EquipMent/Top/Sprite/spr_gold/gold"));
        Click(player, "EquipMent/Top/return");
        player.Quit();
    }

    [Fact]
    public void TheRoleScreenLevelsATalentForASkillPointAndGold()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        Click(player, "MainMenu/base/btn_role", 10);
        Click(player, "Role/btnRoleSkill");
        Assert.Equal("Lv.1", Text("Role/roleInfo/skill/items/skill1/Level"));
        int cost = int.Parse(Text("Role/roleInfo/skill/skillDes/lblCost/bg/costItem/num"));
        int gold = CurrencyMgr.Instance.Gold;
        Click(player, "Role/roleInfo/skill/btnLevelUp");

        Assert.Equal("Lv.2", Text("Role/roleInfo/skill/items/skill1/Level"));
        // The level-up uses the only skill point, leaving 0.
        Assert.Equal("0点", Text("Role/roleInfo/skill/skillCount/Label"));
        Assert.Equal(gold - cost, CurrencyMgr.Instance.Gold);
        Click(player, "Role/Top/return");
        player.Quit();
    }

    [Fact]
    public void TheBackpackEquipsAnOwnedGun()
    {
        var player = GameRun.ToMainMenu(GameRun.NewDataFolder());
        // The GunData returned here is the same instance the backpack must equip below.
        GunData gun = GunMgr.Instance.AddGun(1102, 1, 2, 1);
        // Opened as the battle preparation screens open it (PVPRankMgr, UIChaLevel, ModeArderMgr).
        BackpackMgr.Instance.LoadUI(null);
        player.Frames(5);
        // Backpack rows are named by the gun's UniqueID.
        Click(player, "Weapon/down_scrollview/down_grid/" + gun.UniqueID);
        Click(player, "Weapon/weapon_info/btn_equip");

        Assert.Same(gun, GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula));
        Click(player, "Weapon/weapon_info/btn_return");
        // After return, the equipped slot shows the new gun's name.
        Assert.Equal("AK47", Text("Weapon/show_item/type_one/sub_item/lbl_name"));
        Click(player, "Weapon/Top/return");
        player.Quit();
    }
}
