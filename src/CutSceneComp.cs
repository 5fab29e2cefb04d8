/*
 * Plays scripted cutscenes for the current level when a monster spawn group and flock finish.
 * Initialize loads the level's cutscene rows ordered by id. The trigger handler starts a coroutine
 * only when the first remaining row matches the finished group and flock. The coroutine then plays
 * each consecutive matching row, hiding the hero, enemies and battle UI meanwhile.
 * ProcCutsceneOver removes consumed rows from the front of the list, so the list acts as a queue
 * used in id order. A skip button, wired through OnUIReady, stops the coroutine and removes rows
 * up to the end of the current run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneComp : ModeCompBase
{
    private LevelAttr levelAttr;
    private List<CutSceneAttr> cutSceneAttr;
    private CutSceneAttr curAttr;
    private UISkip uiSkip;
    private Coroutine curCutsceneRoutine; //当前播放任务
    private int curLevelFlock; //当前触发的ID
    private int curLevelGroup;//当前触发的ID
    private GameObject curCutsceneGo; //当前播放的资源
    private string strBgrMisc;//背景音乐
    /// <summary>
    /// Once set, later triggers no longer check the saved record; they start a new run only while
    /// no cutscene object is alive.
    /// </summary>
    private bool bPlayCutScene; //本次进入关卡已开始播放
    public CutSceneComp()
	{
	}


    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_CUTSCENE;
        levelAttr = LevelSys.Instance.GetCurLevelAttr();

        string sql = string.Format("select * from {0} where levelId = {1} order by id", CutSceneAttr.tableName, levelAttr.id);
        cutSceneAttr = DataCenter.Instance.CutSceneAttrDB.Query(sql);

        Messenger.AddListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", onMsg_MSG_LEVEL_TRIGGER_DONE);
        Messenger.AddListener<int, int>("MSG_ENDLESS_ROUND_TRIGGER", onMSG_ENDLESS_ROUND_TRIGGER);
    }

    public override void Uninitialize()
    {
        Messenger.RemoveListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", onMsg_MSG_LEVEL_TRIGGER_DONE);
        Messenger.RemoveListener<int,int>("MSG_ENDLESS_ROUND_TRIGGER",onMSG_ENDLESS_ROUND_TRIGGER);
    }

    void onMSG_ENDLESS_ROUND_TRIGGER(int wave, int round)
    {
        // Endless rounds reuse the trigger path with a count of 0, so they pass the count guard,
        // and wave and round are matched as group and flock.
        onMsg_MSG_LEVEL_TRIGGER_DONE(wave, round, 0);
    }

    ///<summary>
    ///关卡刷怪结束消息回调
    ///</summary>
    void onMsg_MSG_LEVEL_TRIGGER_DONE(int nGroupID, int nFlockID, int nTriggerCount)
    {
        // Only firings with a count of 0 or 1 can start a cutscene.
        if (nTriggerCount > 1)
        {
            return;
        }
        if (cutSceneAttr == null || cutSceneAttr.Count <= 0)
        {
            return;
        }

        // Only the head of the queue is checked, so rows for later triggers wait until earlier
        // rows have been consumed.
        curAttr = cutSceneAttr[0];
        if (nGroupID != curAttr.groupId || nFlockID != curAttr.flockId)
        {
            return;
        }

        //通用
        if (bPlayCutScene ? curCutsceneGo == null : CutSceneRecordMgr.Instance.GetLevelCutSceneState(curAttr.levelId) == (int)CutSceneState.NEEDPLAY)
        {
            bPlayCutScene = true;
            CutSceneRecordMgr.Instance.SetLevelCutSceneState(curAttr.levelId, (int)CutSceneState.PLAYED);
            curLevelGroup = nGroupID;
            curLevelFlock = nFlockID;
            curCutsceneRoutine = Client.StartMonoCoroutine(OnStartCutScene(nGroupID,nFlockID,nTriggerCount));
        }
    }

    /// <summary>
    /// Restores normal battle: closes the skip UI, and stops music only if this component started
    /// it. It then re-shows the guide, battle UI, enemies and hero, and re-initialises the level
    /// before broadcasting the end messages.
    /// </summary>
    void StartActionForCutScene()
    {
        if (uiSkip != null)
        {
            uiSkip.Close(20);
            uiSkip = null;
        }

        if (!string.IsNullOrEmpty(strBgrMisc))
        {
            SoundMgr.Instance.Stop();
            strBgrMisc = string.Empty;
        }

        if (GuideMgr.Instance.uiGuide != null)
        {
            GuideMgr.Instance.uiGuide.ShowGuideObejct();
        }

        BattleMgr.Ins.Show(true);
        LevelSys.Instance.isCutScene = false;
        LevelSys.Instance.ShowAllAliveEnemy();
        LevelSys.Instance.GetHero().gameObject.SetActive(true);
        LevelSys.Instance.ReInit(); //播放cutscene的时候，场景里的对象有可能被播放结束时刷出怪事件触发了，这时需重新加载场景
        Messenger.Broadcast("MSG_CUTSCENE_END");
        Messenger.Broadcast("MSG_LOAD_CUTSCENE_FINISH", "MSG_LOAD_CUTSCENE_FINISH");
    }

    /// <summary>
    /// Enters cutscene presentation using curAttr, which the trigger handler set to the queue head.
    /// It plays that row's music if any, remembering it so StartActionForCutScene knows to stop it,
    /// and hides the guide, battle UI, hero and living enemies.
    /// </summary>
    void StopActionForCutScene()
    {
        if (!string.IsNullOrEmpty(curAttr.bgrMusic))
        {
            strBgrMisc = curAttr.bgrMusic;
            SoundMgr.Instance.Play(strBgrMisc);
        }

        if (GuideMgr.Instance.uiGuide != null)
        {
            GuideMgr.Instance.uiGuide.HideGuideObject();
        }

        BattleMgr.Ins.Show(false);
        LevelSys.Instance.isCutScene = true;
        //隐藏主角
        LevelSys.Instance.GetHero().gameObject.SetActive(false);
        LevelSys.Instance.HideAllAliveEnemy();

        Messenger.Broadcast("MSG_CUTSCENE_BEGIN");
    }

    /// <summary>
    /// Drops the first count rows. When bOver is set, it only stops sound and broadcasts the over
    /// messages, leaving the battle scene hidden; otherwise it restores the battle through
    /// StartActionForCutScene.
    /// </summary>
    void ProcCutsceneOver(int count, bool bOver)
    {
        cutSceneAttr.RemoveRange(0, count);
        if (bOver)
        {
            SoundMgr.Instance.Stop();
            Messenger.Broadcast("MSG_CUTSCENE_OVER");
            Messenger.Broadcast("MSG_LOAD_CUTSCENE_FINISH", "MSG_LOAD_CUTSCENE_FINISH");
        }
        else
        {
            StartActionForCutScene();
        }
    }

    IEnumerator OnStartCutScene(int nGroupID,int nFlockID,int nTriggerCount)
    {
        StopActionForCutScene();
        int count = 0;

        // Walks rows from the queue head; the run ends at the first row for a different group or
        // flock.
        for(int i=0;i< cutSceneAttr.Count;i++)
        {
            curAttr = cutSceneAttr[i];
            if (nGroupID != curAttr.groupId || nFlockID != curAttr.flockId)
            {
                curCutsceneGo = null;
                if(count <= 0)
                {
                    yield break;
                }
                ProcCutsceneOver(count, curAttr.isLevelOver == 1);
                yield break;
            }

            count++;
            // Each row names a prefab, which is placed at its pos string (read as x, y, z floats)
            // or at the origin. It is shown for the row's time and then destroyed before the next
            // row.
            GameObject objPrefab = UnGfx.Load(curAttr.name) as GameObject;
            curCutsceneGo = GameObject.Instantiate(objPrefab) as GameObject;
            curCutsceneGo.transform.localScale = Vector3.one;
            if (string.IsNullOrEmpty(curAttr.pos))
            {
                curCutsceneGo.transform.localPosition = Vector3.zero;
            }
            else
            {
                List<float> poslist = Utility.Str2FloatList(curAttr.pos);
                curCutsceneGo.transform.localPosition = new Vector3(poslist[0], poslist[1], poslist[2]);
            }

            curCutsceneGo.SetActive(true);
            yield return new WaitForSeconds(curAttr.time);
            GameObject.Destroy(curCutsceneGo);
            curCutsceneGo = null;
        }

        // Reached when every remaining row belonged to this run.
        if (count > 0)
        {
            ProcCutsceneOver(count, curAttr.isLevelOver == 1); //全播完了
        }

        yield return null;
    }

    /// <summary>
    /// Called once the skip UI has loaded; it is kept so StartActionForCutScene can close it.
    /// </summary>
    public void OnUIReady(UIBase uibase)
    {
        uiSkip = uibase as UISkip;
        uiSkip.SetCallback(OnClickSkip);
        uiSkip.Show(true);
    }
    void OnClickSkip()
    {
        // Sound is stopped only when a run has been started here.
        if(curCutsceneRoutine != null)
        {
            SoundMgr.Instance.Stop();
            Client.StopMonoCoroutine(curCutsceneRoutine);
        }
        if(curCutsceneGo != null)
        {
            GameObject.Destroy(curCutsceneGo);
            curCutsceneGo = null;
        }
        //找出当前种类的最后一部
        int i = 0;
        bool bOver = false;

        // Counts the rows to discard, stopping at the first row flagged isLevelOver or at the
        // first row of another group or flock. Example: rows [A, A, B] with current run A give i =
        // 2 and bOver false, so B stays queued.
        for (; i < cutSceneAttr.Count; i++)
        {
            CutSceneAttr attr = cutSceneAttr[i];
            if(attr.isLevelOver == 1)
            {
                bOver = true;
                break;
            }
            if (attr.flockId != curLevelFlock || attr.groupId!=curLevelGroup)
            {
                break;
            }
        }
        ProcCutsceneOver(i, bOver);
    }
    
}
