/*
 * Spawns enemies for an endless-mode level from the LevelEndless table, wave by wave and round by
 * round. Initialize loads the level's rows in id order, spawns the first batch and subscribes to
 * enemy deaths. Each death lowers per-round live counts and then does one of two things: it spawns
 * further rows of the current wave, or, once the scene is empty and the wave is done, it starts a
 * six-second timer whose callback raises the wave and spawns again. Before the last configured
 * wave, spawned rows are removed from the list; from that wave on they are kept and replayed on
 * every later wave. Uninitialize removes the subscription, stops delayed-spawn coroutines and ends
 * the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LuaInterface;

public class EndlessEnemyMgrComp : ModeCompBase
{
    public EndlessEnemyMgrComp() { }

    List<LevelEndless> waveLessConfigs;
    LevelSys levelSys;
    LevelAttr levelAttr;

    /// <summary>
    /// Live enemies of the current wave shown in the counter; reset per wave in GenerateEnemys and
    /// lowered on each counted death.
    /// </summary>
    int waveEnemys;
    EndlessClearanceComp endlessComp;
    /// <summary>
    /// Rows not yet passed to CreateEnemy; it starts at the row count and drops on each call, even
    /// when no enemy is placed.
    /// </summary>
    int enemyCount;
    int lastWave;
    /// <summary>
    /// Set once every row of the last configured wave has been spawned; it blocks further spawning
    /// until the death handler ends the wave and clears it.
    /// </summary>
    bool bNextWave;
    int maxWave;
    int curWaveIndex;
    /// <summary>
    /// Instance id of the last counted death, so a repeated death message for the same enemy in a
    /// row is ignored.
    /// </summary>
    int enemyID;
    float MinDist = 10f;
    Dictionary<int, int> roundCount = new Dictionary<int, int>();    //当前波数每轮怪物数量
    Dictionary<Agent, int> roundEnemys = new Dictionary<Agent, int>();   //怪物所属轮次
    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_ENEMYMGR;

        levelSys = LevelSys.Instance;
        levelAttr = levelSys.GetCurLevelAttr();


        string sql;
        StringBuilder strb = StringBuilderCache.Acquire(256);
        strb.Append("select * from ");
        strb.Append(LevelEndless.tableName);
        strb.Append(" where levelId = ");
        strb.Append(levelAttr.id);
        strb.Append(" order by id desc limit 1");

        sql = StringBuilderCache.GetStringAndRelease(strb);
        List<LevelEndless> objs = DataCenter.Instance.LevelEndlessDB.Query(sql);

        // The first query yields at most one row, the level's highest id, and its wave becomes
        // maxWave; with no rows maxWave stays 0.
        if(objs.Count > 0)
        {
            maxWave = objs[objs.Count - 1].wave;
        }
        curWave = 1;
        int curWaveTmp = curWave;
        strb = StringBuilderCache.Acquire(256);
        strb.Append("select * from ");
        strb.Append(LevelEndless.tableName);
        strb.Append(" where levelId = ");
        strb.Append(levelAttr.id);
        strb.Append("  and wave >= ");
        strb.Append(curWaveTmp);
        strb.Append(" order by id");

        sql = StringBuilderCache.GetStringAndRelease(strb);
        waveLessConfigs = DataCenter.Instance.LevelEndlessDB.Query(sql);

        if (waveLessConfigs == null)
            return;

        enemyCount = waveLessConfigs.Count;
        // Seeds round 0 so that GenerateEnemys can read roundCount[curRound - 1] while curRound is
        // 1.
        roundCount[0] = 0;

        GenerateBirthPoints();

        DataStatistics.StatisticsEndlessEnemyBatchState(curWave, EnemyBatchState.Born);
        GenerateEnemys();
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);

        UnityEngine.Random.seed = (int)UnityEngine.Time.time;

        BattleMgr.Ins.SetEndlessWave(curWaveTmp);
        endlessComp = levelSys.GetPlayMode().GetComponent<EndlessClearanceComp>(ModeComponentType.COMP_CLEARANCE);
        levelSys.SetEnemysTarget(levelSys.GetHero());
    }


    public override void Uninitialize()
    {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);

        for(int i = 0; i < routines.Count; i++)
            Client.StopMonoCoroutine(routines[i]);
        routines.Clear();
        levelSys.SetEnemysTarget(null);
        if(elapse != null)
        {
            elapse.End();
            elapse = null;
        }
    }

    public bool IsAllEnemyDie()
    {
        // The enemyCount term covers rows still waiting in a delayed-spawn coroutine: the list can
        // be empty and the scene clear while they are yet to appear.
        return waveLessConfigs.Count == 0 && levelSys.IsAllEnemyDied() && enemyCount == 0;
    }

    void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath info)
    {
        if(enemyID == enemy.GetInstanceID())
        {
            return;
        }
        enemyID = enemy.GetInstanceID();

        waveEnemys--;
        BattleMgr.Ins.ShowEndlessCount(waveEnemys);
        if(IsAllEnemyDie())
        {
            Messenger.Broadcast<bool>("MSG_LEVEL_BEGIN_CLEARANCE", true);

            levelSys.GetHero().BlackBoard.bRealiving = true;
            return;
        }

        if (roundEnemys.ContainsKey(enemy))
            roundCount[roundEnemys[enemy]]--;
        // When the scene is empty, the wave ends if the next row is of a later wave or the last
        // wave was fully spawned; otherwise control falls through to spawn more rows of this wave.
        if (levelSys.IsAllEnemyDied())
        {
            if(waveLessConfigs[0].wave > curWave || bNextWave)
            {
                // This local is the COMP_ENDLESS component, while the field of the same name,
                // reached through this, is the clearance component whose timer is stopped.
                EndlessComp endlessComp = levelSys.GetPlayMode().GetComponent<EndlessComp>(ModeComponentType.COMP_ENDLESS);
                endlessComp.SaveMaxWave(curWave);

                this.endlessComp.StopTimer();
                // Every fifth wave the score is updated and the following wave saved, e.g. wave 10
                // saves 11.
                if (curWave % 5 == 0)
                {
                    endlessComp.UpdateEnterScore();
                    endlessComp.SaveEndlessWave(curWave + 1);
                }
                elapse.Begin(6, OnTimeOver, false, true);
                DataStatistics.StatisticsEndlessEnemyBatchState(curWave, EnemyBatchState.Death);
                Messenger.Broadcast<int>("MSG_ENDLESS_ENEMY_BATCH_OVER", curWave);
                bNextWave = false;
                return;
            }
        }
        // Enemies remain but the next row belongs to a later wave, so nothing spawns until the
        // wave ends.
        if (waveLessConfigs.Count > 0 && waveLessConfigs[0].wave > curWave)
            return;
           
        GenerateEnemys();
    }
    TimeElapse elapse = new TimeElapse();
    void OnTimeOver()
    {
        // With the hero dead the wave is not advanced and nothing spawns.
        if (!levelSys.GetHero().IsAlive)
            return;
        curWave++;
        BattleMgr.Ins.ShowWaveHint(curWave);
        GenerateEnemys();
        DataStatistics.StatisticsEndlessEnemyBatchState(curWave, EnemyBatchState.Born);
        endlessComp.ResetTimer();
    }

    List<NormalAttr> birthPoints = new List<NormalAttr>();
    void GenerateBirthPoints()
    {
        LevelDataInfo levelDataInfo = LevelBatchDataCenter.CreateLevelObjectWithFile(levelSys.GetCurLevelAttr().levelDataName);
        if (levelDataInfo != null && levelDataInfo.sparePoints != null)
        {
            for (int i = 0; i < levelDataInfo.sparePoints.Length; i++)
                birthPoints.Add(levelDataInfo.sparePoints[i]);
        }
    }
    int curWave = 1;
    int curRound = 1;
    float randomRange = 3f;
    List<Coroutine> routines = new List<Coroutine>();
    void GenerateEnemys()
    {
        int count = 0;
        int i = curWaveIndex;
        int lastBrithPoint = -1;
        // The wave total is counted once per wave from rows whose wave equals curWave, capped at
        // the last wave; the first wave sets the number without showing the count.
        if(lastWave != curWave)
        {
            waveEnemys = 0;
            for(int m = 0; m < waveLessConfigs.Count; m++)
            {
                LevelEndless levelEndless = waveLessConfigs[m];
                // Past the last configured wave, that wave's rows are counted, e.g. maxWave 10 and
                // curWave 12 counts wave 10 rows.
                if(levelEndless.wave == Mathf.Min(curWave, maxWave))
                    waveEnemys++;
            }
            BattleMgr.Ins.SetEndlessNumber(waveEnemys);
            if(lastWave != 0)
                BattleMgr.Ins.ShowEndlessCount(waveEnemys);
            lastWave = curWave;
        }
        

        for (; i < waveLessConfigs.Count; i++)
        {
            LevelEndless  levelEndless = waveLessConfigs[i];
            // A row of a later round waits until the current round's live count drops to its
            // enemyNumber, e.g. enemyNumber 2 with 3 alive breaks, and after one death spawning
            // proceeds.
            if (levelEndless.wave > curWave || ((levelEndless.round > curRound && levelEndless.enemyNumber < roundCount[curRound] && i!= 0  ) || bNextWave))
                break;
            // The same threshold is checked against the previous round's live count.
            if(levelEndless.enemyNumber < roundCount[curRound - 1])
                break;
            
            curRound = levelEndless.round;
            if(!roundCount.ContainsKey(curRound))
                roundCount[curRound] = 0;

            List<int> enemys = Utility.Str2IntList(waveLessConfigs[i].enemy);
            int enemyIndex = 0;
            // Range with ints excludes the upper bound, so passing the count lets any id in the
            // list be picked when there are several.
            if (enemys.Count > 1)
                enemyIndex = UnityEngine.Random.Range(0, enemys.Count);
            // A birthPoint of -1 makes CreateEnemy pick a random point; the birth message goes out
            // only when the point differs from the previous row's.
            count = waveLessConfigs[i].birthPoint;
            if(count != lastBrithPoint)
            {
                lastBrithPoint = count;
                Messenger.Broadcast<int>("MSG_ENDLESS_ENEMY_BIRTH", count);
            }
            if (levelEndless.spawnDelay <= 0)
                CreateEnemy(enemys[enemyIndex], count);
            else
                routines.Add(Client.StartMonoCoroutine(GenerateOneEnemy(enemys[enemyIndex], count, levelEndless.spawnDelay)));
        }
        Messenger.Broadcast<int, int>("MSG_ENDLESS_ROUND_TRIGGER", curWave, curRound);
        // From the last configured wave on, rows stay and i becomes the resume point; reaching the
        // end rewinds to 0 and sets bNextWave, so the same rows replay next wave.
        if (curWave >= maxWave)
        {
            curWaveIndex = i;
            if(i == waveLessConfigs.Count)
            {
                curWaveIndex = 0;
                bNextWave = true;
            }
            return;
        }
        // Spawned rows are dropped, so the next call starts at index 0.
        waveLessConfigs.RemoveRange(0, i);
    }

    IEnumerator GenerateOneEnemy(int enemyId, int pointIdx, float time)
    {
        yield return new WaitForSeconds(time);
        CreateEnemy(enemyId, pointIdx);
    }

    /// <summary>
    /// 随机位置
    /// </summary>
    Vector3 RandomPos(Vector3 pos)
    {
        // Integer Range yields 0 to 359, so the angle lies in -90 to 269 degrees about the Y axis.
        float posValue = UnityEngine.Random.Range(0, 360) - 90;
        Quaternion rotation = Quaternion.Euler(0, posValue, 0);
        // The offset direction is the point's own position vector, rotated and scaled to
        // randomRange, e.g. (10,0,0) at angle 0 gives (13,0,0); a zero vector stays unchanged.
        Vector3 dir = pos;
        dir.Normalize();
        dir = rotation * dir;
        dir = dir * randomRange;
        pos += dir;
        return pos;
    }
    void CreateEnemy(int enemyId, int pointIdx)
    {
        // -1 requests a random point: up to birthPoints.Count random picks, stopping at the first
        // whose shifted position is at least MinDist from the hero; if none qualifies the last
        // pick stays.
        if(pointIdx == -1)
        {
            for(int i = 0; i < birthPoints.Count; i++)
            {
                pointIdx = UnityEngine.Random.Range(0, birthPoints.Count);
                Vector3 playerPos = levelSys.GetHero().Transform.localPosition;
                if(Vector3.Distance(playerPos, RandomPos(birthPoints[pointIdx].Position)) >= MinDist)
                    break;
            }
        }

        // An index beyond the list places nothing, but enemyCount still drops below.
        if(pointIdx < birthPoints.Count)
        {
            Agent agent = levelSys.CreateEnemy(enemyId, birthPoints[pointIdx].Position);
            if(!roundCount.ContainsKey(curRound))
                roundCount[curRound] = 0;
            // roundEnemys records the round counted here so the death handler decrements the same
            // round.
            roundCount[curRound]++;
            roundEnemys[agent] = curRound;
        }
        
        enemyCount--;
    }
}
