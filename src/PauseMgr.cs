/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1 and mirroring that in IsPause.
 */
using UnityEngine;

/// <summary>
/// 暂停管理类
/// </summary>
public class PauseMgr {
    public static bool IsPause = false;

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public static void PauseGame() {
        // Pausing is skipped if time is already stopped or the level is inactive.
        if (Mathf.Approximately(Time.timeScale, 0.0f)) return;
        if (LevelSys.Instance.IsActive() == false) return;

        Time.timeScale = 0;
        IsPause = true;
    }

    /// <summary>
    /// 恢复游戏
    /// </summary>
    public static void ResumeGame() {
        if (Mathf.Approximately(Time.timeScale, 1.0f)) return;

        Time.timeScale = 1;
        IsPause = false;
    }
}
