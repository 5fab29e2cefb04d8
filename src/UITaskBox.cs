/*
 * One daily-activity box on the task screen. It keeps a display state, toggles an open sprite and
 * an effect child to match, and mirrors the state into a stored record keyed by its threshold plus
 * 201000. SetData must run before either SetState, because it sets config and the key and creates
 * the record. Stored values 0, 1 and 2 stand for inactive, claimable and claimed.
 */
using UnityEngine;

/// <summary>
/// 宝箱类
/// </summary>
public class UITaskBox : MonoBehaviour
{
    public GameObject sprOpen;
    public GameObject goEffect;
    // 当前状态
    [HideInInspector]
    public BoxState curState;
    // 配置的活跃度节点
    public int inactive;
    public Inactive config;

    /// <summary>
    /// The field initializer runs when the component is created, so local storage must be ready by
    /// then.
    /// </summary>
    private StorageTaskStateModel stateModel =
           LocalStorageMgr.Instance.GetLocalData<StorageTaskStateModel>(GoodsFactory.Types.TFire_TaskState);

    private void Awake()
    {
        // Overwrites any Inspector-assigned objects with the children named "Open" and
        // "meirishadi"; a missing child makes .gameObject throw.
        sprOpen = transform.Find("Open").gameObject;
        goEffect = transform.Find("meirishadi").gameObject;        
    }

    public void SetData(Inactive config)
    {
        this.config = config;
        // E.g. a threshold of 60 gives the record key 201060.
        this.inactive = config.inactive + 201000;

        StorageTaskStateData tempData = stateModel.GetLocalData(inactive);
        if (tempData == null)
        {
            stateModel.AddLocalData(config.inactive + 201000, 0);
            stateModel.Save();
        }
    }

    public void SetState(BoxState state)
    {
        curState = state;
        UpdateState(curState);

        // Relies on the record that SetData created.
        StorageTaskStateData tempData = stateModel.GetLocalData(inactive);
        tempData.TaskSate = (int)state;
        tempData.Save();
    }

    public void SetState(int value)
    {
        StorageTaskStateData tempData = stateModel.GetLocalData(inactive);
        // E.g. threshold 60: value 30 stores 0; value 60 with stored state not 2 stores 1; value
        // 90 with stored 2 stays claimed. Dropping below the threshold resets the record to 0.
        if (value < config.inactive)
        {
            curState = BoxState.Inactive;
            UpdateState(curState);

            tempData.TaskSate = 0;
            tempData.Save();
        }
        else if (value >= config.inactive && (int)tempData.TaskSate != 2)
        {
            curState = BoxState.CanGet;
            UpdateState(curState);

            tempData.TaskSate = 1;
            tempData.Save();
        }
        else
        {
            curState = BoxState.Finish;
            UpdateState(curState);

            tempData.TaskSate = 2;
            tempData.Save();
        }
    }

    public void UpdateState(BoxState curState)
    {
        // Any state not listed leaves both objects unchanged.
        switch (curState)
        {
            case BoxState.Inactive:
                sprOpen.SetActive(false);
                goEffect.SetActive(false);
                break;
            case BoxState.CanGet:
                sprOpen.SetActive(false);
                goEffect.SetActive(true);
                break;
            case BoxState.Finish:
                sprOpen.SetActive(true);
                goEffect.SetActive(false);
                break;
        }

    }
}
