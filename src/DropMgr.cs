/*
 * Picks goods from a drop config by weighted random choice. A config carries five weighted slots,
 * type1..5, id1..5, num1..5 and weight1..5, plus a sixth slot that is always granted. Both GetDrop
 * overloads copy the five slots into DropItem values, sum the weights and compare one random
 * number against cumulative ratios. GetDropGoods wraps the chosen slot as a GoodsStandard.
 * GetCertainlyDropGoods reads the sixth slot with no randomness.
 */
using System;
using UnityEngine;


public class DropMgr {


    /// <summary>
    /// One weighted drop slot: goods type, goods id, amount, and a relative weight used only for
    /// the random pick.
    /// </summary>
    public struct DropItem
    {
        public GoodsFactory.Types type;
        public int UniqueID;
        public int Count;
        public int Weight;
    }

    public DropMgr()
    {

    }


    /// <summary>
    /// 通过掉落配置表ID  得到一个掉落的道具
    /// </summary>
    /// <param name="dropID"></param>
    /// <returns></returns>
   public static DropItem GetDrop(int dropID)
    {
        // Looks the config up by id in the DataCenter table, then does the same work as the
        // private overload taking a DropConfig.
        DropConfig dropConfig = DataCenter.Instance.DropConfigDB[dropID];

        // Always five entries, filled in order from slots 1 to 5, so index i matches the slot
        // numbered i+1.
        DropItem[] dropItems = new DropItem[5];
        for ( int i = 0; i < 5; i++)
	    {
	        if (i == 0)
	        {
                dropItems[i].type = (GoodsFactory.Types)dropConfig.type1;
                dropItems[i].UniqueID = dropConfig.id1;
                dropItems[i].Count = dropConfig.num1;
                dropItems[i].Weight = dropConfig.weight1;
	        }
            else if (i == 1)
	        {
                dropItems[i].type = (GoodsFactory.Types)dropConfig.type2;
                dropItems[i].UniqueID = dropConfig.id2;
                dropItems[i].Count = dropConfig.num2;
                dropItems[i].Weight = dropConfig.weight2;
	        }
            else if (i == 2)
	        {
                dropItems[i].type = (GoodsFactory.Types)dropConfig.type3;
                dropItems[i].UniqueID = dropConfig.id3;
                dropItems[i].Count = dropConfig.num3;
                dropItems[i].Weight = dropConfig.weight3;
	        }
            else if ( i == 3 )
	        {
                dropItems[i].type = (GoodsFactory.Types)dropConfig.type4;
                dropItems[i].UniqueID = dropConfig.id4;
                dropItems[i].Count = dropConfig.num4;
                dropItems[i].Weight = dropConfig.weight4;
	        }
            else if ( i == 4 )
	        {
                dropItems[i].type = (GoodsFactory.Types)dropConfig.type5;
                dropItems[i].UniqueID = dropConfig.id5;
                dropItems[i].Count = dropConfig.num5;
                dropItems[i].Weight = dropConfig.weight5;
	        }
	    }

        // Weights are relative and need not add to any fixed total. For example, 10, 20, 30, 0 and
        // 40 give a total of 100.
        int totalWeight = dropItems[0].Weight + dropItems[1].Weight + dropItems[2].Weight + dropItems[3].Weight + dropItems[4].Weight;
        // UnityEngine.Random.Range with float bounds can return both 0 and 1.
        float randomR = UnityEngine.Random.Range(0f, 1f);
        // Cumulative thresholds, with weights 10/20/30/0/40: 0.1, 0.3, 0.6, 0.6, then the rest. A
        // draw of 0.25 fails 0.1 and passes 0.3, so slot 1 is returned. A slot with weight 0 adds
        // nothing to the running sum and cannot be chosen, except that a draw of exactly 0 matches
        // slot 0 even when its weight is 0.
        if (randomR <= (float)(dropItems[0].Weight / (float)totalWeight))
        {
            return dropItems[0];
        }
        else if (randomR <= (float)((dropItems[0].Weight + dropItems[1].Weight) / (float)totalWeight))
        {
            return dropItems[1];
        }
        else if (randomR <=(float)((dropItems[0].Weight + dropItems[1].Weight + dropItems[2].Weight) / (float)totalWeight))
        {
            return dropItems[2];
        }
        else if (randomR <= (float)((float)(totalWeight - dropItems[4].Weight) / (float)totalWeight))
        {
            return dropItems[3];
        }
        else
        {
            // Reached for draws above the fourth threshold. If every weight is 0, each ratio is
            // 0/0 (NaN), every comparison is false, and this fifth slot is returned.
            return dropItems[4];
        }
    }//func


    /// <summary>
    /// 通过掉落配置  得到一个掉落的道具
    /// </summary>
    /// <param name="dropItem"></param>
    /// <returns></returns>
    static DropItem GetDrop(DropConfig dropItem)
    {
        // Builds the slots and makes the draw exactly as GetDrop(int) does, but on a config the
        // caller already holds. It is private and reached through GetDropGoods.
        DropItem[] dropItems = new DropItem[5];
        for (int i = 0; i < 5; i++)
        {
            if (i == 0)
            {
                dropItems[i].type = (GoodsFactory.Types)dropItem.type1;
                dropItems[i].UniqueID = dropItem.id1;
                dropItems[i].Count = dropItem.num1;
                dropItems[i].Weight = dropItem.weight1;
            }
            else if (i == 1)
            {
                dropItems[i].type = (GoodsFactory.Types)dropItem.type2;
                dropItems[i].UniqueID = dropItem.id2;
                dropItems[i].Count = dropItem.num2;
                dropItems[i].Weight = dropItem.weight2;
            }
            else if (i == 2)
            {
                dropItems[i].type = (GoodsFactory.Types)dropItem.type3;
                dropItems[i].UniqueID = dropItem.id3;
                dropItems[i].Count = dropItem.num3;
                dropItems[i].Weight = dropItem.weight3;
            }
            else if (i == 3)
            {
                dropItems[i].type = (GoodsFactory.Types)dropItem.type4;
                dropItems[i].UniqueID = dropItem.id4;
                dropItems[i].Count = dropItem.num4;
                dropItems[i].Weight = dropItem.weight4;
            }
            else if (i == 4)
            {
                dropItems[i].type = (GoodsFactory.Types)dropItem.type5;
                dropItems[i].UniqueID = dropItem.id5;
                dropItems[i].Count = dropItem.num5;
                dropItems[i].Weight = dropItem.weight5;
            }
        }

        int totalWeight = dropItems[0].Weight + dropItems[1].Weight + dropItems[2].Weight + dropItems[3].Weight + dropItems[4].Weight;
        float randomR = UnityEngine.Random.Range(0f, 1f);
        if (randomR <= (float)(dropItems[0].Weight / (float)totalWeight))
        {
            return dropItems[0];
        }
        else if (randomR <= (float)((dropItems[0].Weight + dropItems[1].Weight) / (float)totalWeight))
        {
            return dropItems[1];
        }
        else if (randomR <= (float)((dropItems[0].Weight + dropItems[1].Weight + dropItems[2].Weight) / (float)totalWeight))
        {
            return dropItems[2];
        }
        else if (randomR <= (float)((float)(totalWeight - dropItems[4].Weight) / (float)totalWeight))
        {
            return dropItems[3];
        }
        else
        {
            return dropItems[4];
        }
    }//func


    /// <summary>
    /// 根据传入的掉落配置表集合，生成一条掉落数据，
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static GoodsFactory.GoodsStandard GetDropGoods(DropConfig config)
    {
        //计算非必定物品掉落
        DropItem droped =  GetDrop(config);
        // Copies only the type, id and count. The weight matters only for the pick and is not
        // carried into the goods.
        GoodsFactory.GoodsStandard Item = new GoodsFactory.GoodsStandard { GoodsType = droped.type, GoodsID = droped.UniqueID, Number = droped.Count };

        return Item;
    }


    /// <summary>
    /// 根据传入的掉落配置表集合，生成一条必定掉落的数据，
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static GoodsFactory.GoodsStandard GetCertainlyDropGoods(DropConfig config)
    {
        //必定掉落物品
        GoodsFactory.GoodsStandard CertainlyDrop = new GoodsFactory.GoodsStandard {  GoodsType = (GoodsFactory.Types)config.type6, GoodsID = config.id6, Number = config.num6 };

        // Built straight from the sixth slot with no weight or random draw, so it yields the same
        // goods on every call. GetDropGoods draws only from slots one to five.
        return CertainlyDrop;
    }
	
}
