/*
 * Builds the current level's target items from the level target table, ticks them every frame and
 * offers show and hide helpers for the three battle target panels that the items drive. Initialize
 * keeps only rows whose levelID matches the current level, initialises the items and waits for the
 * battle UI message. OnBattleUIInit then caches the panels and sets IsUIInit. Update checks every
 * item's condition each frame, but lets items run their behaviour only after that message and
 * while the battle UI object is active. Uninitialize must mirror Initialize, uninitialising the
 * items and removing the listener.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelTargetComp : ModeCompBase
{
    /// <summary>
    /// Holds items for the current level only, in table order; Initialize fills it and Update and
    /// Uninitialize reuse it.
    /// </summary>
    private List<LevelTargetItem> targetItemList;
    LevelAttr curLevelAttr;
    public override void Initialize()
    {
        base.Initialize();

        m_type = ModeComponentType.COMP_TARGET;


        List<LevelTarget> targetList = DataCenter.Instance.LevelTargetDB.GetAllList();
        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        targetItemList = new List<LevelTargetItem>();
        for (int i = 0; i < targetList.Count; i++ )
        {
            if (targetList[i].levelID == curLevelAttr.id)
            {
                // Each row's two trigger and two behaviour parameters are passed as two-element
                // lists, in column order.
                List<string> tParams = new List<string>();
                List<string> bParams = new List<string>();
                tParams.Add(targetList[i].triggerParam1);
                tParams.Add(targetList[i].triggerParam2);
                bParams.Add(targetList[i].behaviorParam1);
                bParams.Add(targetList[i].behaviorParam2);
                LevelTargetItem item = new LevelTargetItem(targetList[i].triggerType, tParams, targetList[i].behaviorType, bParams);
                targetItemList.Add(item);
            }
        }

        // Items are initialised in a separate pass, so every item exists before any InitItem runs.
        for (int i = 0; i < targetItemList.Count; i++)
        {
            targetItemList[i].InitItem();
        }
        Messenger.AddListener("MSG_BATTLEUI_INITED", OnBattleUIInit);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        for (int i = 0; i < targetItemList.Count; i++)
        {
            targetItemList[i].UninitItem();
        }

        Messenger.RemoveListener("MSG_BATTLEUI_INITED", OnBattleUIInit);
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < targetItemList.Count; i++)
        {
            targetItemList[i].CheckConditionMatched();
            // Conditions are checked even before the UI is ready; only behaviour execution, which
            // is handed this component, waits for the panels to be cached and shown.
            if (IsUIInit && BattleMgr.Ins.uiBattle != null && BattleMgr.Ins.uiBattle.gameObject.activeSelf)
            {
                targetItemList[i].BehaviorExecute(this);
            }
        }
    }

    UITargetTip targetTip;
    UITargetFinish targetFinish;
    UITargetDialogue targetDialogue;
    bool IsUIInit = false;

    void OnBattleUIInit()
    {
        // If the battle UI is missing when the message arrives, no panel is cached, IsUIInit stays
        // false and behaviours never execute.
        if (BattleMgr.Ins.uiBattle != null)
        {
            targetTip = BattleMgr.Ins.uiBattle.targetTip;
            targetFinish = BattleMgr.Ins.uiBattle.targetFinish;
            targetDialogue = BattleMgr.Ins.uiBattle.targetDialogue;
            // Switching each panel on and then off leaves all three hidden, while giving Unity a
            // chance to run their activation callbacks once.
            targetTip.gameObject.SetActive(true);
            targetFinish.gameObject.SetActive(true);
            targetDialogue.gameObject.SetActive(true);
            targetTip.gameObject.SetActive(false);
            targetFinish.gameObject.SetActive(false);
            targetDialogue.gameObject.SetActive(false);
            IsUIInit = true;
        }
    }

    public void ShowTargetTip(string content, bool needFrame)
    {
        // Each of these helpers does nothing until OnBattleUIInit has cached its panel.
        if (targetTip != null)
        {
            targetTip.Awake();
            targetTip.SetContent(content);
            targetTip.ShowFrame(needFrame);
            targetTip.ShowAnimation();
            targetTip.Show();
        }
    }
    /// <summary>
    /// Hides only the frame and replays the animation; the tip itself stays up until HideTargetTip.
    /// </summary>
    public void HideTargetTipFrame()
    {
        if (targetTip != null)
        {
            targetTip.ShowFrame(false);
            targetTip.ShowAnimation();
        }
    }
    public void HideTargetTip()
    {
        if(targetTip != null)
        {
            targetTip.Hide();
        }
    }

    public void ShowTargetFinish(string content)
    {
        if (targetFinish != null)
        {
            targetFinish.Show();
            targetFinish.SetContent(content);
        }
    }
    public void FadeTargetFinish(float t)
    {
        if (targetFinish != null)
        {
            targetFinish.FadeMe(t);
        }
    }
    public void HideTargetFinish()
    {
        if (targetFinish != null)
            targetFinish.Hide();
    }

    public void ShowTargetDialogue(string content, float showTime)
    {
        if (targetDialogue != null)
        {
            targetDialogue.Show();
            targetDialogue.SetContent(content, showTime);
        }
    }

}
