using UnityEngine;

/// <summary>
/// 接收引擎日志并转给控制台 cmd。Client 在 Awake 里 Start，退出时 Dispose。
/// </summary>
public class Logger
{
    public ConsoleMgr cmd;

    /// <summary>
    /// Each call adds another subscription, so calling Start twice prints every log twice until
    /// Dispose runs twice.
    /// </summary>
    public void Start()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        // Messages that arrive before cmd is set are dropped, not queued.
        ConsoleMgr console = cmd;
        if (console == null)
        {
            return;
        }
        console.Print(string.Format("[{0}] {1}", type, condition));
        if (type == LogType.Error || type == LogType.Exception)
        {
            console.Print(stackTrace);
        }
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }
}
