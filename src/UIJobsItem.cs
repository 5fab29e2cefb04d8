/*
 * One row in the task list: Awake finds its labels, reward slots and buttons, OnEnable and
 * OnDisable wire the claim and go-to buttons, and RefresUI fills the row from a TaskEntry. Clicks
 * pass the current entry to the GetRewardCall or doTaskCall delegates set by the owning screen, so
 * the row holds no task logic of its own.
 */
using UnityEngine;

        public class UIJobsItem : MonoBehaviour
        {
            public UILabel lblDes;
            public GameObject goRewardOne;
            public GameObject goRewardTwo;
            public UISprite sprRewardOne;
            public UISprite sprRewardTwo;
            public UITexture txtRewardOne;
            public UITexture txtRewardTwo;
            public UILabel lblRewardOne;
            public UILabel lblRewardTwo;
            public GameObject btnGet;
            public GameObject btnUnfinish;
            public UILabel lblUnfinish;
            public GameObject btnFinish;
            public GameObject dotask;
            public UILabel active;
            public UIGrid grid;

            /// <summary>
            /// Set by RefresUI; until then clicks are ignored.
            /// </summary>
            public TaskEntry curEntry;
            /// <summary>
            /// 领取奖励回调
            /// </summary>
            public DelegateGetReward GetRewardCall;
            /// <summary>
            /// 前往任务回调
            /// </summary>
            public DelegateDotask doTaskCall;

            public delegate void DelegateGetReward(TaskEntry entry);
            public delegate void DelegateDotask(TaskEntry entry);
            private void Awake()
            {
                lblDes = transform.Find("lblDes").GetComponent<UILabel>();
                goRewardOne = transform.Find("Grid/JobsRewadItem1").gameObject;
                goRewardTwo = transform.Find("Grid/JobsRewadItem2").gameObject;
                sprRewardOne = transform.Find("Grid/JobsRewadItem1/sprIcon").GetComponent<UISprite>();
                lblRewardOne = transform.Find("Grid/JobsRewadItem1/lblNum").GetComponent<UILabel>();
                txtRewardOne = transform.Find("Grid/JobsRewadItem1/txtIcon").GetComponent<UITexture>();
                sprRewardTwo = transform.Find("Grid/JobsRewadItem2/sprIcon").GetComponent<UISprite>();
                lblRewardTwo = transform.Find("Grid/JobsRewadItem2/lblNum").GetComponent<UILabel>();
                txtRewardTwo = transform.Find("Grid/JobsRewadItem2/txtIcon").GetComponent<UITexture>();
                btnGet = transform.Find("btnGet").gameObject;
                btnUnfinish = transform.Find("btnUnfinish").gameObject;
                lblUnfinish = transform.Find("btnUnfinish/Label").GetComponent<UILabel>();
                btnFinish = transform.Find("btnFinish").gameObject;
                dotask = transform.Find("dotask").gameObject;
                active = transform.Find("activeValue").GetComponent<UILabel>();
                grid = transform.Find("Grid").GetComponent<UIGrid>();
            }

            /// <summary>
            /// Subscribing here and unsubscribing in OnDisable keeps one handler per button even
            /// when the row is hidden and shown again.
            /// </summary>
            private void OnEnable()
            {
                UIEventListener.Get(btnGet).onClick += GetReward;
                UIEventListener.Get(dotask).onClick += DoTask;
            }

            private void OnDisable()
            {
                UIEventListener.Get(btnGet).onClick -= GetReward;
                UIEventListener.Get(dotask).onClick -= DoTask;
            }

            private void GetReward(GameObject go)
            {
                // Both an entry and a handler are needed, so a click before RefresUI or before the
                // owner sets the delegate does nothing.
                if (curEntry != null && GetRewardCall != null)
                {
                    GetRewardCall(curEntry);
                }
            }
            private void DoTask(GameObject go)
            {
                if (curEntry != null && doTaskCall != null)
                {
                    doTaskCall(curEntry);
                }
            }

            /// <summary>
            /// Shows the buttons by state: Finish shows the claim button, Doing shows progress plus
            /// the go-to button, Receive shows the done marker; any other state hides all four.
            /// </summary>
            public void RefresUI(TaskEntry entry)
            {
                curEntry = entry;
                lblDes.text = curEntry.missionConfig.missionDescribe;
                btnGet.SetActive(curEntry.state == TaskState.Finish);
                btnUnfinish.SetActive(curEntry.state == TaskState.Doing);
                btnFinish.SetActive(curEntry.state == TaskState.Receive);
                dotask.SetActive(curEntry.state == TaskState.Doing);
                // The activity label shows only on daily tasks, though its text is set for every
                // task.
                active.gameObject.SetActive(curEntry.taskType == TaskType.Daily);

                Reward reward = DataCenter.Instance.RewardDB[curEntry.missionConfig.rewardId];
                GoodsFactory.GoodsStandard[] goodses = GoodsFactory.RewardConvertGoods(reward);
                // Only the first two reward goods are shown; any more are skipped.
                for (int i = 0; i < goodses.Length; i++)
                {
                    if (i == 0)
                    {
                        // Goods that aren't items use a sprite: gold gets the gold icon and every
                        // other non-item type the diamond icon.
                        if (goodses[i].GoodsType != GoodsFactory.Types.TFire_Item)
                        {
                            txtRewardOne.gameObject.SetActive(false);
                            sprRewardOne.gameObject.SetActive(true);
                            sprRewardOne.spriteName = goodses[i].GoodsType == GoodsFactory.Types.TFire_Gold ? "jinbi" : "zuanshi";
                        }
                        else
                        {
                            txtRewardOne.gameObject.SetActive(true);
                            sprRewardOne.gameObject.SetActive(false);
                            Items items = DataCenter.Instance.ItemsDB[(int)goodses[i].GoodsID];
                            // Items of type 2 load a 128 by 64 texture; all other items load 64 by
                            // 64.
                            if (items.type == 2)
                            {
                                UIHelper.SetTexture(txtRewardOne, GoodsFactory.GetIconName(goodses[i]), 128, 64);
                            }
                            else
                            {
                                UIHelper.SetTexture(txtRewardOne, GoodsFactory.GetIconName(goodses[i]), 64, 64);
                            }
                        }
                        lblRewardOne.text = GoodsFactory.GetGoodsName(goodses[i]) + "*" + goodses[i].Number;
                    }
                    else if (i == 1)
                    {
                        if (goodses[i].GoodsType != GoodsFactory.Types.TFire_Item)
                        {
                            txtRewardTwo.gameObject.SetActive(false);
                            sprRewardTwo.gameObject.SetActive(true);
                            sprRewardTwo.spriteName = goodses[i].GoodsType == GoodsFactory.Types.TFire_Gold ? "jinbi" : "zuanshi";
                        }
                        else
                        {
                            txtRewardTwo.gameObject.SetActive(true);
                            sprRewardTwo.gameObject.SetActive(false);
                            Items items = DataCenter.Instance.ItemsDB[(int)goodses[i].GoodsID];
                            if (items.type == 2)
                            {
                                UIHelper.SetTexture(txtRewardTwo, GoodsFactory.GetIconName(goodses[i]), 128, 64);
                            }
                            else
                            {
                                UIHelper.SetTexture(txtRewardTwo, GoodsFactory.GetIconName(goodses[i]), 64, 64);
                            }
                        }
                        lblRewardTwo.text = GoodsFactory.GetGoodsName(goodses[i]) + "*" + goodses[i].Number;
                    }
                }
                // Slots with no reward are hidden, so a reward with one good shows only the first
                // slot.
                goRewardOne.SetActive(goodses.Length > 0);
                goRewardTwo.SetActive(goodses.Length > 1);

                if (btnUnfinish.activeSelf)
                {
                    // Progress reads current over target, e.g. 3 done of 5 shows "3/5"; it is only
                    // updated while the task is in progress.
                    lblUnfinish.text = entry.GetMissionCompeleteValue() + "/" + curEntry.missionConfig.missionCompleteNum;
                }
                active.text = "活跃度+" + entry.missionConfig.inactive;
                // Asks the NGUI grid to lay out again on its next update, since hiding a slot
                // changes the layout.
                grid.repositionNow = true;
            }
        }
