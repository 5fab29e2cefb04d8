/*
 * Drives the level-failure panel. Show toggles the panel's GameObject and plays the failure sound
 * only when showing. Awake wires four button paths to handlers. Exit records a chapter-state
 * statistic and goes to the home scene. Again reloads the current level. The two reward buttons
 * jump to weapon scenes.
 */
using UnityEngine;

/// <summary>
/// 闯关失败挂载的面板
/// </summary>
public class ClearanceFail : MonoBehaviour
{
    public void Show(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
        {
            SoundMgr.Instance.PlayClip("level_fail");
        }
    }

    void InitComp()
    {
        UIHelper.AddClickCallback(transform, "btns/exit", OnClickExit);
        UIHelper.AddClickCallback(transform, "btns/again", OnClickAgain);

        UIHelper.AddClickCallback(transform, "reward/getweapon/bg", OnGetWeapon);
        UIHelper.AddClickCallback(transform, "reward/weaponupdate/bg", OnWeaponUpdate);
    }

    void OnClickExit(GameObject go)
    {
        DataStatistics.StatisticsChapterState(ChapterState.FailureExit, LevelSys.Instance.GetCurLevelID());
        HallSys.Instance.GotoScene(FormScene.Index.HomeScene);
    }
    void OnWeaponUpdate(GameObject go)
    {
        HallSys.Instance.GotoScene(FormScene.Index.WeaponUpdateScene);
    }
    void OnGetWeapon(GameObject go)
    {
        HallSys.Instance.GotoScene(FormScene.Index.GetWeaponScene);
    }

    void OnClickAgain(GameObject go)
    {
        // Retry logs two chapter states for the same level id: the failure-retry event, then a
        // fresh Enter. It then stamps DataStatistics.recordTime with Time.time before reloading,
        // so the recorded time is taken at the moment of the restart.
        DataStatistics.StatisticsChapterState(ChapterState.EnterFailureAgain, LevelSys.Instance.GetCurLevelID());
        DataStatistics.StatisticsChapterState(ChapterState.Enter, LevelSys.Instance.GetCurLevelID());
        DataStatistics.recordTime = Time.time;
        int curLevelId = LevelSys.Instance.GetCurLevelID();
        LevelSys.Instance.GotoScene(curLevelId);
    }

    void Awake()
    {
        InitComp();
    }
}
