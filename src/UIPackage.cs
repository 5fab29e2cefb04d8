/*
 * A popup that lists a package's goods and claims them when the open button is pressed.
 * UIPackageMgr.activeType picks one of two claim paths. Type 6 takes the first package entry
 * locally and grants it when the reward popup closes. Type 7 sends an open-package request, and
 * ShowTheAward handles the server reply only while this popup is enabled. Every claim writes into
 * the one-slot standards array, which the reward popup and the later grant callbacks all read.
 */
using UnityEngine;
using Net;

public class UIPackage : UIBase
{
    public UILabel lblTitle;
    public UILabel lblDescribe;
    public UIGrid grid;
    public GameObject itemAward;

    private GameObject btnClose;
    private GameObject btnOpen;

    private GoodsFactory.GoodsStandard[] standards;
    private GoodStandardModel SignModel;

    void Awake()
    {
        base.Awake();

        lblTitle = transform.Find("Label").GetComponent<UILabel>();
        lblDescribe = transform.Find("describe").GetComponent<UILabel>();
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        // The first grid child is the template that UIPackageMgr clones for extra goods.
        itemAward = transform.Find("ScrollView/Grid/item").gameObject;

        btnClose = transform.Find("btnClose").gameObject;
        btnOpen = transform.Find("btnOpen").gameObject;

        standards = new GoodsFactory.GoodsStandard[1];

        // This is the local record where type-10 rewards from activity packages are logged.
        SignModel = LocalStorageMgr.Instance.GetLocalData<GoodStandardModel>(GoodsFactory.Types.TFire_Treasure);

        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseSelf);
        UIHelper.AddClickCallbackSelf(btnOpen.transform, OpenPackge);
    }

    private void CloseSelf(GameObject go)
    {
        UIPackageMgr.Instance.Close();
    }

    /// <summary>
    /// 签到，打开包裹
    /// </summary>
    /// <param name="go"></param>
    private void OpenPackge(GameObject go)
    {
        if (UIPackageMgr.Instance.activeType == 6)
        {
            rallario.GoodsInfo signGoodsInfo = new rallario.GoodsInfo();
            // An empty package still produces a fixed fallback reward, so the type 6 path always
            // fills standards[0].
            if (UIPackageMgr.Instance.packageGoods.Count > 0)
            {
                signGoodsInfo = UIPackageMgr.Instance.packageGoods[0];
            }
            else
            {
                //空的物品包处理机制
                signGoodsInfo.goods_id = 2222;
                signGoodsInfo.goods_type = 2;
                signGoodsInfo.goods_num = 2000;
            }

            standards[0].GoodsID = signGoodsInfo.goods_id;
            standards[0].GoodsType = (GoodsFactory.Types)signGoodsInfo.goods_type;
            standards[0].Number = signGoodsInfo.goods_num;

            //以图片形式展示
            UIRewardMgr.Instance.LoadUIByReward(standards, Refresh, false, string.Empty, UIRewardMgr.ShowState.Get);
            DataStatistics.StatisticsActivityButton("领取");
        }
        else if (UIPackageMgr.Instance.activeType == 7)
        {
            rallario.CSOpenSeverPackageReq packageReq = new rallario.CSOpenSeverPackageReq();
            packageReq.active_type = 7;
            // The package ID and type come from the activity task selected in UIActivityMgr, so
            // that selection must be set before the button is pressed.
            packageReq.package_id = UIActivityMgr.Instance.selectActiveTaskItem.packageID;
            packageReq.package_type = UIActivityMgr.Instance.selectActiveTaskItem.packageType;
            HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_OPEN_SEVER_PACKAGE_REQ, packageReq, true);
        }
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties reply handling to visibility, so a
        // reply that arrives while the popup is hidden is not shown.
        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_OPEN_SEVER_PACKAGE_RES, ShowTheAward);
    }

    void OnDisable()
    {
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_OPEN_SEVER_PACKAGE_RES, ShowTheAward);
    }

    private void ShowTheAward(Net.Message msg)
    {
        if (msg != null)
        {
            var message = msg.Body<rallario.CSOpenSeverPackageRes>();
            if (message != null)
            {
                // A non-zero RetCode is a failure and goes to the tip manager instead of granting
                // anything.
                if (message.RetCode == 0)
                {
                    standards[0].GoodsID = message.reward.goods_id;
                    standards[0].GoodsType = (GoodsFactory.Types)message.reward.goods_type;
                    standards[0].Number = message.reward.goods_num;
                    //引导活动宝箱特殊处理
                    if (message.reward.goods_type == 10)
                    {
                        // Only activity packages are recorded locally. The package popup closes
                        // before the reward popup opens, and SaveTrueItem runs when the reward
                        // popup closes.
                        if (UIPackageMgr.Instance.activeType == 7)
                        {
                            SignModel.AddGoodData(standards[0].GoodsID, (int)standards[0].GoodsType, standards[0].Number, UIPackageMgr.Instance.activeType, UIActivityMgr.Instance.selectActiveTaskItem.packageID);
                        }
                        UIPackageMgr.Instance.Close();
                        UIRewardMgr.Instance.LoadUIByReward(standards, SaveTrueItem, false, string.Empty, UIRewardMgr.ShowState.Get);
                    }
                    else if (UIPackageMgr.Instance.activeType == 7)
                    {
                        // For other reward types the activity panel refreshes now and the goods
                        // are granted when the reward popup closes. If activeType is not 7,
                        // nothing is shown.
                        UIActivityMgr.Instance.TreasurePhoneRefresh();
                        UIRewardMgr.Instance.LoadUIByReward(standards, ActivityRefresh, false, string.Empty, UIRewardMgr.ShowState.Get);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(message.RetCode);
                }
            }
        }
    }

    private void SaveTrueItem()
    {
        // Type 6 is labelled as sign-in and uses activity ID 0. Every other type reads its ID from
        // the selected activity task.
        string type = UIPackageMgr.Instance.activeType != 6 ? "寻宝活动" : "签到活动";
        int activeID = UIPackageMgr.Instance.activeType != 6 ? UIActivityMgr.Instance.selectActiveTaskItem.activeID : 0;

        LevelRewardActionMgr.Instance.LoadPhoneUI(standards[0], UIPackageMgr.Instance.activeType, activeID, type);
    }

    private void Refresh()
    {
        // The sign-in is marked as claimed before the goods in standards[0] are granted.
        SignMgr.Instance.sign.UIItemsGetSuc();
        GoodsFactory.AddGoods(standards[0]);
    }

    private void ActivityRefresh()
    {
        // This closes the package first, then grants, the same order the type-10 path uses.
        UIPackageMgr.Instance.Close();
        GoodsFactory.AddGoods(standards[0]);
    }

}
