/*
 * NGUI view for the task window: on Awake it finds its tabs, task grids, daily activity boxes and
 * weekly activity boxes by child path and sets up the daily boxes from the current activity value.
 * Callers build task rows through the two create methods, which clone one template row into the
 * main or daily grid. UpdataBoxState and UpdataWeeklyBoxState refresh the box visuals once the
 * activity value or the claimed-box code changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

        public class UIJobs : UIBase
        {
            public UITop top;
            public GameObject btnMain;
            public GameObject btnDay;
            /// <summary>
            /// Template row cloned for both grids; it sits inside the main grid.
            /// </summary>
            public GameObject jobsItemPrefab;
            public UIGrid mainGrid;
            public UIScrollView dayScrollView;
            public UIGrid dayGrid;
            public GameObject mainObject;
            public GameObject dayObject;
            public UISlider slide;  //未领取活跃度宝箱滑动条
            public GameObject active;  //未领取活跃度挂件
            public UILabel lblActive;   //活跃度文字
            /// <summary>
            /// Not looked up in Awake, so it comes from the serialized prefab; InitBox pairs it by
            /// index with the activity table.
            /// </summary>
            public UITaskBox[] boxs;    //未领取宝箱奖励

            public GameObject weeklyActive;  //周活跃挂件
            public UILabel lblWeeklyActive;  //周活跃度文字
            public UITexture box1Texture;    //未领取周活跃度宝箱1
            public UITexture box2Texture;    //未领取周活跃度宝箱2
            public GameObject box1Open;      //开启后周活跃度宝箱1
            public GameObject box2Open;      //开启后周活跃度宝箱2
            public GameObject weeklyBox1Effect;  //周活跃度宝箱1特效
            public GameObject weeklyBox2Effect;  //周活跃度宝箱2特效
            public UISlider weeklySlider;        //周活跃度滚动条

            private void Awake()
            {
                base.Awake();
                top = transform.Find("Top").GetComponent<UITop>();
                btnMain = transform.Find("LeftBtns/btnMain").gameObject;
                btnDay = transform.Find("LeftBtns/btnDay").gameObject;
                jobsItemPrefab = transform.Find("RightContent/JobsScrollMain/Grid/JobsItem").gameObject;
                active = transform.Find("RightContent/Inactive").gameObject;
                mainGrid = transform.Find("RightContent/JobsScrollMain/Grid").GetComponent<UIGrid>();
                dayGrid = transform.Find("RightContent/JobsScrollDaily/Grid").GetComponent<UIGrid>();
                dayScrollView = transform.Find("RightContent/JobsScrollDaily").GetComponent<UIScrollView>();
                mainObject = transform.Find("RightContent/JobsScrollMain").gameObject;
                dayObject = transform.Find("RightContent/JobsScrollDaily").gameObject;
                slide = transform.Find("RightContent/Inactive/slider").GetComponent<UISlider>();
                lblActive = transform.Find("RightContent/Inactive/Label (1)").GetComponent<UILabel>();

                weeklyActive = transform.Find("RightContent/WeeklyActive").gameObject;
                lblWeeklyActive = transform.Find("RightContent/WeeklyActive/Label (1)").GetComponent<UILabel>();
                box1Texture = transform.Find("RightContent/WeeklyActive/Box1").GetComponent<UITexture>();
                box2Texture = transform.Find("RightContent/WeeklyActive/Box2").GetComponent<UITexture>();
                box1Open = transform.Find("RightContent/WeeklyActive/Box1/Open").gameObject;
                box2Open = transform.Find("RightContent/WeeklyActive/Box2/Open").gameObject;
                weeklyBox1Effect = transform.Find("RightContent/WeeklyActive/Box1/meirishadi (3)").gameObject;
                weeklyBox2Effect = transform.Find("RightContent/WeeklyActive/Box2/meirishadi (4)").gameObject;
                weeklySlider = transform.Find("RightContent/WeeklyActive/Slider").GetComponent<UISlider>();

                // The value is turned into an int through its string form; int.Parse throws if
                // that string isn't a plain integer.
                int activeValue = int.Parse(TaskMgr.Instance.ActiveValue.ToString());  //活跃度
                InitBox(activeValue);
            }

            public UIJobsItem CreateMainJosItem()
            {
                // NGUITools.AddChild instantiates the template under the grid; the clone copies
                // the template's active state, so it is switched on here, which also runs
                // UIJobsItem.OnEnable and wires its clicks.
                GameObject go = NGUITools.AddChild(mainGrid.gameObject, jobsItemPrefab);
                go.SetActive(true);
                UIJobsItem item = go.GetComponent<UIJobsItem>();
                return item;
            }

            /// <summary>
            /// Same as the main version but parents the clone to the daily grid.
            /// </summary>
            public UIJobsItem CreateDailyJosItem()
            {
                GameObject go = NGUITools.AddChild(dayGrid.gameObject, jobsItemPrefab);
                go.SetActive(true);
                UIJobsItem item = go.GetComponent<UIJobsItem>();
                return item;
            }
            public void InitBox(int value)
            {
                // The table must have at least as many rows as there are boxes, or list[i] throws;
                // extra rows are ignored.
                List<Inactive> list = DataCenter.Instance.InactiveDB.GetAllList();
                for (int i = 0; i < this.boxs.Length; i++)
                {
                    this.boxs[i].SetData(list[i]);
                    this.boxs[i].SetState(value);
                }
            }
            public void UpdataBoxState(List<Inactive> list, int activeValue, int SaveGetTimes)
            {
                // Each box keeps the data set in InitBox; only its state is refreshed from
                // activeValue.
                for (int i = 0; i < this.boxs.Length; i++)
                {
                    this.boxs[i].SetState(activeValue);
                }
            }

            /// <summary>
            /// SaveGetTimes codes which weekly boxes were claimed (0 none, 1 first, 2 second, 3
            /// both); any other value leaves the boxes unchanged. An effect marks a box whose
            /// threshold is reached but not yet claimed.
            /// </summary>
            public void UpdataWeeklyBoxState(List<WeeklyActive> list, int weeklyActiveValue, int SaveGetTimes)
            {
                if (SaveGetTimes == 0)  //第0种的判断条件是2个宝箱都未领取（SaveGetTimes==0）
                {
                    // Thresholds come from the first two weekly rows, so the list needs at least
                    // two entries.
                    int a = list[0].weeklyActive;   //服务器数据库中Weeklyactive的ID为1的weeklyActive字段
                    int b = list[1].weeklyActive;   //服务器数据库中Weeklyactive的ID为2的weeklyActive字段
                    // With thresholds 50 and 100, a value of 30 shows no effect, 70 shows only the
                    // first and 120 shows both; the open markers aren't touched in this case.
                    if (weeklyActiveValue < a)
                    {
                        this.weeklyBox1Effect.SetActive(false);
                        this.weeklyBox2Effect.SetActive(false);
                    }
                    else if (weeklyActiveValue >= a && weeklyActiveValue < b)
                    {
                        this.weeklyBox1Effect.SetActive(true);
                        this.weeklyBox2Effect.SetActive(false);
                    }
                    else if (weeklyActiveValue >= b)
                    {
                        this.weeklyBox1Effect.SetActive(true);
                        this.weeklyBox2Effect.SetActive(true);
                    }
                }
                else if (SaveGetTimes == 1)  //第1种的判断条件是只有第一个宝箱已领取（SaveGetTimes==1）
                {
                    this.box1Open.SetActive(true);  //开启了第1个宝箱
                    this.box2Open.SetActive(false);

                    this.weeklyBox1Effect.SetActive(false);  //第1个特效关掉
                    // Only the second box can still be claimed, so only its threshold is checked.
                    WeeklyActive weeklyActiveBox = list[1];
                    if (weeklyActiveValue < weeklyActiveBox.weeklyActive)
                    {
                        this.weeklyBox2Effect.SetActive(false);
                    }
                    else
                    {
                        this.weeklyBox2Effect.SetActive(true);
                    }
                }
                else if (SaveGetTimes == 2)  //第2种的判断条件是只有第二个宝箱已领取（SaveGetTimes==2）
                {
                    this.box1Open.SetActive(false);
                    this.box2Open.SetActive(true);

                    // The first box's effect shows here without a threshold check.
                    this.weeklyBox1Effect.SetActive(true);
                    this.weeklyBox2Effect.SetActive(false);
                }
                else if (SaveGetTimes == 3)  //第3种的判断条件是2个宝箱都已领取（SaveGetTimes==3）
                {
                    box1Open.SetActive(true);
                    box2Open.SetActive(true);

                    weeklyBox1Effect.SetActive(false);
                    weeklyBox2Effect.SetActive(false);
                }
            }
        }
