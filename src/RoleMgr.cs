/* 
 * 提供角色数据，保存到本地/读取的管理类
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using LuaInterface;

public class RoleMgr
{
    /// <summary>
    /// These values are compared against heroSex in the by-type lookups.
    /// </summary>
    public enum RoleType
    {
        Man = 1,
        Woman = 2
    }
    private static RoleMgr m_Instance = null;
    /// <summary>
    /// Stored role entries, each with a RoleID and an equipped State. They are read in Init and
    /// written by AddRole and UseRole.
    /// </summary>
    private StorageRoleModel LocalModel;

    /// <summary>
    /// Every role in the config table, keyed by config ID.
    /// </summary>
    public Dictionary<int, PlayerDataComp> AllRole;
    /// <summary>
    /// Owned roles, keyed by the RoleID from local storage.
    /// </summary>
    public Dictionary<int, PlayerDataComp> BagRole;
    /// <summary>
    /// Stays null when no stored entry is marked equipped.
    /// </summary>
    public PlayerDataComp EquipRole;

    public RoleMgr()
    {
    }
    
    public static RoleMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new RoleMgr();
                // Init runs once, right after construction, on the first request. A RoleMgr
                // created with new directly has null collections until Init is called.
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        LocalModel = LocalStorageMgr.Instance.GetLocalData<StorageRoleModel>(GoodsFactory.Types.TFire_Role);
        InitAllRole();
        InitBagRole();
    }
    /// <summary>
    /// 以游戏文件中角色进行角色初始化总表
    /// </summary>
    void InitAllRole()
    {
        AllRole = new Dictionary<int, PlayerDataComp>();
        List<PlayerAttr> playerAttrDB = DataCenter.Instance.PlayerAttrDB.GetAllList();
        for (int i = 0; i < playerAttrDB.Count; i++)
        {
            PlayerDataComp pData = new PlayerDataComp();
            pData.SetConfigID(playerAttrDB[i].id);
            // Dictionary.Add throws on a repeated key, so config IDs must be unique.
            AllRole.Add(playerAttrDB[i].id, pData);
        }
    }
    /// <summary>
    /// 根据本地数据进行玩家背包角色初始化总表
    /// </summary>
    void InitBagRole()
    {
        BagRole = new Dictionary<int, PlayerDataComp>();
        int count = LocalModel.Datas.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerDataComp pData = new PlayerDataComp();
            pData.SetConfigID((int)LocalModel.Datas[i].RoleID);
            // A repeated stored RoleID would throw here in the same way.
            BagRole.Add((int)LocalModel.Datas[i].RoleID, pData);
            // If several entries are marked equipped, the last one in storage becomes EquipRole.
            if ((bool)LocalModel.Datas[i].State) { EquipRole = pData; }
        }
    }

    /// <summary>
    /// 是否拥有某个角色
    /// </summary>
    public bool HaveRole(int roleID)
    {
        return BagRole.ContainsKey(roleID);
    }

    /// <summary>
    /// 当前角色是否是出战角色
    /// </summary>
    public bool isEquipRole(int roleID)
    {
        // Returns false when no role is equipped.
        return EquipRole != null && EquipRole.GetPlayerConfigAttr().id == roleID ? true : false;
    }

    /// <summary>
    /// 添加一个角色到背包
    /// </summary>
    public PlayerDataComp AddRole(int roleID)
    {
        if (!BagRole.ContainsKey(roleID))
        {
            // The new entry is read back as the last stored item, so this relies on AddLocalData
            // appending it.
            LocalModel.AddLocalData(roleID);
            PlayerDataComp pData = new PlayerDataComp();
            pData.SetConfigID((int)LocalModel.Datas[LocalModel.Datas.Count - 1].RoleID);
            BagRole.Add((int)LocalModel.Datas[LocalModel.Datas.Count - 1].RoleID, pData);
            int curRoundID = 0;

            // The statistics carry the highest unlocked normal level's ID, or 0 when none is
            // unlocked.
            if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
            {
                curRoundID = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
            }
                
            DataStatistics.StatisticsRoleChange(pData.GetPlayerConfigAttr().heroName, curRoundID, BagRole.Count);
            return pData;
        }
        else
        {
            // An owned role is only logged and returns null, leaving storage and the bag
            // unchanged.
            Debugger.Log("已经拥有重复的角色:" + roleID);
            return null;
        }
    }
    /// <summary>
    /// 获取角色角色数据
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public ActorDataComp GetRoleActorData(int roleID)
    {
        // Scans the values for the config ID rather than indexing the key, and returns null when
        // nothing matches.
        foreach (KeyValuePair<int, PlayerDataComp> pair in AllRole)
        {
            if (pair.Value.GetPlayerConfigAttr().id == roleID)
            {
                return pair.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取出战角色
    /// </summary>
    /// <returns></returns>
    public PlayerDataComp GetEquipRole()
    {
        return EquipRole;
    }
    /// <summary>
    /// 获取所有背包里的玩家
    /// </summary>
    /// <returns></returns>
    public List<PlayerDataComp> GetBagRoles()
    {
        List<PlayerDataComp> roles = new List<PlayerDataComp>();
        // A new list is built on each call, so changing it does not change the bag.
        foreach (KeyValuePair<int, PlayerDataComp> pair in BagRole)
        {
            roles.Add(pair.Value);
        }
        return roles;
    }
    /// <summary>
    /// 根据ID获取游戏配置里的角色
    /// </summary>
    /// <param name="roleID">角色ID</param>
    /// <returns></returns>
    public PlayerDataComp GetRole(int roleID)
    {
        foreach (KeyValuePair<int, PlayerDataComp> pair in AllRole)
        {
            if (pair.Value.GetPlayerConfigAttr().id == roleID)
            {
                return pair.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// 根据性别获取背包里的角色
    /// </summary>
    /// <returns></returns>
    public List<ActorDataComp> GetTotalRoleByType(RoleType roleType)
    {
        List<ActorDataComp> roles = new List<ActorDataComp>();
        // Filters owned roles by sex; GetRoleByType applies the same filter to every configured
        // role.
        foreach (KeyValuePair<int, PlayerDataComp> pair in BagRole)
        {
            if (pair.Value.GetPlayerConfigAttr().heroSex == (int)roleType)
            {
                roles.Add(pair.Value);
            }
        }
        return roles;
    }
    /// <summary>
    /// 根据性别获取角色
    /// </summary>
    /// <param name="roleType">角色性别</param>
    /// <returns></returns>
    public List<PlayerDataComp> GetRoleByType(RoleType roleType)
    {
        List<PlayerDataComp> roles = new List<PlayerDataComp>();
        foreach (KeyValuePair<int, PlayerDataComp> pair in AllRole)
        {
            if (pair.Value.GetPlayerConfigAttr().heroSex == (int)roleType)
            {
                roles.Add(pair.Value);
            }
        }
        return roles;
    }

    /// <summary>
    /// 装备角色出战
    /// </summary>
    public void UseRole(int roleID)
    {
        // The indexer throws KeyNotFoundException for a role not in the bag, so callers must check
        // HaveRole first.
        PlayerDataComp pData = BagRole[roleID];
        // The old role's stored flag is cleared before the new one is set, which keeps storage in
        // step with EquipRole.
        if(EquipRole!=null)
				LocalModel.SetLocalData(EquipRole.GetConfigID(), false);
        EquipRole = pData;
        LocalModel.SetLocalData(pData.GetConfigID(), true);
    }
    /// <summary>
    /// 获取全部角色
    /// </summary>
    /// <returns></returns>
    public List<ActorDataComp> GetTotalRole()
    {
        // Holds the same contents as GetAllRole but typed as ActorDataComp for callers that take
        // that type.
        List<ActorDataComp> roles = new List<ActorDataComp>();
        foreach (KeyValuePair<int, PlayerDataComp> pair in AllRole)
        {
            roles.Add(pair.Value);
        }
        return roles;
    }
    /// <summary>
    /// 获取全部角色
    /// </summary>
    /// <returns></returns>
    public List<PlayerDataComp> GetAllRole()
    {
        List<PlayerDataComp> roles = new List<PlayerDataComp>();
        foreach (KeyValuePair<int, PlayerDataComp> pair in AllRole)
        {
            roles.Add(pair.Value);
        }
        return roles;
    }
}
