/*
 * Runs one group of enemy spawn waves ("flocks") in a level. Initialize binds a group ID and a
 * LevelBatchDataCenter and subscribes to enemy deaths, AddBatchData fills the flock list, and
 * Start creates the first trigger. CreateNextTrigger asks the data center for a trigger object and
 * precomputes which flock comes after it, and CreateBatchObjects spawns the current flock's
 * enemies, which are tracked in a flat list and in per-flock lists. Kill-percent triggers advance
 * in onTimer_Update and timed ones through a coroutine. CheckOver latches true once no pending or
 * next trigger remains.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using System.Collections;


public class LevelBatch
{
    private bool m_bInitialized = false;
    private int m_batchGroupID = 0; //分组ID
    private List<LevelFlock> m_flockList = new List<LevelFlock>();
    /// <summary>
    /// Repeat counter for the current flock's trigger: -1 before any trigger, 0 when a flock is
    /// first triggered, then +1 each time the same flock is chosen again.
    /// </summary>
    private int m_nTriggerCount = -1;
    private int mm_btch = -1;
    /// <summary>
    /// Index into m_flockList of the flock whose trigger is current, or -1 before the first
    /// trigger; the same index keys m_listAliveEnemyDict.
    /// </summary>
    private int m_CurBatchTriggerIndex
    {
        get
        {
            return mm_btch;
        }
        set
        {
            mm_btch = value;
        }
    }

    /// <summary>
    /// Flock index to trigger after the current one, computed when a trigger is created; any
    /// negative value means there is none.
    /// </summary>
    private int m_NextBatchTriggerIndex = -1;
    /// <summary>
    /// False from the moment a trigger object is created until CreateBatchObjects spawns its
    /// enemies; while false, the current trigger counts as pending.
    /// </summary>
    private bool m_bCurTriggerHasOccur = false;
    /// <summary>
    /// Number spawned by the latest CreateBatchObjects call, used as the denominator of the
    /// kill-percent check.
    /// </summary>
    private int m_curBatchEnemyCount = 0;

    private List<Agent> m_listAliveEnemyGO = new List<Agent>();//存储列表:怪物
    /// <summary>
    /// Keyed by flock index, so repeated triggers of one flock add to the same list; a death is
    /// removed from both collections.
    /// </summary>
    private Dictionary<int, List<Agent>> m_listAliveEnemyDict = new Dictionary<int, List<Agent>>();//怪物波次索引和怪物列表

    /// <summary>
    /// Set by the first CreateNextTrigger. Until then GetNextTrigger computes the first flock from
    /// scratch, and HasNextBatchTriggerExsit reports true.
    /// </summary>
    private bool m_bHasStart = false;
    private bool m_bIsOver = false;

    private LevelBatchDataCenter m_LevelBatchDataCenter = null;

    public void Initialize(int groupID, LevelBatchDataCenter dataCenter)
    {
        if (m_bInitialized == false)
        {
            // Clear also empties m_flockList, so flocks must be added with AddBatchData after
            // Initialize and before Start.
            Clear();
            m_bInitialized = true;
            m_bIsOver = false;
            m_batchGroupID = groupID;
            m_LevelBatchDataCenter = dataCenter;
            Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        }
    }

    public void UnInitialize()
    {
        // Clear resets m_bInitialized, which stops onTimer_Update and lets a later Initialize run
        // its setup again.
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Clear();
    }

    public void Start()
    {
        // With no trigger yet, this starts at flock 0, or at its follow-up flock if flock 0 is not
        // in this group.
        CreateNextTrigger();
    }

    public bool CheckOver()
    {
        if (m_bIsOver)
        {
            return true;
        }
        // Over means nothing precomputed is left to trigger and the current trigger has already
        // spawned. Before Start, HasNextBatchTriggerExsit is true, so an unstarted batch is never
        // over.
        if (HasNextBatchTriggerExsit() == false && HasCurBatchTriggerExsit() == false)
        {
            Debugger.Log("Batch Over, Group ID:" + m_batchGroupID);
            m_bIsOver = true;
            return true;
        }
        return false;
    }

    public void AddBatchData(LevelFlock flock)
    {
        m_flockList.Add(flock);
    }

    private void Clear()
    {
        m_bInitialized = false;
        m_batchGroupID = 0;
        m_CurBatchTriggerIndex = -1;
        m_NextBatchTriggerIndex = -1;
        m_nTriggerCount = -1;
        m_curBatchEnemyCount = 0;
        m_bCurTriggerHasOccur = false;
        m_bHasStart = false;
        m_flockList.Clear();
        m_listAliveEnemyDict.Clear();
    }

    private void onMSG_ENEMY_DEATH(Agent target, AgentActionDeath info)
    {
        if (target == null)
        {
            return;
        }
        if (m_listAliveEnemyGO.Contains(target))
        {
            m_listAliveEnemyGO.Remove(target);
        }
        // Every LevelBatch receives every enemy death, but only agents this batch spawned are
        // found in its lists.
        Agent hero = LevelSys.Instance.GetHero();
        foreach (var item in m_listAliveEnemyDict)
        {
            if (item.Value.Contains(target))
            {
                item.Value.Remove(target);
                // Stays true when the flock's remaining agents are all friends of the hero,
                // including when the list is now empty, and then the flock counts as cleared.
                bool ZHUANS_ALL_NOT = true;
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (!hero.IsFriend(item.Value[i]))
                    {
                        ZHUANS_ALL_NOT = false;
                        break;
                    }
                }
                if (ZHUANS_ALL_NOT)
                {
                    Messenger.Broadcast<int, int>("MSG_LEVEL_BATCH_OVER", m_batchGroupID, item.Key);
                }
            }
        }
    }

    //填充一个Batch的怪物
    public void CreateBatchObjects(int nFlockID, int nAllowMaxNew, int nTriggerCount)
    {
        // A mismatched count is only logged; the enemies are still spawned.
        if (nTriggerCount != m_nTriggerCount)
        {
            Debugger.LogError("triger count invalide");
        }
        m_curBatchEnemyCount = CreateBatchesObjectInner(nFlockID, nAllowMaxNew);
        // Marks the current trigger as fired, which lets CreateNextTrigger and the kill-percent
        // check proceed.
        m_bCurTriggerHasOccur = true;
        LevelFlock curflock = m_flockList[m_CurBatchTriggerIndex];
        LevelFlock nextflock = null;
        int nNextTrigger = GetNextTrigger(out nextflock);
        // Only timed flocks schedule their successor here, and only when a next trigger index
        // exists; for example, birthParam 5 waits 5.01 seconds before calling CreateNextTrigger.
        if (nNextTrigger >= 0 && curflock.Trigger.Birth == TriggerBirth.ENEMY_ELAPSE_SEC)//时间刷新怪物
        {
            Client.StartMonoCoroutine(GeneralNextBatchAync(curflock.Trigger.birthParam + 0.01f));
        }
    }
    IEnumerator GeneralNextBatchAync(float CheckInterval)
    {
        yield return new WaitForSeconds(CheckInterval);
        if (m_bIsOver == false)
        {
            // If no further trigger can be created, the timed chain has ended, so the batch is
            // latched as over.
            if (CreateNextTrigger() == false)
            {
                m_bIsOver = true;
            }
        }
    }

    //填充一个波次的怪物，填充数量为能够容纳的最大数量，返回新建立的怪物数量
    private int CreateBatchesObjectInner(int nBatchIndex, int allowMaxEnemy)
    {
        // nBatchIndex is used as an index into m_flockList. Only by_init_passive entries spawn;
        // other entries are skipped with a warning and use none of the allowance. Example: five
        // passive entries with allowMaxEnemy 3 spawn the first three that the data center creates.
        if (allowMaxEnemy == 0)
        {
            return 0;
        }
        LevelFlock flock = GetFlock(nBatchIndex);
        if (flock == null)
        {
            Debugger.LogError("Invalid BatchIndex = " + nBatchIndex);
            return 0;
        }
        Agent agentNew = null;
        int nCount = 0;
        LevelEnemy tempEnemy = null;
        for (int i = 0; i < flock.EnemyCount && allowMaxEnemy > 0; i++)
        {
            tempEnemy = flock.Enemy[i];
            if (tempEnemy.BirthType == EnemyBirthType.by_init_passive)
            {
                agentNew = m_LevelBatchDataCenter.CreateEnemy(tempEnemy.RoleID, tempEnemy.normalAttr.Position, tempEnemy.normalAttr.Rotate, tempEnemy.normalAttr.Scale);
                if (agentNew != null)
                {
                    m_listAliveEnemyGO.Add(agentNew);//怪物队列
                    if (m_listAliveEnemyDict.ContainsKey(nBatchIndex))//怪物批次队列
                    {
                        m_listAliveEnemyDict[nBatchIndex].Add(agentNew);
                    }
                    else
                    {
                        m_listAliveEnemyDict.Add(nBatchIndex, new List<Agent>());
                        m_listAliveEnemyDict[nBatchIndex].Add(agentNew);
                    }
                    agentNew.BlackBoard.PatrolPoint = tempEnemy.patrolPoints;
                    agentNew.BlackBoard.PatrolRadius = tempEnemy.patrolRadius;
                    nCount++;
                    allowMaxEnemy--;
                }
            }
            else
            {
                Debugger.LogWarning("Invalid Param!!!!!!!!!!! -- " + tempEnemy.BirthType);
            }
        }
        return nCount;
    }

    public bool CreateNextTrigger(bool forceCreate = false)
    {
        // Refuses while a created trigger has not yet spawned its enemies, unless forceCreate is
        // set.
        if (HasCurBatchTriggerExsit() && !forceCreate)
        {
            return false;
        }
        LevelFlock nextBatch = null;
        int nNextTrigger = GetNextTrigger(out nextBatch);
        if (nNextTrigger == -1)
        {
            return false;
        }
        // Moving to a different flock restarts the repeat counter at 0, while re-triggering the
        // same flock increments it.
        if (m_CurBatchTriggerIndex != nNextTrigger)
        {
            m_nTriggerCount = 0;
        }
        else
        {
            m_nTriggerCount++;
        }
        // The current index and count must be updated before the next index is computed at the
        // end, because CalcNextBatchesTrigger reads them.
        m_CurBatchTriggerIndex = nNextTrigger;
        m_LevelBatchDataCenter.CreateBatchTriggerObject(nextBatch.Trigger, m_CurBatchTriggerIndex, m_batchGroupID, m_nTriggerCount);
        m_bCurTriggerHasOccur = false;
        m_bHasStart = true;
        Messenger.Broadcast<int, int, NormalAttr>("MSG_LEVEL_CREATE_NEXT_TRIGGER", m_batchGroupID, m_CurBatchTriggerIndex, nextBatch.Trigger.normalAttr);
        m_NextBatchTriggerIndex = CalcNextBatchesTrigger(out nextBatch);
        return true;
    }

    //返回下一个trigger的索引，通过对时间trigger提前值判定来决定是否继续生成怪物触发物
    private int GetNextTrigger(out LevelFlock levelFock)
    {
        levelFock = null;
        // Before Start nothing is precomputed, so the first flock is worked out here; afterwards
        // the index stored by CreateNextTrigger is used.
        if (m_bHasStart == false)
        {
            return CalcNextBatchesTrigger(out levelFock);
        }
        if (HasNextBatchTriggerExsit())
        {
            levelFock = GetFlock(m_NextBatchTriggerIndex);
            return m_NextBatchTriggerIndex;
        }
        return -1;
    }

    private int CalcNextBatchesTrigger(out LevelFlock levelFock)
    {
        int nextBatchIndex = m_CurBatchTriggerIndex;
        if (nextBatchIndex < 0)
        {
            nextBatchIndex = 0;
        }
        levelFock = GetFlock(nextBatchIndex);
        if (levelFock == null)
        {
            return -1;
        }
        // The current flock repeats while the counter is below Trig. For example, with Trig 2 the
        // counter takes the values 0, 1 and 2, so the flock triggers three times and then hands
        // over to its follow-up flock.
        if (levelFock.Trigger.groupNo == m_batchGroupID && m_nTriggerCount < (int)levelFock.Trigger.Trig)
        {
            return nextBatchIndex;
        }

        // The follow-up flock is only accepted when it belongs to the same group; a follow-up
        // index of 0 means there is none.
        nextBatchIndex = levelFock.Trigger.enemyIndex;
        levelFock = GetFlock(nextBatchIndex);
        if (nextBatchIndex > 0 && levelFock != null && levelFock.Trigger.groupNo == m_batchGroupID)
        {
            return nextBatchIndex;
        }
        return -1;
    }

    public void onTimer_Update()
    {
        if (m_bInitialized == false)
        {
            return;
        }
        // Only kill-percent triggers can fire here. Timed triggers advance through the coroutine,
        // and relive and script-controlled triggers always report false.
        LevelFlock levelFock = m_flockList[m_CurBatchTriggerIndex];
        LevelFlock outlevelFock = null;
        int nNextTrigger = GetNextTrigger(out outlevelFock);//生成下个刷怪触发口
        if (nNextTrigger >= 0 && IsTriggerHappened(ref levelFock.Trigger))
        {
            CreateNextTrigger();
        }
    }

    private bool IsTriggerHappened(ref LevelTrigger trigger)
    {
        switch (trigger.Birth)
        {
            case TriggerBirth.ENEMY_DIE_LEFT:
                {
                    return IsTriggerHappened_die_percent(trigger.birthParam);
                }
            case TriggerBirth.ENEMY_CONTINUE_RELIVE:
                {
                    return false;
                }
            case TriggerBirth.ENEMY_ELAPSE_SEC:
                {
                    return false;
                }
            case TriggerBirth.CONTROL_BY_SCRIPTS:
                return false;
            default:
                Debugger.LogError("invalid param");
                return false;
        }
    }

    private bool IsTriggerHappened_die_percent(float percent)
    {
        // A trigger whose enemies have not spawned yet can never count as fired.
        if (m_bCurTriggerHasOccur == false)
        {
            return false;
        }
        // If the wave spawned no enemies, the share is taken as 0.
        float fDelta = m_curBatchEnemyCount > 0 ? (float)GetCurFlockEnemyCount() / (float)m_curBatchEnemyCount : 0f;
        // With percent 1, the ratio is at most 1 whenever no more agents are alive than were
        // spawned, so this case instead requires every agent of the flock to be dead. Otherwise,
        // for example, 10 spawned, 3 alive and percent 0.3 give a ratio of 0.3, which fires.
        if (percent == 1)
        {
            if (GetCurFlockEnemyCount() == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (fDelta <= percent)
        {
            return true;
        }
        return false;
    }

    private LevelFlock GetFlock(int nIndex)
    {
        // Out-of-range indices, including -1, give null rather than throwing.
        if (nIndex >= 0 && nIndex < m_flockList.Count)
        {
            return m_flockList[nIndex];
        }
        return null;
    }

    /// <summary>
    /// A negative index is treated as no next trigger, so indices from 0 up count.
    /// </summary>
    private bool HasNextBatchTriggerExsit()
    {
        // Reporting true before Start keeps CheckOver from ending a batch that has not begun.
        if (!m_bHasStart)
        {
            return true;
        }
        return (m_NextBatchTriggerIndex >= 0);
    }

    private bool HasCurBatchTriggerExsit()
    {
        // True while a trigger object exists whose enemies have not been spawned yet.
        if (m_CurBatchTriggerIndex >= 0 && m_bCurTriggerHasOccur == false)
        {
            return true;
        }
        return false;
    }

    private bool IsExistAliveEnemyGo()
    {
        return GetAliveEnemyCount() > 0;
    }



    /// <summary>
    /// Counts live agents under the current flock index, including any still alive from earlier
    /// repeats of the same flock.
    /// </summary>
    public int GetCurFlockEnemyCount()
    {
        int retValue = 0;
        int tempValue = 0;
        if (m_listAliveEnemyDict.ContainsKey(m_CurBatchTriggerIndex))
        {
            //怪物死亡后从列表移除
            retValue = m_listAliveEnemyDict[m_CurBatchTriggerIndex].Count;
        }
        return retValue - tempValue;
    }

    public int GetAliveEnemyCount()
    {
        int retValue = 0;

        return m_listAliveEnemyGO.Count - retValue;
    }

    public void SetEnemysVisibleByBatchIdx(int idx, bool value)
    {
        // Toggles the GameObjects of the flock's live agents; an index with no spawned agents is
        // ignored.
        if (m_listAliveEnemyDict.ContainsKey(idx))
        {
            List<Agent> monsters = m_listAliveEnemyDict[idx];
            for (int i = 0; i < monsters.Count; i++)
            {
                monsters[i].gameObject.SetActive(value);
            }
        }
    }
    public void SetEnemysBuffByBatchIdx(int idx,uint buffID)
    {
    }
    /// <summary>
    /// Returns the stored tracking list itself, so changes made by the caller alter this batch's
    /// tracking; null means nothing was spawned for that index.
    /// </summary>
    public List<Agent> GetEnemysByBatchIdx(int idx)
    {
        List<Agent> monsters = null;
        if (m_listAliveEnemyDict.ContainsKey(idx))
        {
            monsters = m_listAliveEnemyDict[idx];
        }
        return monsters;
    }

    public List<Agent> GetSameBatchEnemysByEnemy(Agent monser)
    {
        List<Agent> monsters = null;
        // If the agent appeared in several lists, the last match found would be returned; null
        // means it is not tracked.
        foreach (var item in m_listAliveEnemyDict)
        {
            if (item.Value.Contains(monser))
            {
                monsters = item.Value;
            }
        }
        return monsters;
    }
    public bool ContainEnemy(Agent enemy)
    {
        bool result = false;
        for (int i = 0; i < m_listAliveEnemyGO.Count; i++)
        {
            if (m_listAliveEnemyGO[i] == enemy)
            {
                result = true;
                break;
            }
        }
        return result;
    }
    public void GetAllEnemyItemDropIdx(Dictionary<int, int> allEnemyItemDropIdx)
    {
        LevelFlock flock = null;
        int itemDropIdx = 0;
        int enemyID = 0;
        for (int j = 0; j < m_flockList.Count; j++)
        {
            flock = m_flockList[j];
            // Flocks whose Trig exceeds 1000 are left out. Otherwise each repeat k from 0 to Trig
            // inclusive, matching the Trig + 1 triggers, maps every enemy slot's drop key to its
            // RoleID.
            if ((int)flock.Trigger.Trig > 1000)
            {
                continue;
            }
            for (int k = 0; k <= (int)flock.Trigger.Trig; k++)
            {
                for (int i = 0; i < flock.EnemyCount; i++)
                {
                    enemyID = flock.Enemy[i].RoleID;
                    itemDropIdx = GeneralItemDropIdx(j, k, i);
                    if (itemDropIdx >= 0)
                    {
                        allEnemyItemDropIdx[itemDropIdx] = enemyID;
                    }
                }
            }
        }
    }

    public LevelFlock GetFlockByEnemy(Agent monser)
    {
        LevelFlock flock = null;
        foreach (var item in m_listAliveEnemyDict)
        {
            if (item.Value.Contains(monser))
            {
                flock = GetFlock(item.Key);
                break;
            }
        }
        return flock;
    }

    private int GeneralItemDropIdx(int flockIndex, int triggerIndex, int enemyIndex)
    {
        if (triggerIndex > 1000 || triggerIndex < 0)
        {
            return -1;
        }
        // Packs the indices into decimal fields. For example, group 2, flock 3, trigger 1 and
        // enemy 4 give 2030104. The fields stay distinct only while the enemy and trigger indices
        // are below 100 and the flock index is below 100.
        return m_batchGroupID * 1000000 + flockIndex * 10000 + triggerIndex * 100 + enemyIndex;
    }

    public void Debug()
    {
        // Writes the live count, the last spawn count, the current flock index and the names of
        // the live enemies to a single log line.
        int nTotalNum = m_listAliveEnemyGO.Count;
        string log = string.Format("enemy live num:{0},cur:{1},batchIndex:{2} ", nTotalNum, m_curBatchEnemyCount, m_CurBatchTriggerIndex);
        if (nTotalNum > 0)
        {
            for (int i = 0; i < m_listAliveEnemyGO.Count; i++)
            {
                if (m_listAliveEnemyGO[i] != null)
                {
                    log += "enemy name:" + m_listAliveEnemyGO[i].gameObject.name;
                }
            }
            log += "  ";
        }
        Debugger.Log(log);
    }

}
