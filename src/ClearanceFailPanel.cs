/*
 * Shows a paid revive offer under a 10-second countdown. Show stores the caller's callback and
 * starts the timer. Pressing relive saves the seconds left, stops the timer and asks SdkSys for a
 * purchase. It picks the FirstRevive or ReviveGift pay point by whether the stored first-death
 * value is empty. The result arrives through MSG_BUY_CALLBACK, subscribed only while the panel is
 * enabled. Success hides the battle fail panel and this one and invokes the callback with Revive.
 * Failure, or closing the buy window, restarts the countdown from the saved seconds. Timer expiry
 * behaves exactly like Exit.
 */
using UnityEngine;

/// <summary>
/// 第二次复活
/// </summary>
public class ClearanceFailPanel : UIBase
{
    MessageBox.MsgCallBack callBack = null;
    UILabel lblElapse;
    UILabel lblNum;

    int moneyNum;
    /// <summary>
    /// 首次复活按钮
    /// </summary>
    public UIButton btnRelive;

    ///是否为首次死亡复活
    StorageModel firstDeath;

    TimeElapse timeElapse = new TimeElapse();
    /// <summary>
    /// Seconds remaining when relive was pressed. It lets a failed or closed purchase resume the
    /// countdown instead of restarting at 10.
    /// </summary>
    int stopTime = 0;
    public void Show(int num, MessageBox.MsgCallBack cb)
    {
        gameObject.SetActive(true);
        callBack = cb;
        // Starts a 10-second countdown shown in lblElapse. OnTimerOver fires when it runs out.
        timeElapse.Begin(10, lblElapse, OnTimerOver,false,true);
        moneyNum = num;
        UpdateUI();
    }

    void UpdateUI()
    {
        lblNum.text = "X" + moneyNum.ToString();
    }

    protected void Awake()
    {
        InitComp();
        firstDeath = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_FirstDeath);
    }

    /// <summary>
    /// Subscriptions follow the enabled state, so purchase results are handled only while the panel
    /// is visible. OnDisable removes the same handlers so repeated shows do not stack them.
    /// </summary>
    void OnEnable()
    {
        BuyMgr.Instance.AddCloseCall(OnPushClose);
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    void OnDisable()
    {
        BuyMgr.Instance.RemoveCloseCall(OnPushClose);

        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    void OnBuyCallBack(int goodsID, bool state)
    {
        LuaInterface.Debugger.Log("复活计费点回调:" + goodsID + "_" + state);
        if (state)
        {
            // This path also writes "firstDeath" to local storage. Later relive presses then see a
            // non-empty value and request the ReviveGift pay point instead.
            if (goodsID == 31)
            {
                firstDeath.SaveValue = "firstDeath";
                firstDeath.Save();
                BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(false);
                this.gameObject.SetActive(false);
                callBack(FirstFailType.Revive, null);
            }
            else if (goodsID == 32)
            {
                BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(false);
                callBack(FirstFailType.Revive, null);
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            timeElapse.Begin(stopTime, lblElapse, OnTimerOver, false, true);
        }
    }

    void InitComp()
    {
        lblNum = UIHelper.SubComponentGet<UILabel>(transform, "btns/relive/num");
        lblElapse = UIHelper.SubComponentGet<UILabel>(transform, "table/time");
        btnRelive = UIHelper.SubComponentGet<UIButton>(transform, "btns/relive");
            

        UIHelper.AddClickCallback(transform, "btns/exit", OnClickExit);
        UIHelper.AddClickCallbackSelf(btnRelive.transform, OnClickRelive);
    }

    void OnClickExit(GameObject go)
    {
            timeElapse.End();
            gameObject.SetActive(false);
            if (callBack != null)
            {
                callBack(FirstFailType.Exit, null);
            }
    }

    void OnClickRelive(GameObject go)
    {
        stopTime = timeElapse.GetLeftTime();
        timeElapse.End();
        // A null or empty stored value means the marker has never been saved.
        if (string.IsNullOrEmpty((string)firstDeath.SaveValue))
        {
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.FirstRevive), SdkSys.GetSDKPosition(SdkSys.SDKPosition.fight), LevelPatternMgr.Instance.GetNormalLevelID());
        }
        else
        {
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.ReviveGift), SdkSys.GetSDKPosition(SdkSys.SDKPosition.fight), LevelPatternMgr.Instance.GetNormalLevelID());
        }
    }
    /// <summary>
    /// Routes to OnClickExit with a null sender, so the callback receives Exit as if the player
    /// declined.
    /// </summary>
    void OnTimerOver()
    {
        timeElapse.End();
        OnClickExit(null);
    }
    void OnDestroy()
    {
        base.OnDestroy();
    }

    void OnPushClose()
    {
        timeElapse.Begin(stopTime, lblElapse, OnTimerOver, false, true);
    }
}
