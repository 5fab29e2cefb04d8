/*
 * Gathers a level's rewards. It grants each enemy drop and records it in dropGoods, merging
 * entries by goods id so a result screen can read them. On the battle-victory broadcast it saves
 * the mission results, unlocks levels, adds the level's gold and exp, and grants drops from the
 * level's drop config.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;

public class LevelStorageComp : ModeCompBase
{
    LevelAttr curLevelAttr;
    DropConfig curDropConfig;
    int randomReward;
	public List<GoodsFactory.GoodsStandard> dropGoods = new List<GoodsFactory.GoodsStandard>();

    GoodsFactory.GoodsStandard CurDropGoods;//系统固定掉落的道具
    public LevelStorageComp()
    { 
    }

    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_STORAGE;

        Messenger.AddListener<LevelType, int>(MSG_DEFINE.MSG_BATTLE_VICTORY, OnBattleVictory);
        Messenger.AddListener<GoodsFactory.GoodsStandard>(MSG_DEFINE.MSG_LEVEL_ENEMY_DROP, OnMSG_LEVEL_ENEMY_DROP);
        
        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();

        // A positive randomReward selects a drop config. Otherwise curDropConfig stays null and
        // both rolls from it in OnBattleVictory are skipped.
        randomReward = curLevelAttr.randomReward;
        if (randomReward > 0)
        {
            curDropConfig = DataCenter.Instance.DropConfigDB[randomReward];
        }
        ExpLevelMgr.Instance.AddExp(0); 
    }

    public override void Uninitialize()
    {
        Messenger.RemoveListener<LevelType, int>(MSG_DEFINE.MSG_BATTLE_VICTORY, OnBattleVictory);
        Messenger.RemoveListener<GoodsFactory.GoodsStandard>(MSG_DEFINE.MSG_LEVEL_ENEMY_DROP, OnMSG_LEVEL_ENEMY_DROP);
    }

    void OnBattleVictory(LevelType gameType,int levelID)
    {
         // LevelMissionComp is looked up here. Each of its three mission results is saved as 1 or
         // 0, and only when that component exists.
         LevelMissionComp comp = LevelSys.Instance.GetPlayMode().GetComponent<LevelMissionComp>(ModeComponentType.COMP_THREESTAR);
         int curID = LevelSys.Instance.GetCurLevelID();

         // An extra item is granted only for this one level id, and only while its stored level
         // state is 0.
         if (curID == 110105)
         {
             StorageLevelData data = LevelPatternMgr.Instance.GetStorageLevelData(curID);
             if (data != null && data.levelState == 0)
             {
                 GoodsFactory.GoodsStandard dropGoods = new GoodsFactory.GoodsStandard();
                 dropGoods.GoodsID = 1101;
                 dropGoods.GoodsType =GoodsFactory.Types.TFire_Item;
                 dropGoods.Number=20;
                 this.AddDropItem(dropGoods);
                 GoodsFactory.AddGoods(dropGoods);
             }
         }
        if (comp != null)
        {
			int m = comp.GetMissionComplete(curLevelAttr.mission1)?1:0;
			int m2 = comp.GetMissionComplete(curLevelAttr.mission2) ? 1 : 0;
			int m3 = comp.GetMissionComplete(curLevelAttr.mission3) ? 1 : 0;
            LevelPatternMgr.Instance.SetLevelData(curID, m, m2, m3,1);
        }
		LevelPatternMgr.Instance.UnLockLevelByUnlockID (curID); 

		DataStatistics.changeType = ChangeType.UpLevel;
		CurrencyMgr.Instance.AddGold(curLevelAttr.rewardGold);
        ExpLevelMgr.Instance.AddExp(curLevelAttr.rewardExp);
        
        if (curDropConfig != null)
        {
            CurDropGoods=DropMgr.GetDropGoods(curDropConfig);
        }
        AddDropItem(CurDropGoods);
        // Drops are doubled only for VIP users on normal levels. A drop of 3 is then granted as 6,
        // and every other case multiplies by 1.
        int multiple = UserMgr.Instance.IsVIP() && (LevelSys.Instance.GetLevelType() == LevelType.Level_Normal_Type) ? 2 : 1;

        CurDropGoods.Number = CurDropGoods.Number * multiple;
        DataStatistics.changeType = ChangeType.UpLevel;
        GoodsFactory.AddGoods(CurDropGoods);

        // The drop config also yields a certain drop. It is recorded and scaled in the same way as
        // the random one.
        if (curDropConfig != null)
        {
            CurDropGoods = DropMgr.GetCertainlyDropGoods(curDropConfig);
            AddDropItem(CurDropGoods);
            CurDropGoods.Number = CurDropGoods.Number * multiple;
            GoodsFactory.AddGoods(CurDropGoods);
        }
    }

    void OnMSG_LEVEL_ENEMY_DROP(GoodsFactory.GoodsStandard item)
    {
        GoodsFactory.AddGoods(item);
        AddDropItem(item);
    }

    void AddDropItem(GoodsFactory.GoodsStandard item)
    {

        // Merges by GoodsID. A matching entry has its Number increased through a copy that is then
        // written back, and no match appends the item. For example, adding id 5 ×3 to an entry of
        // id 5 ×2 gives a single entry of id 5 ×5.
        bool addSuccess = false;

        for (int i = 0; i < dropGoods.Count; i++)
        {
            if (item.GoodsID == dropGoods[i].GoodsID)
            {
                GoodsFactory.GoodsStandard goods = dropGoods[i];
				goods.Number += item.Number;
                dropGoods[i] = goods;
                addSuccess = true;
                break;
            }
        }
        if (!addSuccess)
        {
            dropGoods.Add(item);
        }
    }

    public Items GetDropItem(GoodsFactory.GoodsStandard goods)
    {
        Items goodsItem = null;
		// A goods id of 0 returns null without looking up the item table.
		if (goods.GoodsID != 0) { 
        goodsItem=DataCenter.Instance.ItemsDB[goods.GoodsID];
		}
		return goodsItem;
    }

    public int GetCurDropItemCount()
    {
        return dropGoods.Count;
    }
    
}
