/// <summary>
/// Collects string keys for game messages as constants whose values repeat their identifiers
/// exactly, so a key seen as text maps straight back to its constant; the class holds no state and
/// no methods.
/// </summary>
public class MSG_DEFINE
{
    /// <summary>
    /// C# copies const values into every caller at compile time, so changing a value here needs
    /// every referencing assembly rebuilt, and any comparison against the old literal text stops
    /// matching.
    /// </summary>
    public const string MSG_SCENE_LOAD_PRE = "MSG_SCENE_LOAD_PRE";
    public const string MSG_SCENE_LOAD_COMPLETE = "MSG_SCENE_LOAD_COMPLETE";
    /// <summary>
    /// Because these are compile-time constants, they can serve as case labels in a switch over a
    /// message key.
    /// </summary>
    public const string MSG_SCENE_INIT_COMPLETE = "MSG_SCENE_INIT_COMPLETE";
    /// <summary>
    /// 玩家进入安全区域
    /// </summary>
    public const string MSG_SCENE_ENTER_SAFE_AREA = "MSG_SCENE_ENTER_SAFE_AREA";
    /// <summary>
    /// 玩家离开安全区域
    /// </summary>
    public const string MSG_SCENE_EXIT_SAFE_AREA = "MSG_SCENE_EXIT_SAFE_AREA";

    /// <summary>
    /// The values are plain text, so Lua scripts or data files can use the same key by writing this
    /// exact string, and renaming only the identifier keeps such users working.
    /// </summary>
    public const string MSG_HIDE_LEVEL_LOADING_COMPLETE = "MSG_HIDE_LEVEL_LOADING_COMPLETE";

    /// <summary>
    /// The trigger and batch keys are grouped by name only; grouping and declaration order have no
    /// effect on any value.
    /// </summary>
    public const string MSG_LEVEL_TRIGGER_READY = "MSG_LEVEL_TRIGGER_READY";
    public const string MSG_LEVEL_TRIGGER_DONE = "MSG_LEVEL_TRIGGER_DONE";
    public const string MSG_LEVEL_BATCH_OVER = "MSG_LEVEL_BATCH_OVER";
    public const string MSG_LEVEL_TRIGGER_DONE_SCRIPT = "MSG_LEVEL_TRIGGER_DONE_SCRIPT";
    public const string MSG_LEVEL_CREATE_NEXT_TRIGGER = "MSG_LEVEL_CREATE_NEXT_TRIGGER";//开始第N+1个触发器
    public const string MSG_LEVEL_SINGLE_ALL_ENEMY_KNOWED = "MSG_LEVEL_SINGLE_ALL_ENEMY_KNOWED";// 单机关卡的触发器里面敌人全被发现了
    public const string MSG_LEVEL_CREATE_BATCH = "MSG_LEVEL_CREATE_BATCH";// 单机关卡的触发器里面创怪

    /// <summary>
    /// 玩家复活
    /// </summary>
    public const string MSG_PLAYER_REALIVE = "MSG_PLAYER_REALIVE";
    /// <summary>
    /// 受到伤害
    /// </summary>
    public const string MSG_PLAYER_DAMAGE = "MSG_PLAYER_DAMAGE";
    /// <summary>
    /// 玩家死亡
    /// </summary>
    public const string MSG_PLAYER_DEATH = "MSG_PLAYER_DEATH";
    public const string MSG_UPDATE_ROLE_INFO_PANEL = "MSG_UPDATE_ROLE_INFO_PANEL";
    /// <summary>
    /// 属性值变化
    /// </summary>
    public const string MSG_ATTR_CHANGE = "MSG_ATTR_CHANGE";
    /// <summary>
    /// 敌人死亡
    /// </summary>
    public const string MSG_ENEMY_DEATH = "MSG_ENEMY_DEATH";
    /// <summary>
    /// 敌人出生
    /// </summary>
    public const string MSG_ENEMY_BORN = "MSG_ENEMY_BORN";

    /// <summary>
    /// 敌人受到伤害
    /// </summary>
    public const string MSG_ENEMY_DAMAGE = "MSG_ENEMY_DAMAGE";

    //结束关卡
    public const string MSG_LEVEL_CLEARANCE = "MSG_LEVEL_CLEARANCE";
    ///<summary>
    ///开始关卡
    ///</summary>
    public const string MSG_LEVEL_BEGIN_CLEARANCE = "MSG_LEVEL_BEGIN_CLEARANCE";

    ///<summary>
    ///战斗UI创建完毕
    ///</summary>
    public const string MSG_BATTLEUI_INITED = "MSG_BATTLEUI_INITED";
    ///<summary>
    ///任务完成
    ///</summary>
    public const string MSG_TASK_COMPLETE = "MSG_TASK_COMPLETE";
    ///<summary>
    ///任务失败
    ///</summary>
    public const string MSG_TASK_FAIL = "MSG_TASK_FAIL";

    /// <summary>
    /// 剧情开始
    /// </summary>
    public const string MSG_CUTSCENE_BEGIN = "MSG_CUTSCENE_BEGIN";
    /// <summary>
    /// 剧情结束
    /// </summary>
    public const string MSG_CUTSCENE_END = "MSG_CUTSCENE_END";

    /// <summary>
    /// 剧情单次结束
    /// </summary>
    public const string MSG_CUTSCENE_OVER = "MSG_CUTSCENE_OVER";

    /// <summary>
    /// A new key follows the same pattern, with its value equal to its identifier, which also keeps
    /// it distinct from every existing key.
    /// </summary>
    public const string MSG_BATTLEITEM_USE = "MSG_BATTLEITEM_USE";

    public const string MSG_DATA_UPDATE = "MSG_DATA_UPDATE";

    public const string MSG_WEAPON_DATA_UPDATE = "MSG_WEAPON_DATA_UPDATE";

    public const string MSG_CONSUME_UPDATE = "MSG_CONSUME_UPDATE";

    public const string MSG_TRIGGER_VEHICLER = "MSG_TRIGGER_VEHICLER";

    public const string MSG_DRIVE_VEHICLER = "MSG_DRIVE_VEHICLER";// 驾驶几号位

    public const string MSG_WEAPON_CASTHIT = "MSG_WEAPON_CASTHIT";

    public const string MSG_CHANGE_TANK = "MSG_CHANGE_TANK";

    /// <summary>
    /// 开始引导
    /// </summary>
    public const string MSG_GUIDE_TRIGGER = "MSG_GUIDE_TRIGGER";
    /// <summary>
    /// 引导子步骤完成
    /// </summary>
    public const string MSG_GUIDE_SUB_STEP_FINISH = "MSG_GUIDE_SUB_STEP_FINISH";
    /// <summary>
    /// 引导完成
    /// </summary>
    public const string MSG_GUIDE_STEP_FINISH = "MSG_GUIDE_STEP_FINISH";

    /// <summary>
    /// 中立警戒区
    /// </summary>
    public const string MSG_EARLYWARNING = "MSG_EARLYWARNING";
    /// <summary>
    /// 中立警戒区 false 离开  true 进入
    /// </summary>
    public const string MSG_EARLYWARNING_ISENTER = "MSG_EARLYWARNING_ISENTER";

    public const string MSG_PLAY_UI_FULLSCREEN_EFX = "MSG_PLAY_UI_FULLSCREEN_EFX";

    public const string MSG_BATTLE_VICTORY = "MSG_BATTLE_VICTORY";

    public const string MSG_BATTLE_TIMEOVER = "MSG_BATTLE_TIMEOVER";

    /// <summary>
    /// This key and the next have no MSG_ prefix in their values either, so string-based lookups
    /// must use the unprefixed text.
    /// </summary>
    public const string WEAPON_SIGHT_CHANGE = "WEAPON_SIGHT_CHANGE";

    public const string LEVEL_LOADING_COMPLETE = "LEVEL_LOADING_COMPLETE";

    public const string MSG_BATTLE_MUSIC_CONTROL = "MSG_BATTLE_MUSIC_CONTROL";

    public const string MSG_AUTOFIRE_CONTROL = "MSG_AUTOFIRE_CONTROL";

    public const string MSG_UPDATA_LEVEL = "MSG_UPDATA_LEVEL";
    public const string MSG_MASTER_BATTLE_KILL = "MSG_MASTER_BATTLE_KILL";

    // 无尽
    /// <summary>
    /// 播放怪物出场特效
    /// </summary>
    public const string MSG_ENDLESS_ENEMY_BIRTH = "MSG_ENDLESS_ENEMY_BIRTH";
    /// <summary>
    /// 武器强化
    /// </summary>
    public const string MSG_STRENGTHEN_WEAPON = "MSG_STRENGTHEN_WEAPON";

    public const string MSG_CREATE_WEAPON = "MSG_CREATE_WEAPON";

    public const string MSG_BUY_WEAPON = "MSG_BUY_WEAPON";

    public const string MSG_GET_GUN_GUIDE = "MSG_GET_GUN_GUIDE";

    public const string MSG_BUY_CALLBACK = "MSG_BUY_CALLBACK";

    /// <summary>
    /// pvp结束
    /// </summary>
    public const string MSG_PVP_BATTLE_FINISH = "MSG_PVP_BATTLE_FINISH";
    /// <summary>
    /// 无尽结束
    /// </summary>
    public const string MSG_ENDLESS_BATTLE_FINISH = "MSG_ENDLESS_BATTLE_FINISH";
    /// <summary>
    /// 守关战结束
    /// </summary>
    public const string MSG_GUARD_BATTLE_FINISH = "MSG_GUARD_BATTLE_FINISH";

    public const string MSG_USEITEM = "MSG_USEITEM";

    public const string MSG_UP_TASK_UI = "MSG_UP_TASK_UI";

    /// <summary>
    /// The value keeps its mixed letter case; ordinal string comparison is case-sensitive, so
    /// differently cased text would be a different key.
    /// </summary>
    public const string MSG_ClEAT_ClEARANCE_BATTLE = "MSG_ClEAT_ClEARANCE_BATTLE";
    /// <summary>
    /// 加载关卡成功
    /// </summary>
    public const string MSG_LOAD_LEVEL_FINISH = "MSG_LOAD_LEVEL_FINISH";
    /// <summary>
    /// 加载主界面成功
    /// </summary>
    public const string MSG_LOAD_MAIN_FINISH = "MSG_LOAD_MAIN_FINISH";
    ///<summary>
    ///加载资料界面成功
    ///</summary>
    public const string MSG_LOAD_STORAGE_FINISH = "MSG_LOAD_STORAGE_FINISH";
    ///<summary>
    ///加载商店界面成功
    ///</summary>
    public const string MSG_LOAD_SHOP_FINISH = "MSG_LOAD_SHOP_FINISH";
    ///<summary>
    ///Buy购买
    ///</summary>
    public const string MSG_BUY_FINISH = "MSG_BUY_FINISH";
    /// <summary>
    /// 主界面退出
    /// </summary>
    public const string MSG_LOAD_MAIN_EXIT = "MSG_LOAD_MAIN_EXIT";
    /// <summary>
    /// 加载战场成功
    /// </summary>
    public const string MSG_LOAD_BATTLE_FINISH = "MSG_LOAD_BATTLE_FINISH";
    /// <summary>
    /// 加载任务界面成功
    /// </summary>
    public const string MSG_LOAD_TASK_FINISH = "MSG_LOAD_TASK_FINISH";
    /// <summary>
    /// 加载成就界面成功
    /// </summary>
    public const string MSG_LOAD_AWARD_FINISH = "MSG_LOAD_AWARD_FINISH";
    /// <summary>
    /// 加载装备界面成功
    /// </summary>
    public const string MSG_LOAD_EQUIPMENT_FINISH = "MSG_LOAD_EQUIPMENT_FINISH";
    /// <summary>
    /// 加载角色
    /// </summary>
    public const string MSG_LOAD_ROLE_FINISH = "MSG_LOAD_ROLE_FINISH";
    /// <summary>
    /// 加载抽奖界面成功
    /// </summary>
    public const string MSG_LOAD_LOTTERY_FINISH = "MSG_LOAD_LOTTERY_FINISH";

    /// <summary>
    /// 单位受到的总伤害/治疗
    /// </summary>
    public const string MSG_HITSPLIDE_DAMAGE = "MSG_HITSPLIDE_DAMAGE";

    /// <summary>
    /// 无尽本次循环结束消息
    /// </summary>
    public const string MSG_ENDLESS_ENEMY_BATCH_OVER = "MSG_ENDLESS_ENEMY_BATCH_OVER";

    public const string MSG_LEVEL_ENEMY_DROP = "MSG_LEVEL_ENEMY_DROP";

    public const string MSG_PVP_SET_EXIT = "MSG_PVP_SET_EXIT";

    /// <summary>
    /// Identifiers in a class must be unique, and each value equals its identifier, so no two keys
    /// here share a value.
    /// </summary>
    public const string MSG_GET_NAME_SUCCE = "MSG_GET_NAME_SUCCE";
    /// <summary>
    /// 专注时间时间戳
    /// </summary>
    public const string MSG_FOUCS_TIME = "MSG_FOUCS_TIME";
    /// <summary>
    /// 无尽关卡，随机刷怪
    /// </summary>
    public const string MSG_ENDLESS_ROUND_TRIGGER = "MSG_ENDLESS_ROUND_TRIGGER";
    /// <summary>
    /// 剧情加载
    /// </summary>
    public const string MSG_LOAD_CUTSCENE_FINISH = "MSG_LOAD_CUTSCENE_FINISH";
    /// <summary>
    /// 陷阱的下载进度。
    /// </summary>
    public const string MSG_TRAP_PROGRESS = "MSG_TRAP_PROGRESS";
    /// <summary>
    /// 剧情紧急事件的触发
    /// </summary>
    public const string MSG_STORY_TRIGGER = "MSG_STORY_TRIGGER";

    public const string MSG_TREASURE_SET_EXIT = "MSG_TREASURE_SET_EXIT";

    public const string MSG_BATTLE_SET_EXT = "MSG_BATTLE_SET_EXT";


    /// <summary>
    /// Every key is public, so any code in the program can raise or listen for it by this name.
    /// </summary>
    public const string MSG_CREATE_ROLE_SUCCEED = "MSG_CREATE_ROLE_SUCCEED";
    /// <summary>
    /// PVP避免占用人机匹配
    /// </summary>
    public const string MSG_PVP = "MSG_PVP";
}
