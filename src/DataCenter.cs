/*
 * Holds one SqliteTable handle per config table, so game code reads config through
 * DataCenter.Instance instead of asking SqliteMgr each time. The constructor stores the object in
 * the static Instance, and Initialize must then run while SqliteMgr.Instance is set, because every
 * table property stays null until it does. Dispose clears the static Instance and the player data
 * reference but leaves the table handles on the object. GetPlayerDataComp reads nothing of this
 * class and forwards the equipped role from RoleMgr.
 */
using UnityEngine;
/// <summary>
/// 数据中心
/// </summary>
public class DataCenter
{
	//静态单例
	public static DataCenter Instance { get; private set; }

	/// <summary>
	/// Static and public, so the value is shared by all code and any of it can change it at run
	/// time; battleFrame starts at 60.
	/// </summary>
	public static int battleFrame = 60;
	//可控帧率30
	public static int uiFrame = 30;

	/// <summary>
	/// Each SqliteTable property has a private setter and is assigned only in Initialize, so
	/// outside code can read a handle but not replace it, and reads before Initialize return null.
	/// </summary>
	public SqliteTable<Shop> ShopDB { get; private set; }

	public SqliteTable<SignIn> SignInDB { get; private set; }

	public SqliteTable<WeaponInitial> WeaponInitialDB { get; private set; }

	public SqliteTable<WeaponConfig> WeaponConfigDB { get; private set; }

	public SqliteTable<Goods> GoodsDB { get; private set; }

	public SqliteTable<Reward> RewardDB { get; private set; }

	public SqliteTable<LevelAttr> LevelAttrDB { get; private set; }

	public SqliteTable<chapterReward> ChapterRewardDB { get; private set; }

	public SqliteTable<PushGunConfig> PushGunConfigDB { get; private set; }

	public SqliteTable<Inactive> InactiveDB { get; private set; }

	public SqliteTable<MissionConfig> MissionConfigDB { get; private set; }

	public SqliteTable<Items> ItemsDB { get; private set; }

	public SqliteTable<PlayerAttr> PlayerAttrDB { get; private set; }

	public SqliteTable<PVPGrad> PVPGradDB { get; private set; }

	public SqliteTable<PVPMate> PVPMateDB { get; private set; }

	public SqliteTable<ModelRes> ModelResDB { get; private set; }

	public SqliteTable<LevelTarget> LevelTargetDB { get; private set; }

	public SqliteTable<EnemyCloseup> EnemyCloseupDB { get; private set; }

	public SqliteTable<ExpConfig> ExpConfigDB { get; private set; }

	public SqliteTable<GuideAttr> GuideAttrDB { get; private set; }

	public SqliteTable<LevelEndless> LevelEndlessDB { get; private set; }

	public SqliteTable<LevelTreasure> LevelTreasureDB { get; private set; }

	public SqliteTable<EnemyAttr> EnemyAttrDB { get; private set; }

	public SqliteTable<DropConfig> DropConfigDB { get; private set; }

	public SqliteTable<EnemyAi> EnemyAiDB { get; private set; }

	public SqliteTable<ItemsUse> ItemsUseDB { get; private set; }

	public SqliteTable<PvpEnemyAi> PvpEnemyAiDB { get; private set; }

	public SqliteTable<SkillSeq> SkillSeqDB { get; private set; }
	
	public SqliteTable<SkillData> SkillDataDB { get; private set; }

	public SqliteTable<EntityReward> EntityRewardDB { get; private set; }

	public SqliteTable<Cost> CostDB { get; private set; }

	public SqliteTable<HonorShop> HonorShopDB { get; private set; }

	public SqliteTable<CommonConfig> CommonConfigDB { get; private set; }

	public SqliteTable<WeaponPromote> WeaponPromoteDB { get; private set; }

	public SqliteTable<WeaponLvupCost> WeaponLvupCostDB { get; private set; }

	public SqliteTable<WeaponDataEnemy> WeaponDataEnemyDB { get; private set; }

	public SqliteTable<SwitchAttr> SwitchAttrDB { get; private set; }

	public SqliteTable<AccountInfo> AccountInfoDB { get; private set; }

	public SqliteTable<PVPGradReward> PVPGradRewardDB { get; private set; }

	public SqliteTable<CutSceneAttr> CutSceneAttrDB { get; private set; }

	public SqliteTable<DrawReward> DrawRewardDB { get; private set; }

	public SqliteTable<EquipConfig> EquipConfigDB { get; private set; }

	public SqliteTable<LevelTreasureDrop> LevelTreasureDropDB { get; private set; }

	public SqliteTable<Story> StoryDB { get; private set; }

	public SqliteTable<StoryTrigger> StoryTriggerDB { get; private set; }

	public SqliteTable<TalentItem> TalentItemDB { get; private set; }

	public SqliteTable<ModeRule> ModeRuleDB { get; private set; }
	// boss挑战配置表
	public SqliteTable<BossChallengeConfig> BossChallengeConfigDB { get; private set; }
	//活跃度每周表
	public SqliteTable<WeeklyActive> WeeklyActiveDB { get; private set; }
	//抽奖表
	public SqliteTable<Lottery> LotteryDB { get; private set; }
	//活动表
	public SqliteTable<ActiveCenter> ActiveCenterDB { get; private set; }
	//初始表
	public SqliteTable<Master> MasterDB { get; private set; }

	// 通行证任务配置表
	public SqliteTable<MasterRule> MasterRuleDB { get; private set; }

	/// <summary>
	/// Like the other table handles, this stays null until Initialize assigns it from SqliteMgr.
	/// </summary>
	public SqliteTable<TipsData> TipsDataDB { get; private set; }


	/// <summary>
	/// Private blackboard handed out by GetPlayerData and set to null by Dispose.
	/// </summary>
	private AgentBlackBoard playerData;

	/// <summary>
	/// Registers the newest object as the static Instance; building a second DataCenter replaces
	/// the first in Instance without disposing it.
	/// </summary>
	public DataCenter()
	{
		Instance = this;
	}

	/// <summary>
	/// Fetches one handle per table from SqliteMgr, passing the row type's static tableName string
	/// as the table name, so a table's name is decided by that static field. Calling it again
	/// overwrites every property with whatever GetTable returns at that time. Adding a table means
	/// a property above plus one line here.
	/// </summary>
	public void Initialize()
	{
		// Read once into a local so every GetTable call below goes to the same manager object; if
		// SqliteMgr.Instance is null the first call throws.
		var sqliteMgr = SqliteMgr.Instance;
		// For example, ShopDB receives the table whose name is held in Shop.tableName.
		ShopDB = sqliteMgr.GetTable<Shop>(Shop.tableName);
		SignInDB = sqliteMgr.GetTable<SignIn>(SignIn.tableName);
		WeaponInitialDB = sqliteMgr.GetTable<WeaponInitial>(WeaponInitial.tableName);
		WeaponConfigDB = sqliteMgr.GetTable<WeaponConfig>(WeaponConfig.tableName);
		GoodsDB = sqliteMgr.GetTable<Goods>(Goods.tableName);
		RewardDB = sqliteMgr.GetTable<Reward>(Reward.tableName);
		LevelAttrDB = sqliteMgr.GetTable<LevelAttr>(LevelAttr.tableName);
		ChapterRewardDB = sqliteMgr.GetTable<chapterReward>(chapterReward.tableName);
		PushGunConfigDB = sqliteMgr.GetTable<PushGunConfig>(PushGunConfig.tableName);
		InactiveDB = sqliteMgr.GetTable<Inactive>(Inactive.tableName);
		MissionConfigDB = sqliteMgr.GetTable<MissionConfig>(MissionConfig.tableName);
		ItemsDB = sqliteMgr.GetTable<Items>(Items.tableName);
		PlayerAttrDB = sqliteMgr.GetTable<PlayerAttr>(PlayerAttr.tableName);
		PVPGradDB = sqliteMgr.GetTable<PVPGrad>(PVPGrad.tableName);
		PVPMateDB = sqliteMgr.GetTable<PVPMate>(PVPMate.tableName);
		ModelResDB = sqliteMgr.GetTable<ModelRes>(ModelRes.tableName);
		LevelTargetDB = sqliteMgr.GetTable<LevelTarget>(LevelTarget.tableName);
		EnemyCloseupDB = sqliteMgr.GetTable<EnemyCloseup>(EnemyCloseup.tableName);
		ExpConfigDB = sqliteMgr.GetTable<ExpConfig>(ExpConfig.tableName);
		GuideAttrDB = sqliteMgr.GetTable<GuideAttr>(GuideAttr.tableName);
		LevelEndlessDB = sqliteMgr.GetTable<LevelEndless>(LevelEndless.tableName);
		EnemyAttrDB = sqliteMgr.GetTable<EnemyAttr>(EnemyAttr.tableName);
		EnemyAiDB = sqliteMgr.GetTable<EnemyAi>(EnemyAi.tableName);
		DropConfigDB = sqliteMgr.GetTable<DropConfig>(DropConfig.tableName);
		ItemsUseDB = sqliteMgr.GetTable<ItemsUse>(ItemsUse.tableName);
		PvpEnemyAiDB = sqliteMgr.GetTable<PvpEnemyAi>(PvpEnemyAi.tableName);
		SkillSeqDB = sqliteMgr.GetTable<SkillSeq>(SkillSeq.tableName);
		SkillDataDB = sqliteMgr.GetTable<SkillData>(SkillItem.tableName);
		EntityRewardDB = sqliteMgr.GetTable<EntityReward>(EntityReward.tableName);
		CostDB = sqliteMgr.GetTable<Cost>(Cost.tableName);
		HonorShopDB = sqliteMgr.GetTable<HonorShop>(HonorShop.tableName);
		CommonConfigDB = sqliteMgr.GetTable<CommonConfig>(CommonConfig.tableName);
		WeaponPromoteDB = sqliteMgr.GetTable<WeaponPromote>(WeaponPromote.tableName);
		WeaponLvupCostDB = sqliteMgr.GetTable<WeaponLvupCost>(WeaponLvupCost.tableName);
		WeaponDataEnemyDB = sqliteMgr.GetTable<WeaponDataEnemy>(WeaponDataEnemy.tableName);
		SwitchAttrDB = sqliteMgr.GetTable<SwitchAttr>(SwitchAttr.tableName);
		AccountInfoDB = sqliteMgr.GetTable<AccountInfo>(AccountInfo.tableName);
		PVPGradRewardDB = sqliteMgr.GetTable<PVPGradReward>(PVPGradReward.tableName);
		CutSceneAttrDB = sqliteMgr.GetTable<CutSceneAttr>(CutSceneAttr.tableName);
		DrawRewardDB = sqliteMgr.GetTable<DrawReward>(DrawReward.tableName);
		EquipConfigDB = sqliteMgr.GetTable<EquipConfig>(EquipConfig.tableName);
		LevelTreasureDB = sqliteMgr.GetTable<LevelTreasure>(LevelTreasure.tableName);
		LevelTreasureDropDB = sqliteMgr.GetTable<LevelTreasureDrop>(LevelTreasureDrop.tableName);
		StoryDB = sqliteMgr.GetTable<Story>(Story.tableName);
		StoryTriggerDB = sqliteMgr.GetTable<StoryTrigger>(StoryTrigger.tableName);
		TalentItemDB = sqliteMgr.GetTable<TalentItem>(TalentItem.tableName);
		ModeRuleDB = sqliteMgr.GetTable<ModeRule>(ModeRule.tableName);
		BossChallengeConfigDB = sqliteMgr.GetTable<BossChallengeConfig>(BossChallengeConfig.tableName);
		WeeklyActiveDB = sqliteMgr.GetTable<WeeklyActive>(WeeklyActive.tableName);
		LotteryDB = sqliteMgr.GetTable<Lottery>(Lottery.tableName);
		ActiveCenterDB = sqliteMgr.GetTable<ActiveCenter>(ActiveCenter.tableName);
		MasterDB = sqliteMgr.GetTable<Master>(Master.tableName);
		MasterRuleDB = sqliteMgr.GetTable<MasterRule>(MasterRule.tableName);
		TipsDataDB = sqliteMgr.GetTable<TipsData>(TipsData.tableName);
	}

	/// <summary>
	/// Returns RoleMgr.Instance.EquipRole as read at call time, so the result follows RoleMgr
	/// rather than anything stored in DataCenter.
	/// </summary>
	public PlayerDataComp GetPlayerDataComp()
	{
		return RoleMgr.Instance.EquipRole;
	}


	/// <summary>
	/// Returns the private playerData reference as it stands; after Dispose it is null.
	/// </summary>
	public AgentBlackBoard GetPlayerData()
	{
		return playerData;
	}

	/// <summary>
	/// Only the player data and the static Instance are cleared; the table properties keep their
	/// handles, and DataCenter.Instance reads null until another DataCenter is constructed.
	/// </summary>
	public void Dispose()
	{
		playerData = null;
		Instance = null;
	}

}
