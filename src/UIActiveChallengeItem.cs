/*
 * Drives one active-challenge task row. It shows the claim, go, done or lock button for the
 * entry's state, writes the description and progress, and fills up to three reward slots. SetLock
 * then compares the stored start date with the network time and locks tasks of later days until
 * they open, overriding the state buttons. Clicks on claim and go pass the current entry to the
 * GetRewardCall and doTaskCall delegates, which the row's owner assigns.
 */
using System;
using UnityEngine;

public class UIActiveChallengeItem : MonoBehaviour
{
    //显示按钮
    public GameObject btnGet;
    public GameObject btnFinish;
    public GameObject btnDoTask;
    public GameObject btnLock;//锁

    public UILabel lblDes;//任务描述
    public UILabel lblProgress;//任务进度

    public UIGrid gridReward;
    public GameObject RewardOne;
    public GameObject RewardTwo;
    public GameObject RewardThree;

    public UITexture txtRewardOne;
    public UITexture txtRewardTwo;
    public UITexture txtRewardThree;

    public UILabel lblRewardOne;
    public UILabel lblRewardTwo;
    public UILabel lblRewardThree;
    public UILabel lblLock;//锁的文本

    TaskEntry curEntry;
    /// <summary>
    /// Every child is found by path, so the names must match the prefab or a lookup fails with a
    /// null reference.
    /// </summary>
    void Awake()
    {
        btnGet = transform.Find("btnGet").gameObject;
        btnFinish = transform.Find("btnFinish").gameObject;
        btnDoTask = transform.Find("btnDoTask").gameObject;
        btnLock = transform.Find("btnLock").gameObject;

        lblDes = transform.Find("lblDes").GetComponent<UILabel>();

        //任务奖品相关
        gridReward = transform.Find("gridReward").GetComponent<UIGrid>();
        txtRewardOne = transform.Find("gridReward/RewardOne/txtIcon").GetComponent<UITexture>();
        txtRewardTwo = transform.Find("gridReward/RewardTwo/txtIcon").GetComponent<UITexture>();
        txtRewardThree = transform.Find("gridReward/RewardThree/txtIcon").GetComponent<UITexture>();

        lblRewardOne = transform.Find("gridReward/RewardOne/lblReward").GetComponent<UILabel>();
        lblRewardTwo = transform.Find("gridReward/RewardTwo/lblReward").GetComponent<UILabel>();
        lblRewardThree = transform.Find("gridReward/RewardThree/lblReward").GetComponent<UILabel>();

        lblProgress = transform.Find("lblProgress").GetComponent<UILabel>();
        lblLock = transform.Find("btnLock/lblLock").GetComponent<UILabel>();

        //父节点
        RewardOne = transform.Find("gridReward/RewardOne").gameObject;
        RewardTwo = transform.Find("gridReward/RewardTwo").gameObject;
        RewardThree = transform.Find("gridReward/RewardThree").gameObject;

    }

    /// <summary>
    /// Handlers are added on enable and removed on disable, so a row that is toggled off and on
    /// keeps one subscription per button.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(btnGet).onClick += GetReward;
        UIEventListener.Get(btnDoTask).onClick += DoTask;
    }

    void OnDisable()
    {
        UIEventListener.Get(btnGet).onClick -= GetReward;
        UIEventListener.Get(btnDoTask).onClick -= DoTask;
    }

    //获取奖励
    public void GetReward(GameObject go)
    {
        // Does nothing before RefresUI has set an entry or while no callback is assigned.
        if (curEntry != null && GetRewardCall != null)
        {
            GetRewardCall(curEntry);
        }
    }
    //做任务
    public void DoTask(GameObject go)
    {
        if (curEntry != null && doTaskCall != null)
        {
            doTaskCall(curEntry);
        }
    }

    //刷新
    public void RefresUI(TaskEntry entry)
    {

        // For Finish, Doing and Receive, exactly one of claim, go and done is shown; other states
        // show none. The progress label is visible only while Doing.
        curEntry = entry;
        btnGet.SetActive(curEntry.state == TaskState.Finish);
        btnDoTask.SetActive(curEntry.state == TaskState.Doing);
        lblProgress.gameObject.SetActive(curEntry.state == TaskState.Doing);
        lblDes.text = curEntry.missionConfig.missionDescribe;

        //已领取时显示完成图标
        btnFinish.SetActive(curEntry.state == TaskState.Receive);

        //本次任务进度
        int num = TaskMgr.Instance.GetTaskTypeDate(curEntry.missionConfig.missionComplete);
        // Progress is TaskMgr's counter for this task's completion kind over the required count,
        // and it is not clamped. For example, 2 of 5 prints "2/5".
        int total = curEntry.missionConfig.missionCompleteNum;
        lblProgress.text = num.ToString() + "/" + total.ToString();


        //设置奖励物品 最多为3项奖励
        Reward reward = DataCenter.Instance.RewardDB[curEntry.missionConfig.rewardId];
        GoodsFactory.GoodsStandard[] goodArry = GoodsFactory.RewardConvertGoods(reward);

        // Slot k is shown when there are more than k goods. Icons and text are written only when
        // there are one to three goods.
        RewardOne.SetActive(goodArry.Length > 0);
        RewardTwo.SetActive(goodArry.Length > 1);
        RewardThree.SetActive(goodArry.Length > 2);
        if (goodArry.Length == 1)
        {
            lblRewardOne.text = GoodsFactory.GetGoodsName(goodArry[0]) + "*" + goodArry[0].Number.ToString();
            SetRewardSize(goodArry[0], txtRewardOne);
        }
        else if (goodArry.Length == 2)
        {
            SetRewardSize(goodArry[0], txtRewardOne);
            lblRewardOne.text = GoodsFactory.GetGoodsName(goodArry[0]) + "*" + goodArry[0].Number.ToString();
            SetRewardSize(goodArry[1], txtRewardTwo);
            lblRewardTwo.text = GoodsFactory.GetGoodsName(goodArry[1]) + "*" + goodArry[1].Number.ToString();
        }
        else if (goodArry.Length == 3)
        {
            SetRewardSize(goodArry[0], txtRewardOne);
            lblRewardOne.text = GoodsFactory.GetGoodsName(goodArry[0]) + "*" + goodArry[0].Number.ToString();
            SetRewardSize(goodArry[1], txtRewardTwo);
            lblRewardTwo.text = GoodsFactory.GetGoodsName(goodArry[1]) + "*" + goodArry[1].Number.ToString();
            SetRewardSize(goodArry[2], txtRewardThree);
            lblRewardThree.text = GoodsFactory.GetGoodsName(goodArry[2]) + "*" + goodArry[2].Number.ToString();
        }
        // Must run after the state buttons are set, because a locked task overrides them.
        SetLock();
    }

    //根据任务的类型来设置锁
    void SetLock()
    {
        // The start date is stored as a yyyyMMdd string. It is parsed to an int and back, then
        // turned into a midnight DateTime through its yyyy-MM-dd text.
        StorageModel sModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        int registTime = int.Parse((string)sModel.SaveValue);
        DateTime dt = DateTime.ParseExact(registTime.ToString(), "yyyyMMdd", null);
        string registDate = dt.ToString("yyyy-MM-dd");
        DateTime registDateTime = Convert.ToDateTime(registDate);
        DateTime curDateTime = UIActiveChallengeMgr.Instance.GetNetDateTime();
        // ts.Days counts whole days since that midnight, truncated. Example: 1 day 10 hours after
        // the start gives 1, so the second-day task opens and the third-day task stays locked
        // until the count reaches 2.
        TimeSpan ts = curDateTime - registDateTime;
        // First-day tasks are never locked. Task types other than days one to four leave the lock
        // button as it was.
        if (curEntry.taskType == TaskType.Active_1thDay)
        {
            btnLock.SetActive(false);
        }
        else if (curEntry.taskType == TaskType.Active_2thDay)
        {
            btnLock.SetActive(false);
            // Locked: the state buttons are hidden, the unlock date (start plus one day) is shown,
            // and progress stays visible.
            if (ts.Days < 1)
            {
                btnLock.SetActive(true);
                lblLock.text = (registDateTime.AddDays(1)).ToString("yyyy.MM.dd") + "解锁";
                btnGet.SetActive(false);
                btnFinish.SetActive(false);
                btnDoTask.SetActive(false);
                lblProgress.gameObject.SetActive(true);
            }

        }
        else if (curEntry.taskType == TaskType.Active_3thDay)
        {
            btnLock.SetActive(false);
            // Same rule for the third day, using 2 days.
            if (ts.Days < 2)
            {
                btnLock.SetActive(true);
                lblLock.text = (registDateTime.AddDays(2)).ToString("yyyy.MM.dd") + "解锁";
                btnGet.SetActive(false);
                btnFinish.SetActive(false);
                btnDoTask.SetActive(false);
                lblProgress.gameObject.SetActive(true);
            }
        }
        else if (curEntry.taskType == TaskType.Active_4thDay)
        {
            btnLock.SetActive(false);
            // Same rule for the fourth day, using 3 days.
            if (ts.Days < 3)
            {
                btnLock.SetActive(true);
                lblLock.text = (registDateTime.AddDays(3)).ToString("yyyy.MM.dd") + "解锁";
                btnGet.SetActive(false);
                btnFinish.SetActive(false);
                btnDoTask.SetActive(false);
                lblProgress.gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// Icons are 64x64, except items whose ItemsDB type is 2, which get 128x64.
    /// </summary>
    void SetRewardSize(GoodsFactory.GoodsStandard rewardGoods, UITexture txtReward)
    {
        if (rewardGoods.GoodsType != GoodsFactory.Types.TFire_Item)
        {
            UIHelper.SetTexture(txtReward, GoodsFactory.GetIconName(rewardGoods), 64, 64);
        }
        else
        {
            Items item = DataCenter.Instance.ItemsDB[(int)rewardGoods.GoodsID];
            if (item.type == 2)
            {
                UIHelper.SetTexture(txtReward, GoodsFactory.GetIconName(rewardGoods), 128, 64);
            }
            else
            {
                UIHelper.SetTexture(txtReward, GoodsFactory.GetIconName(rewardGoods), 64, 64);
            }
        }
    }

    public delegate void DelegateGetReward(TaskEntry entry);
    public delegate void DelegateDotask(TaskEntry entry);
    /// <summary>
    /// Set by the row's owner. Either one may stay null, and then its button does nothing.
    /// </summary>
    public DelegateGetReward GetRewardCall;
    public DelegateDotask doTaskCall;

}
