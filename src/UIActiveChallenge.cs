/*
 * Active-challenge panel that finds its task list, timer, abandon button, completion label,
 * lottery button and key label by child path when it wakes, and clones its template task row on
 * request.
 */
using UnityEngine;

public class UIActiveChallenge : UIBase
{

    public GameObject[] btnGroup;
    public GameObject[] lockGroup;

    /// <summary>
    /// 任务
    /// </summary>

    public UIScrollView view;
    public UIGrid grid;
    public UIActiveChallengeItem taskItemPrefab;
    public UILabel lblTime;//倒计时
    public GameObject btnCancel;//遗弃按钮

    //新增积分领取
    public UILabel lblComplate;//完成状态
    public GameObject btnLottery;//抽奖按钮
    public UILabel lblKey;//钥匙文本

    /// <summary>
    /// These path lookups replace any values set in the inspector. A missing path fails with a null
    /// reference.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        lblTime = transform.Find("lblTime").GetComponent<UILabel>();
        btnCancel = transform.Find("btnCancel").gameObject;
        view = transform.Find("TaskGroup/view").GetComponent<UIScrollView>();
        grid = transform.Find("TaskGroup/view/Grid").GetComponent<UIGrid>();
        taskItemPrefab = transform.Find("TaskGroup/view/Grid/TaskItem").GetComponent<UIActiveChallengeItem>();

        lblComplate = transform.Find("TaskGroup/lblComplate").GetComponent<UILabel>();
        btnLottery = transform.Find("btnLottery").gameObject;
        lblKey = transform.Find("lblKey").GetComponent<UILabel>();
    }

    /// <summary>
    /// 创建任务对象
    /// </summary>
    /// <returns></returns>
    public UIActiveChallengeItem CreateTaskItem()
    {
        // The template row is itself a child of the grid, so copies are added beside it. Each copy
        // is activated in case the template has been hidden.
        GameObject go = NGUITools.AddChild(grid.gameObject, taskItemPrefab.gameObject);
        go.SetActive(true);
        UIActiveChallengeItem item = go.GetComponent<UIActiveChallengeItem>();
        return item;
    }

}
