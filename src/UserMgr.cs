/*
 * Keeps the player's uid, nickname and VIP flag in three StorageModel records, which are fetched
 * once from LocalStorageMgr. Typed getters and setters read these records, and every setter writes
 * through with Save.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UserMgr
{
    static UserMgr m_Instance;
    public UserMgr()
    {

    }
    public static UserMgr Instance
    {
        get
        {
            // The models are loaded only here, when the instance is first created.
            if (m_Instance == null)
            {
                m_Instance = new UserMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    StorageModel uidModel;
    StorageModel nameModel;
    StorageModel vipModel;
    void Init()
    {
        uidModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_UID);
        nameModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NickName);
        vipModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_VIP);
    }

    //VIP
    public void SetVIP()
    {
        vipModel.SaveValue = "VIP";
        vipModel.Save();
        TaskMgr.Instance.BuyVipGift();
    }
    public bool IsVIP()
    {
        // Any non-empty stored value counts as VIP, not only the text SetVIP writes.
        return string.IsNullOrEmpty(vipModel.SaveValue)?false:true;
    }
    //UID
    public void SetUID(uint uid)
    {
        uidModel.SaveValue = uid.ToString();
        uidModel.Save();
    }
    public uint GetUID()
    {
        uint uid = 0;
        // An empty or non-numeric stored value fails to parse and leaves uid at 0.
        uint.TryParse(uidModel.SaveValue, out uid);
        return uid;
    }
    //是否是第一次进游戏
    public bool IsNewUser()
    {
        //0代表玩家未登入过
        //1代表玩家登陆过
        uint uid = GetUID();
        // Both 0, which also covers a missing uid, and 1 count as new.
        return uid == 0 || uid ==1 ? true:false;
    }

    //昵称
    public void SetNickName(ObscuredString NickName)
    {
        // Stored URL-escaped and unescaped again by GetNickName, so characters outside the
        // URL-safe set are saved as percent sequences.
        nameModel.SaveValue = WWW.EscapeURL(NickName);
        nameModel.Save();
    }
    public ObscuredString GetNickName()
    {
        return WWW.UnEscapeURL(nameModel.SaveValue);
    }
}
