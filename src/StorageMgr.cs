/*
 * Lazily created singleton that opens the shop UI, tracks whether it is open and decides whether a
 * weapon can be bought. LoadUI loads the prefab only while the shop is closed. The load callback
 * stores the UIStorage, runs the caller's callback and broadcasts MSG_LOAD_STORAGE_FINISH 0.3
 * seconds later. CloseSelf closes the shop and drops the singleton.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 商店数据管理
/// </summary>
public class StorageMgr
{
    private static StorageMgr instance;
    public UIStorage storage ;
    private Action OnLoadFinish;
    private bool isExist;    //当前界面是否存活
    public int SelectType;   //记录上家界面
    public Net.Message message;
    public List<int> cantBuyList;

    private StorageMgr()
    {
        cantBuyList = new List<int>();
        cantBuyList.Add(1106);
    }

    public static StorageMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StorageMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    /// <param name="selectTpye"></param>
    public void LoadUI(Action finish,int selectTpye = 0)
    {
	    // The callback is stored before the open check, so a call while the shop is already open
	    // replaces it without reloading.
	    this.OnLoadFinish = finish;
	    if (isExist)
	    {
	        return;
	    }
	    isExist = true;
        SelectType = selectTpye;
	    UIManager.Instance.LoadUI("UI/Prefab/Storage", OnLoadStorage);
	}
	
	private void OnLoadStorage(UIBase obj)
	{
	    SdkSys.Instance.RequestSdkData();
	    storage = obj as UIStorage;
	    if (OnLoadFinish != null)
	    {
	        OnLoadFinish();
	    }
        SdkSys.Instance.RequestPush("shopPush", LevelPatternMgr.Instance.GetNormalLevelID());
        Timer.Instance.Add(0.3f, 1, delegate ()
        {
            Messenger.Broadcast<string>("MSG_LOAD_STORAGE_FINISH", "MSG_LOAD_STORAGE_FINISH");
        });
	}

    /// <summary>
    /// 关闭商店并返回大厅主菜单
    /// </summary>
    public void CloseStorage()
	{
	    CloseSelf();
	    HallSys.Instance.ShowMainUI(true);
	}
    /// <summary>
    /// 关闭商店
    /// </summary>
    public void CloseSelf()
    {
        if (storage != null)
        {
            storage.Close(20);
            storage = null;
            // Clearing instance makes the next Instance access build a fresh manager with a new
            // cantBuyList.
            instance = null;
        }
        isExist = false;
    }
    /// <summary>
    /// 可否购买此武器
    /// </summary>
    /// <param name="weapenId"></param>
    /// <returns></returns>
    public bool CanBuyThis(int weapenId)
    {
        for(int i = 0;i < cantBuyList.Count; i++)
        {
            if(cantBuyList[i] == weapenId)
            {
                // Listed ids can be bought only while UIGunLuckyDrawMgr reports its active time;
                // ids not in the list can always be bought.
                if (UIGunLuckyDrawMgr.Instance.IsInActiveTime())
                {
                    return true;
                }
                return false;
            }
        }
        return true;
    }
}
