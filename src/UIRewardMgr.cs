/*
 * Singleton that opens the award popup and fills it with goods for a level reward or an honor
 * task. Each LoadUIByReward overload stores its arguments in shared fields and loads the popup
 * only if none is open; the load callback reads those fields. Both callbacks set the status
 * textures from completeState, then list the goods either immediately or inside animCallback,
 * which UIReward runs after its box animation. Close closes the view, drops the reference and
 * clears isExist so the next load goes through.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 奖励界面管理
/// </summary>
public class UIRewardMgr
{
    private static UIRewardMgr instance;

    /// <summary>
    /// True from the moment a load is requested until Close, including while the prefab is still
    /// loading.
    /// </summary>
    private bool isExist;
    /// <summary>
    /// 界面必须这里引用
    /// </summary>
    private UIReward reward;
    /// <summary>
    /// reward配置信息
    /// </summary>
    public SignIn awardItems;

    /// <summary>
    /// Starts as Sign, the only type UIReward fills on its own; the level and honor loaders switch
    /// it to their own types.
    /// </summary>
    public AwardType curType = AwardType.Sign;

    private Reward curReward;

    private string rewardDes;

    public ShowState completeState;

    private GoodsFactory.GoodsStandard[] curGoods;

    private System.Action honorAction;

    public static UIRewardMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIRewardMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 是否需要动画
    /// </summary>
    public bool needAnim { get; set; }

    /// <summary>
    /// With no view loaded, this only clears isExist, which lets the next LoadUIByReward request a
    /// fresh popup.
    /// </summary>
    public void Close()
    {
        if (reward != null)
        {
            reward.Close(20);
            reward = null;
        }
        isExist = false;
    }

    /// <summary>
    /// 加载奖励界面
    /// </summary>
    /// <param name="rewardID">配置ID</param>
    /// <param name="anim">是否播放动画</param>
    /// <param name="des">用于提示的文本</param>
    /// <param name="showState">状态标记</param>
    public void LoadUIByReward(int rewardID, bool anim, string des, ShowState showState = ShowState.ViewReward)
    {
        // Resolves a config ID through DataCenter's RewardDB and then follows the Reward
        // overload's flow.
        Reward reward = DataCenter.Instance.RewardDB[rewardID];

        LoadUIByReward(reward, anim, des, showState);
    }

    /// <summary>
    /// 加载奖励界面
    /// </summary>
    /// <param name="reward">奖励配置</param>
    /// <param name="anim">是否播放动画</param>
    /// <param name="des">用于提示的文本</param>
    /// <param name="showState">状态标记</param>
    public void LoadUIByReward(Reward reward, bool anim, string des, ShowState showState = ShowState.ViewReward)
    {
        needAnim = anim;
        curReward = reward;
        // Setting Level keeps UIReward.CreateItems from filling the template with sign-in data.
        curType = AwardType.Level;
        rewardDes = des;
        completeState = showState;
        // If a load is still pending, its callback will read these latest values; if the popup is
        // already shown, it is not refreshed.
        if (isExist == false)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/Award", OnLoadReward);
        }
    }

    private void OnLoadReward(UIBase obj)
    {
        reward = obj as UIReward;
        // Exactly one of the three status textures is shown, because completeState holds a single
        // ShowState, and the effect follows the Get state. Example: Got shows only txtGot, with no
        // effect and no sound below.
        reward.txtGet.gameObject.SetActive(completeState == ShowState.Get);
        reward.Effect.SetActive(completeState == ShowState.Get);
        reward.txtWaitGet.gameObject.SetActive(completeState == ShowState.ViewReward);
        reward.txtGot.gameObject.SetActive(completeState == ShowState.Got);
        reward.lblDes.text = rewardDes;
        if (completeState == ShowState.Get || completeState == ShowState.ViewReward)
        {
            SoundMgr.Instance.PlayClip("UI_levelup_wpn");
        }

        if (needAnim)
        {
            // Deferred item creation: UIReward invokes this after its 2.5 second box animation,
            // and curReward is read at that point, not now. The close button stays hidden until
            // the items appear.
            reward.animCallback = () =>
            {
                List<GoodsFactory.GoodsStandard> goodsList = GoodsFactory.RewardConvertGoodsList(curReward);
                for (int i = 0; i < goodsList.Count; i++)
                {
                    GameObject itemObj = reward.CreateItem();
                    UIHelper.SetTextureReward(itemObj.transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(goodsList[i]));
                    // The label is the goods name, an asterisk and the count; for example, Number
                    // 100 gives the name followed by *100.
                    itemObj.transform.Find("content").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(goodsList[i]) + "*" + goodsList[i].Number;
                    itemObj.transform.Find("effects").gameObject.SetActive(completeState == ShowState.Get);
                }
                reward.grid.Reposition();
                reward.closeUI.SetActive(true);
            };
            reward.closeUI.SetActive(false);
        }
        else
        {
            List<GoodsFactory.GoodsStandard> goodsList = GoodsFactory.RewardConvertGoodsList(curReward);
            for (int i = 0; i < goodsList.Count; i++)
            {
                GameObject itemObj = reward.CreateItem();
                UIHelper.SetTextureReward(itemObj.transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(goodsList[i]));
                itemObj.transform.Find("content").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(goodsList[i]) + "*" + goodsList[i].Number;
                itemObj.transform.Find("effects").gameObject.SetActive(completeState == ShowState.Get);
            }
            reward.grid.Reposition();
        }

        // In the animated case this broadcast fires before the items exist, whereas the honor path
        // sends it from inside its callback.
        Messenger.Broadcast<string>("MSG_LOAD_AWARD_FINISH", "MSG_LOAD_AWARD_FINISH");
    }

    /// <summary>
    /// 加载荣耀任务完成之后的奖励界面
    /// </summary>
    public void LoadUIByReward(GoodsFactory.GoodsStandard[] goods, System.Action call, bool anim, string des, ShowState showState = ShowState.ViewReward)
    {
        // Honor rewards arrive as a ready-made goods array plus a close callback instead of a
        // Reward config.
        curType = AwardType.Honor;
        honorAction = call;
        curGoods = goods;
        needAnim = anim;
        rewardDes = des;
        completeState = showState;
        if (isExist == false)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/Award", OnLoadRewardOfHonor);
        }
    }

    private void OnLoadRewardOfHonor(UIBase obj)
    {
        reward = obj as UIReward;
        reward.txtGet.gameObject.SetActive(completeState == ShowState.Get);
        reward.Effect.SetActive(completeState == ShowState.Get);
        reward.txtWaitGet.gameObject.SetActive(completeState == ShowState.ViewReward);
        reward.txtGot.gameObject.SetActive(completeState == ShowState.Got);
        reward.lblDes.text = rewardDes;
        // UIReward runs this callback after the manager has closed the popup.
        reward.closeCallback = honorAction;
        if (completeState == ShowState.Get || completeState == ShowState.ViewReward)
        {
            SoundMgr.Instance.PlayClip("UI_levelup_wpn");
        }

        if (needAnim)
        {
            reward.animCallback = () =>
            {
                for (int i = 0; i < curGoods.Length; i++)
                {
                    GameObject itemObj = reward.CreateItem();
                    UIHelper.SetTextureReward(itemObj.transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(curGoods[i]));
                    itemObj.transform.Find("content").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(curGoods[i]) + "*" + curGoods[i].Number;
                    itemObj.transform.Find("effects").gameObject.SetActive(completeState == ShowState.Get);
                }
                reward.grid.Reposition();
                reward.closeUI.SetActive(true);
                // Here the finish message is sent only once the delayed items are shown.
                Messenger.Broadcast<string>("MSG_LOAD_AWARD_FINISH", "MSG_LOAD_AWARD_FINISH");
            };
            reward.closeUI.SetActive(false);
        }
        else
        {
            for (int i = 0; i < curGoods.Length; i++)
            {
                GameObject itemObj = reward.CreateItem();
                UIHelper.SetTextureReward(itemObj.transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(curGoods[i]));
                itemObj.transform.Find("content").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(curGoods[i]) + "*" + curGoods[i].Number;
                itemObj.transform.Find("effects").gameObject.SetActive(completeState == ShowState.Get);
            }
            reward.grid.Reposition();
            Messenger.Broadcast<string>("MSG_LOAD_AWARD_FINISH", "MSG_LOAD_AWARD_FINISH");
        }
    }

    /// <summary>
    /// 奖励类型
    /// </summary>
    public enum AwardType
    {
        Sign = 0,
        Level,
        Honor,
    }

    /// <summary>
    /// 奖励界面状态。ViewReward 查看，Get 领取，Got 已领取
    /// </summary>
    public enum ShowState
    {
        ViewReward = 0,
        Get = 1,
        Got = 2,
    }
}
