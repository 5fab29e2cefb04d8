/*
 * Spawns the challenge boss when a boss level starts. Initialize reads the current level, loads
 * its layout file and its stored challenge data, and looks up the BossChallengeConfig row for that
 * stored level and difficulty. It then picks a spawn point and creates the enemy there. The spawn
 * point has to be chosen first, because GenerateBoss reads birthPoint.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
using LuaInterface;

public class BossBirthComp : ModeCompBase
{
    private LevelAttr curAttr;
    private TimeElapse elapse;
    private NormalAttr birthPoint;
    private LevelDataInfo levelDataInfo;
    private StorageChallengeDataModel challengeDataModel;
    private StorageChallengeData bossData;
    private BossChallengeConfig curBoss;

    public BossBirthComp()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_BOSS;
        curAttr = LevelSys.Instance.GetCurLevelAttr();
        elapse = new TimeElapse();
        levelDataInfo = LevelBatchDataCenter.CreateLevelObjectWithFile(curAttr.levelDataName);
        challengeDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);
        bossData = challengeDataModel.GetLocalData(curAttr.id);
        // 当前阶级boss信息
        string sql = StringBuilderCache.GetStringAndRelease(
            StringBuilderCache.Acquire(256)
            .Append("select * from ")
            .Append(BossChallengeConfig.tableName)
            .Append(" where bossType = ")
            .Append((int)bossData.LevelID)
            .Append(" and subType = ")
            .Append((int)bossData.Difficulty)
            );
        // Takes the first row of the result; the query selects rows whose bossType equals the
        // stored LevelID and whose subType equals the stored Difficulty.
        curBoss = DataCenter.Instance.BossChallengeConfigDB.Query(sql)[0];
        GenerateBirthPos();
        GenerateBoss();
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        if (elapse != null)
        {
            elapse.End();
            elapse = null;
        }
    }

    private void GenerateBirthPos()
    {
        if (levelDataInfo != null && levelDataInfo.birth != null)
        {
            // The first spare point of the layout is used as the boss spawn point.
            birthPoint = levelDataInfo.sparePoints[0];
        }
    }

    private void GenerateBoss()
    {
        LevelSys.Instance.CreateEnemy(curBoss.enemyId, birthPoint.Position, curBoss.iconName);
    }
}
