/*
 * Decides whether a level offers a recommended gun; if it does, opens the PushGun panel and grants
 * the gun on click. PushGunStep first runs QueryPushGunConfigCount, which also records configID,
 * then CanPush, which checks a per-level counter in local storage. Only then does LoadUI open the
 * panel, and its LoadFinish reads the config chosen by that query. The instance is a lazily
 * created singleton that Exit discards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 武器推荐</summary>
public class WeaponPushMgr
{
    private static WeaponPushMgr instance;
    StoragePushGunModel pushGunModel;
    UIWeaponPush uiWeaponPush;

    PushGunConfig pushGunConfig;
    int configID = 0;

    public WeaponPushMgr()
    {
        pushGunModel = LocalStorageMgr.Instance.GetLocalData<StoragePushGunModel>(GoodsFactory.Types.TFire_PushGunData);
    }

    public static WeaponPushMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WeaponPushMgr();
            }
            return instance;
        }
    }

    public void init(int levelid)
    { 
         
    }

    public void LoadUI()
    {
        UIManager.Instance.LoadUI("UI/Prefab/PushGun", LoadFinish);
    }

    public void LoadFinish(UIBase uibase)
    {
        uiWeaponPush = uibase as UIWeaponPush;
        // configID must already be set by QueryPushGunConfigCount, which PushGunStep runs first.
        pushGunConfig = DataCenter.Instance.PushGunConfigDB[configID];
        uiWeaponPush.RefreshData(pushGunConfig);

        UIEventListener.Get(uiWeaponPush.clickUse).onClick += ClickWeaponPush;
    }

    public void ClickWeaponPush(GameObject go)
    {
        GiveGunData(pushGunConfig.gunid);

        // The gun is granted before the panel closes and its click handler is removed.
        CloseSelf();
    }

    void CloseSelf()
    {
        if (uiWeaponPush != null)
        {
            UIEventListener.Get(uiWeaponPush.clickUse).onClick -= ClickWeaponPush;
            uiWeaponPush.Close(0);
            uiWeaponPush = null;
        }
    }


    public void GiveGunData(int id)
    {
        // id packs three values: id/1000, the hundreds digit, and the last two digits. For
        // example, 12345 gives 12, 3 and 45.
        int WeaponID = id / 1000;
        var config = DataCenter.Instance.WeaponConfigDB[WeaponID];

        GunData data = new GunData();
        data.Init(id / 1000, 1, (id % 1000) / 100, (id % 1000) % 100);

        BattleMgr.Ins.AddItemToWeaponList(data);

        var player = LevelSys.Instance.GetHero();

        // The weapon is added only if the hero doesn't have it yet, but the gun data and change
        // action are applied in both cases.
        if(!player.WeaponComponent.Weapons.ContainsKey(config.id))
            player.WeaponComponent.AddWeapon(id / 1000, 1, (id % 1000) / 100, (id % 1000) % 100);

        AgentActionWeaponChange newItem = AgentActionFactory.Create(AgentActionFactory.Type.WeaponChange) as AgentActionWeaponChange;
        newItem.weaponID = data.WeaponConfig.id;
        player.BlackBoard.GunData = data;
        player.BlackBoard.TempGunData = data;
        player.BlackBoard.ActionAdd(newItem);
    }

    public void Exit()
    {
        // After this, the next Instance access builds a new manager and reloads its storage model.
        instance = null;

        if (uiWeaponPush != null)
        {
            uiWeaponPush.Close(20);
        }
    }

    /// <summary> 检查是否推荐枪</summary>
    public void PushGunStep(int levelID)
    {
        if (QueryPushGunConfigCount(levelID) > 0 && CanPush(levelID))
        {
            LoadUI();
        }
    }

    bool CanPush(int levelID)
    {
        // Allows one push per level. A new level gets a record of 1 and returns true, and an
        // existing record below 1 is raised, saved and returns true. Any other record returns
        // false.
        var localData = pushGunModel.GetLocalData(levelID);
        if (localData != null)
        {
            if (localData.Number < 1)
            {
                localData.Number = localData.Number + 1;
                localData.Save();

                return true;
            }
            return false;
        }
        pushGunModel.AddLocalData(levelID, 1);
        return true;
    }

    ///<summary> 查询是否关卡有推荐枪</summary>
    public int QueryPushGunConfigCount(int levelID)
    {
        string sql = String.Format("select * from {0} where level = {1} ", PushGunConfig.tableName, levelID);

        List<PushGunConfig> data = DataCenter.Instance.PushGunConfigDB.Query(sql);

        if (data != null && data.Count > 0)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // configID ends as the id of the last matching row. The method returns 1 or 0, not
                // the row count.
                if (data[i].level == levelID)
                {
                    configID = data[i].id;
                }
            }
            return 1;
        }
        return 0;
    }
}
