/*
 * Runs the story level-select screen as a lazily created singleton that loads the level prefab,
 * fills a chapter map for one chapter and difficulty, and reacts to clicks. Unless the screen is
 * already open, both LoadUI overloads end in a load callback. That callback picks the current
 * level, derives chapter and difficulty from it, wires the handlers and then draws the level
 * boxes. Chapter arrows, difficulty buttons and map items re-run the same ShowInfo, ShowLevelList,
 * ShowSelectEffect and RefreshLevelBoxReward steps, all reading the shared curLevelAttr,
 * curChapter and curDiffculty. Per-level box states live in a stored model loaded in AddEvent, and
 * CloseSelf unhooks everything and drops the singleton so the next access starts fresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class UIStoryLevelMgr
{
    /// <summary>
    /// Cleared by CloseSelf when a screen reference exists, so the next Instance access builds a
    /// new manager with default field values.
    /// </summary>
    private static UIStoryLevelMgr instance = null;

    /// <summary>
    /// Callback given to LoadUI; the load callbacks invoke it as soon as the prefab is ready,
    /// before the screen is filled in.
    /// </summary>
    private Action OnLoadFinish;
    /// <summary>
    /// Guards against loading the prefab twice; it is set before the asynchronous load starts and
    /// is cleared only in CloseSelf.
    /// </summary>
    private bool isExist = false;
    private UIStoryLevel StoryLevel;
    /// <summary>
    /// Currently selected level; together with curChapter and curDiffculty it decides which chapter
    /// list, info panel and boxes are drawn.
    /// </summary>
    private LevelAttr curLevelAttr;
    private LevelDiffculty curDiffculty;
    /// <summary>
    /// Chapter shown on the map; the arrows move it by one, while the difficulty buttons keep it
    /// and swap only the difficulty.
    /// </summary>
    private int curChapter;

    //激活关卡时宝箱状态
    private StorageLevelBoxModel boxModel;
    /// <summary>
    /// Public flag that this class only resets, to false, in CloseSelf.
    /// </summary>
    public bool playBoxAnim = false;    //宝箱播动画
    /// <summary>
    /// Reward of the box being opened, stored by GetBoxReward so the ShowBoxOpen coroutine can show
    /// it after its delay.
    /// </summary>
    private Reward curBoxReward;
    public static UIStoryLevelMgr Instance
    {
        get
        {
            // Creates the manager on first access.
            return instance ?? (instance = new UIStoryLevelMgr());
        }
    }

    public void LoadUI(Action finish, int levelID)
    {
        // The level and the callback are replaced even when the screen is already open; the early
        // return below then skips loading, so this callback is not invoked.
        curLevelAttr = LevelPatternMgr.Instance.GetConfigLevelAttr(levelID);

        OnLoadFinish = finish;

        if (isExist) return;

        isExist = true;

        // OnGotoStoryLevel runs when the prefab is ready and works from the curLevelAttr set
        // above.
        UIManager.Instance.LoadUI("UI/Prefab/Level", OnGotoStoryLevel);
    }

    //进入试炼之地直接打开界面的接口
    void OnGotoStoryLevel(UIBase obj)
    {
        StoryLevel = obj as UIStoryLevel;

        if (OnLoadFinish != null)
            OnLoadFinish();
        RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
        UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Normal_Type, curLevelAttr.id, null);

        // Derives curDiffculty and curChapter from curLevelAttr; this must precede
        // RefreshLevelBoxReward, which reads both.
        SetCurLevelAbout();

        StoryLevel.top.Awake();
        StoryLevel.top.SetReturn(ReturnMain);

        // AddEvent loads boxModel, so it has to run before RefreshLevelBoxReward, which reads box
        // states from it.
        AddEvent();

        RefreshLevelBoxReward();
    }

    void SetCurLevelAbout()
    {

        if (curLevelAttr != null)
        {
            // Later chapter and difficulty changes edit these two fields directly instead of
            // re-reading them from a level.
            curDiffculty = (LevelDiffculty)curLevelAttr.difficultyId;
            curChapter = curLevelAttr.chapter;
            List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curLevelAttr.chapter, curLevelAttr.difficultyId);
            ShowLevelList(curChapterList);

            ShowInfo();
            ShowSelectEffect();
            // Highlights the active difficulty's button; a value outside the three known cases
            // highlights none.
            switch (curDiffculty)
            {
                case LevelDiffculty.Level_Normal:
                    StoryLevel.chapterMap.btnNormal.Set(true, true);
                    break;
                case LevelDiffculty.Level_Trouble:
                    StoryLevel.chapterMap.btnTrouble.Set(true, true);
                    break;
                case LevelDiffculty.Level_Hell:
                    StoryLevel.chapterMap.btnHell.Set(true, true);
                    break;
                default:
                    break;
            }
        }
    }

    public void LoadUI(Action finish)
    {
        // Guide entry point: unlike the other overload, the level is picked in the load callback
        // rather than passed in.
        OnLoadFinish = finish;

        if (isExist) return;

        isExist = true;

        UIManager.Instance.LoadUI("UI/Prefab/Level", OnLoadUIStoryLevel);
    }

    //引导接口
    void OnLoadUIStoryLevel(UIBase obj)
    {
        StoryLevel = obj as UIStoryLevel;

        if (OnLoadFinish != null)
            OnLoadFinish();

        // Starts from the highest unlocked Normal level. If that level has no next level
        // (nextLevel zero or below) and is already cleared, the highest unlocked Trouble level is
        // shown instead.
        LevelAttr level = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal);

        if (level.nextLevel <= 0 && LevelPatternMgr.Instance.IslevelSuccess(level.id))
        {
            level = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Trouble);
        }

        curLevelAttr = level;

        SetCurLevelAbout();
        RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
        UILevelCommonMgr.Instance.LoadUI(LevelType.Level_Normal_Type, curLevelAttr.id, null);

        StoryLevel.top.Awake();
        StoryLevel.top.SetReturn(ReturnMain);

        AddEvent();

        RefreshLevelBoxReward();
    }

    /// <summary>
    /// Each += here has a matching -= in RemoveEvent; the two static events keep a reference to
    /// this manager, so they must be removed on close or they keep calling it.
    /// </summary>
    void AddEvent()
    {
        UIEventListener.Get(StoryLevel.chapterMap.btnNormal.gameObject).onClick += ShowNormal;
        UIEventListener.Get(StoryLevel.chapterMap.btnTrouble.gameObject).onClick += ShowTrouble;
        UIEventListener.Get(StoryLevel.chapterMap.btnHell.gameObject).onClick += ShowHell;
        UIEventListener.Get(StoryLevel.chapterMap.btnLefArrow.gameObject).onClick += ShowPreChapter;
        UIEventListener.Get(StoryLevel.chapterMap.btnRightArrow.gameObject).onClick += ShowNextChapter;

        UILevelCommon.GotoBattle += GotoBattle;
        UIBagCommonItem.ClosePresentMainUI += CloseSelf;

        UIEventListener.Get(StoryLevel.txtChapterReward.gameObject).onClick += ShowChapterReward;

        for (int i = 0; i < StoryLevel.chapterMap.mapItems.Length; i++)
        {
            // Every map item shares SelectLevel, which reads the clicked item's levelAttr to learn
            // which level was chosen.
            UIEventListener.Get(StoryLevel.chapterMap.mapItems[i].gameObject).onClick += SelectLevel;
        }

        // Loads the stored box states; RefreshLevelBoxReward and GetBoxReward both read this
        // model.
        boxModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelBoxModel>(GoodsFactory.Types.TFire_LevelBox);
        UIEventListener.Get(StoryLevel.boxOne).onClick += GetBoxReward;
        UIEventListener.Get(StoryLevel.boxTwo).onClick += GetBoxReward;
        UIEventListener.Get(StoryLevel.boxThree).onClick += GetBoxReward;
        UIEventListener.Get(StoryLevel.boxFour).onClick += GetBoxReward;
    }

    void RemoveEvent()
    {
        UIEventListener.Get(StoryLevel.chapterMap.btnNormal.gameObject).onClick -= ShowNormal;
        UIEventListener.Get(StoryLevel.chapterMap.btnTrouble.gameObject).onClick -= ShowTrouble;
        UIEventListener.Get(StoryLevel.chapterMap.btnHell.gameObject).onClick -= ShowHell;
        UIEventListener.Get(StoryLevel.chapterMap.btnLefArrow.gameObject).onClick -= ShowPreChapter;
        UIEventListener.Get(StoryLevel.chapterMap.btnRightArrow.gameObject).onClick -= ShowNextChapter;

        UILevelCommon.GotoBattle -= GotoBattle;
        UIBagCommonItem.ClosePresentMainUI -= CloseSelf;

        UIEventListener.Get(StoryLevel.txtChapterReward.gameObject).onClick -= ShowChapterReward;

        for (int i = 0; i < StoryLevel.chapterMap.mapItems.Length; i++)
        {
            UIEventListener.Get(StoryLevel.chapterMap.mapItems[i].gameObject).onClick -= SelectLevel;
        }

        // Dropped here and reloaded by AddEvent on the next open.
        boxModel = null;
        UIEventListener.Get(StoryLevel.boxOne).onClick -= GetBoxReward;
        UIEventListener.Get(StoryLevel.boxTwo).onClick -= GetBoxReward;
        UIEventListener.Get(StoryLevel.boxThree).onClick -= GetBoxReward;
        UIEventListener.Get(StoryLevel.boxFour).onClick -= GetBoxReward;
    }

    //点击宝箱 播放开启宝箱动画
    void GetBoxReward(GameObject go)
    {
        // Boxes map to chapter levels by position: the n-th box slot opens the n-th level of the
        // current chapter and difficulty.
        List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter, (int)curDiffculty);
        LevelAttr boxLevelAttr = null;
        int index = 0;
        // The clicked object's name picks the slot; for example, an object named boxSecond uses
        // curChapterList[1] and effect index 1.
        switch (go.name)
        {
            case "boxFirst":
                boxLevelAttr = curChapterList[0];
                index = 0;
                break;
            case "boxSecond":
                boxLevelAttr = curChapterList[1];
                index = 1;
                break;
            case "boxThree":
                boxLevelAttr = curChapterList[2];
                index = 2;
                break;
            case "boxFour":
                boxLevelAttr = curChapterList[3];
                index = 3;
                break;
            default:
                break;
        }
        // State 0 means the level is not cleared yet, so the click is ignored;
        // RefreshLevelBoxReward has already moved cleared levels to state 2.
        if (boxModel.GetLocalData(boxLevelAttr.id).State == 0)
        {
            return;
        }
        int i;
        // Swaps the idle glow for the opening effect, stopping each particle system before playing
        // it so it restarts from the beginning.
        StoryLevel.boxStaticEffect[index].SetActive(false);
        for (i = 0; i < StoryLevel.boxOpenEffect[index].Length; i++)
        {
            StoryLevel.boxOpenEffect[index][i].Stop();
            StoryLevel.boxOpenEffect[index][i].Play();
        }
        // Clicks stay blocked until ShowBoxOpen re-enables them after its delay.
        UILevelCommonMgr.Instance.SetForbidClick(true);
        // The goods are granted and state 1 is saved right away, before the animation ends; the
        // coroutine only handles what is shown.
        curBoxReward = DataCenter.Instance.RewardDB[boxLevelAttr.reward];
        GoodsFactory.AddGoods(GoodsFactory.RewardConvertGoods(curBoxReward));
        boxModel.SetLocalData(boxLevelAttr.id, 1);
        Client.StartMonoCoroutine(ShowBoxOpen(go));
    }

    IEnumerator ShowBoxOpen(GameObject obj)
    {
        // Half a second lets the open effect play before the reward popup appears and the box is
        // hidden.
        yield return new WaitForSeconds(0.5f);
        UIRewardMgr.Instance.LoadUIByReward(curBoxReward, true, string.Empty, UIRewardMgr.ShowState.Get);
        obj.SetActive(false);
        UILevelCommonMgr.Instance.SetForbidClick(false);
        Client.StopMonoCoroutine(ShowBoxOpen(obj));
    }

    void GotoBattle()
    {
        // The entry time and the Enter event are recorded before the unlock check, so attempts on
        // locked levels are logged too.
        DataStatistics.recordTime = Time.time;
        DataStatistics.StatisticsChapterState(ChapterState.Enter, curLevelAttr.id);

        if (IsLevelUnlock(curLevelAttr.id))
        {
            // A level without a data name only shows a tip. With one, entry is deferred:
            // EnterSelectLevel becomes the story finish callback and runs once the story triggered
            // for this level has finished.
            if (!string.IsNullOrEmpty(curLevelAttr.levelDataName))
            {
                StorySys.StoryFinishCall = EnterSelectLevel;
                Messenger.Broadcast("MSG_STORY_TRIGGER", StorySys.StoryCondition.LevelEnter, curLevelAttr.id);
            }
            else
            {
                TipMgr.Instance.setTipInfo("敬请期待");
            }
        }
        else
        {
            // Names the first prerequisite still at zero stars, checking unlock1 before unlock2;
            // if both are met or unset, no tip appears.
            if (curLevelAttr.unlock1 > 0 && LevelPatternMgr.Instance.GetStarBylevelID(curLevelAttr.unlock1) <= 0)
            {
                LevelAttr attr = DataCenter.Instance.LevelAttrDB[curLevelAttr.unlock1];
                TipMgr.Instance.setTipInfo("通关 " + attr.name + " 解锁");
            }
            else if (curLevelAttr.unlock2 > 0 && LevelPatternMgr.Instance.GetStarBylevelID(curLevelAttr.unlock2) <= 0)
            {
                LevelAttr attr = DataCenter.Instance.LevelAttrDB[curLevelAttr.unlock2];
                TipMgr.Instance.setTipInfo("通关 " + attr.name + " 解锁");
            }
        }
    }

    void EnterSelectLevel()
    {
        // Logs the loading step, closes this screen and its panels, and then loads the level's
        // scene.
        DataStatistics.StatisticsChapterState(ChapterState.EnterLoading, curLevelAttr.id);
        CloseSelf();
        LevelSys.Instance.GotoScene(curLevelAttr.id);
    }

    void SelectLevel(GameObject go)
    {
        // Only the selection changes; the chapter list and boxes stay as they were drawn.
        curLevelAttr = go.GetComponent<UIChapterMapItem>().levelAttr;
        RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);

        UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
        ShowInfo();
        ShowSelectEffect();
    }

    void ShowSelectEffect()
    {
        // Finds the map item holding the current level. If that level is unlocked, the select
        // effect moves to the item and its own select sprite is hidden; if it is locked, the
        // sprite shows and the effect hides. If no item matches, nothing changes.
        for (int i = 0; i < StoryLevel.chapterMap.mapItems.Length; i++)
        {
            if (StoryLevel.chapterMap.mapItems[i].levelAttr == curLevelAttr)
            {
                if (IsLevelUnlock(curLevelAttr.id))
                {
                    StoryLevel.chapterMap.effectSelect.SetActive(true);
                    StoryLevel.chapterMap.effectSelect.transform.localPosition = StoryLevel.chapterMap.mapItems[i].transform.localPosition;
                    StoryLevel.chapterMap.mapItems[i].ShowSelSprite(false);
                }
                else
                {
                    StoryLevel.chapterMap.mapItems[i].ShowSelSprite(true);
                    StoryLevel.chapterMap.effectSelect.SetActive(false);
                }
                break;
            }
        }
    }

    string GetChapterText(int chapterID)
    {
        // Chapters 1 to 5 get their own label; any other id, including 6, gets the fallback label.
        switch (chapterID)
        {
            case 1:
                return "第一章";
            case 2:
                return "第二章";
            case 3:
                return "第三章";
            case 4:
                return "第四章";
            case 5:
                return "第五章";
            default:
                return "最终章";
        }
    }


    void ShowInfo()
    {
        //当前章节显示
        StoryLevel.chapterMap.lblChapter.text = GetChapterText(curLevelAttr.chapter);
        StoryLevel.chapterMap.lblChapterName.text = curLevelAttr.name;
        // The left arrow shows from chapter 2 up and the right arrow through chapter 5, so chapter
        // 1 hides the left one and chapter 6 hides the right one. The handlers still check that
        // the target chapter has levels.
        StoryLevel.chapterMap.btnLefArrow.gameObject.SetActive(curLevelAttr.chapter >= 1 + 1);
        StoryLevel.chapterMap.btnRightArrow.gameObject.SetActive(curLevelAttr.chapter <= 5);
        RefreshChapterRewardUI();
    }

    void RefreshChapterRewardUI()
    {
        // The glow follows whether a chapter star reward can be claimed, while the texture follows
        // CanGetBoxReward separately.
        bool canGet = LevelPatternMgr.Instance.CanGetChapterReward();
        StoryLevel.chapterRewardEffect.SetActive(canGet);
        if (!LevelPatternMgr.Instance.CanGetBoxReward())
        {
            UIHelper.SetTexture(StoryLevel.txtChapterReward, "UI/Texture/boxopen");
        }
        else
        {
            UIHelper.SetTexture(StoryLevel.txtChapterReward, "UI/Texture/boxclose");
        }
    }


    void ShowLevelList(List<LevelAttr> levelList)
    {
        //显示章节列表
        int probablySize = levelList.Count;
        // Fills at most mapItems.Length slots; levels beyond that are not shown.
        for (int i = 0; i < probablySize; i++)
        {
            if (i >= StoryLevel.chapterMap.mapItems.Length)
            {
                break;
            }
            StoryLevel.chapterMap.mapItems[i].gameObject.SetActive(true);

            // isLock holds the IsLevelUnlock result, so true takes the branch that draws the level
            // with its stars.
            bool isLock = IsLevelUnlock(levelList[i].id);
            if (isLock)
            {
                //unlock
                int star = LevelPatternMgr.Instance.GetStarBylevelID(levelList[i].id);
                StoryLevel.chapterMap.mapItems[i].SetUnLock(levelList[i], star);
            }
            else
            {
                //lock
                StoryLevel.chapterMap.mapItems[i].SetLock(levelList[i]);
            }
            //设置自身及上一个的连接线状态
            if (i > 0)
            {
                // The link from item i - 1 to item i is set from whether item i is unlocked.
                StoryLevel.chapterMap.mapItems[i - 1].SetLineState(StoryLevel.chapterMap.mapItems[i], isLock);
            }
        }

        //这里是隐藏多余的列表元素
        for (int i = probablySize; i < StoryLevel.chapterMap.mapItems.Length; i++)
        {
            // Hides leftover slots; for example, 4 levels on 6 slots hides slots 4 and 5, and an
            // empty list hides them all.
            StoryLevel.chapterMap.mapItems[i].gameObject.SetActive(false);
        }

        // Shows the collected stars against curTotalStarNum, the value that the chapter reward
        // query in ShowChapterReward matches on.
        StoryLevel.lblStarNum.text = LevelPatternMgr.Instance.GetCurTotalStars() + "/" + LevelPatternMgr.Instance.curTotalStarNum;

        // The mask starts opaque and fades to transparent over one second, covering the switch to
        // the new list.
        StoryLevel.chapterMap.sprMask.alpha = 1f;
        TweenAlpha.Begin(StoryLevel.chapterMap.sprMask.gameObject, 1f, 0);
    }

    void ShowNextChapter(GameObject go)
    {
        // Moves only when the next chapter at this difficulty has levels; the selection then jumps
        // to that chapter's last unlocked level.
        List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter + 1, (int)curDiffculty);
        if (curChapterList.Count > 0)
        {
            curChapter += 1;
            curLevelAttr = GetLastUnlockLevel(curChapterList);
            RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
            UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
            ShowInfo();
            ShowLevelList(curChapterList);
            ShowSelectEffect();
            RefreshLevelBoxReward();
        }
    }

    void ShowPreChapter(GameObject go)
    {
        // Mirrors ShowNextChapter; an empty previous chapter leaves everything unchanged.
        List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter - 1, (int)curDiffculty);
        if (curChapterList.Count > 0)
        {
            curChapter -= 1;
            curLevelAttr = GetLastUnlockLevel(curChapterList);
            RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
            UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
            ShowInfo();
            ShowLevelList(curChapterList);
            ShowSelectEffect();
            RefreshLevelBoxReward();
        }
    }

    //难度切换时重新取章节信息
    void ShowHell(GameObject go)
    {
        // Clicking the active difficulty again does nothing. The chapter is kept; if it has no
        // levels at this difficulty, curLevelAttr and the info panel stay as they were, but
        // ShowLevelList hides every map item.
        if (curDiffculty != LevelDiffculty.Level_Hell)
        {
            curDiffculty = LevelDiffculty.Level_Hell;
            // The literal 3 is passed as the difficulty id here, while ShowTrouble and ShowNormal
            // pass 2 and 1.
            List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter, 3);
            if (curChapterList.Count > 0)
            {
                curLevelAttr = GetLastUnlockLevel(curChapterList);
                RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
                UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
                ShowInfo();
                RefreshLevelBoxReward();
            }
            //更改难度后，显示相应难度的关卡列表,选择最近的一个关卡
            //同时刷新UIinfo的推荐战斗力，以及boss图
            ShowLevelList(curChapterList);
            ShowSelectEffect();
        }
    }
    void ShowTrouble(GameObject go)
    {
        // Same flow as ShowHell, with id 2.
        if (curDiffculty != LevelDiffculty.Level_Trouble)
        {
            curDiffculty = LevelDiffculty.Level_Trouble;
            List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter, 2);
            if (curChapterList.Count > 0)
            {
                curLevelAttr = GetLastUnlockLevel(curChapterList);
                RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
                UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
                ShowInfo();
                RefreshLevelBoxReward();
            }
            ShowLevelList(curChapterList);
            ShowSelectEffect();
        }
    }
    void ShowNormal(GameObject go)
    {
        // Same flow as ShowHell, with id 1.
        if (curDiffculty != LevelDiffculty.Level_Normal)
        {
            curDiffculty = LevelDiffculty.Level_Normal;
            List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter, 1);
            if (curChapterList.Count > 0)
            {
                curLevelAttr = GetLastUnlockLevel(curChapterList);
                RecommendMgr.Instance.LoadUI(curLevelAttr.showGun);
                UILevelCommonMgr.Instance.RefreshUIOfNormal(curLevelAttr.id);
                ShowInfo();
                RefreshLevelBoxReward();
            }
            ShowLevelList(curChapterList);
            ShowSelectEffect();
        }
    }


    void ReturnMain()
    {
        // Closes this screen first, then shows the main hall UI.
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    void CloseSelf()
    {
        UILevelCommonMgr.Instance.Close();
        UIBagCommonMgr.Instance.CloseSelf();
        RecommendMgr.Instance.CloseSelf();
        RemoveEvent();

        if (StoryLevel != null)
        {
            StoryLevel.Close(20f);
            StoryLevel = null;
            // Clearing instance here makes Instance return a new manager afterwards; the fields
            // below are reset either way.
            instance = null;
        }

        isExist = false;
        playBoxAnim = false;
        curBoxReward = null;
    }

    public bool IsLevelUnlock(int levelID)
    {
        return LevelPatternMgr.Instance.IsLevelUnLock(levelID);
    }
    public List<LevelAttr> GetChapterByDiffcultyID(int chapterID, int diffcultID)
    {
        // The level type is fixed at 1, the same literal the levelType = 1 query in
        // RefreshLevelBoxReward uses.
        return LevelPatternMgr.Instance.GetLevelAttrByDiffcultyID(1, chapterID, diffcultID);
    }

    public LevelAttr GetLastUnlockLevel(List<LevelAttr> list)
    {
        // Scans from the end and returns the last unlocked level, or the first level if none is
        // unlocked. Example: [unlocked, unlocked, locked] gives the second. An empty list throws
        // at list[0], so callers check Count first.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (IsLevelUnlock(list[i].id))
            {
                return list[i];
            }
        }
        return list[0];
    }

    void ShowChapterReward(GameObject go)
    {
        // Builds a query for the chapter reward row whose starNum equals curTotalStarNum; list[0]
        // is taken as that row.
        StringBuilder sb = LuaInterface.StringBuilderCache.Acquire(256);
        sb.Append("select * from ");
        sb.Append(chapterReward.tableName);
        sb.Append(" where starNum = ");
        sb.Append(LevelPatternMgr.Instance.curTotalStarNum);
        string str = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        List<chapterReward> list = DataCenter.Instance.ChapterRewardDB.Query(str);
        Reward reward = DataCenter.Instance.RewardDB[list[0].rewardId];
        bool isFinish = LevelPatternMgr.Instance.CanGetChapterReward();

        // When the reward can be claimed, this shows the popup, grants the goods and then moves
        // the star target on to the row with id + 1.
        if (isFinish)
        {
            UIRewardMgr.Instance.LoadUIByReward(
                reward,
                true,
                string.Empty,
                UIRewardMgr.ShowState.Get

            );
            //发放奖励
            GoodsFactory.AddGoods(GoodsFactory.RewardConvertGoods(reward));
            //下一个星级阶段可领取奖励
            int nextID = list[0].id + 1;
            //全部领取完毕，重新阶段星级让章节星级数显示‘-’
            if (nextID > DataCenter.Instance.ChapterRewardDB[DataCenter.Instance.ChapterRewardDB.GetAllList().Count - 1].id)
            {
                // Past the last entry's id the target becomes -1; otherwise it becomes the next
                // row's starNum. Example: claiming row 2 of 4 moves the target to row 3's starNum.
                LevelPatternMgr.Instance.RefreshStarsNum(-1);
            }
            else
            {
                LevelPatternMgr.Instance.RefreshStarsNum(DataCenter.Instance.ChapterRewardDB[nextID].starNum);
            }

            // Refreshes the glow, the texture and the star label for the new target.
            RefreshChapterRewardUI();
            StoryLevel.lblStarNum.text = LevelPatternMgr.Instance.GetCurTotalStars() + "/" + LevelPatternMgr.Instance.curTotalStarNum;
        }
        else
        {
            // Not claimable yet: the same reward is shown in view-only mode with a message
            // carrying the required star count.
            UIRewardMgr.Instance.LoadUIByReward(
                 reward,
                 false,
                 string.Format("达成{0}星可获得以下奖励", LevelPatternMgr.Instance.curTotalStarNum),
                 UIRewardMgr.ShowState.ViewReward
             );

        }
    }

    /// <summary>
    /// Redraws up to four level boxes for the current chapter and difficulty from the stored
    /// states, turning state 0 into 2 for levels already cleared.
    /// </summary>
    void RefreshLevelBoxReward()
    {
        int i;
        //禁用换章节，换难度等发光和点击图片的状态
        for (i = 0; i < StoryLevel.boxStaticEffect.Length; i++)
        {
            StoryLevel.boxStaticEffect[i].SetActive(false);
        }
        // Every box is hidden first, so a chapter with fewer rewarded levels does not keep boxes
        // left over from the previous chapter.
        if (StoryLevel.boxOne.activeSelf)
        {
            StoryLevel.boxOne.SetActive(false);
        }
        if (StoryLevel.boxTwo.activeSelf)
        {
            StoryLevel.boxTwo.SetActive(false);
        }
        if (StoryLevel.boxThree.activeSelf)
        {
            StoryLevel.boxThree.SetActive(false);
        }
        if (StoryLevel.boxFour.activeSelf)
        {
            StoryLevel.boxFour.SetActive(false);
        }
        //遍历所有关卡，给每个有奖励的关卡初始化状态存储
        StringBuilder sb = LuaInterface.StringBuilderCache.Acquire(256);
        sb.Append("select * from ");
        sb.Append(LevelAttr.tableName);
        sb.Append(" where levelType = 1");
        string str = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        // Seeds state 0 for each levelType 1 level with a nonzero reward that has no stored entry;
        // the State reads below rely on an entry existing.
        List<LevelAttr> levelList = DataCenter.Instance.LevelAttrDB.Query(str);
        for (i = 0; i < levelList.Count; i++)
        {
            if (levelList[i].reward != 0)
            {
                if (boxModel.GetLocalData(levelList[i].id) == null)
                {
                    //初始化则每个有奖励的关卡默认0状态
                    boxModel.SetLocalData(levelList[i].id, 0);
                }
            }
        }
        //按章节显示奖励（实时显示状态）
        List<LevelAttr> curChapterList = GetChapterByDiffcultyID(curChapter, (int)curDiffculty);
        for (int j = 0; j < curChapterList.Count; j++)
        {
            if (curChapterList[j].reward != 0)
            {
                GameObject boxObj;
                GameObject boxEffectObj;
                //id最后一位作为box位置
                if (curChapterList[j].id.ToString()[5] == '1')
                {
                    boxObj = StoryLevel.boxOne;
                    boxEffectObj = StoryLevel.boxStaticEffect[0];
                    // The first box sits higher (y 16) when the first map item's stars are hidden
                    // and lower (y -17) when they are shown.
                    if (!StoryLevel.chapterMap.mapItems[0].Stars.activeSelf)
                    {
                        boxObj.transform.localPosition = new Vector3(-210, 16, 0);
                    }
                    else
                    {
                        boxObj.transform.localPosition = new Vector3(-210, -17, 0);
                    }

                }
                else if (curChapterList[j].id.ToString()[5] == '2')
                {
                    boxEffectObj = StoryLevel.boxStaticEffect[1];
                    boxObj = StoryLevel.boxTwo;
                }
                else if (curChapterList[j].id.ToString()[5] == '3')
                {
                    boxEffectObj = StoryLevel.boxStaticEffect[2];
                    boxObj = StoryLevel.boxThree;
                }
                else
                {
                    boxEffectObj = StoryLevel.boxStaticEffect[3];
                    boxObj = StoryLevel.boxFour;
                }
                //获取对应关卡，显示对应位置宝箱（状态0，未开启。1，已开启。2，未保存开启状态但已获取奖励）
                //如果当前未开启的宝箱，而关卡已经通关，则更改其状态为2
                if (boxModel.GetLocalData(curChapterList[j].id).State == 0 && LevelPatternMgr.Instance.IslevelSuccess(curChapterList[j].id))
                {
                    boxModel.SetLocalData(curChapterList[j].id, 2);
                }
                // State 0 shows a plain box, state 1 hides it as already opened, and any other
                // value shows the box with its glow.
                if (boxModel.GetLocalData(curChapterList[j].id).State == 0)
                {
                    boxObj.SetActive(true);
                }
                else if (boxModel.GetLocalData(curChapterList[j].id).State == 1)
                {
                    boxObj.SetActive(false);
                }
                else
                {
                    boxObj.SetActive(true);
                    boxEffectObj.SetActive(true);
                }
            }
        }
    }

    public void RefreshCombat()
    {
        // Forwards a combat refresh to the top bar; it needs an open screen, since CloseSelf sets
        // StoryLevel to null.
        StoryLevel.top.RefreshCombat();
    }
}
