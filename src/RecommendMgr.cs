/*
 * Shows, refreshes or hides one recommendation panel for a gun that is not equipped, and handles
 * its buy and equip buttons. LoadUI chooses between hiding the panel, reusing the live one, or
 * asking UIManager to load the prefab. The load callback then places the panel, hooks its buttons
 * and the consume-update message, and fills it from curData. CloseSelf unhooks everything and
 * clears isExist, so a later LoadUI loads the panel again.
 */
using UnityEngine;



public class RecommendMgr
{
    private static RecommendMgr instance;
    private UIRecommend recommend;
    /// <summary>
    /// Set to true when a load is requested, so it can be true while recommend is still null during
    /// the load; the null checks below cover that window.
    /// </summary>
    private bool isExist = false;

    /// <summary>
    /// The gun shown in the panel, read by SetData and by the buy, equip and consume-update
    /// handlers.
    /// </summary>
    private GunData curData;

    public static RecommendMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RecommendMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// A showGun of 0 hides the panel; any other id shows the panel only if that gun is not
    /// equipped, and hides it otherwise.
    /// </summary>
    public void LoadUI(int showGun)
    {
        if (showGun == 0)
        {
            if (isExist && recommend != null && recommend.gameObject.activeSelf)
                recommend.gameObject.SetActive(false);

        }
        else
        {
            if (!GunMgr.Instance.IsEquipGun(showGun))
            {
                if (isExist)
                {
                    curData = GunMgr.Instance.GetGunById(showGun);
                    if (recommend != null && !recommend.gameObject.activeSelf)
                        recommend.gameObject.SetActive(true);
                    if (recommend != null)
                        recommend.SetData(curData);
                }
                else
                {
                    // The flag is set before the load call, so a second LoadUI during loading
                    // takes the reuse branch instead of loading again.
                    isExist = true;
                    curData = GunMgr.Instance.GetGunById(showGun);
                    UIManager.Instance.LoadUI("UI/Prefab/Recommend", OnLoadRecommend);
                }
            }
            else
            {
                if (isExist)
                {
                    if (recommend != null && recommend.gameObject.activeSelf)
                        recommend.gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnLoadRecommend(UIBase obj)
    {
        recommend = obj as UIRecommend;
        recommend.transform.localPosition = new Vector3(40,175, 0);
        AddListener();
        recommend.SetData(curData);
    }

    public void CloseSelf()
    {
        if (recommend != null)
        {
            // Listeners come off before recommend is cleared, because RemoveListener reads the
            // panel's buttons.
            RemoveListener();
            recommend.Close(20);
            recommend = null;
        }
        isExist = false;
    }

    private void AddListener()
    {
        // These subscriptions are matched one for one in RemoveListener, so each AddListener needs
        // a CloseSelf before the next load.
        UIEventListener.Get(recommend.btnBuy).onClick += BuyItem;
        UIEventListener.Get(recommend.btnEquip).onClick += EquipItem;
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    private void RemoveListener()
    {
        UIEventListener.Get(recommend.btnBuy).onClick -= BuyItem;
        UIEventListener.Get(recommend.btnEquip).onClick -= EquipItem;
        Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    /// <summary>
    /// After a successful consume update, a gun that is now owned but not equipped switches the
    /// panel to its owned state; otherwise the bag view is refreshed and the panel hidden.
    /// </summary>
    private void OnEquipGun(bool result)
    {
        if (result)
        {
            if (GunMgr.Instance.HaveGun((int)curData.WeaponID) && !GunMgr.Instance.IsEquipGun((int)curData.WeaponID))
            {
                recommend.SetHaveGunBtnState(true);
            }
            else
            {
                UILevelCommonMgr.Instance.RefreshFromBagCommon();
                recommend.gameObject.SetActive(false);
            }
        }
    }

    private void BuyItem(GameObject go)
    {
        Goods goodDB = DataCenter.Instance.GoodsDB[curData.WeaponConfig.goodsId];
        if (goodDB != null)
        {
            if (!StorageMgr.Instance.CanBuyThis((int)curData.WeaponID))
            {
                TipMgr.Instance.setTipInfo("活动暂未开放,敬请期待!");
                return;
            }

            // Goods whose unit value is 8 go through Push; any other unit goes through Buy with
            // the gun's pushGift setting.
            if (goodDB.unit == 8)
            {
                BuyMgr.Instance.Push(goodDB.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
            }
            else
            {
                BuyMgr.Instance.Buy(goodDB.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow), curData.WeaponConfig.pushGift);
            }
        }
    }

    private void EquipItem(GameObject go)
    {
        GunMgr.Instance.ReplaceGun((int)curData.UniqueID);
        UILevelCommonMgr.Instance.RefreshFromBagCommon();
        recommend.gameObject.SetActive(false);
    }
}
