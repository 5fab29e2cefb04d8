/*
 * Singleton that shows the PVP honor award panel from two server responses: the rank result and
 * the reward state. The first LoadUI loads the prefab, and LoadHonorAward fills it; later calls
 * reuse the panel. When a panel is held, Close drops it along with the config tables and the
 * instance itself, so the next Instance access builds a fresh object and reruns Init.
 */
using UnityEngine;
using SimpleSQL;

public class HonorAwardMgr
{
    static private HonorAwardMgr instance;
    public static HonorAwardMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HonorAwardMgr();
                instance.Init();
            }
            return instance;
        }
    }

    private UIHonorAward award;
    private bool isExist;
    private rallario.CSQueryRankRes PVPAward;
    private rallario.CSQueryRewardStateRes PVPBtnState;
    /// <summary>
    /// Tables taken from DataCenter in Init; GetGradData and GetRewardData query them by id.
    /// </summary>
    private SqliteTable<PVPGradReward> myTable1;
    private SqliteTable<Reward> myTable2;

    private void Init()
    {
        myTable1 = DataCenter.Instance.PVPGradRewardDB;
        myTable2 = DataCenter.Instance.RewardDB;
    }

    public void LoadUI(rallario.CSQueryRankRes res, rallario.CSQueryRewardStateRes resAnother)
    {
        PVPAward = res;
        PVPBtnState = resAnother;
        // Reopening reactivates the panel and refills it from the new responses. The get button is
        // refreshed only when is_receive is set.
        if (isExist)
        {
            award.gameObject.SetActive(true);
            if (PVPBtnState.is_receive)
            {
                award.RefreshGetButton();
            }
            award.SetAwardItem(PVPAward);
            award.RefreshButton();
        }
        else
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/HonorAward", LoadHonorAward);
        }
    }

    private void LoadHonorAward(UIBase obj)
    {
        award = obj as UIHonorAward;
        if (PVPBtnState.is_receive)
        {
            award.RefreshGetButton();
        }
        award.SetAwardItem(PVPAward);
        // The first load calls SetBtnState, while the reuse path calls RefreshButton.
        award.SetBtnState();
    }

    public void Close()
    {
        if (award != null)
        {
            award.Close(20f);
            award = null;
            PVPAward = null;
            myTable1 = null;
            myTable2 = null;
            instance = null;
        }
        isExist = false;
    }

    public PVPGradReward GetGradData(int id)
    {
        return myTable1.Query(id);
    }

    public Reward GetRewardData(int id)
    {
        return myTable2.Query(id);
    }
}
