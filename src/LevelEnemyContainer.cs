/*
 * Tracks a level's live enemies and delays the destruction of dead ones. Born and death messages
 * move agents into the alive list and then into a dead queue with each one's disappear time. A
 * repeating timer counts those times down and hands expired agents to the LevelObjectMgr for
 * destruction. Initialize with a level ID of 0 registers none of this, and Uninitialize
 * unregisters it and uninitializes every tracked agent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡敌人容器
/// </summary>
class LevelEnemyContainer
{
    /// <summary>
    /// fTime is the agent's remaining delay, reduced by intervalTime on each timer tick.
    /// </summary>
    class LevelDeadObject
    {
        public LevelDeadObject(float f, Agent o)
        {
            fTime = f;
            obj = o;
        }

        public float fTime;
        public Agent obj;
    };

    private LevelObjectMgr m_levelObjectMgr;
    List<Agent> m_listAllAliveNPCGO = new List<Agent>();
    private List<LevelDeadObject> m_listDeadGO = new List<LevelDeadObject>();
    private object enemyDieTimer = null;

    /// <summary>
    /// This is also the amount taken off each queued delay per tick, so the countdown assumes one
    /// tick per interval.
    /// </summary>
    private const float intervalTime = 0.3f;

    public LevelEnemyContainer()
    {

    }

    public void Initialize(int levelID, LevelObjectMgr levelObjectMgr)
    {
        m_levelObjectMgr = levelObjectMgr;
        if (levelID == 0)
        {
            return;
        }
        RegisterEvent();
    }

    public void Uninitialize()
    {
        UnRegisterEvent();

        // Dead agents still in the queue are uninitialized here rather than passed to
        // DestroyEnemy.
        for (int i = m_listDeadGO.Count - 1; i >= 0; --i)
        {
            if (m_listDeadGO[i].obj != null)
            {
                m_listDeadGO[i].obj.UnInitialize();
            }
        }
        m_listDeadGO.Clear();

        for (int i = m_listAllAliveNPCGO.Count - 1; i >= 0; i--)
        {
            m_listAllAliveNPCGO[i].UnInitialize();
        }
        m_listAllAliveNPCGO.Clear();
        m_levelObjectMgr = null;
    }

    public List<Agent> GetAllAliveNPC()
    {
        return m_listAllAliveNPCGO;
    }

    public void AllEnemyDie()
    {
        for (int i = m_listAllAliveNPCGO.Count - 1; i >= 0; --i)
        {
        }
        m_listAllAliveNPCGO.Clear();
    }

    public void AllEnemyStand()
    {
        int nCount = m_listAllAliveNPCGO.Count;
        for (int i = 0; i < nCount; ++i)
        {
        }
    }

    public void ShowAllEnemy()
    {
        int nCount = m_listAllAliveNPCGO.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (!m_listAllAliveNPCGO[i].IsFriend(LevelSys.Instance.GetHero()))
                m_listAllAliveNPCGO[i].gameObject.SetActive(true);
        }
    }

    public void HideAllEnemy()
    {
        int nCount = m_listAllAliveNPCGO.Count;
        for (int i = 0; i < nCount; ++i)
        {
            // Agents friendly to the hero stay as they are; only the others are hidden, as
            // ShowAllEnemy shows only the others.
            if (!m_listAllAliveNPCGO[i].IsFriend(LevelSys.Instance.GetHero()))
                m_listAllAliveNPCGO[i].gameObject.SetActive(false);
        }
    }

    private void RegisterEvent()
    {
        Messenger.AddListener<Agent>("MSG_ENEMY_BORN", onMSG_ENEMY_BOTH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        enemyDieTimer = Timer.Instance.Add(intervalTime, -1, onTimer_ProcessDieEnemy);
    }

    void UnRegisterEvent()
    {
        Messenger.RemoveListener<Agent>("MSG_ENEMY_BORN", onMSG_ENEMY_BOTH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);

        if (enemyDieTimer != null)
        {
            Timer.Instance.Remove(enemyDieTimer);
            enemyDieTimer = null;
        }
    }

    private void onMSG_ENEMY_BOTH(Agent target)
    {
        if (target == null) return;
        // The Contains check keeps a repeated born message from adding the same agent twice.
        if (!m_listAllAliveNPCGO.Contains(target))
            m_listAllAliveNPCGO.Add(target);
    }

    private void EnemyDieProcess(Agent target, float delayTime)
    {
        m_listDeadGO.Add(new LevelDeadObject(delayTime, target));
    }

    private void onMSG_ENEMY_DEATH(Agent target, AgentActionDeath deathInfo)
    {
        if (target == null) return;
        // The agent is queued for destruction whether or not it was in the alive list.
        if (m_listAllAliveNPCGO.Contains(target))
        {
            m_listAllAliveNPCGO.Remove(target);
            EnemyDieProcess(target, deathInfo.DisappearTime);
        }
        else
        {
            EnemyDieProcess(target, deathInfo.DisappearTime);
        }
    }

    private void onTimer_ProcessDieEnemy()
    {
        int nDeadCount = m_listDeadGO.Count;
        // Example: a DisappearTime of 1.0 drops to 0.7, 0.4, about 0.1 and then -0.2, so the agent
        // is destroyed on the fourth tick, because the test is strictly below zero.
        for (int i = 0; i < nDeadCount; i++)
        {
            m_listDeadGO[i].fTime -= intervalTime;
        }

        // Walking backwards lets RemoveAt run without skipping the entry that follows.
        for (int i = nDeadCount - 1; i >= 0; --i)
        {
            if (m_listDeadGO[i].fTime < 0)
            {
                if (m_levelObjectMgr != null)
                    m_levelObjectMgr.DestroyEnemy(m_listDeadGO[i].obj);

                m_listDeadGO.RemoveAt(i);
            }
        }
    }
}
