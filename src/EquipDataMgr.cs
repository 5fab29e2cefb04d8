/*
 * Holds the player's stored levels for four equipment types and turns them into stats. Each stat
 * getter asks EquipModel for the EquipConfig row of a type at its stored level and reads one
 * field; the Extra getters add that field across all four types. GameInitEquip seeds level 1 on
 * first run and UpEquipLevel writes a new level. CanUpEquip checks whether any next level is
 * affordable, and Dispose drops the instance so the next Instance access reloads from storage.
 */
using UnityEngine;
using System.Collections.Generic;


public class EquipDataMgr
{
    public static EquipDataMgr _Instance;
    public StorageEquipModel storageEquipModel;
    public EquipModel equipModel;
    public EquipDataMgr()
    {
        storageEquipModel = LocalStorageMgr.Instance.GetLocalData<StorageEquipModel>(GoodsFactory.Types.TFire_Equip);
        equipModel = new EquipModel();
    }

    public static EquipDataMgr Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new EquipDataMgr();
            }

            return _Instance;
        }
    }
    /// <summary>
    /// 游戏第一次进入
    /// </summary>
    public void GameInitEquip()
    {
        // A SaveCount of 0 or less means nothing is stored, so the four types start at level 1;
        // existing saves are left alone.
        if (storageEquipModel.SaveCount <= 0)
        {
            storageEquipModel.AddLocalData((int)TEquipment.Magazine, 1);
            storageEquipModel.AddLocalData((int)TEquipment.roundframe, 1);
            storageEquipModel.AddLocalData((int)TEquipment.heelpatch, 1);
            storageEquipModel.AddLocalData((int)TEquipment.bulletproof, 1);
        }
    }

    /// <summary>
    /// 改变等级
    /// </summary>
    public void UpEquipLevel(int type, int level)
    {
        storageEquipModel.ChangeStorageEquipModelData(type, level);
    }

    public bool CanUpEquip()
    {
        // Types 1 to 4 are checked in order, and the first affordable upgrade returns true.
        for (int i = 0; i < 4; i++)
        {
            // A null next-level config means that type has no further level, so it is skipped.
            EquipConfig missCostEconf = EquipDataMgr.Instance.GetEquipConfig(i + 1, GetTypeEquipMent(i + 1).level + 1);
            if (missCostEconf != null)
            {
                // When both levels share an equipID, the step is a plain level-up paid with gold
                // only. A different equipID can be paid either with diamonds alone or with gold
                // plus the cost goods.
                if (missCostEconf.equipID == EquipDataMgr.Instance.GetEquipConfig(i + 1, GetTypeEquipMent(i + 1).level).equipID)
                {
                    if (CurrencyMgr.Instance.CanCostGold(missCostEconf.upCost))
                    {
                        return true;
                    }
                }
                else
                {
                    if (CurrencyMgr.Instance.CanCostDiamond(missCostEconf.DiamondCost))
                    {
                        return true;
                    }

                    if (CurrencyMgr.Instance.CanCostGold(missCostEconf.upCost) && GoodsFactory.CanCostGoods(missCostEconf.cost))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }


    public StorageEquipModelData GetTypeEquipMent(int type)
    {
        StorageEquipModelData missData = storageEquipModel.GetLocalData((int)type);
        return missData;
    }

    public EquipConfig GetEquipConfig(int type, int level)
    {
        List<EquipConfig> list = equipModel.QueryEquipConfig(type, level);
        if (list != null && list.Count > 0)
        {
            // When several rows match, the first is used; when none match, the result is null.
            return list[0];
        }
        return null;
    }

    public int GetExtraHp()
    {
        int hp = 0;

        // Each of the four types needs a config row at its stored level, because the fields are
        // read without a null check; the four addHp values are summed.
        StorageEquipModelData missData = storageEquipModel.GetLocalData((int)TEquipment.bulletproof);
        EquipConfig missConfig = GetEquipConfig((int)TEquipment.bulletproof, missData.level);
        hp += missConfig.addHp;

        missData = storageEquipModel.GetLocalData((int)TEquipment.Magazine);
        missConfig = GetEquipConfig((int)TEquipment.Magazine, missData.level);
        hp += missConfig.addHp;

        missData = storageEquipModel.GetLocalData((int)TEquipment.roundframe);
        missConfig = GetEquipConfig((int)TEquipment.roundframe, missData.level);
        hp += missConfig.addHp;

        missData = storageEquipModel.GetLocalData((int)TEquipment.heelpatch);
        missConfig = GetEquipConfig((int)TEquipment.heelpatch, missData.level);
        hp += missConfig.addHp;
        return hp;
    }
    public int GetExtraFight()
    {
        int f = 0;
        // Same lookup as GetExtraHp, summing addfight.
        StorageEquipModelData missData = storageEquipModel.GetLocalData((int)TEquipment.bulletproof);
        EquipConfig missConfig = GetEquipConfig((int)TEquipment.bulletproof, missData.level);
        f += missConfig.addfight;

        missData = storageEquipModel.GetLocalData((int)TEquipment.Magazine);
        missConfig = GetEquipConfig((int)TEquipment.Magazine, missData.level);
        f += missConfig.addfight;

        missData = storageEquipModel.GetLocalData((int)TEquipment.roundframe);
        missConfig = GetEquipConfig((int)TEquipment.roundframe, missData.level);
        f += missConfig.addfight;

        missData = storageEquipModel.GetLocalData((int)TEquipment.heelpatch);
        missConfig = GetEquipConfig((int)TEquipment.heelpatch, missData.level);
        f += missConfig.addfight;
        return f;
    }

    public int GetExtraDefense()
    {
        int d = 0;

        // Same lookup again, summing addf.
        StorageEquipModelData missData = storageEquipModel.GetLocalData((int)TEquipment.bulletproof);
        EquipConfig missConfig = GetEquipConfig((int)TEquipment.bulletproof, missData.level);
        d += missConfig.addf;

        missData = storageEquipModel.GetLocalData((int)TEquipment.Magazine);
        missConfig = GetEquipConfig((int)TEquipment.Magazine, missData.level);
        d += missConfig.addf;

        missData = storageEquipModel.GetLocalData((int)TEquipment.roundframe);
        missConfig = GetEquipConfig((int)TEquipment.roundframe, missData.level);
        d += missConfig.addf;

        missData = storageEquipModel.GetLocalData((int)TEquipment.heelpatch);
        missConfig = GetEquipConfig((int)TEquipment.heelpatch, missData.level);
        d += missConfig.addf;
        return d;
    }

    public float GetEquipPropertyReload()
    {
        // Each property getter reads one type's row: reload speed from Magazine, magazine size
        // from roundframe, speed from heelpatch and precision from bulletproof.
        EquipConfig save = GetEquipConfig((int)TEquipment.Magazine, storageEquipModel.GetLocalData((int)TEquipment.Magazine).level);
        return save.reloadspeed;
    }

    public int GetEquipPropertyMagSize()
    {
        EquipConfig save = GetEquipConfig((int)TEquipment.roundframe, storageEquipModel.GetLocalData((int)TEquipment.roundframe).level);
        return save.magazineSize;
    }

    public float GetEquipPropertySpeed()
    {
        EquipConfig save = GetEquipConfig((int)TEquipment.heelpatch, storageEquipModel.GetLocalData((int)TEquipment.heelpatch).level);
        return save.speed;
    }

    public float GetEquipPropertyPrecision()
    {
        EquipConfig save = GetEquipConfig((int)TEquipment.bulletproof, storageEquipModel.GetLocalData((int)TEquipment.bulletproof).level);
        return save.precision;
    }

    public void Dispose()
    {
        // Instance then builds a fresh manager from storage; a caller still holding this object
        // sees null storage and model.
        _Instance = null;
        storageEquipModel = null;
        equipModel = null;
    }
}
