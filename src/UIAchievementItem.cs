/*
 * Shows one achievement row: a task's description, up to two reward icons with labels, progress,
 * and the claim or finished state. RefresUI binds a TaskEntry and redraws everything from it, the
 * reward table and the task manager. Clicking the claim button passes that bound entry to
 * GetRewardCall, which the row's owner sets. Children are found by path in Awake, so the prefab
 * hierarchy must use those names.
 */
using UnityEngine;

public class UIAchievementItem : MonoBehaviour {

    public UILabel lblDes;
    public UIButton btnGet;
	public GameObject btnFinish;
    public GameObject RewardOne;
    public GameObject RewardTwo;
    public UITexture txtRewardOne;
    public UITexture txtRewardTwo;
    public UILabel lblRewardOne;
    public UILabel lblRewardTwo;
    public UILabel lblProgress;
	
	private Transform cacheTrans;
	
	public TaskEntry curEntry;
    
	public delegate void DelegateGetReward(TaskEntry entry);
	public DelegateGetReward GetRewardCall;

    void Awake()
    {
        cacheTrans = transform;
        lblDes = cacheTrans.Find("lblDes").GetComponent<UILabel>();
        btnGet = cacheTrans.Find("btnGet").GetComponent<UIButton>();
        btnFinish = cacheTrans.Find("btnFinish").gameObject;
        RewardOne = cacheTrans.Find("RewardOne").gameObject;
        RewardTwo = cacheTrans.Find("RewardTwo").gameObject;
        txtRewardOne = cacheTrans.Find("RewardOne/txtRewardOne").GetComponent<UITexture>();
        txtRewardTwo = cacheTrans.Find("RewardTwo/txtRewardTwo").GetComponent<UITexture>();
        lblRewardOne = cacheTrans.Find("RewardOne/lblRewardOne").GetComponent<UILabel>();
        lblRewardTwo = cacheTrans.Find("RewardTwo/lblRewardTwo").GetComponent<UILabel>();
        lblProgress = cacheTrans.Find("lblProgress").GetComponent<UILabel>();

	}
	
    void OnEnable()
	{
        // Subscribing on enable and removing on disable keeps one handler attached across repeated
        // show and hide cycles.
        UIEventListener.Get(btnGet.gameObject).onClick += GetReward;
	}
	
    void OnDisable()
	{
        UIEventListener.Get(btnGet.gameObject).onClick -= GetReward;
	}

    void GetReward(GameObject go)
	{
		// Clicks before RefresUI, or with no callback set, do nothing.
		if (curEntry != null && GetRewardCall != null) {
			GetRewardCall(curEntry);		
		}
	}

	public void RefresUI(TaskEntry entry)
	{
		curEntry = entry;
        lblDes.text = curEntry.missionConfig.missionDescribe;
        // The claim button shows only for state Finish and the finished marker only for Receive,
        // so other states show neither.
        btnGet.gameObject.SetActive(curEntry.state == TaskState.Finish);
        btnFinish.SetActive(curEntry.state == TaskState.Receive);

        Reward rewardItem = DataCenter.Instance.RewardDB[curEntry.missionConfig.rewardId];
        GoodsFactory.GoodsStandard[] rewardGoods = GoodsFactory.RewardConvertGoods(rewardItem);
        // Slots are switched on by reward count: one reward shows only the first slot, two show
        // both.
        RewardOne.SetActive(rewardGoods.Length>0);
        RewardTwo.SetActive(rewardGoods.Length > 1);
        if (rewardGoods.Length == 1)
        {
            SetRewardSize(rewardGoods[0], txtRewardOne);
            // Label reads the goods name, then "*" and the number, e.g. a number of 5 ends in
            // "*5".
            lblRewardOne.text = GoodsFactory.GetGoodsName(rewardGoods[0]) + "*" + rewardGoods[0].Number.ToString();
        }
        if (rewardGoods.Length == 2)
        {
            SetRewardSize(rewardGoods[0], txtRewardOne);
            lblRewardOne.text = GoodsFactory.GetGoodsName(rewardGoods[0]) + "*" + rewardGoods[0].Number.ToString();
            SetRewardSize(rewardGoods[1], txtRewardTwo);
            lblRewardTwo.text = GoodsFactory.GetGoodsName(rewardGoods[1]) + "*" + rewardGoods[1].Number.ToString();
        }

        // Progress shows only while the task is Doing, as current over required, e.g. "3/10".
        lblProgress.gameObject.SetActive(curEntry.state == TaskState.Doing);
        int nowNum = TaskMgr.Instance.GetTaskTypeDate(curEntry.missionConfig.missionComplete);
        int NeedNum = curEntry.missionConfig.missionCompleteNum;
        lblProgress.text = nowNum.ToString() + "/" + NeedNum.ToString(); 
	}

    void SetRewardSize(GoodsFactory.GoodsStandard rewardGoods, UITexture txtReward)
    {
        // Icons get 64 and 64, except TFire_Item goods whose item type is 2, which get 128 and 64.
        if (rewardGoods.GoodsType!=GoodsFactory.Types.TFire_Item)
        {
            UIHelper.SetTexture(txtReward,GoodsFactory.GetIconName(rewardGoods),64,64);
        }
        else
        {
            Items item = DataCenter.Instance.ItemsDB[(int)rewardGoods.GoodsID];
            if (item.type==2)
            {
                UIHelper.SetTexture(txtReward, GoodsFactory.GetIconName(rewardGoods), 128, 64);
            }
            else
            {
                UIHelper.SetTexture(txtReward, GoodsFactory.GetIconName(rewardGoods), 64, 64);
            }
        }
    }
}
