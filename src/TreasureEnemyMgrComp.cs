/*
 * Spawns enemies in waves for a treasure level, using rows queried by level id, and groups each
 * wave around one spare birth point. Initialize creates five waves at once, and Update adds
 * another wave every 20 seconds while fewer than ten waves are alive. An enemy-death message
 * removes the enemy from its wave, and when a wave's last enemy dies its birth point is freed and
 * the live-wave count drops. A battle-victory message pushes that count to int.MaxValue so no more
 * waves are created.
 */
using UnityEngine;
using SimpleSQL;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 消灭怪物挑战模式
/// </summary>

public class TreasureEnemyMgrComp : ModeCompBase
{
    private LevelSys levelSys;

    private LevelAttr levelAttr;                                            //关卡属性              
    /// <summary>
    /// A live-wave counter, not an index. It starts at initWaveCount, rises when Update spawns a
    /// wave and falls when a wave is wiped out.
    /// </summary>
    private int curWave;                                                    //当前波次
    /// <summary>
    /// Running id of created waves. It is the key in wavePoints, the value in waveEnemys and the
    /// config wave to spawn.
    /// </summary>
    private int totalCreateWave;                                            //已经生成波次
    private float createEnemyTime;                                          //生成敌人的时间
    private List<LevelTreasure> configEnemys;                               //配置中取得敌人信息

    private int initWaveCount = 5;                                          //初始化波次数量      
    private int createWaveLimit = 10;                                       //小于此波次时，不存在创建敌人     
    private float intervalCreateEnemyTime = 20;                             //相隔多长时间创建敌人
    private float randomRange = 2;                                           //在某地点周围出现半径

    /// <summary>
    /// Maps each enemy to the id of the wave it was spawned in.
    /// </summary>
    private Dictionary<Agent, int> waveEnemys = new Dictionary<Agent, int>();//同一波次敌人
    /// <summary>
    /// Maps a wave id to the index of its birth point, kept only while that wave has living
    /// enemies.
    /// </summary>
    private Dictionary<int, int> wavePoints = new Dictionary<int, int>();    // 不同波次对应的出生点
    private List<NormalAttr> birthPoints = new List<NormalAttr>();

    public TreasureEnemyMgrComp()
        : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_TREASUREENEMYMGR;
        levelSys = LevelSys.Instance;
        levelAttr = levelSys.GetCurLevelAttr();

        System.Text.StringBuilder builder = LuaInterface.StringBuilderCache.Acquire(256);
        builder.Append("select * from ");
        builder.Append(LevelTreasure.tableName);
        builder.Append(" where levelId = ");
        builder.Append(levelAttr.id);
        string sql = LuaInterface.StringBuilderCache.GetStringAndRelease(builder);

        // All treasure-table rows for this level. Each row names one enemy and the wave it belongs
        // to.
        configEnemys = DataCenter.Instance.LevelTreasureDB.Query(sql);

        GenerateBirthPoints();
        GenerateInitWaveCount();

        curWave = initWaveCount;
        createEnemyTime = intervalCreateEnemyTime;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    private void OnBattleVictory(LevelType arg1, int arg2)
    {
        curWave = int.MaxValue;
    }

    private void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath info)
    {
        if (waveEnemys.ContainsKey(enemy))
        {
            int wave = waveEnemys[enemy];
            // When no other enemy maps to the same wave, that wave is finished.
            if (waveEnemys.Remove(enemy))
            {
                /// <summary>
                /// 一波次全死亡
                /// </summary>

                if (!waveEnemys.ContainsValue(wave))
                {
                    wavePoints.Remove(wave);
                    curWave--;
                }
            }
        }

        // Every enemy death counts toward the timed-challenge kill mission, and a hit to the head
        // also counts toward the headshot mission.
        OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, rallario.EnmActiveType.EnmActiveTypeTimedChallengeKill);

        if (info.BodyPart == BodyPart.Head)
        {
            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, rallario.EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
        }

    }

    private void GenerateBirthPoints()
    {
        LevelDataInfo levelObj = LevelBatchDataCenter.CreateLevelObjectWithFile(levelSys.GetCurLevelAttr().levelDataName);
        if (levelObj != null && levelObj.sparePoints != null)
        {
            for (int i = 0; i < levelObj.sparePoints.Length; i++)
            {
                birthPoints.Add(levelObj.sparePoints[i]);
            }
        }

    }

    private void GenerateInitWaveCount()
    {
        for (int i = 0; i < initWaveCount; i++)
        {
            GenerateWaveEnemy();
        }
    }

    private void GenerateWaveEnemy()
    {
        if (birthPoints.Count <= 0)
            return;

        //The same wave in birth points
        int birth = Random.Range(0, birthPoints.Count);
        // Retries until it finds a point that no live wave uses, but only while some point is
        // still free. Once every point is taken, a shared point is accepted.
        while(wavePoints.Count < birthPoints.Count && wavePoints.ContainsValue(birth))
            birth = Random.Range(0, birthPoints.Count);

        totalCreateWave++;
        wavePoints.Add(totalCreateWave, birth);

        int waveAll = configEnemys.Count;
        int curConfigWave = totalCreateWave;
        // Waves beyond the last row's wave number reuse that wave. If the last row has wave 3,
        // wave 7 spawns wave 3's enemies.
        if(waveAll > 0 && totalCreateWave > configEnemys[waveAll -1].wave)
            curConfigWave = configEnemys[waveAll -1].wave;

        for (int i = 0; i < waveAll; i++)
        {
            if (configEnemys[i].wave == curConfigWave)
            {
                int enemyId = configEnemys[i].enemy;
                // Each enemy gets its own random offset around the wave's birth point.
                Vector3 position = RandomPos(birthPoints[birth].Position);
                Agent enemy = levelSys.CreateEnemy(enemyId, position);
                waveEnemys.Add(enemy, totalCreateWave);
            }
        }
    }

    Vector3 RandomPos(Vector3 pos)
    {
        // 随机生成点
        float angle = Random.Range(0, 360) - 90;
        // The angle is a whole number of degrees from -90 to 269.
        Quaternion qua = Quaternion.Euler(0, angle, 0);
        Vector3 newForword = pos;
        // The offset is pos's own direction rotated about the vertical axis and scaled to
        // randomRange (2 units). A pos at the origin normalizes to zero and gets no offset.
        newForword.Normalize();               // 向量归一化
        newForword = qua * newForword;
        newForword *= randomRange;           // 随机向量乘以半径
        pos += newForword;
        return pos;
    }

    public override void Update()
    {
        base.Update();
        //没到要刷怪物的时间
        if (birthPoints.Count > 0 && curWave < createWaveLimit)
        {
            // The timer runs only while below the limit and restarts at 20 seconds after each
            // spawn. With eight live waves, two more spawn 20 seconds apart, and then spawning
            // pauses.
            if (createEnemyTime <= 0)
            {
                createEnemyTime = intervalCreateEnemyTime;
                curWave++;
                GenerateWaveEnemy();
            }
            else
            {
                createEnemyTime -= Time.deltaTime;
            }
        }
    }
}
