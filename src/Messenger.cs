using System;
using System.Collections.Generic;

/// <summary>
/// 全局消息。以事件名为键，监听者按 0 到 3 个参数的 Callback 注册，广播时只调用签名相符的监听者。
/// RemoveListener 的签名必须和 AddListener 一致，否则移除不到。
/// </summary>
public static class Messenger
{
    /// <summary>
    /// Each event holds one combined delegate. An entry that removal leaves null stays here until
    /// Update purges it.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    private static List<string> emptyEvents = new List<string>();

    #region AddListener
    public static void AddListener(string eventType, Callback handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        OnListenerAdding(eventType, handler);
    }
    #endregion

    #region RemoveListener
    public static void RemoveListener(string eventType, Callback handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        OnListenerRemoving(eventType, handler);
    }
    #endregion

    #region Broadcast
    public static void Broadcast(string eventType)
    {
        // The as cast yields null when the signatures differ, so that broadcast silently reaches
        // nobody.
        Callback callback = GetListener(eventType) as Callback;
        if (callback != null)
        {
            callback();
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = GetListener(eventType) as Callback<T>;
        if (callback != null)
        {
            callback(arg1);
        }
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = GetListener(eventType) as Callback<T, U>;
        if (callback != null)
        {
            callback(arg1, arg2);
        }
    }

    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> callback = GetListener(eventType) as Callback<T, U, V>;
        if (callback != null)
        {
            callback(arg1, arg2, arg3);
        }
    }
    #endregion

    /// <summary>
    /// 每帧由 Client 调用，清掉已经没有监听者的事件。
    /// </summary>
    public static void Update()
    {
        // Keys are collected first because removing from a Dictionary inside foreach throws.
        foreach (KeyValuePair<string, Delegate> pair in eventTable)
        {
            if (pair.Value == null)
            {
                emptyEvents.Add(pair.Key);
            }
        }
        for (int i = 0; i < emptyEvents.Count; i++)
        {
            eventTable.Remove(emptyEvents[i]);
        }
        // emptyEvents is reused every frame, so it must be empty when Update returns.
        emptyEvents.Clear();
    }

    private static Delegate GetListener(string eventType)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        return d;
    }

    /// <summary>
    /// 同一事件只能用一种签名，签名不同时 Delegate.Combine 抛出异常。
    /// </summary>
    private static void OnListenerAdding(string eventType, Delegate handler)
    {
        // Combining with a null current value returns handler alone. Adding the same handler twice
        // makes it run twice.
        eventTable[eventType] = Delegate.Combine(GetListener(eventType), handler);
    }

    private static void OnListenerRemoving(string eventType, Delegate handler)
    {
        Delegate d = GetListener(eventType);
        // A mismatched signature is ignored rather than throwing. Remove takes out one occurrence,
        // the last one added.
        if (d != null && d.GetType() == handler.GetType())
        {
            // Removing the last handler stores null here instead of deleting the key.
            eventTable[eventType] = Delegate.Remove(d, handler);
        }
    }
}
