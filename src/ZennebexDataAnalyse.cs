/*
 * Forwards analytics calls to an Android Java singleton through Unity's AndroidJavaObject bridge.
 * init passes the current Unity activity along with the app settings. custom skips a null eventId
 * and converts its dictionary into a java.util.HashMap, sending null for a null dictionary. pay
 * forwards its five strings unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZennebexDataAnalyse {

	private static string JAVA_CLASS = "com.zennebex.sdk.dataAnalyse.EventData";
	private static string UNTIFY_CLASS = "com.unity3d.player.UnityPlayer";
	
	/// <summary>
	/// Static initializers run in textual order, so the class-name strings must stay above these
	/// objects, which are created on first use of the type.
	/// </summary>
	private static AndroidJavaObject dcZennebexDataAnalyse = new AndroidJavaObject(JAVA_CLASS);
	private static AndroidJavaObject jo = dcZennebexDataAnalyse.CallStatic<AndroidJavaObject>("getInstance");
	private static AndroidJavaClass unityClass = new AndroidJavaClass(UNTIFY_CLASS);
	
	public static void init(string appid, string channel, string gameVer, string verFlag, string uid, string address)
	{
		AndroidJavaObject activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("init",activity, appid, channel, gameVer, verFlag, uid, address);
	}
	
	public static void custom(string eventId, Dictionary<string, string> dictionary)
	{
		if(eventId == null) return;
		AndroidJavaObject map = dicToMap(dictionary);
		jo.Call("custom",eventId,map);
	}
	
	public static void pay(string pointid, string price, string result, string returnCode, string payMethod)
	{
		jo.Call("pay",pointid, price, result, returnCode, payMethod);
	}
	
    public static AndroidJavaObject dicToMap(Dictionary<string, string> dictionary)
    {
        if(dictionary == null) return null;
        AndroidJavaObject result = new AndroidJavaObject("java.util.HashMap");
        foreach (KeyValuePair<string, string> kv in dictionary)
        {
            result.Call<string>("put", kv.Key, kv.Value);
        }
        return result;
    }
}
