/*
 * Tracks per-level progress against the level table through a singleton that is created lazily and
 * loads the level rows and two locally stored models on first access. Queries combine table fields
 * with the stored records. A stored levelState of 0 or more counts as unlocked and 1 or more as
 * cleared, and a GM switch makes every level count as both. UnLockLevelByLevelID, SetLevelData and
 * RefreshStarsNum write to the stored models. A saved star threshold decides the chapter reward,
 * compared with the stars summed over the leading run of cleared levels.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class LevelPatternMgr
{
    private static LevelPatternMgr instance = null;
    /// <summary>
    /// Creates the manager and runs Init on first access, so the level table and local storage must
    /// already be readable at that point.
    /// </summary>
    public static LevelPatternMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelPatternMgr();
                instance.Init();
            }
            return instance;
        }
    }

    /// <summary>
    /// Level rows in table order; the "highest" queries return the last matching row in this order.
    /// </summary>
    private List<LevelAttr> AllLevel;
    /// <summary>
    /// Per-level stored records looked up by level ID; a missing record means the level was never
    /// unlocked.
    /// </summary>
    private StorageLevelModel levelModel;
    // 上次已领取记录
    private StorageModel NewBoxReward;
    /// <summary>
    /// Star threshold for the chapter reward, persisted through NewBoxReward; a value of -1 makes
    /// CanGetBoxReward return false.
    /// </summary>
    public int curTotalStarNum { get; private set; }

    private void Init()
    {
        levelModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelModel>(GoodsFactory.Types.TFire_LEVEL);
        AllLevel = DataCenter.Instance.LevelAttrDB.GetAllList();
        NewBoxReward = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NewChapterBox);

        // With no stored text the threshold starts at 15; otherwise the saved string goes through
        // int.Parse, which throws if it is not a number.
        curTotalStarNum = !string.IsNullOrEmpty((string)NewBoxReward.SaveValue) ? int.Parse((string)NewBoxReward.SaveValue) : 15;
    }

    /// <summary>
    /// 根据ID获取LevelAttr
    /// </summary>
    public LevelAttr GetConfigLevelAttr(int id)
    {
        // Returns null when no row has the ID; if an ID appears twice, the later row wins because
        // the scan runs backwards.
        var capacity = AllLevel.Count;
        // 倒序查找效率高
        for (var i = capacity - 1; i >= 0; i--)
        {
            if (AllLevel[i].id == id)
            {
                return AllLevel[i];
            }
        }
        return null;
    }


    /// <summary>
    /// 获取当前已解锁的关卡
    /// </summary>
    public LevelAttr GetHighestUnlockLevel(LevelType type,LevelDiffculty diffculty)
    {
        var capacity = AllLevel.Count;
        
        // The first hit from the end is the last unlocked row of that type and difficulty; null
        // when none is unlocked.
        for (var i = capacity - 1; i >= 0; i--)
        {
            if (AllLevel[i].levelType == (int)type && AllLevel[i].difficultyId == (int)diffculty && IsLevelUnLock(AllLevel[i].id))
            {
                return AllLevel[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取当前已解锁的通关关卡
    /// </summary>
    /// <param name="diffculty"></param>
    /// <returns></returns>
    public LevelAttr GetHighestSuccessLevel(LevelDiffculty diffculty)
    {
        var capacity = AllLevel.Count;
        // Falls back to row 110101 when no level of this difficulty with levelType 1 is cleared.
        LevelAttr ret = DataCenter.Instance.LevelAttrDB[110101];
        for (var i = capacity - 1; i >= 0; i--)
        {
            if (AllLevel[i].levelType == 1 
                && AllLevel[i].difficultyId == (int)diffculty 
                && this.IslevelSuccess(AllLevel[i].id))
            {
                ret = AllLevel[i];
                break;
            }
        }
        return ret;
    }

    public LevelAttr GetHighestUnlockLevel()
    {
        LevelAttr normal = GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal);
        // Once the last normal-difficulty level (nextLevel <= 0) is cleared, the search moves to
        // Trouble difficulty, which returns null if none of it is unlocked yet.
        if (normal != null && normal.nextLevel <= 0 && IslevelSuccess(normal.id))
        {
            normal = GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Trouble);
        }
        return normal;
    }

    /// <summary>
    /// 获取当前已解锁的最高普通关卡关
    /// </summary>
    public string GetNormalLevelID()
    {
        LevelAttr normal = GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal);
        // Same switch to Trouble difficulty as GetHighestUnlockLevel(), but it returns the row's
        // id_sta as text, or "1" when no level is found.
        if (normal != null && normal.nextLevel <= 0 && IslevelSuccess(normal.id))
        {
            normal = GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Trouble);
        }
        if (normal != null)
        {
            return normal.id_sta.ToString();
        }
        return "1";
    }

    /// <summary>
    /// 获取关卡星级
    /// </summary>
    public int GetStarBylevelID(int levelID)
    {
        var levelData = levelModel.GetLocalData(levelID);
        int val = 0;
        if (levelData != null)
        {
            // Stars are the three task fields added together, e.g. 1 + 0 + 1 gives 2; a level with
            // no record has 0.
            val = levelData.taskID1 + levelData.taskID2 + levelData.taskID3;
        }
        return val;
    }

    /// <summary>
    /// 解锁关卡
    /// </summary>
    public void UnLockLevelByLevelID(int levelID)
    {
        var levelData = levelModel.GetLocalData(levelID);
        // A record is only created when missing, so calling this on a level that is already played
        // keeps its state and stars.
        if (levelData == null)
        {
            levelData = new StorageLevelData();
            levelData.levelID = levelID;
            levelData.levelState = 0;
            levelModel.AddLocalData(levelData);
        }
    }

    /// <summary>
    /// 是否关卡解锁
    /// </summary>
    public bool IsLevelUnLock(int levelID)
    {
        bool isUnlock = false;
        StorageLevelData levelData = GetStorageLevelData(levelID);
        if (levelData != null)
        {
            // 成就模式的解锁条件是与 本地数据的关卡状态有关，（是否解锁了此关卡）
            isUnlock = levelModel.GetLocalData(levelID).levelState >= 0;
        }
        return isUnlock || GM.Instance.IsUnlockAllLevel();
    }

    /// <summary>
    /// 是否指定关卡类型 levelID成功
    /// </summary>
    public bool IslevelSuccess(int levelID)
    {
        bool isSuccess = false;
        StorageLevelData levelData = GetStorageLevelData(levelID);
        if(levelData != null)
        {
            // State 0 (unlocked but not cleared) fails this test; only 1 or above counts as
            // cleared.
            isSuccess = levelData.levelState >= 1;
        }
        return isSuccess || GM.Instance.IsUnlockAllLevel();
    }

    /// <summary>
    /// True as soon as any level of the chapter is unlocked, scanning in table order.
    /// </summary>
    public bool IsLevelChapterUnLock(int chapterID)
    {
        int capacity = AllLevel.Count;
        for (int i = 0; i < capacity; i++)
        {
            if (AllLevel[i].chapter == chapterID
                && IsLevelUnLock(AllLevel[i].id))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsLevelDiffcultyUnLock(int diffcultyID)
    {
        int capacity = AllLevel.Count;
        for (int i = 0; i < capacity; i++)
        {
            if (AllLevel[i].difficultyId == diffcultyID
                && IsLevelUnLock(AllLevel[i].id))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Keeps table order and returns an empty list when no row matches all three fields.
    /// </summary>
    public List<LevelAttr> GetLevelAttrByDiffcultyID(int levelType, int chapterID, int diffcultyID)
    {
        List<LevelAttr> ret = new List<LevelAttr>();
        int capacity = AllLevel.Count;
        for (int i = 0; i < capacity; i++)
        {
            if (AllLevel[i].difficultyId == diffcultyID
                && AllLevel[i].chapter == chapterID
                && AllLevel[i].levelType == levelType)
            {
                ret.Add(AllLevel[i]);
            }
        }
        return ret;
    }

    /// <summary>
    /// Adds a state-0 record for each of the first row table entries, then tries to unlock their
    /// dependents; row above the table size throws ArgumentOutOfRangeException.
    /// </summary>
    public void UnLockLevel(int row)
    {
        for (int i = 0; i < row; i++)
        {
            var levelData = new StorageLevelData();
            levelData.levelID = AllLevel[i].id;
            levelData.levelState = 0;
            levelModel.AddLocalData(levelData);
            UnLockLevelByUnlockID(levelData.levelID);
        }
    }


    /// <summary>
    /// 解锁以指定关卡为前置条件的关卡
    /// </summary>
    public void UnLockLevelByUnlockID(int successLevelID)
    {
        var capacity = AllLevel.Count;
        for (var i = 0; i < capacity; i++)
        {
            // The prerequisite must count as cleared (state 1 or more, or GM unlock-all), so
            // calling this for a merely unlocked level unlocks nothing.
            if (AllLevel[i].unlock1 == successLevelID && IslevelSuccess(AllLevel[i].unlock1))
            {
                UnLockLevelByLevelID(AllLevel[i].id);
            }
        }
    }
    /// <summary>
    /// 获取关卡本地数据
    /// </summary>
    public StorageLevelData GetStorageLevelData(int levelID)
    {
        return levelModel.GetLocalData(levelID);
    }

    // 设置关卡数据
    public void SetLevelData(int levelID, ObscuredInt star1, ObscuredInt star2, ObscuredInt star3, ObscuredInt levelState)
    {
        // Levels without a record are skipped silently, so a level must be unlocked before results
        // can be stored.
        StorageLevelData levelData = GetStorageLevelData(levelID);
        if (levelData != null)
        {
            // Each star field keeps its best value so far, e.g. stored 1,0,0 and new 0,1,0 give
            // 1,1,0, while levelState is overwritten even if lower.
            levelData.taskID1 = star1 > levelData.taskID1 ? star1 : levelData.taskID1;
            levelData.taskID2 = star2 > levelData.taskID2 ? star2 : levelData.taskID2;
            levelData.taskID3 = star3 > levelData.taskID3 ? star3 : levelData.taskID3;
            levelData.levelState = levelState;
            levelData.Save();
            LuaInterface.Debugger.Log("关卡通关:" + levelData.levelID + "    关卡状态:" + levelState);
        }
    }

    public int GetCurTotalStars()
    {
        int curStarNum = 0;
        // Adds stars only over the leading run of cleared levels in table order and stops at the
        // first uncleared one, e.g. A (2 stars) and B (3) cleared and C not gives 5, even when
        // later levels are cleared.
        for (int i = 0; i < AllLevel.Count; i++)
        {
            if (IslevelSuccess(AllLevel[i].id))
            {
                curStarNum += GetStarBylevelID(AllLevel[i].id);
            }
            else
            {
                break;
            }
        }
        return curStarNum;
    }

    /// <summary>
    /// 是否满足领取章节奖励领取条件
    /// </summary>
    public bool CanGetChapterReward()
    {
        // With the default threshold of 15 this needs at least 15 such stars.
        if (GetCurTotalStars() >= curTotalStarNum)
        {
            return true;
        }
        else
            return false;
    }

    public bool CanGetBoxReward()
    {
        if(curTotalStarNum == - 1)
        {
            return false;
        }
        return true;
    }



    public void RefreshStarsNum(int count)
    {
        // The new threshold is saved as text so the next Init parses it back.
        curTotalStarNum = count;
        NewBoxReward.SaveValue = (string)curTotalStarNum.ToString();
        NewBoxReward.Save();
    }
}
