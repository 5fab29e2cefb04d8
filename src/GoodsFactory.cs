/*
 * Translates between config-table rows and the player's holdings through one small value type,
 * GoodsStandard, which pairs a Types category with an id and a count. Reward and Cost rows carry
 * up to five type/id/num slots plus a totalNum, and are unpacked into GoodsStandard arrays or
 * lists. Those entries are then granted with AddGoods, checked with CanCostGoods and spent with
 * CostGoods; each of these dispatches on GoodsType to the matching manager singleton. GetIconName
 * and GetGoodsName resolve display data the same way. The Types enum also drives LocalStorageMgr,
 * which keys its models by the enum's ordinal values and saves them under its member names.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class GoodsFactory
{
    /// <summary>
    /// Positional shorthand for the GoodsStandard constructor; the argument order is type, then id,
    /// then count.
    /// </summary>
    public static GoodsFactory.GoodsStandard Goods(GoodsFactory.Types type, ObscuredInt id, ObscuredInt num)
    {
        return new GoodsFactory.GoodsStandard(type, id, num);
    }

    /// <summary>
    /// Grants one entry by dispatching on GoodsType. Any type without a case here, such as
    /// TFire_Honor, TFire_TrueItem or TFire_UID, falls out of the switch and changes nothing.
    /// Number is an amount for currencies and items, but a repeat count for roles and guns.
    /// </summary>
    public static void AddGoods(GoodsFactory.GoodsStandard standard)
    {
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Diamond:
                CurrencyMgr.Instance.AddDiamond((int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_Gold:
                CurrencyMgr.Instance.AddGold((int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_Role:
                // Adds roles one call per unit, so a Number of 3 calls AddRole three times with
                // the same id; a Number of zero or less adds nothing.
                for (int i = 0; i < (int)standard.Number; i++)
                {
                    RoleMgr.Instance.AddRole((int)standard.GoodsID);
                }
                break;
            case GoodsFactory.Types.TFire_Item:
                ItemMgr.Instance.AddItem((int)standard.GoodsID, (int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_Gun:
                for (int j = 0; j < (int)standard.Number; j++)
                {
                    // GoodsID packs several values: the part above the thousands selects the gun,
                    // while the hundreds digit and the last two digits become the third and fourth
                    // AddGun arguments. For 12345 this calls AddGun(12, 1, 3, 45). The other gun
                    // lookups in this class use the same id / 1000 rule.
                    GunMgr.Instance.AddGun((int)standard.GoodsID / 1000, 1, ((int)standard.GoodsID % 1000) / 100, ((int)standard.GoodsID % 1000) % 100);
                }
                break;
            case GoodsFactory.Types.TFire_VIP:
                UserMgr.Instance.SetVIP();
                break;
            // Ignores GoodsID and Number. For each equip id 1 through 4 it reads the config with
            // second argument 1, then raises that equip to the config's maxLevel.
            case GoodsFactory.Types.TFire_MaxEquip:
                {
                    EquipConfig config = EquipDataMgr.Instance.GetEquipConfig(1, 1);
                    EquipDataMgr.Instance.UpEquipLevel(1, config.maxLevel);
                    config = EquipDataMgr.Instance.GetEquipConfig(2, 1);
                    EquipDataMgr.Instance.UpEquipLevel(2, config.maxLevel);
                    config = EquipDataMgr.Instance.GetEquipConfig(3, 1);
                    EquipDataMgr.Instance.UpEquipLevel(3, config.maxLevel);
                    config = EquipDataMgr.Instance.GetEquipConfig(4, 1);
                    EquipDataMgr.Instance.UpEquipLevel(4, config.maxLevel);
                }
                break;
        }
    }

    /// <summary>
    /// Grants entries in array order. If one entry throws, the entries before it have already been
    /// applied.
    /// </summary>
    public static void AddGoods(GoodsFactory.GoodsStandard[] standardArray)
    {
        for (int i = 0; i < standardArray.Length; i++)
        {
            GoodsFactory.AddGoods(standardArray[i]);
        }
    }

    /// <summary>
    /// Same as the array overload, for the lists built by RewardConvertGoodsList.
    /// </summary>
    public static void AddGoods(List<GoodsFactory.GoodsStandard> standardList)
    {
        for (int i = 0; i < standardList.Count; i++)
        {
            GoodsFactory.AddGoods(standardList[i]);
        }
    }

    /// <summary>
    /// Reports whether the player already has a goods type that can be owned only once. A gun is
    /// matched by GoodsID / 1000 and a role by its full id; VIP checks the player's status. Every
    /// other type returns false, so stackable goods never count as already owned.
    /// </summary>
    public static bool UnRepeatedGet(GoodsFactory.GoodsStandard standard)
    {
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Gun:
                return GunMgr.Instance.HaveGun((int)standard.GoodsID / 1000);
            case GoodsFactory.Types.TFire_Role:
                return RoleMgr.Instance.HaveRole((int)standard.GoodsID);
            case GoodsFactory.Types.TFire_VIP:
                return UserMgr.Instance.IsVIP();
            default:
                return false;
        }
    }

    /// <summary>
    /// Unpacks a Reward row into an array of length totalNum, taking slot n from the typeN, idN and
    /// numN fields. The numeric type field is cast straight to Types, so table values must follow
    /// the enum's ordinal order. A null reward gives an empty array, never null.
    /// </summary>
    public static GoodsFactory.GoodsStandard[] RewardConvertGoods(Reward reward)
    {
        if (reward == null)
        {
            return new GoodsFactory.GoodsStandard[0];
        }
        GoodsFactory.GoodsStandard[] array = new GoodsFactory.GoodsStandard[reward.totalNum];
        // Only indexes 0 through 4 have source fields. If totalNum is above 5, the extra positions
        // stay default(GoodsStandard), whose GoodsType is TFire_UID, and AddGoods has no case for
        // that type.
        for (int i = 0; i < reward.totalNum; i++)
        {
            if (i == 0)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)reward.type1;
                array[i].GoodsID = (ObscuredInt)reward.id1;
                array[i].Number = (ObscuredInt)reward.num1;
            }
            else if (i == 1)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)reward.type2;
                array[i].GoodsID = (ObscuredInt)reward.id2;
                array[i].Number = (ObscuredInt)reward.num2;
            }
            else if (i == 2)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)reward.type3;
                array[i].GoodsID = (ObscuredInt)reward.id3;
                array[i].Number = (ObscuredInt)reward.num3;
            }
            else if (i == 3)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)reward.type4;
                array[i].GoodsID = (ObscuredInt)reward.id4;
                array[i].Number = (ObscuredInt)reward.num4;
            }
            else if (i == 4)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)reward.type5;
                array[i].GoodsID = (ObscuredInt)reward.id5;
                array[i].Number = (ObscuredInt)reward.num5;
            }
        }
        return array;
    }

    /// <summary>
    /// List form of RewardConvertGoods with the same slot mapping. Indexes past 4 add nothing here,
    /// so the list holds at most five entries and can be shorter than totalNum.
    /// </summary>
    public static List<GoodsFactory.GoodsStandard> RewardConvertGoodsList(Reward reward)
    {
        List<GoodsFactory.GoodsStandard> list = new List<GoodsFactory.GoodsStandard>();
        // A null reward returns the empty list created above, not null.
        if (reward == null)
        {
            return list;
        }
        for (int i = 0; i < reward.totalNum; i++)
        {
            if (i == 0)
            {
                GoodsFactory.GoodsStandard item = default(GoodsFactory.GoodsStandard);
                item.GoodsType = (GoodsFactory.Types)reward.type1;
                item.GoodsID = (ObscuredInt)reward.id1;
                item.Number = (ObscuredInt)reward.num1;
                list.Add(item);
            }
            else if (i == 1)
            {
                GoodsFactory.GoodsStandard item2 = default(GoodsFactory.GoodsStandard);
                item2.GoodsType = (GoodsFactory.Types)reward.type2;
                item2.GoodsID = (ObscuredInt)reward.id2;
                item2.Number = (ObscuredInt)reward.num2;
                list.Add(item2);
            }
            else if (i == 2)
            {
                GoodsFactory.GoodsStandard item3 = default(GoodsFactory.GoodsStandard);
                item3.GoodsType = (GoodsFactory.Types)reward.type3;
                item3.GoodsID = (ObscuredInt)reward.id3;
                item3.Number = (ObscuredInt)reward.num3;
                list.Add(item3);
            }
            else if (i == 3)
            {
                GoodsFactory.GoodsStandard item4 = default(GoodsFactory.GoodsStandard);
                item4.GoodsType = (GoodsFactory.Types)reward.type4;
                item4.GoodsID = (ObscuredInt)reward.id4;
                item4.Number = (ObscuredInt)reward.num4;
                list.Add(item4);
            }
            else if (i == 4)
            {
                GoodsFactory.GoodsStandard item5 = default(GoodsFactory.GoodsStandard);
                item5.GoodsType = (GoodsFactory.Types)reward.type5;
                item5.GoodsID = (ObscuredInt)reward.id5;
                item5.Number = (ObscuredInt)reward.num5;
                list.Add(item5);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns true only when every entry of the cost row passes the single-entry check; the first
    /// failing entry stops the scan. A row with totalNum 0, or a missing row that GetCostGoods
    /// turns into an empty array, gives true.
    /// </summary>
    public static bool CanCostGoods(int costID)
    {
        GoodsFactory.GoodsStandard[] costGoods = GoodsFactory.GetCostGoods(costID);
        for (int i = 0; i < costGoods.Length; i++)
        {
            GoodsFactory.GoodsStandard goods = costGoods[i];
            if (!GoodsFactory.CanCostGoods(goods))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks affordability per category: diamonds and gold compare Number with the balance, and
    /// items check both id and count. RMB is never payable here, and VIP passes only when the
    /// player is already VIP. Every other type, including roles and guns, reports not payable.
    /// </summary>
    public static bool CanCostGoods(GoodsFactory.GoodsStandard standard)
    {
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Diamond:
                return CurrencyMgr.Instance.CanCostDiamond((int)standard.Number);
            case GoodsFactory.Types.TFire_Gold:
                return CurrencyMgr.Instance.CanCostGold((int)standard.Number);
            case GoodsFactory.Types.TFire_Item:
                return ItemMgr.Instance.CanCostItem((int)standard.GoodsID, (int)standard.Number);
            case GoodsFactory.Types.TFire_RMB:
                return false;
            case GoodsFactory.Types.TFire_VIP:
                return UserMgr.Instance.IsVIP();
            default:
                return false;
        }
    }

    /// <summary>
    /// Wraps loose values in a GoodsStandard, so callers without a table row share the same
    /// dispatch.
    /// </summary>
    public static bool CanCostGoods(GoodsFactory.Types costType, ObscuredInt costID, ObscuredInt costNum)
    {
        GoodsFactory.GoodsStandard standard = default(GoodsFactory.GoodsStandard);
        standard.GoodsType = costType;
        standard.GoodsID = costID;
        standard.Number = costNum;
        return GoodsFactory.CanCostGoods(standard);
    }

    /// <summary>
    /// Loose-value counterpart of CostGoods(GoodsStandard); like it, it does no affordability
    /// check.
    /// </summary>
    public static void CostGoods(GoodsFactory.Types costType, ObscuredInt costID, ObscuredInt costNum)
    {
        GoodsFactory.GoodsStandard standard = default(GoodsFactory.GoodsStandard);
        standard.GoodsType = costType;
        standard.GoodsID = costID;
        standard.Number = costNum;
        GoodsFactory.CostGoods(standard);
    }

    /// <summary>
    /// Deducts one entry. Only diamonds, gold and items change any state. RMB and VIP return at
    /// once, and other types fall out of the switch with the same result. The balance check is done
    /// separately by the CanCostGoods overloads, over the same categories.
    /// </summary>
    public static void CostGoods(GoodsFactory.GoodsStandard standard)
    {
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Diamond:
                CurrencyMgr.Instance.UseDiamond((int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_Gold:
                CurrencyMgr.Instance.UseGold((int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_Item:
                ItemMgr.Instance.UseItem((int)standard.GoodsID, (int)standard.Number);
                break;
            case GoodsFactory.Types.TFire_RMB:
                return;
            case GoodsFactory.Types.TFire_VIP:
                return;
        }
    }

    /// <summary>
    /// Resolves a texture path per category. The three currencies use fixed paths; roles, items,
    /// guns (by GoodsID / 1000) and TrueItem rewards use config lookups. Types without a case
    /// return string.Empty, not null.
    /// </summary>
    public static string GetIconName(GoodsFactory.GoodsStandard standard)
    {
        string result = string.Empty;
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Diamond:
                result = "UI/Texture/zuanshi";
                break;
            case GoodsFactory.Types.TFire_Gold:
                result = "UI/Texture/jinbi";
                break;
            case GoodsFactory.Types.TFire_Honor:
                result = "UI/Texture/rongyubi";
                break;
            case GoodsFactory.Types.TFire_Role:
                result = RoleMgr.Instance.GetRole((int)standard.GoodsID).GetPlayerConfigAttr().pic;
                break;
            case GoodsFactory.Types.TFire_Item:
                result = DataCenter.Instance.ItemsDB[(int)standard.GoodsID].pic;
                break;
            case GoodsFactory.Types.TFire_Gun:
                result = GunMgr.Instance.GetGunById((int)standard.GoodsID / 1000).WeaponConfig.weaponPic;
                break;
            case GoodsFactory.Types.TFire_TrueItem:
                result = DataCenter.Instance.EntityRewardDB[(int)standard.GoodsID].icon;
                break;
        }
        return result;
    }

    /// <summary>
    /// Mirrors GetIconName case for case, but returns a display name. Currencies use fixed literal
    /// names, and the same lookups supply heroName, name or weaponName.
    /// </summary>
    public static string GetGoodsName(GoodsFactory.GoodsStandard standard)
    {
        string result = string.Empty;
        switch (standard.GoodsType)
        {
            case GoodsFactory.Types.TFire_Diamond:
                result = "钻石";
                break;
            case GoodsFactory.Types.TFire_Gold:
                result = "黄金";
                break;
            case GoodsFactory.Types.TFire_Honor:
                result = "荣誉币";
                break;
            case GoodsFactory.Types.TFire_Role:
                result = RoleMgr.Instance.GetRole((int)standard.GoodsID).GetPlayerConfigAttr().heroName;
                break;
            case GoodsFactory.Types.TFire_Item:
                result = DataCenter.Instance.ItemsDB[(int)standard.GoodsID].name;
                break;
            case GoodsFactory.Types.TFire_Gun:
                result = GunMgr.Instance.GetGunById((int)standard.GoodsID / 1000).WeaponConfig.weaponName;
                break;
            case GoodsFactory.Types.TFire_TrueItem:
                result = DataCenter.Instance.EntityRewardDB[(int)standard.GoodsID].name;
                break;
        }
        return result;
    }

    /// <summary>
    /// Builds the cost list for a CostDB row with the same five-slot mapping as RewardConvertGoods;
    /// positions past index 4 stay default(GoodsStandard). A null row gives an empty array.
    /// CanCostGoods(int) treats that as affordable, and CostGoodsByCostID treats it as nothing to
    /// spend.
    /// </summary>
    public static GoodsFactory.GoodsStandard[] GetCostGoods(int costID)
    {
        Cost cost = DataCenter.Instance.CostDB[costID];
        if (cost == null)
        {
            return new GoodsFactory.GoodsStandard[0];
        }
        GoodsFactory.GoodsStandard[] array = new GoodsFactory.GoodsStandard[cost.totalNum];
        for (int i = 0; i < cost.totalNum; i++)
        {
            if (i == 0)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)cost.type1;
                array[i].GoodsID = (ObscuredInt)cost.id1;
                array[i].Number = (ObscuredInt)cost.num1;
            }
            else if (i == 1)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)cost.type2;
                array[i].GoodsID = (ObscuredInt)cost.id2;
                array[i].Number = (ObscuredInt)cost.num2;
            }
            else if (i == 2)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)cost.type3;
                array[i].GoodsID = (ObscuredInt)cost.id3;
                array[i].Number = (ObscuredInt)cost.num3;
            }
            else if (i == 3)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)cost.type4;
                array[i].GoodsID = (ObscuredInt)cost.id4;
                array[i].Number = (ObscuredInt)cost.num4;
            }
            else if (i == 4)
            {
                array[i] = default(GoodsFactory.GoodsStandard);
                array[i].GoodsType = (GoodsFactory.Types)cost.type5;
                array[i].GoodsID = (ObscuredInt)cost.id5;
                array[i].Number = (ObscuredInt)cost.num5;
            }
        }
        return array;
    }

    /// <summary>
    /// Spends every entry of a cost row in order and does not check balances itself;
    /// CanCostGoods(costID) reads the same row for that check. If one deduction throws, the earlier
    /// ones stay applied.
    /// </summary>
    public static void CostGoodsByCostID(int costID)
    {
        GoodsFactory.GoodsStandard[] costGoods = GoodsFactory.GetCostGoods(costID);
        for (int i = 0; i < costGoods.Length; i++)
        {
            GoodsFactory.GoodsStandard standard = costGoods[i];
            GoodsFactory.CostGoods(standard);
        }
    }

    /// <summary>
    /// Carries one grant or cost: a category, an id whose meaning depends on the category (packed
    /// for guns, see AddGoods), and a count. Because this is a struct, assigning through array[i]
    /// writes into the array element, while a list item must have its fields set before it is
    /// added.
    /// </summary>
    public struct GoodsStandard
    {
        public GoodsFactory.Types GoodsType;

        public ObscuredInt Number;

        public ObscuredInt GoodsID;

        public GoodsStandard(GoodsFactory.Types type, ObscuredInt id, ObscuredInt num)
        {
            this.GoodsType = type;
            this.Number = num;
            this.GoodsID = id;
        }
    }

    /// <summary>
    /// Ordinal values are stored and compared as plain integers. Reward and Cost rows cast their
    /// type fields to this enum, LocalStorageMgr keys its models by ordinal, and models load under
    /// the member name from ToString. Inserting or reordering members shifts every later ordinal,
    /// and renaming a member changes its saved prefs key.
    /// </summary>
    public enum Types
    {
        TFire_UID,
        TFire_Diamond,
        TFire_Gold,
        TFire_Gun,
        TFire_Item,
        TFire_Role,
        TFire_TempGun,
        TFire_VIP,
        TFire_RMB,
        TFire_Honor,
        TFire_TrueItem,
        TFire_EXP,
        TFire_MaxEquip,
        TFire_TASK,
        TFire_LEVEL,
        TFire_Treasure,
        TFire_TreasureActID,
        TFire_SignDay,
        TFire_SignTime,
        TFire_SignPush,
        TFire_NickName,
        TFire_Enter_Wave,
        TFire_Max_Wave,
        TFire_Last_Score,
        TFire_Max_Score,
        TFire_EXPLevel,
        TFire_TaskState,
        TFire_BuyGoods,
        TFire_Active,
        TFire_FirstDeath,
        TFire_TaskTime,
        TFire_VipGetRewardTime,
        TFire_GuideData,
        TFire_LastBattleUseGun,
        TFire_Athletics,
        TFire_ActiveGetTimes,
        TFire_LevelRewardAction,
        TFire_TotalCostRMB,
        TFire_TotalCostDiamond,
        TFire_TotalCostGold,
        TFire_LastGameVersion,
        TFire_GameVersion,
        TFire_Equip,
        TFire_AppearLens,
        TFire_CutScene,
        TFire_TreasureTime,
        TFire_TreasureCount,
        TFire_StoryStep,
        TFire_ChallengeData,
        TFire_Talent,
        TFire_WeeklyActive,
        TFire_WeekliActiveGetTimes,
        TFire_PushGunData,
        TFire_LevelBox,
        TFire_NewComerGiftData,
        TFire_NewComerGetTimes,
        TFire_SevenDayStartTime,
        TFire_GambleTimes,
        TFire_NewChapterBox,
        TFire_CheckinGetCounts,
        TFire_CheckinGetTimes,
        TFire_ActiveCostMoney,
        TFire_ActiveRewardState,
        TFire_ActiveRecords,
        TFire_ActiveCoolSummer,
        TFire_GambleLocalTimes,
        TFire_MonthCard,
        TFire_PVPGuide,
        TFire_DeblockingTreasure,
        /// <summary>
        /// Count has the value 69, the number of members before it, and is the bound that
        /// LocalStorageMgr loops up to.
        /// </summary>
        Count
    }
}
