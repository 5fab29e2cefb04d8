/*
 * Bridges the game and its Android host activity through JNI. The constructor takes
 * UnityPlayer.currentActivity, loads launch parameters into static fields by key, fills fixed
 * publication strings and then sets up TalkingDataMgr and BuglyAgent. RequestPay, RequestPop and
 * RequestPush pause the game and call Java methods on the activity, as RequestSdkData does without
 * pausing. Answers come back as '|'-separated strings to CallBack, which dispatches on the first
 * field. recordTime throttles pay and pop requests, while curShowType and curShowPointID carry a
 * request's context to its push or pop callback.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LuaInterface;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// 用Android平台引用的SDK
/// </summary>
public class SdkSys
{
    #region 参数变量

    /// <summary>
    /// 渠道ID
    /// </summary>
    public static string ChannelID;

    /// <summary>
    /// 游戏ID
    /// </summary>
    public static string GameID;

    /// <summary>
    /// 游戏版本
    /// </summary>
    public static string GameVersion;

    /// <summary>
    /// 玩家ID
    /// </summary>
    public static string UserID;

    /// <summary>
    /// TD统计ID
    /// </summary>
    public static string TalkingDataAppID;

    /// <summary>
    /// Bugly异常捕获ID
    /// </summary>
    public static string BuglyAppID;

    /// <summary>
    /// 渠道名字
    /// </summary>
    public static string ChannelName;

    /// <summary>
    /// MAC地址
    /// </summary>
    public static string MacAddress;

    /// <summary>
    /// 屏幕宽度
    /// </summary>
    public static string ScreenWidth;

    /// <summary>
    /// 屏幕高度
    /// </summary>
    public static string ScreenHeight;

    /// <summary>
    /// 移动信号
    /// </summary>
    public static string Operator;

    /// <summary>
    /// 版权所有人唯一标识
    /// </summary>
    public static string CopyrightOwner;

    /// <summary>
    /// 出版物国际标准连续编码
    /// </summary>
    public static string PublicationMark;

    /// <summary>
    /// 游戏著作权登记编号
    /// </summary>
    public static string RegistrationMark;

    /// <summary>
    /// 国家新闻出版署批准游戏的文件号
    /// </summary>
    public static string ApprovalMark;

    /// <summary>
    /// 出版服务单位
    /// </summary>
    public static string PublishingServiceUnit;

    /// <summary>
    /// 备案文号
    /// </summary>
    public static string RecordMark;
    #endregion
    #region 推送位置参数
    /// <summary>
    /// Values are explicit and are sent as their numbers through GetSDKPosition, so changing a
    /// value changes what Android receives.
    /// </summary>
    public enum SDKPosition
    {
        other = 0,
        successPush = 1,
        failPush = 2,
        enterPush = 3,
        shopPush = 4,
        endnessPush = 5,
        returnPush = 6,
        bounty1Push = 7,
        bounty2Push = 8,
        activityWindow = 9,
        mainWindow = 10,
        shopWindow = 11,
        guidePush = 12,
        noMoney = 13,
        bounty3Push = 14,
        equipmentWindow = 15,
        weaponWindow = 16,
        fight = 17,
        pvpShopWindow = 18,
        pvpPush = 19,
        pvpNoMoney = 20,
        pvpagainst_successPush = 21,
        pvpagainst_failPush = 22,
        roleWindow = 23,
        levelWindow = 24,
        readyWindow = 25,
        rolePush = 26,
        clearanceWindow = 27,
        bossPush = 28,
        leisuPush = 29,
        luandouPush = 30,
        compitivePush = 31,
        lotteryPush = 32
    }

    /// <summary>
    /// Set by RequestPop (pay) or RequestPush (show) and read when the push or pop callback reports
    /// a close.
    /// </summary>
    private enum ShowType
    {
        pay,
        show
    }
    #endregion

    #region 实例变量
    //TD统计的实例
    public TalkingDataMgr talkingDataMgr;

    /// <summary>
    /// Jni的Java类对象
    /// </summary>
    private AndroidJavaClass jvClass;

    /// <summary>
    /// 记录关闭游戏
    /// </summary>
    bool IsClickExit;

    /// <summary>
    /// 记录当前弹出或推送的计费点
    /// </summary>
    private string curShowPointID;

    /// <summary>
    /// 展示类型
    /// </summary>
    ShowType curShowType;

    /// <summary>
    /// 本次与上个显示推送和弹窗的时间间隔
    /// </summary>
    float recordTime = 0;

    /// <summary>
    /// Jni的Java对象
    /// </summary>
    private AndroidJavaObject jvObject;
    #endregion
    #region SDK功能
    /// <summary>
    /// 构造
    /// </summary>
    public SdkSys()
    {
        Instance = this;
        IsClickExit = false;

        jvClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The current activity is the target of every later Java call made by this class.
        jvObject = (AndroidJavaObject)jvClass.GetStatic<AndroidJavaObject>("currentActivity");
        //加载参数
        ChannelID = GetAndroidArgs("channelid");
        // Each value comes from the activity's androidArgs method; with no activity,
        // GetAndroidArgs returns an empty string.
        GameID = GetAndroidArgs("gameid");
        GameVersion = GetAndroidArgs("gameversion");
        UserID = GetAndroidArgs("userid");
        TalkingDataAppID = GetAndroidArgs("tga_appid");
        BuglyAppID = GetAndroidArgs("buglyappid");
        ChannelName = GetAndroidArgs("channelname");
        MacAddress = GetAndroidArgs("macaddress");
        ScreenWidth = GetAndroidArgs("screenwidth");
        ScreenHeight = GetAndroidArgs("screenheight");
		Operator = GetAndroidArgs("mno");
        //获得意志网证相关参数
        CopyrightOwner = "著作权人：示例公司甲";
        PublicationMark = "出版物号：ISBN 978-7-7979-3794-8";
        RegistrationMark = "登记号：2016SR342399";
        ApprovalMark = "批准文号：新广出审【2017】240号";
        PublishingServiceUnit = "出版服务单位：示例公司乙";
        RecordMark = "备案文号:文网游备字（2016）M-RPG7998号";

        // Must run after the arguments load, since TalkingDataMgr receives the TalkingDataAppID,
        // ChannelID and GameVersion read above.
        ThirdSdkInit();
    }
    public static SdkSys Instance
    {
        get;
        private set;
    }

    public static string BlockChannels = "1390&1200";

    /// <summary>
    ///适配第三方SDK项目
    /// </summary>
    void ThirdSdkInit()
    {
        //引用到了TD统计
        talkingDataMgr = new TalkingDataMgr(TalkingDataAppID, ChannelID, GameVersion);
        //Bugly：捕获异常
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// SdkSys is not a MonoBehaviour, so an owning script must call Update every frame for the back
    /// key to be seen.
    /// </summary>
    public void Update()
    {
        //不管任何游戏界面，按返回键直接弹出确认退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Preferences are saved before the Java exit dialog opens, so nothing pending is lost
            // if the process ends from there.
            ObscuredPrefs.Save();
            jvObject.Call("dialog_Exit");
        }
    }

    /// <summary>
    /// Both branches broadcast MSG_FOUCS_TIME with the focus flag and a current timestamp, so
    /// listeners must take a bool and a long.
    /// </summary>
    public void GameFocus(bool isFocus)
    {
        if (isFocus)
        {
            talkingDataMgr.Restart();
            Messenger.Broadcast<bool, long>("MSG_FOUCS_TIME", isFocus, UnGfx.GenerateTimeStamp(DateTime.Now));
        }
        else
        {
            //解决玩家保存装备数据后退出游戏立刻杀掉进程，数据没保存到，设置文件被清空从而数据消失
            ObscuredPrefs.Save();
            Debugger.Log("lost screen");
            talkingDataMgr.Pause();
            Messenger.Broadcast<bool, long>("MSG_FOUCS_TIME", isFocus, UnGfx.GenerateTimeStamp(DateTime.Now));
        }
    }

    /// <summary>
    /// 退出游戏的时候释放SDK数据
    /// </summary>
    public void Dispose()
    {
        talkingDataMgr.Quit();
    }
    #endregion

    #region 作用于SDK的方法
    /// <summary>
    /// 获得Android那边共享的参数
    /// </summary>
    public string GetAndroidArgs(string typeName)
    {

        string info = string.Empty;
        if ((jvObject != null))
        {
            info = jvObject.Call<string>("androidArgs", typeName);
        }
        return info;
    }

    /// <summary>
    /// Android回调调用Unity方法
    /// </summary>
    public void CallBack(string result)
    {
        // Messages are '|'-separated with the handler name first; pay needs six fields, as in
        // pay|pointID|result|price|payMethod|returnCode, and a shorter message throws on the
        // missing index. Unknown names are ignored.
        string[] arr = result.Split('|');
        string sdkName = arr[0];
        switch (sdkName)
        {
            case "pay":
                ReceivePay(arr[1], arr[2], arr[3], arr[4], arr[5]);
                break;
            case "dialog_Exit":
                ComeBackGame(arr[1]);
                break;
            case "ui_push":
                // ui_push gets the whole string and splits it again.
                ReceivePushAndPop(result);
                break;
            case "paytime":
                DataStatistics.StatisticsPayTime(arr[1], arr[2], arr[3]);
                break;
            case "sdkDataCallBack":
                Debugger.Log("sdkdata callback:" + ConstStringTable.GetNumIntern(2));
                // auto_click is counted only when the second field equals
                // ConstStringTable.GetNumIntern(2).
                if (arr[1].Equals(ConstStringTable.GetNumIntern(2)))
                {
                    DataStatistics.StatisticsJieKou("auto_click");
                }
                break;
        }
    }

    /// <summary>
    ///  弹出退出界面时需回到游戏
    /// </summary>
    /// <param name="resumeGame"></param>
    public void ComeBackGame(string resumeGame)
    {
        if (resumeGame.Equals("1"))
        {
        }
    }

    /// <summary>
    /// 玩家请求购买
    /// </summary>
    public void RequestPay(string pointID, string position, string level, int type)
    {
        // Pay requests within 3 seconds of the last pay or pop request are dropped silently: with
        // recordTime 10.0 a call at 12.5 is ignored and one at 13.0 proceeds. Since recordTime
        // starts at 0, requests in the first 3 seconds after startup are dropped too.
        if (Time.realtimeSinceStartup - recordTime >= 3)
        {
            recordTime = Time.realtimeSinceStartup;
            //测试版本不实现支付，本地模拟支付成功，不唤起sdk
            if (Debug.isDebugBuild)
            {
                // Debug builds answer locally: the string parses to ReceivePay(pointID, "1", "0",
                // "test", "0"), so the purchase reports success and records a price of 0.
                string response = "pay|" + pointID + "|1|0|test|0";
                CallBack(response);
                return;
            }

            PauseMgr.PauseGame();
            Debugger.Log("Sdk request pay:" + pointID);
            jvObject.Call("pay", pointID, position, level, type);
        }

    }

    /// <summary>
    /// 接收计费点的支付结果
    /// </summary>
    void ReceivePay(string pointID, string result, string price, string payMethod, string returnCode)
    {
        //发送计费统计事件
        ZennebexDataAnalyse.pay(pointID, price, result, returnCode, payMethod);

        Debugger.Log("Sdk request callBack:" + pointID + "---->result:" + result);

        // Only the result "1" counts as success; any other value reports a failed purchase.
        BuyMgr.Instance.BuyCallBack(pointID, result.Equals("1"));

        float rmb = 0;
        // An unparsable price leaves rmb at 0, which is the value recorded.
        float.TryParse(price, out rmb);
        CurrencyMgr.Instance.RecordRMB(rmb);
    }

    /// <summary>
    /// 请求游戏推送
    /// </summary>
    public void RequestPush(string where,string level)
    {
        // Push requests are not throttled and do not update recordTime.
        curShowType = ShowType.show;
        //传给Android屏蔽的计费点ID，由游戏对数据服务器的配置决定
        string cannotBuyPoints = BuyMgr.Instance.GetCannotBuyPayPoints();

        PauseMgr.PauseGame();
        Debugger.Log(where+"_"+cannotBuyPoints);
        jvObject.Call("zennebexPU", where, level, cannotBuyPoints);
    }

    /// <summary>
    /// 请求游戏弹窗
    /// </summary>
    public void RequestPop(string pointID, string position, string level, int type = 0)
    {
        // curShowType becomes pay even when the throttle below drops the request.
        curShowType = ShowType.pay;
        if (Time.realtimeSinceStartup - recordTime >= 3)
        {
            recordTime = Time.realtimeSinceStartup;
            //测试版本不实现支付，本地模拟支付成功，不唤起sdk
            if (Debug.isDebugBuild)
            {
                string response = "pay|" + pointID + "|1|0|test|0";
                CallBack(response);
                return;
            }

            // Kept only for a real SDK pop, so the close callback can report which point was
            // cancelled.
            curShowPointID = pointID;

            Debugger.Log("Sdk request pop:" + pointID);            
            PauseMgr.PauseGame();
            jvObject.Call("zennebexShow", pointID, position, level, type);
        }

    }

    /// <summary>
    /// 接收推送与弹窗的返回
    /// </summary>
    void ReceivePushAndPop(string result)
    {
        Debugger.Log("推送和弹窗回调事件------>" + result);
        // Messages look like ui_push|code|detail; code 2 is a close and code 3 a confirm, while
        // other codes only resume the game and clear curShowPointID.
        string[] arr = result.Split('|');

        string[] strs;
        // Every push or pop callback resumes the game, whatever its code.
        PauseMgr.ResumeGame();
        switch (arr[1])
        {
            case "2":
                // The detail must split on '_' into at least three parts.
                strs = arr[2].Split('_');
                //关闭了计费点弹窗
                if (curShowType == ShowType.pay)
                {
                    // Resetting recordTime lets the next pay or pop request through without the
                    // 3-second wait.
                    recordTime = 0;
                    //点击了关闭按钮
                    BuyMgr.Instance.BuyCallBack(curShowPointID, false);
                    Debugger.Log("关闭了计费点弹窗------>" + curShowPointID);
                    DataStatistics.StatistcsUI_Exchange(strs[0], true, strs[1] + "_" + strs[2]);
                }
                else if (curShowType == ShowType.show)
                {
                    recordTime = 0;
                    Debugger.Log("关闭了非计费点弹窗------>" + arr[2]);
                    DataStatistics.StatistcsUI_Exchange(strs[0], true, strs[1] + "_" + strs[2]);
                }
                break;
            case "3":
                SdkConfirm(result);
                break;
        }
        // Cleared after every callback so a later close cannot report a stale point ID.
        curShowPointID = null;
    }

    /// <summary>
    /// SDK弹窗请求游戏继续操作
    /// </summary>
    void SdkConfirm(string result)
    {
        string[] arr = result.Split('|');
        // Expects ui_push|3|kind|point_position_level_type; for example a pay detail P1_11_5_2
        // becomes RequestPay("P1", "11", "5", 2), while non-pay confirms need only three '_'
        // parts.
        string[] strs = arr[3].Split('_');
        // The statistic is recorded for every confirm before the branch on its kind.
        DataStatistics.StatistcsUI_Exchange(strs[0],false, strs[1] + "_" + strs[2]);
        int durtion;
        switch (arr[2])
        {
            case "pay":
                // recordTime is reset first so RequestPay is not throttled by the pop that led
                // here.
                recordTime = 0;
                Debugger.Log("<------- uipush_pay: ------>" + arr[3]);
                durtion = 0;
                // An unparsable type falls back to 0.
                int.TryParse(strs[3], out durtion);
                RequestPay(strs[0], strs[1], strs[2], durtion);
                Debugger.Log("<------- uipush_pay_finish: ------>" + arr[3]);
                break;
            case "show":
                Debugger.Log("<------- show what ------>");
                break;
        }
    }

    /// <summary>
    /// 请求SDK数据
    /// </summary>
    public void RequestSdkData()
    {
        //获取屏蔽的计费点
        string cannotBuyPoints = BuyMgr.Instance.GetCannotBuyPayPoints();
        //发送sdk请求，传递计费点
        jvObject.Call("sdkData", cannotBuyPoints);
        Debugger.Log("sdkdata call:" + cannotBuyPoints);
    }
    #endregion
    #region 不同渠道不同参数

    public static String GetSDKPosition(SdkSys.SDKPosition pos)
    {
        // For example SDKPosition.shopWindow becomes "11".
        return ((int)pos).ToString();
    }
    #endregion
}
