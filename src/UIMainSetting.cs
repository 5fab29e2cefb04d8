/*
 * Runs the settings panel: Awake finds its child objects, wires the help, redeem-code and close
 * buttons, builds the about text, and binds the music and sound switches to stored CVars. The
 * about and redeem-code sub-panels swap visibility with the main settings panel, so only one of
 * them shows at a time. Redeeming a code first checks a local ObscuredPrefs flag. It then sends a
 * GET request carrying a URL-escaped JSON query. On success it grants each award, marks the code
 * as used on this device, broadcasts MSG_DATA_UPDATE and sends a second report request built from
 * the same input.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Net;
using BestHTTP;
using BestHTTP.JSON;

public class UIMainSetting : UIBase
{
    UIButton close;

    GameObject systemSet;//设置界面
    GameObject abountMe;//关于界面
    GameObject btnHelpClose;//关闭按钮
    GameObject btnHelp;//帮助按钮
    GameObject qqinfo;
    UILabel lblAbountMe;//信息
    /// <summary>
    /// Holds the about text, built once in InitComp and copied into lblAbountMe each time
    /// ShowAboutMe runs.
    /// </summary>
    StringBuilder builder;

    GameObject cdkey;
    GameObject btnCdkey;
    GameObject btnCdkeyClose;
    public GameObject btnCdkeyYes;
    public UIInput iptCdkey;
    public UILabel lblDecive;
    public UILabel lblUrl;

    UISwitch switchMusic;
    UISwitch switchSound;

    /// <summary>
    /// Both CVars come from GetSafeCvar with a default of true; the switch handlers write the
    /// user's choice back into them.
    /// </summary>
    private CVar enableMusic;
    private CVar enableSound;

    /// <summary>
    /// Called once from Awake. Every child path must exist in the prefab, because Transform.Find
    /// returns null and the chained GetComponent or .gameObject would then throw.
    /// </summary>
    void InitComp()
    {
        lblDecive = this.transform.Find("main_setting/lblDecive").GetComponent<UILabel>();
        close = (UIButton)UIHelper.SubComponentGet(transform, "main_setting/btn_close", typeof(UIButton).ToString() );

        UIHelper.AddClickCallbackSelf(close.gameObject.transform, OnClickClose);
		
		btnHelp = transform.Find("main_setting/btn_HELP").gameObject;
        btnCdkey = transform.Find("main_setting/btn_CDKEY").gameObject;
        systemSet = transform.Find("main_setting").gameObject;
        abountMe = transform.Find("AbountMe").gameObject;
        qqinfo = transform.Find("main_setting/QQ").gameObject;
		lblAbountMe = transform.Find("AbountMe/lblAbountMe").GetComponent<UILabel>();
        btnHelpClose = transform.Find("AbountMe/btn_close").gameObject;
        cdkey = transform.Find("Cdkey").gameObject;
        btnCdkeyClose = transform.Find("Cdkey/btn_close").gameObject;
        btnCdkeyYes = transform.Find("Cdkey/btnYes").gameObject;
        iptCdkey = transform.Find("Cdkey/Input").GetComponent<UIInput>();
        lblUrl = transform.Find("AbountMe/lblUrl").GetComponent<UILabel>();
        // The URL label starts hidden, and nothing in this class shows it again.
        lblUrl.gameObject.SetActive(false);
        
        UIEventListener.Get(btnHelp).onClick = ShowAboutMe;
        UIEventListener.Get(btnHelpClose).onClick = HideAboutMe;

        UIEventListener.Get(btnCdkey).onClick = ShowCdkey;
        UIEventListener.Get(btnCdkeyClose).onClick = HideCdkey;
        UIEventListener.Get(btnCdkeyYes).onClick = GetCdkeyReward;

        // Both sub-panels start hidden, so the panel opens on the main settings view.
        abountMe.SetActive(false);
        cdkey.SetActive(false);

        builder = new StringBuilder();
        builder.Append("火力前线\n");
        builder.Append("版本号：");
        builder.Append(SdkSys.GameVersion);
        builder.Append("\n");
        builder.Append("渠道：");
        builder.Append(SdkSys.ChannelName);
        builder.Append("\n");
        builder.Append("开发商：示例网络技术有限公司\n");
        // BlockChannels is split on '&'. If ChannelID equals any piece, the QQ and email lines are
        // left out of the about text and the QQ object is hidden. For example, "a&b" with
        // ChannelID "b" gives isShow false.
        string blockChannel = SdkSys.BlockChannels;
        string[] strs = blockChannel.Split('&');
        bool isShow = true;
        for (int i = 0; i < strs.Length; i++)
        {
            if (SdkSys.ChannelID == strs[i])
            {
                isShow = false;
            }
        }
        if (isShow)
        {
            builder.Append("客服QQ：123456789\n");
            builder.Append("客服邮箱：123456789@service.example\n");
            qqinfo.SetActive(true);
        }
        else
        {
            qqinfo.SetActive(false);
        }
        // The phone line is appended for every channel, after the optional QQ and email lines.
        builder.Append("客服电话：4000000000\n");
        lblDecive.text = "设备ID：" + SdkSys.UserID;

        switchMusic = transform.Find("main_setting/switch1").GetComponent<UISwitch>();
        switchSound = transform.Find("main_setting/switch2").GetComponent<UISwitch>();
        enableMusic = CVar.GetSafeCvar("EnableMusic", true);
        enableSound = CVar.GetSafeCvar("EnableSound", true);

        // Each switch receives its stored value together with the handler that updates the
        // matching CVar.
        switchMusic.SetState(enableMusic.Boolean, OnSwitchMusic);
        switchSound.SetState(enableSound.Boolean, OnSwitchSound);
    }

    /// <summary>
    /// Only stores the flag; sounds already playing are not stopped here.
    /// </summary>
    void OnSwitchSound(bool isBool)
    {
        enableSound.Boolean = isBool;
    }

    /// <summary>
    /// Turning music on restarts the background track with its loop flag true; turning it off calls
    /// SoundMgr.Stop.
    /// </summary>
    void OnSwitchMusic(bool isBool)
    {
        enableMusic.Boolean = isBool;
        if (enableMusic.Boolean == true)
        {
            SoundMgr.Instance.Play("Audio/Music/BG_out_music", true);
        }
        else
        {
            SoundMgr.Instance.Stop();
        }
    }

    /// <summary>
    /// Re-reads the input with spaces removed and puts it into a JSON object together with device,
    /// game, channel, version and lower-cased platform values, each escaped by EscapeJsonString. It
    /// then percent-encodes the whole JSON with Uri.EscapeDataString and prefixes "?key=". For
    /// example, input "AB 12" becomes cdkey "AB12", so the query starts
    /// "?key=%7B%22cdkey%22%3A%22AB12%22". It is called for both the claim and the report requests.
    /// </summary>
    string CompoundCdKey()
    {
        string cdkey = this.iptCdkey.value.Replace(" ", string.Empty);
		
		StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("?key=");
        // The doubled braces in the format string produce the literal outer braces of the JSON
        // object.
        string json = string.Format("{{\"cdkey\":\"{0}\",\"imei\":\"{1}\",\"gameid\":\"{2}\",\"channel\":\"{3}\",\"version\":\"{4}\",\"platform\":\"{5}\"}}", EscapeJsonString(cdkey), EscapeJsonString(Convert.ToString(SdkSys.UserID)), EscapeJsonString(Convert.ToString(SdkSys.GameID)), EscapeJsonString(Convert.ToString(SdkSys.ChannelID)), EscapeJsonString(Convert.ToString(SdkSys.GameVersion)), EscapeJsonString(Application.platform.ToString().ToLower()));
        strBuilder.Append(Uri.EscapeDataString(json));
	
		return strBuilder.ToString();
    }

    private static string EscapeJsonString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ')
                    {
                        sb.AppendFormat("\\u{0:x4}", (int)c);
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// An input that is empty after removing spaces only shows a prompt. A nonzero ObscuredPrefs
    /// value under the code means OnGetCdkeyReward already stored 1 for it on this device, so no
    /// request is sent.
    /// </summary>
    void GetCdkeyReward(GameObject go)
    {
        string cdkey = this.iptCdkey.value.Replace(" ", string.Empty);
        
        if (!string.IsNullOrEmpty(cdkey))
        {   
            if (ObscuredPrefs.GetInt(cdkey) == 0)
            {
                HttpHelper.HH.SendGetMsg(CompoundCdKey(), OnGetCdkeyReward, true, HttpConfig.CdKey_Get_URL);
            }
            else
            {
                TipMgr.Instance.setTipInfo("兑换码无效");
            }
            
        }
        else
        {
            TipMgr.Instance.setTipInfo("请输入兑换码");
        }
    }
    /// <summary>
    /// The claim response handler. A failed HTTP response only closes UIBlocking, with no tip. A
    /// body that does not decode to a dictionary, or has no "errno", shows the "enter a correct
    /// code" tip. Any errno other than "0" shows the server's errmsg. Every branch closes
    /// UIBlocking.
    /// </summary>
    void OnGetCdkeyReward(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (!response.IsSuccess)
        {
            UIBlocking.Instance.Close();
            return;
        }

        Dictionary<string, object> data = Json.Decode(response.DataAsText) as Dictionary<string, object>;

        if (data != null && data.ContainsKey("errno"))
        {
            if (data["errno"].ToString().Equals("0") == false)
            {
                UIBlocking.Instance.Close();

                TipMgr.Instance.setTipInfo(data["errmsg"].ToString());
            }
            else
            {
                // The award list is optional. Each entry must carry "type", "item" and "num" as
                // integer strings, or int.Parse throws part-way through granting.
                if (data.ContainsKey("award"))
                {
                    List<object> awardData = data["award"] as List<object>;

                    //item(道具)，type(类型)，playerId(玩家)，num(数量)
                    GoodsFactory.GoodsStandard[] goods = new GoodsFactory.GoodsStandard[awardData.Count];

                    for (int i = 0; i < awardData.Count; i++)
                    {
                        Dictionary<string, object> result = awardData[i] as Dictionary<string, object>;

                        goods[i] = new GoodsFactory.GoodsStandard();
                        goods[i].GoodsType = (GoodsFactory.Types)int.Parse(result["type"].ToString());
                        goods[i].GoodsID = int.Parse(result["item"].ToString());
                        goods[i].Number = int.Parse(result["num"].ToString());

                        // Goods are added one at a time inside the loop; statistics receive the
                        // whole array afterwards.
                        GoodsFactory.AddGoods(goods[i]);
                    }

                    DataStatistics.StatisticsCdkey(goods);
                }

                // The key is the input text with spaces removed, the same form GetCdkeyReward
                // checks, so a later attempt with this code is refused locally.
                ObscuredPrefs.SetInt(iptCdkey.value.Replace(" ", string.Empty), 1);

                // Listeners such as UIShopMgr.OnDataUpdate refresh their displayed data on this
                // message.
                Messenger.Broadcast("MSG_DATA_UPDATE");

                TipMgr.Instance.setTipInfo("兑换成功");

                //发送已兑换奖励消息
                HttpHelper.HH.SendGetMsg(CompoundCdKey(), null, false, HttpConfig.CdKey_Report_URL);

                UIBlocking.Instance.Close();
            }            
        }
        else
        {
            TipMgr.Instance.setTipInfo("请输入正确的兑换码");

            UIBlocking.Instance.Close();
        }
    }

    /// <summary>
    /// This pair and the about pair below each show one sub-panel and hide the main settings panel,
    /// or reverse that.
    /// </summary>
    void HideCdkey(GameObject go)
    {
        cdkey.SetActive(false);
        systemSet.SetActive(true);
    }

    void ShowCdkey(GameObject go)
    {
        cdkey.SetActive(true);
        systemSet.SetActive(false);
    }

    void HideAboutMe(GameObject go)
    {
        abountMe.SetActive(false);
        systemSet.SetActive(true);
    }

    void  ShowAboutMe(GameObject go)
    {
        abountMe.SetActive(true);
        systemSet.SetActive(false);
        // Refreshed on every open from the text built in InitComp.
        lblAbountMe.text = builder.ToString();
    }

    //关閉
    void OnClickClose(GameObject go)
    {
        // Closing is left to MainSettingMgr; this panel does not deactivate itself.
        MainSettingMgr.Instance.Close();
    }
		
	/// <summary>
	/// base.Awake runs before InitComp, so UIBase setup is done before children are looked up.
	/// </summary>
	void Awake () 
	{
        base.Awake();
		InitComp ();
	}
}
