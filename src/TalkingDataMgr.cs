/*
 * Wraps an analytics session. The constructor starts it with the app and channel ids, registers
 * the device's unique identifier as the account and sets the game version as its server. isLoad
 * records whether a session is open, so Restart starts one only after Pause has ended it. Quit
 * ends the session without clearing the flag.
 */
using UnityEngine;
using LuaInterface;
using System.Runtime.InteropServices;

public class TalkingDataMgr
{
    public TDGAAccount account;
    public bool isLoad;

    private string m_appid;
    private string m_channelid;
    private string m_gameVersion;

    public TalkingDataMgr() { }

    public TalkingDataMgr(string appid, string channelid, string gameVersion)
    {
        isLoad = true;
        m_appid = appid;
        m_channelid = channelid;
        m_gameVersion = gameVersion;

        TalkingDataGA.OnStart(appid, channelid);
        account = TDGAAccount.SetAccount(SystemInfo.deviceUniqueIdentifier);
        account.SetGameServer(gameVersion);

        Debugger.Log("tga_init APPID:" + appid + "_" + channelid + "_" + gameVersion);
    }

    public void Restart()
    {
        if (isLoad) return;
        isLoad = true;
        Debugger.Log("tga_restart");
        TalkingDataGA.OnStart(m_appid, m_channelid);
    }

    public void Pause()
    {
        isLoad = false;
        Debugger.Log("tga_pause");
        TalkingDataGA.OnEnd();
    }

    public void Quit()
    {
        TalkingDataGA.OnEnd();
    }
}
