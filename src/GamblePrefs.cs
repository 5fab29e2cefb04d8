/*
 * Persists granted goods records through ObscuredPrefs. Each GoodStandardData stores its five
 * fields as one string under its key followed by its id. GoodStandardModel keeps the records in a
 * list and stores the highest id under SaveKey. AddGoodData writes a new record and then the
 * count. ClearType and ClearOne delete records from both storage and the list, and
 * GetGoodStandardData looks records up by goods id and activity type.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class GoodStandardData
{
    public ObscuredString PrimaryKey { get; private set; }
    public ObscuredInt UniqueId { get; private set; }

    public ObscuredInt GoodsID;
    public ObscuredInt GoodsType;
    public ObscuredInt GoodsNum;

    public ObscuredInt ActiveType;
    public ObscuredInt PackageId;

    public void SetProperty(ObscuredString key, ObscuredInt id)
    {
        PrimaryKey = key;
        UniqueId = id;
    }

    public void Save()
    {
        // The storage key is the prefix followed by the id digits, so prefix "k" with id 12 gives
        // "k12".
        ObscuredPrefs.SetString(PrimaryKey + UniqueId.ToString(),
            LocalStorageHelper.ArrayToString(GoodsID, GoodsType, GoodsNum, ActiveType, PackageId));
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetProperty(key, uniqueID);
        string[] strArray = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(PrimaryKey + UniqueId.ToString()));
        // When no array comes back, nothing is assigned and the fields keep their defaults.
        if (strArray == null)
            return;
        int value = 0;
        // The first field falls back to 0 when it does not parse, while the later fields use
        // int.Parse and throw on non-numeric text. Fields missing from a shorter array keep their
        // previous values.
        int.TryParse(strArray[0],out value);
        GoodsID = value;
        if (strArray.Length >= 2)
            GoodsType = int.Parse(strArray[1]);
        if (strArray.Length >= 3)
            GoodsNum = int.Parse(strArray[2]);

        if (strArray.Length >= 4)
            ActiveType = int.Parse(strArray[3]);
        if (strArray.Length >= 5)
            PackageId = int.Parse(strArray[4]);
    }

    /// <summary>
    /// 清理当前商品缓存
    /// </summary>
    public void Clear()
    {
        ObscuredPrefs.DeleteKey(PrimaryKey + UniqueId.ToString());
    }
}

/// <summary>
/// SaveKey holds the highest record id. Records sit under SaveKey + 1 through SaveKey + that id;
/// cleared ones are missing.
/// </summary>
public class GoodStandardModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<GoodStandardData> Datas = new List<GoodStandardData>();
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        //加载历史数据
        for (int i = 0; i < SaveCount; i++)
        {
            // Ids whose record was cleared are skipped, so the list can be shorter than SaveCount.
            if (!ObscuredPrefs.HasKey(key + (i + 1).ToString()))
                continue;
            GoodStandardData goodData = new GoodStandardData();
            goodData.Load(key, i + 1);
            Datas.Add(goodData);
        }
    }

    public override void Save()
    {
        // Writes the highest record id, which Load reads back as the range of record ids to load.
        ObscuredPrefs.SetInt(SaveKey, SaveCount);
    }

    /// <summary>
    /// 删除指定活动类型的物品
    /// </summary>
    /// <param name="type">活动类型</param>
    public void ClearType(ObscuredInt type)
    {
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].ActiveType == type)
            {
                Datas[i].Clear();
                Datas.Remove(Datas[i]);
                // Step back so the element that shifted into slot i is checked too. For example,
                // types [2, 2, 5] with type 2 remove both 2s and keep the 5.
                i--;
            }
        }
    }

    public void ClearOne(GoodStandardData data)
    {
        data.Clear();
        Datas.Remove(data);
    }
    /// <summary>
    /// 添加商品缓存
    /// </summary>
    /// <param name="id">物品id</param>
    /// <param name="type">物品类型</param>
    /// <param name="num">商品数量</param>
    /// <param name="aType">活动类型</param>
    /// <param name="pId">礼包id</param>
    public void AddGoodData(ObscuredInt id, ObscuredInt type, ObscuredInt num
        , ObscuredInt aType, ObscuredInt pId)
    {
        var goodData = new GoodStandardData();
        // Pre-increment makes ids start at 1 and never reuses an id, since clearing records does
        // not lower SaveCount.
        goodData.SetProperty(SaveKey, ++SaveCount);
        goodData.GoodsID = id;
        goodData.GoodsNum = num;
        goodData.GoodsType = type;

        goodData.ActiveType = aType;
        goodData.PackageId = pId;


        goodData.Save();
        Datas.Add(goodData);
        Save();
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    public GoodsFactory.GoodsStandard GetGoodStandardData(ObscuredInt id, ObscuredInt type)
    {
        // Returns a default GoodsStandard when no record matches; otherwise the first match in
        // list order wins.
        GoodsFactory.GoodsStandard standardData = new GoodsFactory.GoodsStandard();
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].GoodsID == id && Datas[i].ActiveType == type)
            {
                standardData.GoodsID = id;
                int t = Datas[i].GoodsType;
                standardData.GoodsType = (GoodsFactory.Types)t;
                standardData.Number = Datas[i].GoodsNum;

                break;
            }
        }
        return standardData;
    }
}
