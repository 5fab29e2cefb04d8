/*
 * Runs a numbered tutorial made of steps and sub-steps. A lazily created singleton reads and saves
 * progress through GuideRecordMgr, gets the rows for a (step, sub-step) pair from GuideModel, and
 * hands each row to GuideActionMgr to perform. A start overload sets the start mode and loads the
 * guide prefab. LoadGuideUI then checks the first row's startMode against that mode before it
 * calls dealGuideStep. Progress then moves through on_Trriger_Guide, on_Trigger_SubStep_Finish and
 * on_Trigger_Step_Finish, which wait on Messenger events or box-collider triggers between rows.
 * When a chain ends or cannot begin, guideStartType becomes Finish and DoInstruction places the
 * finger over the main menu story button.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
using UnityEngine.UI;

public class GuideMgr
{
    /// <summary>
    /// Assigned only by the Instance getter on first access; constructing GuideMgr directly does
    /// not set it.
    /// </summary>
    public static GuideMgr _Instance;
    #region 数据
    /// <summary>
    /// Read once when the object is built, so it holds whatever LevelObjectMgr.Instance returned at
    /// that moment; it is passed to the flock data center when a level file is loaded in start(int,
    /// string).
    /// </summary>
    private LevelObjectMgr levelObjectMgr = LevelObjectMgr.Instance;
    #endregion

    #region 成员变量
    /// <summary>
    /// Overwritten by onMSG_ENEMY_BOTH on every non-null MSG_ENEMY_BORN, so it holds the most
    /// recently born enemy, not only the first.
    /// </summary>
    public Agent fristEnemy;//第一个怪
    /// <summary>
    /// Every row lookup in this class goes through this model; only the first row of a result is
    /// ever used.
    /// </summary>
    private GuideModel guideModel;
    private GuideFlockDataCenter guideFlockDataCenter; // 引导波次的数据处理
    private GuideActionMgr guideActionMgr; //引导或操作的封装类

    /// <summary>
    /// 当前引导的步骤
    /// </summary>
    public int guideStep;
    /// <summary>
    /// 当前引导的子步骤
    /// </summary>
    private int guideSubStep;
    /// <summary>
    /// 增加一个类使用
    /// </summary>
    public static bool IsCreate = false;
    /// <summary>
    /// 指引UI
    /// </summary>
    public UIGuide uiGuide;
    /// <summary>
    /// 指引开始类型
    /// </summary>
    public GuideStartType guideStartType;

    /// <summary>
    /// LoadGuideUI compares the member name as text with a row's startMode, so the names Game and
    /// UI must match the table values exactly. Finish means no guided sequence is running, and
    /// DoInstruction and FinishInstruction act only in that state.
    /// </summary>
    public enum GuideStartType
    {
        Game, UI, Finish
    }
    /// <summary>
    /// 指定开始的引导步骤。startpvp 先记下 102，start 只接受记录的下一步，所以竞技场引导从 103 开始
    /// </summary>
    public static class GuideID
    {
        public const int PVPStart = 103;
    }
    /// <summary>
    /// 所有关注的事件名称
    /// </summary>
    public string nowRegisterName = string.Empty;
    #endregion

    #region 构造函数

    /// <summary>
    /// 构造函数
    /// </summary>
    public GuideMgr() {
        // Set as soon as any instance is constructed; nothing in this class clears it again.
        IsCreate = true;
        guideFlockDataCenter = new GuideFlockDataCenter();
        guideModel = new GuideModel();
        guideActionMgr = new GuideActionMgr();
        // Listeners are attached only if the account's guide flag is 1 when the manager is built;
        // registration does not happen again later.
        RegisterEvent();
    }
    #endregion


    public static GuideMgr Instance
    {

        get {
            // The first access builds the manager, which also registers its event listeners.
            if (_Instance == null) {
                _Instance = new GuideMgr();
            }
            return _Instance;
        }
    }
    #region 公开方法

    /// <summary>
    /// 开始指引
    /// </summary>
    public void start()
    {
        // Resumes UI-mode guidance at the step after the saved one; for example, saved step 4
        // gives step 5, sub-step 1. The guide is actually entered in LoadGuideUI once the prefab
        // has loaded.
        guideStartType = GuideStartType.UI;
        this.guideStep = GuideRecordMgr.Instance.getGuideStep() + 1;
        guideSubStep = 1;
        UIManager.Instance.LoadUI("UI/Prefab/Guide",this.LoadGuideUI);
    }
    public void startpvp() {

        guideStartType = GuideStartType.UI;
        // Unlike start(), the step is used as given rather than plus one, and it is saved right
        // away; LoadGuideUI then looks up the rows for this step in UI mode.
        this.guideStep = 102;
        GuideRecordMgr.Instance.SetGuideStep(this.guideStep);
        guideSubStep = 1;
        UIManager.Instance.LoadUI("UI/Prefab/Guide", this.LoadGuideUI);
    }
    /// <summary>
    /// 指定在游戏中开始指引
    /// </summary>
    public void start(int startStep,string file = null)
    {
        // Game mode runs only when startStep is exactly one past the saved step; otherwise the
        // mode becomes Finish and no UI is loaded.
        this.guideStartType = GuideStartType.Game;
        // The flock data center is set up only for a non-empty file name that has a TextAsset
        // under LocalConfig/SubLevelData/; the loaded asset serves only as an existence check.
        if (file != null && !file.Equals(string.Empty))
        {
            //如果有文件，就加载这个文件
            TextAsset text = Resources.Load("LocalConfig/SubLevelData/"+file) as TextAsset;
            if(text != null)
            {
                this.guideFlockDataCenter.Initialize(file,levelObjectMgr);
            }
        }
        int tempStep;
        //获取当前关卡，为当前关卡做准备
        if (GuideRecordMgr.Instance.getGuideStep() <= 1) {
            tempStep = 1;
        } else {
            tempStep = GuideRecordMgr.Instance.getGuideStep();
        }
        int checkStep = tempStep + 1;
        if (checkStep == startStep)
        {
            this.guideStep = startStep;
            guideSubStep = 1;
            // Entering step 2 turns off the EnableAutoFire setting before the guide UI loads.
            if (startStep == 2)
            {
                CVar var = CVar.GetSafeCvar("EnableAutoFire", true);
                var.Boolean = false;
            }

            UIManager.Instance.LoadUI("UI/Prefab/Guide",this.LoadGuideUI);
        }
        else
        {
            this.guideStartType = GuideStartType.Finish;
        }
    }

    /// <summary>
    /// 启动指引
    /// </summary>
    public void TurnStart()
    {
        // Only makes sure a saved step exists: a saved value of 0 becomes 1 and is written back,
        // and positive values are left unchanged.
        this.guideStep = GuideRecordMgr.Instance.getGuideStep();
        if (this.guideStep <= 0)
        {
            this.guideStep ++;
            GuideRecordMgr.Instance.SetGuideStep(guideStep);
        }
    }

    /// <summary>
    /// 统计改指引
    /// </summary>
    public void ContinuGuide()
    {
        // Loads the guide prefab without looking up or starting any step; LoadUIContinu only
        // resets and initialises the UI.
        UIManager.Instance.LoadUI("UI/Prefab/Guide", this.LoadUIContinu);
    }


    public void LoadUIContinu(UIBase uibase)
    {
        // The earlier guide UI is cleared before its reference is replaced, so only the newly
        // loaded one stays active.
        if (uiGuide)
        {
            uiGuide.ClearUI();
            uiGuide = null;
        }
        uiGuide = uibase as UIGuide;
        uiGuide.InitUI();
    }


    public void LoadGuideUI(UIBase uibase)
    {
        // Clears any previous guide UI first so that only the newly loaded instance is kept and
        // initialised.
        if (uiGuide)
        {
            uiGuide.ClearUI();
            uiGuide = null;
         
        }
        

        uiGuide = uibase as UIGuide;

        uiGuide.InitUI();

        // Only the first row of (guideStep, guideSubStep) decides what happens. Its startMode must
        // equal the current guideStartType name for dealGuideStep to run. For example, start()
        // sets UI, so a row whose startMode is "Game" drops to Finish instead.
        List<GuideAttr> guideAttrs = guideModel.QueryGuideAttr(guideStep, guideSubStep);
        if(guideAttrs != null && guideAttrs.Count > 0)
        {
            string startType = guideAttrs[0].startMode;
            if(startType != null && startType.Equals(guideStartType.ToString()))
            {
                //相当于开始指引
                this.dealGuideStep(guideStep);
            }else
            {
                //指引没有完成
                this.guideStartType = GuideStartType.Finish;
                this.DoInstruction();
            }
        }else
        {
            //指引没有完成
            this.guideStartType = GuideStartType.Finish;
            this.DoInstruction();
        }

    }
    /// <summary>
    /// 注册所有事件
    /// </summary>
     public void RegisterEvent()
     {
         // Account key 1 is the only account record this class reads, and every guide check uses
         // its guide flag.
         AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
         if (accountInfo.guide == 1)
         {
             // BacthOver removes this listener itself once its level and step condition is met.
             Messenger.AddListener<int, int>("MSG_LEVEL_BATCH_OVER", this.BacthOver);
             Messenger.AddListener<Agent>("MSG_ENEMY_BORN", this.onMSG_ENEMY_BOTH);
             Messenger.AddListener<bool>("MSG_LEVEL_CLEARANCE", this.OnEndClearance);
             Messenger.AddListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", this.HeroInjure);
             Messenger.AddListener<Agent, bool>("MSG_TRIGGER_VEHICLER", this.TriggerVehicler);
         }
     }


    /// <summary>
    /// 反注册数据
    /// </summary>
    public void UnRegisterEvent()
     {
         AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
         if (accountInfo.guide == 1)
         {
             // Uses the same guide-flag check as RegisterEvent; if the flag reads differently now,
             // nothing is removed.
             Messenger.RemoveListener<bool>("MSG_LEVEL_CLEARANCE", this.OnEndClearance);
             Messenger.RemoveListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", this.HeroInjure);
             Messenger.RemoveListener<Agent, bool>("MSG_TRIGGER_VEHICLER", this.TriggerVehicler);
         }
     }
    #endregion

    #region 私有方法

    /// <summary>
    /// 获取波次引导对象，注意：只有在guidemgr.start()开始以后，对应的对象才不会为null。
    /// </summary>
    /// <returns></returns>
    public GuideFlockDataCenter GetGuideFlockDataCenter() {
        return this.guideFlockDataCenter;
    }

    /// <summary>
    /// 触发载具
    /// </summary>
    void TriggerVehicler(Agent obj,bool isClosed)
    {
        // Only the close notification counts, and only once per saved record: the vehicle counter
        // is checked and then raised before the row for step 101, sub-step 1 runs, so later
        // triggers return early.
        if (isClosed)
        {
            AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
            if (accountInfo.guide == 1)
            {
                //判断时间
                if (GuideRecordMgr.Instance.getTriggerVehiclerTimes() > 0)
                {
                    return;
                }
                GuideRecordMgr.Instance.AddTriggerVehiclerTimes(1);
                List<GuideAttr> guildAttrs = guideModel.QueryGuideAttr(101, 1);
                if(guildAttrs != null && guildAttrs.Count > 0)
                {
                    GuideAttr guideAttr = guildAttrs[0];
                    guideActionMgr.DealGuideAction(guideAttr);
                }
            }
        }
    }

    /// <summary>
    /// 英雄受伤
    /// </summary>
    /// <param name="agent"></param>
    /// <param name="actionInjury"></param>
    void HeroInjure(Agent agent, AgentActionInjury actionInjury)
    {
        AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
        if (accountInfo.guide == 1)
        {
            LevelSys levelSys = LevelSys.Instance;
            Agent hero = levelSys.GetHero();
            if (hero == null)
            {
                return;
            }
            if (levelSys.GetLevelType() == LevelType.Level_Normal_Type)
            {
                AgentBlackBoard basc = hero.BlackBoard;
                float maxHealth = basc.BaseSetup.MaxHealth;
                // Fires when current health is at most half of max health. For example, max 200
                // and health 100 gives 2.0 and triggers, while health 101 gives about 1.98 and
                // does not.
                if (maxHealth / basc.Health >= 2.0)
                {
                    // The medical-kit guidance is shown once, because AddUserMedicalKitTimes
                    // raises the same stored counter before the row for step 100 runs.
                    if (GuideRecordMgr.Instance.getTrrigeMedicalKitTimes() > 0)
                    {
                        return;
                    }
                    GuideRecordMgr.Instance.AddUserMedicalKitTimes(1);
                    List<GuideAttr> guildAttrs = guideModel.QueryGuideAttr(100, 1);
                    if (guildAttrs != null && guildAttrs.Count > 0)
                    {
                        GuideAttr guideAttr = guildAttrs[0];
                        guideActionMgr.DealGuideAction(guideAttr);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 批次完成
    /// </summary>
    /// <param name="m_batchGroupID"></param>
    /// <param name="index"></param>
    private void BacthOver(int m_batchGroupID,int index)
    {
        AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
        if (accountInfo.guide == 1)
        {
            LevelSys levelSys = LevelSys.Instance;
            // Fires only on batch index 2 of normal level 110101 while the current step is 3. It
            // then runs the row for the current guideSubStep, which earlier sub-step handling may
            // already have advanced.
            if (levelSys.GetLevelType() == LevelType.Level_Normal_Type && index == 2
                && LevelSys.Instance.GetCurLevelID() == 110101 && this.guideStep == 3)
            {
                //取消注册
                Messenger.RemoveListener<int, int>("MSG_LEVEL_BATCH_OVER", this.BacthOver);
                //获取开始指引
                List<GuideAttr> guideAttrs = guideModel.QueryGuideAttr(guideStep, guideSubStep);
                if (guideAttrs.Count > 0)
                {
                    guideActionMgr.DealGuideAction(guideAttrs[0]);
                }
            }
        }
    }
    /// <summary>
    /// 获取怪出来的事件 传过来第一个怪
    /// </summary>
    /// <param name="target"></param>
    private void onMSG_ENEMY_BOTH(Agent target)
    {
        if(target == null)
        {
            return;
        }
        fristEnemy = target;
    }
    /// <summary>
    /// 结算相关回调
    /// </summary>
    /// <param name="bSucc"></param>
    public void OnEndClearance(bool bSucc)
    {
        // Level clearance resets the guide UI, frees running actions and clears the trigger data,
        // but leaves guideStep, guideSubStep and guideStartType unchanged.
        if (uiGuide)
        {
           uiGuide.InitUI();
        }
        //清除动作
        if (guideActionMgr != null)
        {
            guideActionMgr.FreeAction();
        }
        //清除生成的数据
        if (guideFlockDataCenter != null)
        {
            guideFlockDataCenter.ClearDataCenter();
        }
    }
    private void OnLoadUiFinish(string name)
    {
        // The handler removes itself using the string it receives as the event name, so removal
        // matches only when the payload equals the registered message name.
        Messenger.RemoveListener<string>(name, this.OnLoadUiFinish);
        // Runs the row for the current sub-step, which dealGuideStep or on_Trigger_SubStep_Finish
        // set before subscribing.
        List<GuideAttr> attrs = guideModel.QueryGuideAttr(guideStep, guideSubStep);
        if (attrs.Count > 0)
        {
            guideActionMgr.DealGuideAction(attrs[0]);
        }
    }

    /// <summary>
    /// C# 引导部分判断
    /// </summary>
    /// <param name="tempGuideStep"></param>
    /// <param name="tempGuideSubStep"></param>
    public void on_Trriger_Guide(int tempGuideStep, int tempGuideSubStep)
    {
        //如果有参数判断参数，如果不满足参数条件执行on_Trigger_Step_Finish
        List<GuideAttr> attrs = guideModel.QueryGuideAttr(tempGuideStep, tempGuideSubStep);
        // Only the first row matters. A row whose triggerFinish is "auto" or contains "click" is
        // simply performed. Any other row moves on to the next sub-step if one exists, otherwise
        // to the next step when isNextIndex is 1, and otherwise guidance finishes.
        if (attrs.Count > 0)
        {
            if (attrs[0].triggerFinish.Equals("auto"))
            {
                //自动执行
                this.guideActionMgr.DealGuideAction(attrs[0]);
                return;
            }else if (attrs[0].triggerFinish.Contains("click"))
            {
                //触发点击
                guideActionMgr.DealGuideAction(attrs[0]);
                return;
            }

            //判断是否还有其他子步骤
            int nextSubStep = tempGuideSubStep + 1;
            List<GuideAttr> nextAttrs = guideModel.QueryGuideAttr(tempGuideStep, nextSubStep);
            if (nextAttrs.Count > 0)
            {
                guideSubStep = nextSubStep;
                guideActionMgr.DealGuideAction(nextAttrs[0]);
            }else
            {

                if (attrs[0].isNextIndex==1){
                    //没有
                    guideActionMgr.FreeAction();
                    uiGuide.InitUI();
                    int nextStep = tempGuideStep + 1;
                    guideSubStep = 1;
                    this.dealGuideStep(nextStep);
                }else{
                    this.guideStartType = GuideStartType.Finish;
                    this.DoInstruction();
                }
            }
        }
    }

    /// <summary>
    /// 返回主菜单退出指引
    /// </summary>
    public void Exit()
    {
        // Unlike SetExiteGame, this leaves running actions and any message listener in place and
        // keeps the current mode.
        if (uiGuide)
        {
            uiGuide.InitUI();
        }
        //清除生成的数据
        if (guideFlockDataCenter != null)
        {
            guideFlockDataCenter.ClearDataCenter();
        }
    }

    /// <summary>
    /// c#引导子步骤完成部分
    /// </summary>
    public void on_Trigger_SubStep_Finish(int tempGuideStep, int tempGuideSubStep)
    {
        //判断下个是不是完成了
        int nextSubStep = tempGuideSubStep + 1;
        List<GuideAttr> nextAttrs = guideModel.QueryGuideAttr(tempGuideStep, nextSubStep);
        if (nextAttrs.Count == 0)
        {
            // At the end of a step the UI and actions are reset before on_Trigger_Step_Finish
            // reads the finished row's isNextIndex.
            uiGuide.InitUI();
            guideActionMgr.FreeAction();
            on_Trigger_Step_Finish(tempGuideStep,tempGuideSubStep);
        }else if(nextAttrs[0].condition!= null && nextAttrs[0].condition.Contains("MSG_ENEMY_BORN"))
        {
            // No action is started and no listener is added here; only the sub-step index moves.
            guideSubStep = nextSubStep;
        }
        /*判断有没有约束*/
        else if (nextAttrs[0].condition != null && nextAttrs[0].condition.Contains("MSG_")){
            guideSubStep = nextSubStep;
            // When the message arrives, OnLoadUiFinish runs the row for the guideSubStep set just
            // above.
            Messenger.AddListener<string>(nextAttrs[0].condition, this.OnLoadUiFinish);
        }
        else if (nextAttrs[0].condition != null && nextAttrs[0].condition.Contains("boxcollider"))
        {
            guideSubStep = nextSubStep;
            guideFlockDataCenter.DectGuideFlockTrigge(nextAttrs[0]);
            guideActionMgr.DealGuideAction(nextAttrs[0]);
        }
        else if (nextAttrs[0].triggerFinish != null && nextAttrs[0].triggerFinish.Contains("boxcollider"))
        {
            guideSubStep = nextSubStep;
            guideFlockDataCenter.DectGuideFlockTrigge( nextAttrs[0]);
            guideActionMgr.DealGuideAction(nextAttrs[0]);
        }
        else
        {
            guideSubStep = nextSubStep;
            guideActionMgr.DealGuideAction(nextAttrs[0]);
        }
    }

    /// <summary>
    /// C#引导节点完成部分
    /// </summary>
    /// <param name="tempGuideStep"></param>
    /// <param name="tempGuideSubStep"></param>
    public void on_Trigger_Step_Finish(int tempGuideStep,int tempGuideSubStep)
    {
        // Decides from the given row's isNextIndex. A positive value enters the next step at
        // sub-step 1. Otherwise guidance ends only when the row's guideStep is below 150, and
        // nothing happens for higher steps. dealGuideStep passes the row count here, which names
        // the last row when sub-steps are numbered 1 to n.
        List<GuideAttr> attrs = guideModel.QueryGuideAttr(tempGuideStep, tempGuideSubStep);
        if (attrs.Count > 0)
        {
            GuideAttr attr = attrs[0];
            if (attr.isNextIndex > 0)
            {
                int nextStep = tempGuideStep + 1;
                guideSubStep = 1;
                this.dealGuideStep(nextStep);
            }else
            {
                if (attr.guideStep < 150)
                {
                    //执行步骤的最后一个UI动作
                    this.guideStartType = GuideStartType.Finish;
                    this.DoInstruction();
                }

            }
        }
    }


    /// <summary>
    /// 处理引导步骤
    /// </summary>
    /// <param name="guideStep"></param>
    private void dealGuideStep(int guideStep)
    {
        // Sets the current step and resets the sub-step to 1, then branches on the first row: the
        // step is skipped by activeCondition, performed immediately, armed as a box-collider
        // trigger, or deferred until a Messenger event. A row whose condition matches none of
        // these does nothing.
        this.guideStep = guideStep;
        guideSubStep = 1;
        List<GuideAttr> attrs = guideModel.QueryGuideAttr(guideStep, guideSubStep);
        if (attrs.Count > 0)
        {
            string triggerName = "boxcollider_";
            GuideAttr attr = attrs[0];
            //判断当前指定的guide是否跳过
            bool checkOk = GuideRecordMgr.Instance.CheckParam(attr.activeCondition);
            if (!checkOk)
            {
                //到达这一步，代表跳过当前步骤，进行指引
                int attrCount = this.guideModel.QueryGuideAttrSubstepCount(guideStep);
                GuideRecordMgr.Instance.SetGuideStep(guideStep);
                this.on_Trigger_Step_Finish(guideStep,attrCount);
                return;
            }
            //判断其匹配类型
            if (attr.condition.Equals("Immediately"))
            {
                //此种情况下第一个步骤已经生效
                this.guideActionMgr.DealGuideAction(attr);

                //解析波触发器
                string finish = attr.triggerFinish;
                // The text after "boxcollider_" is parsed as the trigger number, so "boxcollider_3"
                // gives 3. int.Parse throws on anything that is not a number.
                if (finish.Contains(triggerName))
                {
                    int startIndex = finish.IndexOf(triggerName);
                    string condition = finish.Substring(startIndex + triggerName.Length);
                    int num = int.Parse(condition);
                    guideFlockDataCenter.CreateFlockTrigger(num, guideStep, 1);
                }

            }else if (attr.condition.Contains(triggerName))
            {
                //此种情况下退出 BoxColider碰撞
                string condition = attr.condition;
                int startIndex = condition.IndexOf(triggerName);
                string conditionStr = condition.Substring(startIndex + triggerName.Length);
                int num = int.Parse(conditionStr);
                guideFlockDataCenter.CreateFlockTrigger(num,guideStep,1);  
            }else if (attr.condition.Contains("MSG_"))
            {
                //说明是监听消息
                string shows = attr.triggerFinish;
                if(shows != null && shows.Contains(triggerName))
                {
                    int startIndex = shows.IndexOf(triggerName);
                    string conditionStr = shows.Substring(startIndex + triggerName.Length);
                    int num = int.Parse(conditionStr);
                    guideFlockDataCenter.CreateFlockTrigger(num, guideStep, 1);
                }
                this.guideStartType = GuideStartType.UI;
                if (attr.condition.Equals("MSG_LOAD_MAIN_FINISH") && HallSys.Instance.GetUIMainMenu() != null)
                {
                   guideActionMgr.DealGuideAction(attr);
                    return;
                }
                nowRegisterName = attr.condition;
                Messenger.AddListener<string>(attr.condition, this.OnLoadUiFinish);
            }
        }
    }

    /// <summary>
    ///  //游戏结束
    /// </summary>
    public void SetExiteGame()
    {
        // Full teardown when leaving a game: resets the UI, frees actions, clears trigger data,
        // removes the listener whose name dealGuideStep last stored, and marks guidance as
        // finished.
        if (uiGuide != null)
        {
            uiGuide.InitUI();
        }
        //清除动作
        if (guideActionMgr != null)
        {
            guideActionMgr.FreeAction();
        }
        //清除生成的数据
        if (guideFlockDataCenter != null)
        {
            guideFlockDataCenter.ClearDataCenter();
        }
        // An empty value means dealGuideStep has not stored any message name.
        if (!nowRegisterName.Equals(string.Empty))
        {
            Messenger.RemoveListener<string>(nowRegisterName, this.OnLoadUiFinish);
        }
        guideStartType = GuideStartType.Finish;
    }


    #endregion

    #region UI引导
    /// <summary>
    /// 指引的完成处理
    /// </summary>
    public void DoInstruction()
    {

        //获取账户信息
        AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
        if (accountInfo.guide == 1)
        {
            //mainmenu节点
            int tempLevelId = 0;
            // Acts only while the highest unlocked normal level id is at most 110205, guidance is
            // in Finish, and both the main menu and the guide UI exist.
            if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
            {
                tempLevelId = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;  
                //指引界面关卡选择处理
                if (tempLevelId <= 110205 && guideStartType == GuideStartType.Finish && HallSys.Instance.GetUIMainMenu() != null
                    && this.uiGuide != null)
                {
                    GameObject go = GameObject.Find("Client/UI Root/MainMenu/Container/btn_story");
                    GameObject cameragObj = GameObject.Find("Client/UI Root/Camera");
                    if (go != null && cameragObj != null)
                    {
                        Camera camera = cameragObj.GetComponent<Camera>();
                        // WorldToScreenPoint measures pixels from the bottom-left corner, and
                        // subtracting half the screen size moves the origin to the centre. For
                        // example, a button at (800, 450) on a 1600×900 screen becomes (0, 0),
                        // which is then set as the finger's local position.
                        Vector3 vPos = camera.WorldToScreenPoint(go.transform.position) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
                        if (Instance != null && Instance.uiGuide != null)
                        {
                            this.uiGuide.ShowGuideObejct();
                            GameObject fingersClickTemp = Instance.uiGuide.fingersClick;
                            fingersClickTemp.transform.localPosition = vPos;
                            fingersClickTemp.SetActive(true);
                        }
                    }
                }
               
            }
        }
    }
    /// <summary>
    /// 结束指引
    /// </summary>
    public void FinishInstruction()
    {
        //获取账户信息
        AccountInfo accountInfo = DataCenter.Instance.AccountInfoDB[1];
        if (accountInfo.guide == 1)
        {
            //mainmenu节点
            int tempLevelId = 0;
            if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
            {
                // Uses the same level and mode gate as DoInstruction but does not need the main
                // menu; it moves the finger under the guide UI's own object and hides it.
                tempLevelId = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
                //指引界面关卡选择处理
                if (tempLevelId <= 110205 && guideStartType == GuideStartType.Finish)
                {
                    if (Instance != null && Instance.uiGuide != null)
                    {
                        //进行关闭
                        GameObject fingersClickTemp = Instance.uiGuide.fingersClick;
                        GameObject hide = uiGuide.transform.gameObject;
                        fingersClickTemp.transform.parent = hide.transform;
                        fingersClickTemp.SetActive(false);
                    }
                }
            }
        }
    }
    #endregion

}
