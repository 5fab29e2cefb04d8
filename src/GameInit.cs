/*
 * Prepares local save data at game start: Initialize calls LocalDataInit, which loads the UID and
 * version records. An empty UID record marks a brand-new player, whose starting role, currency,
 * gun, item, auto-fire setting and unlocked level come from account table entry 1. After that it
 * records version changes and then initialises the equipment, task, level reward and lens managers
 * in that order. Once the UID is written, later runs skip the starting grant.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameInit : IInitializeable, IUpdateable
{
    #region 首次进入游戏
    private StorageModel UIDModel;
    private StorageModel lastVersionModel;
    private StorageModel versionModel;

    //第一次进入游戏的各种，默认初始化
    public void LocalDataInit()
    {
        UIDModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_UID);
        lastVersionModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_LastGameVersion);
        versionModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_GameVersion);

        // Runs before the manager inits below, so a new player's starting assets are already
        // granted when they run.
        IsNewPlayer();  //UID

        // With no stored version the current one is just recorded; on a change the old value moves
        // into lastVersionModel first.
        if (string.IsNullOrEmpty(versionModel.SaveValue))
        {
            versionModel.SaveValue = SdkSys.GameVersion;
            versionModel.Save();
        }
        else if (!versionModel.SaveValue.Equals(SdkSys.GameVersion))
        {
            //记录的版本与当前版本不同，将记录的版本存入 last版本中
            lastVersionModel.SaveValue = versionModel.SaveValue;
            lastVersionModel.Save();
            //版本记录 过渡到最新版本
            versionModel.SaveValue = SdkSys.GameVersion;
            versionModel.Save();
        }

        //=====获取游戏内过存入数之前的数据都是默认数据
        EquipDataMgr.Instance.GameInitEquip();

        //初始化任务系统
        TaskMgr.Instance.Init();
        
        LevelRewardActionMgr.Instance.Init();
        
        AppearLensMgr.Instance.Init();
    }

    //第一次进入游戏的用户
    private bool IsNewPlayer()
    {
        if (string.IsNullOrEmpty(UIDModel.SaveValue))
        {
            AccountInfo account = DataCenter.Instance.AccountInfoDB[1];

            // Writing the UID here is what makes every later run take the else branch.
            UIDModel.SaveValue = ConstStringTable.GetNumIntern(0);
            UIDModel.Save();
            
            DataStatistics.changeType = ChangeType.Init;
            RoleMgr.Instance.AddRole(account.heroId);
            RoleMgr.Instance.UseRole(account.heroId);
            
            CurrencyMgr.Instance.AddDiamond(account.diamond);
            CurrencyMgr.Instance.AddGold(account.gold);

            GunData gun = null;
            // A weapon1 of -1 means no starting gun.
            if (account.weapon1 != -1)
            {
                // weapon1 packs three decimal fields: 1101203 gives 1101, then 203 splits into 2
                // (hundreds) and 3 (last two digits).
                gun = GunMgr.Instance.AddGun(account.weapon1 / 1000, 1, account.weapon1 % 1000 / 100, account.weapon1 % 1000 % 100);
                GunMgr.Instance.ReplaceGun((int)gun.UniqueID);
            }
            
            ItemMgr.Instance.AddItem(1001, 1);    //初始化血瓶

            CVar var = CVar.GetSafeCvar(GameSet.EnableAutoFire, false);
            // Any aim value other than -1 turns auto-fire on.
            var.Boolean = account.aim == -1 ? false : true;
            
            LevelPatternMgr.Instance.UnLockLevel(account.unlockLevel);
            
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    //清除缓存
    public void ClealLocalData()
    {
        // Clears every obscured pref, including the values GameVar writes, then drops two watched
        // CVars.
        ObscuredPrefs.DeleteAll();
        CVarTable.RemoveWatchVar(GameSet.SetSensitivity);
        CVarTable.RemoveWatchVar(GameSet.FirstEnterGame);
    }

    public void Initialize()
    {
        LocalDataInit();
    }

    public void UnInitialize()
    {

    }

    public void Update()
    {
        
    }
}
