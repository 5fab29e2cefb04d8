/*
 * Groups the level's flocks into LevelBatch objects keyed by trigger group number and drives them.
 * It forwards start, a repeating timer tick and end-of-level checks to every batch, and it spawns
 * a flock when a trigger reports MSG_LEVEL_TRIGGER_DONE. Initialize subscribes to that message and
 * neither clears the map nor unsubscribes first, so each Initialize must be followed by
 * Uninitialize before the next one.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class LevelBatchMgr
{
    // <batch No, batch info>
    Dictionary<int, LevelBatch> m_batchMap = new Dictionary<int, LevelBatch>();

    /// <summary>
    /// Handle returned by Timer.Instance.Add in Start; ClearBatch uses it to remove the tick.
    /// </summary>
    Object updateTimer = null;

    /// <summary>
    /// Latch: once every batch reports over, this stays true until the next Initialize.
    /// </summary>
    bool m_bAllBatchOver = false;

    /// <summary>
    /// Flocks that share a trigger groupNo share one batch, which is created and initialized the
    /// first time that group appears; flocks are added in data order. Returns before subscribing
    /// when levelConfig is null.
    /// </summary>
    public void Initialize(LevelBatchDataCenter  batchDataCenter, LevelAttr levelConfig)
    {
        m_bAllBatchOver = false;

        if (levelConfig == null)
            return ;

        LevelDataInfo levelData =  batchDataCenter.GetDataInfo();


        if (levelData != null)
        {
            int nGroupID = 0;
            for (int i =0;i<levelData.LevelFlockCount;i++)
            {
                nGroupID = levelData.Flock[i].Trigger.groupNo;
                if (!m_batchMap.ContainsKey(nGroupID))
                {
                    m_batchMap.Add(nGroupID, new LevelBatch());

                    m_batchMap[nGroupID].Initialize(nGroupID, batchDataCenter);

                }

                m_batchMap[nGroupID].AddBatchData(levelData.Flock[i]);
            }
        }
        
        Messenger.AddListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", onMsg_MSG_LEVEL_TRIGGER_DONE);
    }

    public void Uninitialize()
    {
        ClearBatch();
        Messenger.RemoveListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", onMsg_MSG_LEVEL_TRIGGER_DONE);
    }

    /// <summary>
    /// Each batch is uninitialized before the map is emptied.
    /// </summary>
    public void ClearBatch()
    {
        if (updateTimer != null)
        {
            Timer.Instance.Remove(updateTimer);
        }

        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            m_batchMap[iter.Current.Key].UnInitialize();
        }

        m_batchMap.Clear();
    }

    public void Start()
    {
        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            m_batchMap[iter.Current.Key].Start();
        }

        // Batches are started before the repeating timer that calls onTimer_Update is registered.
        updateTimer = Timer.Instance.Add(2, -1, onTimer_Update);
    }

    private void onTimer_Update()
    {
        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            m_batchMap[iter.Current.Key].onTimer_Update();
        }
    }

    private void onMsg_MSG_LEVEL_TRIGGER_DONE(int nGroupID, int nFlockID,int nTriggerCount)
    {
        CreateBatchObjects(nGroupID, nFlockID, nTriggerCount, true);
    }

    private int GetAliveEnemyCount()
    {
        int count = 0;

        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            count += m_batchMap[iter.Current.Key].GetAliveEnemyCount();
        }

        return count;
    }

    /// <summary>
    /// Stops at the first batch that is not over. An empty map counts as over and sets the latch.
    /// </summary>
    public bool IsAllBatchOver()
    {
        if (m_bAllBatchOver)
            return true;


        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            if (!m_batchMap[iter.Current.Key].CheckOver())
            {
                return false;
            }
        }

        Debugger.Log("All Batch Over");

        m_bAllBatchOver = true;

        return true;
    }


    public void GetAllEnemyItemDropIdx(Dictionary<int, int> container)
    {
        var iter = m_batchMap.GetEnumerator();
        while (iter.MoveNext())
        {
            m_batchMap[iter.Current.Key].GetAllEnemyItemDropIdx(container);
        }
    }

    public LevelBatch GetLevelBatchByGroupID(int groupID)
    {
        LevelBatch result = null;

        if (m_batchMap.ContainsKey(groupID))
        {
            result = m_batchMap[groupID];
        }

        return result;
    }

    /// <summary>
    /// Searches the batches in map order and uses the first one that contains the agent; returns
    /// null if none does.
    /// </summary>
    public List<Agent> GetSameBatchEnemysByEnemy(Agent monser)
    {
        List<Agent> result = null;
        foreach (KeyValuePair<int, LevelBatch> item in m_batchMap)
        {
            if(item.Value.ContainEnemy(monser))
            {
                result = item.Value.GetSameBatchEnemysByEnemy(monser);
				break;
            }
        }
        return result;
    }

    /// <summary>
    /// Uses the same search as above but returns the batch itself.
    /// </summary>
    public LevelBatch GetLevelBatchByEnemy(Agent monser)
    {
        LevelBatch result = null;
        foreach(KeyValuePair<int,LevelBatch> item in m_batchMap)
        {
            if (item.Value.ContainEnemy(monser))
            {
                result = item.Value;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// An unknown group id only logs a warning. The cap passed to the batch is int.MaxValue.
    /// </summary>
    public void CreateBatchObjects(int nGroupID, int nFlockID,int nTriggerCount, bool checkAllowMax = true)
    {
        if (!m_batchMap.ContainsKey(nGroupID))
        {
            Debugger.LogWarning("group id not exsit:" + nGroupID);
            return;
        }

        int nMonserMax = 0;

            nMonserMax = int.MaxValue;



        m_batchMap[nGroupID].CreateBatchObjects(nFlockID, nMonserMax, nTriggerCount);
    }

    public void Debug()
    {
        foreach (KeyValuePair<int, LevelBatch> item in m_batchMap)
        {
            item.Value.Debug();
        }
    }
}
