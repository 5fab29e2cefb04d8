// Stand-ins for the analytics and crash SDKs (TalkingData's TalkingDataGA and TDGAAccount,
// Bugly's BuglyAgent): there is no SDK on this machine, so each call is logged.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId) { Debug.Log("TalkingDataGA.OnStart " + appId + " " + channelId); }
    public static void OnEnd() { Debug.Log("TalkingDataGA.OnEnd"); }
}

public class TDGAAccount
{
    readonly string accountId;
    TDGAAccount(string accountId) { this.accountId = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TDGAAccount.SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetGameServer(string gameServer) { Debug.Log("TDGAAccount.SetGameServer " + accountId + " " + gameServer); }
}

public static class BuglyAgent
{
    public static void EnableExceptionHandler() { Debug.Log("BuglyAgent.EnableExceptionHandler"); }
}
