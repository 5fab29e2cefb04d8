/*
 * Plays a sequence of story pages when the game reports a trigger that matches the saved one. The
 * constructor restores the trigger ID from local storage, and Initialize must run before
 * OnStoryTrigger receives MSG_STORY_TRIGGER. A match loads the listed stories and the story UI,
 * and each close click moves to the next page through ShowNextStory. At the end StoryFinish
 * advances and saves the trigger. StoryFinishCall runs after a finished story and also at once
 * when a trigger does not match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;


public class StorySys : IInitializeable
{
    public enum StoryCondition
    {
        None = 0,
        LevelEnter   //进入普通关前
    }

    //剧情结束通知
    public static Action StoryFinishCall;

    //剧情保存游标
    public int SaveIndex = 0;
    public StorageModel storyModel;

    //剧情列表
    public List<Story> storyList = new List<Story>();

    //当前剧情index
    public int storyListIndex = 0;

    //当前的剧情触发器
    private StoryTrigger triggerAttr;

    UIStory caechUI;


    public StorySys()
    {
        storyModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_StoryStep);

        int.TryParse(storyModel.SaveValue,out SaveIndex);
       
        // An empty or unparsable save parses to 0 and falls back to the fixed first trigger ID.
        SaveIndex = SaveIndex == 0 ? 1001102 : SaveIndex;

        SetTriggerAttr(SaveIndex);
    }

    public void SetTriggerAttr(int index)
    {
        triggerAttr = DataCenter.Instance.StoryTriggerDB[index];
    }

    public void SetStoryList(string contentIDs)
    {
        storyList.Clear();

        // Content is a comma-separated ID list, so "12,13" loads two stories in order. An entry
        // that fails to parse looks up ID 0.
        string[] strIDs = contentIDs.Split(',');
        int storyID = 0;

        for (int i = 0; i < strIDs.Length; i++)
        {
            int.TryParse(strIDs[i], out storyID);
            Story story = DataCenter.Instance.StoryDB[storyID];
            storyList.Add(story);
        }
    }

    #region 初始化

    /// <summary>
    /// 初始化监听
    /// </summary>
    public void Initialize()
    {
        Messenger.AddListener<StoryCondition, int>("MSG_STORY_TRIGGER", OnStoryTrigger);
    }

    /// <summary>
    /// 消除监听
    /// </summary>
    public void UnInitialize()
    {
        Messenger.RemoveListener<StoryCondition, int>("MSG_STORY_TRIGGER", OnStoryTrigger);
    }

    #endregion

    #region 监听回调

    /// <summary>
    /// 剧情触发
    /// </summary>
    /// <param name="curCondition">当前条件.</param>
    /// <param name="param">检测参数 一般是ID.</param>
    void OnStoryTrigger(StoryCondition curCondition,int param)
    {
       //触发条件检测
        if (triggerAttr.triggertype == (int)curCondition && triggerAttr.param == param)
        {
            SetStoryList(triggerAttr.content);
            storyListIndex = 0;
            UIManager.Instance.LoadUI("UI/Prefab/Story", OnLoadUIStory);
        }
        else
        {
            if (StoryFinishCall != null)
            {
                StoryFinishCall();
            }
        }
       

      
    }

    #endregion

    #region 加载UI

    void OnLoadUIStory(UIBase obj)
    {
        caechUI = obj as UIStory;
        // The close button is hooked on every load and unhooked after the last page.
        UIEventListener.Get(caechUI.btnClose).onClick += ShowNextStory;
        caechUI.SetContent(storyList[storyListIndex].pic,storyList[storyListIndex].name,storyList[storyListIndex].content);
    }

    #endregion

    #region 逻辑处理

    void ShowNextStory(GameObject go)
    {
        storyListIndex++;
        // With three stories, the first two clicks show pages 1 and 2, and the third click
        // finishes.
        if (storyListIndex >= storyList.Count)
        {
            UIEventListener.Get(caechUI.btnClose).onClick -= ShowNextStory;  
            // Progress is saved before StoryFinishCall runs.
            StoryFinish();
            caechUI.Close(20.0f);
            if (StoryFinishCall != null)
            {
                StoryFinishCall();
            }
        }
        else
        {
            caechUI.SetContent(storyList[storyListIndex].pic, storyList[storyListIndex].name, storyList[storyListIndex].content);
        }
    }

    void StoryFinish()
    {
        // Triggers are used in sequence, each one the saved ID plus one.
        SaveIndex++;
        SetTriggerAttr(SaveIndex);
        storyModel.SaveValue = (SaveIndex).ToString();
        storyModel.Save();
    }

    #endregion
}
