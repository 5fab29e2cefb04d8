/*
 * Runs a carrier-billed monthly card. It maps the SDK's operator code to a carrier channel and
 * picks that channel's goods ID, icon, button text, one-time and daily reward IDs and notice text.
 * It stores purchase and last-claim state for each channel and level pair. LoadUI must run first,
 * since it loads the storage model and builds m_curkey, which IsShowBuy, Receive and BuySuccessful
 * all read. Claim eligibility compares the stored claim time with a server time fetched through
 * GetServerTime, whose callback lets the screen redraw once that time arrives. One shared
 * instance, reached through Instance, holds all this state.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonthCardMag
{
	public enum ChannelLevel
	{
		ordinary1,
		intermediate2,
		senior3,
		supreme4
	}

	public enum Channel
	{
		Unicom,
		Mobile,
		Telecom,
		Null
	}

	private static MonthCardMag instance;

    /// <summary>
    /// Built lazily on the first GetChannel call that has a non-null operator, then kept for the
    /// rest of the process; it maps operator codes to switch indexes.
    /// </summary>
    private static Dictionary<string, int> operatorIndex;

    private StorageMonthCard m_storageModel;

    public ObscuredInt m_channelId = 0;

    /// <summary>
    /// Starts as Null and is rewritten by every GetChannel call.
    /// </summary>
    private MonthCardMag.Channel m_curChannel = MonthCardMag.Channel.Null;

    private MonthCardMag.ChannelLevel m_buylevel;

    public string m_iocName;

    public string m_btnCon;

    public GameGoodsID goodsid;

    public int OnceBagCon;

    public int DailyBagCon;

    public string remindCon;

    /// <summary>
    /// Storage key for the current channel and level, set in InitData.
    /// </summary>
    private string m_curkey;

    /// <summary>
    /// Server time from the last successful time response; it stays at DateTime's default value
    /// until one arrives.
    /// </summary>
    private DateTime m_curTime;

    private MonthCardMode m_MonthCardMode;

    /// <summary>
    /// Set by GetServerTime and run only after a successful response.
    /// </summary>
    private Action CallBack;

    public MonthCardMag()
    {
    }

    public static MonthCardMag Instance
    {
        get
        {
            if (MonthCardMag.instance == null)
            {
                MonthCardMag.instance = new MonthCardMag();
            }
            return MonthCardMag.instance;
        }
    }

    public void LoadUI(MonthCardMag.ChannelLevel channelLevel)
    {
        // The mode object is created once and reused, so its window can also be reused across
        // openings.
        if (this.m_MonthCardMode == null)
        {
            this.m_MonthCardMode = new MonthCardMode();
        }
        this.m_buylevel = channelLevel;
        // Reloaded on every open, before InitData, so the purchase and claim checks read current
        // storage.
        this.m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageMonthCard>(GoodsFactory.Types.TFire_MonthCard);
        this.InitData();
        this.m_MonthCardMode.Show();
    }

    private void InitData()
    {
        this.GetChannel();
        // The key joins the channel's number with the level's enum name, not its number: Mobile
        // (1) with senior3 gives "1senior3", so each channel and level pair has its own purchase
        // and claim record.
        this.m_curkey = string.Format("{0}{1}", (int)this.m_curChannel, this.m_buylevel);
        Reward item;
        switch (this.m_curChannel)
        {
            case MonthCardMag.Channel.Unicom:
                {
                    this.goodsid = GameGoodsID.MonthlyVIP;
                    this.m_iocName = "UI/Texture/xl_hl_ui_pre_11";
                    this.m_btnCon = "10元/月 购买";
                    this.OnceBagCon = 100089;
                    this.DailyBagCon = 100090;
                    this.remindCon = "1.本业务为沃商店沃玩+会员业务，如不退订，次月自动续订，自然月扣费。\n2.如需退订，可编辑短信TD至10600000000，或拨打客服电话400 - 000 - 0000进行退订\n3.沃玩+会员协议请详见付费页面";
                    break;
                }
            case MonthCardMag.Channel.Mobile:
                {
                    this.goodsid = GameGoodsID.MonthlyCMCCVIP;
                    this.m_iocName = "UI/Texture/xl_hl_ui_pre_12";
                    this.m_btnCon = "20元/月 购买";
                    this.OnceBagCon = 100094;
                    this.DailyBagCon = 100095;
                    this.remindCon = "此计费点为包月计费点，购买之后次月自动续费；\n如有任何问题请联系客服电话：4000000000";
                    // If the player already owns the gun derived from the one-time reward's id1
                    // (id1 divided by 1000, so 12003 gives gun 12), an alternate one-time reward
                    // and icon are used instead.
                    item = DataCenter.Instance.RewardDB[this.OnceBagCon];
                    if (GunMgr.Instance.HaveGun(item.id1 / 1000))
                    {
                        this.OnceBagCon = 100096;
                        this.m_iocName = "UI/Texture/xl_hl_ui_pre_13";
                    }
                    break;
                }
            case MonthCardMag.Channel.Telecom:
                {
                    this.goodsid = GameGoodsID.MonthlyCMCCVIP;
                    this.m_iocName = "UI/Texture/xl_hl_ui_pre_14";
                    this.m_btnCon = "20元/月 购买";
                    this.OnceBagCon = 100097;
                    this.DailyBagCon = 100098;
                    item = DataCenter.Instance.RewardDB[this.OnceBagCon];
                    if (GunMgr.Instance.HaveGun(item.id1 / 1000))
                    {
                        this.OnceBagCon = 100099;
                        this.m_iocName = "UI/Texture/xl_hl_ui_pre_15";
                    }
                    break;
                }
            // An unrecognised channel returns without touching the goods fields, so they keep the
            // values from an earlier call.
            default:
                {
                    return;
                }
        }
    }

    public MonthCardMag.Channel GetChannel()
    {
        // Operator code "1" maps to Mobile, "2" to Unicom and "3" to Telecom; a null or any other
        // code yields Null. The result is stored in m_curChannel and also returned.
        string operatorType = SdkSys.Operator;
        if (operatorType != null)
        {
            Dictionary<string, int> dictIndex;
            if ((MonthCardMag.operatorIndex == null))
            {
                dictIndex = new Dictionary<string, int>(3);
                dictIndex.Add("1", 0);
                dictIndex.Add("2", 1);
                dictIndex.Add("3", 2);
                MonthCardMag.operatorIndex = dictIndex;
            }
            int num;
            if (MonthCardMag.operatorIndex.TryGetValue(operatorType, out num))
            {
                switch (num)
                {
                    case 0:
                        {
                            this.m_curChannel = MonthCardMag.Channel.Mobile;
                            return this.m_curChannel;
                        }
                    case 1:
                        {
                            this.m_curChannel = MonthCardMag.Channel.Unicom;
                            return this.m_curChannel;
                        }
                    case 2:
                        {
                            this.m_curChannel = MonthCardMag.Channel.Telecom;
                            return this.m_curChannel;
                        }
                }
            }
        }
        this.m_curChannel = MonthCardMag.Channel.Null;
        return this.m_curChannel;
    }

    public bool IsShowBuy()
    {
        // True while no purchase is recorded for m_curkey, so LoadUI must already have set the
        // storage model and the key.
        return !this.m_storageModel.IsBuy(this.m_curkey);
    }

    public List<GoodsFactory.GoodsStandard> GetAwardInfo()
    {
        // Converts the daily reward row (DailyBagCon) into goods entries.
        Reward reward = DataCenter.Instance.RewardDB[this.GetAwardId()];
        return GoodsFactory.RewardConvertGoodsList(reward);
    }

    public bool IsReceive()
    {
        // Loads storage on demand, so this check also works before LoadUI has set the model.
        if (m_storageModel == null)
        {
            m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageMonthCard>(GoodsFactory.Types.TFire_MonthCard);
        }
        DateTime receiveTime = this.m_storageModel.GetUpReceive(this.m_curkey);
        // Claimable once UnGfx.DateDiffDay reports at least one day between the server time and
        // the stored claim time; a record with no claim holds the default stored time.
        if (UnGfx.DateDiffDay(this.m_curTime, receiveTime) >= 1)
        {
            return true;
        }
        return false;
    }

    public void Receive()
    {
        // Grants the daily goods, then records the server time as the claim time and broadcasts so
        // listeners refresh.
        GoodsFactory.AddGoods(this.GetAwardInfo());
        this.m_storageModel.Receive(this.m_curkey, this.m_curTime);
        Messenger.Broadcast("MSG_DATA_UPDATE");
    }

    public int GetOnceAwardId()
    {
        return this.OnceBagCon;
    }

    public int GetAwardId()
    {
        return this.DailyBagCon;
    }

    public string GetMainIco()
    {
        return this.m_iocName;
    }

    public GameGoodsID GetGoodsID()
    {
        return this.goodsid;
    }

    public void BuySuccessful()
    {
        // Only marks the current key as bought; the one-time reward is granted by the caller in
        // MonthCardMode.OnBuyCallBack.
        this.m_storageModel.Buy(this.m_curkey);
        Messenger.Broadcast("MSG_DATA_UPDATE");
    }

    public bool IsShow(MonthCardMag.Channel type)
    {
        // Refreshes the channel first. Mobile is hidden whenever operate-center switch 82 is off;
        // otherwise the card shows only for the channel passed in.
        this.GetChannel();
        if (this.m_curChannel == MonthCardMag.Channel.Mobile && !OperateCenter.Instance.GetChargingPointSwitch(82))
        {
            return false;
        }
        if (type == this.m_curChannel)
        {
            return true;
        }
        return false;
    }

    public void GetServerTime(Action _CallBack)
    {
        // The callback is stored before sending, so a later call replaces one that is still
        // pending.
        this.CallBack = _CallBack;
        HttpHelper.HH.SendMsg(rallario.CSCmdType.GET_SERVER_TIME_REQ, new rallario.GetServerTimeReq(), new HttpHelper.HandlerDelegate(this.OnGetSeverTime), false, 5f);
    }

    public void OnGetSeverTime(Message msg)
    {
        // A null message, a null body or a non-zero RetCode leaves m_curTime unchanged and skips
        // the callback.
        if (msg != null)
        {
            rallario.GetServerTimeRes body = msg.Body<rallario.GetServerTimeRes>();
            if (body != null && body.RetCode == 0)
            {
                // The server's timestamp becomes the time used by IsReceive and Receive.
                this.m_curTime = UnGfx.ConvertIntDateTime(body.cur_timestamp_ins);
                if (this.CallBack != null)
                {
                    this.CallBack();
                }
            }
        }
    }
}
