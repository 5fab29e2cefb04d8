/*
 * Tracks the total purchases for each goods id as numbered records under one key, and the stored
 * count tells Load how many slots to read. AddLocalData either adds to an existing record's count
 * or appends a new record in the next slot. A new record gets the updated count written before the
 * record itself.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageBuyGoodsModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageBuyGoodsData> Datas = new List<StorageBuyGoodsData>();

    public override void Load(string key)
    {
		IsLoad = true;
		SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageBuyGoodsData data = new StorageBuyGoodsData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
		ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public StorageBuyGoodsData AddLocalData(ObscuredInt goodsID, ObscuredInt addCount)
    {
        StorageBuyGoodsData data = GetLocalData(goodsID);

        if (data == null)
        {
            SaveCount++;
            data = new StorageBuyGoodsData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.GoodsID = goodsID;
            data.BuyCount = addCount;
            
            Datas.Add(data);
			Save();
        }
        else
        {
            // Counts accumulate: a stored 2 with an addCount of 3 becomes 5.
            data.BuyCount = (ObscuredInt)(data.BuyCount + addCount);
        }
        data.Save();

        return data;
    }

    public StorageBuyGoodsData GetLocalData(ObscuredInt goodsID)
    {
        StorageBuyGoodsData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            // There is no early exit, so if an id appeared twice, the later record would win.
            if (Datas[i].GoodsID == goodsID)
                data = Datas[i];
        }
        return data;
    }
}
