using UnityEngine;

/// <summary>
/// 一个关卡的布置数据（Resources/LocalConfig/SubLevelData 下的文件，由 DataEdit 读出）：
/// 场景名、主角出生点、备用出生点、怪物波次和它们的触发器、场景怪、障碍物和机关。
/// 每个 [CacheSize(n)] 数量由 DataEdit 按同一对象里 [CacheArray(n)] 数组的长度填好。
/// </summary>
[System.Serializable]
public class LevelDataInfo
{
    //关卡使用的场景
    [StaticCaption("场景名")]
    public string SceneName;

    //主角出生点，第一个有效
    [StaticCaption("出生点")]
    public NormalAttr[] birth = new NormalAttr[0];

    //备用出生点：PVP、乱斗、无尽、寻宝、Boss 的出生位置
    [StaticCaption("备用出生点")]
    public NormalAttr[] sparePoints = new NormalAttr[0];

    /// <summary>
    /// Each CacheSize count must equal the length of the CacheArray that has the same number.
    /// DataEdit fills it from that array.
    /// </summary>
    [CacheSize(1)]
    [Omit]
    public int LevelFlockCount;
    //怪物波次
    [StaticCaption("怪群")]
    [CacheArray(1)]
    public LevelFlock[] Flock = new LevelFlock[0];

    /// <summary>
    /// This count belongs to SceneEnemys, because both use cache number 2.
    /// </summary>
    [CacheSize(2)]
    [Omit]
    public int SceneEnemyCount;
    //开场就在场景里的怪
    [StaticCaption("场景怪")]
    [CacheArray(2)]
    public LevelEnemy[] SceneEnemys = new LevelEnemy[0];

    /// <summary>
    /// This count belongs to SceneBlocks, because both use cache number 3.
    /// </summary>
    [CacheSize(3)]
    [Omit]
    public int SceneBlocksCount;
    //障碍物
    [StaticCaption("障碍物")]
    [CacheArray(3)]
    public LevelSceneBlock[] SceneBlocks = new LevelSceneBlock[0];

    /// <summary>
    /// This count belongs to SceneSwitchs, because both use cache number 4.
    /// </summary>
    [CacheSize(4)]
    [Omit]
    public int SceneSwitchsCount;
    //机关
    [StaticCaption("机关")]
    [CacheArray(4)]
    public LevelSceneSwitch[] SceneSwitchs = new LevelSceneSwitch[0];

    #region level design data  interface
    public LevelSceneSwitch AddSceneSwitch()
    {
        LevelSceneSwitch sceneSwitch = new LevelSceneSwitch();
        // The array and its count are passed by ref so the helper can update both together.
        LevelDataCommFunc.Add<LevelSceneSwitch>(ref sceneSwitch, ref SceneSwitchs, ref SceneSwitchsCount);
        return sceneSwitch;
    }
    #endregion
}

/// <summary>
/// 怪物波次的刷新方式
/// </summary>
public enum TriggerBirth
{
    ENEMY_DIE_ALL_ELAPSE_SEC,   //上一波死光后隔几秒
    /// <summary>
    /// For example, with birthParam 0.2 and 10 enemies in the wave, the next wave comes when 2 or
    /// fewer remain.
    /// </summary>
    ENEMY_DIE_LEFT,             //本波剩下的比例不超过 birthParam 时刷下一波
    ENEMY_CONTINUE_RELIVE,      //持续复活
    ENEMY_ELAPSE_SEC,           //隔 birthParam 秒刷下一波
    CONTROL_BY_SCRIPTS,         //由脚本控制
}

/// <summary>
/// 一个触发器在第一次之后再触发几次（数值即重复次数），超过 1000 的为不停重复
/// </summary>
public enum TriggerType
{
    /// <summary>
    /// Once means no extra runs. Endless is 10000, above the 1000 limit, so it repeats without end.
    /// </summary>
    Once = 0,
    Endless = 10000,
}

/// <summary>
/// 怪物的出生方式
/// </summary>
public enum EnemyBirthType
{
    /// <summary>
    /// This is the only member, so its value is 0.
    /// </summary>
    by_init_passive,    //由所在波次的触发器刷出
}

/// <summary>
/// 障碍物开关门的时机
/// </summary>
public enum SceneBlockTrigger
{
    Enabled,    //触发器出现时
    Triggered,  //触发器被触发时
}

/// <summary>
/// 功能点的作用
/// </summary>
public enum CommPointType
{
    Type_RandomBox,     //随机宝箱
}
