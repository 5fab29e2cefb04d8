using System.Collections.Generic;

/// <summary>
/// 调试控制台，保存最近的日志。Logger 可能在任何线程 Print，
/// 新行先进入待处理队列，Client 每帧 Update 时在主线程并入历史。
/// </summary>
public class ConsoleMgr
{
    /// <summary>
    /// Beyond 200 lines the oldest is dropped.
    /// </summary>
    private const int MaxLines = 200;

    private Queue<string> pending = new Queue<string>();
    private Queue<string> history = new Queue<string>();

    public void Print(string line)
    {
        lock (pending)
        {
            pending.Enqueue(line);
        }
    }

    public void Update()
    {
        // Drained under the lock, so a Print from another thread waits instead of touching the
        // queue mid-drain.
        lock (pending)
        {
            while (pending.Count > 0)
            {
                history.Enqueue(pending.Dequeue());
                if (history.Count > MaxLines)
                {
                    history.Dequeue();
                }
            }
        }
    }

    public void Destroy()
    {
        lock (pending)
        {
            pending.Clear();
        }
        // History is only touched from Update and here, so it is cleared outside the lock.
        history.Clear();
    }
}
