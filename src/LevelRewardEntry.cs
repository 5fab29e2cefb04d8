/*
 * Tracks one level-reward entry: its state and drawn reward, cached in fields and persisted under
 * its id through the storage model. A stored record decides the state when one exists; otherwise
 * the highest unlocked normal level is compared with the entry's required level, and later
 * victories can advance the state.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelRewardEntry
{
    public int id;
    private StorageLevelRewardActionModel model;
    public ActionState state;
    public ActionType actionType;
    public int RewardID;
    public rallario.PackgeActiveInfo infor;
    public GoodsFactory.Types goodType;
    public LevelRewardEntry (int id,rallario.PackgeActiveInfo infor,int actionType, StorageLevelRewardActionModel model)
    {
        init (id,infor, actionType, model);
    }
    public void init(int id,rallario.PackgeActiveInfo infor,int actionType, StorageLevelRewardActionModel model){
        this.id = id;
        this.infor = infor;
        this.model = model;
        this.actionType = (ActionType)actionType;
        RewardID = GetRewardID ();
        state = GetActionState ();
    }

    /// <summary>
    /// A stored record wins. Without one, a highest unlocked normal level above infor.level gives
    /// Finish, which is persisted; for example, with unlocked level 12 and infor.level 10 the
    /// result is Finish. Otherwise the result is Doing, which is not stored.
    /// </summary>
    public ActionState GetActionState ()
    {   
        StorageLevelRewardActionData data = model.GetLocalData (id);
        if (data != null) {
            int state = (int)data.State;
            return (ActionState)state;
        }
        int curLevelID  = 0;
        if (LevelPatternMgr.Instance.GetHighestUnlockLevel (LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null) {
            curLevelID = (int)LevelPatternMgr.Instance.GetHighestUnlockLevel (LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
            if (curLevelID > infor.level) {
                SetActionState (ActionState.Finish);
                return ActionState.Finish;
            }
        }

        return ActionState.Doing;
    }
    public void SetActionState (ActionState state)
    { 
        this.state = state;
        model.AddLocalData (id, (int)state, 0, 0);
    }
    /// <summary>
    /// Uses &gt;= where GetActionState uses &gt;, so clearing level 10 finishes an entry whose
    /// infor.level is 10, but only while state is 0.
    /// </summary>
    public void SetActionCompeleteValue (int value)
    {
        if (value >= infor.level && (int)state == 0) {
            state = ActionState.Finish;
            SetActionState (ActionState.Finish);
        }
    }
    public int GetRewardID ()
    {
        StorageLevelRewardActionData data = model.GetLocalData (id);
        if (data != null) {
            int rewardID = (int)data.RewardID;
            return rewardID;
        }
        return 0;

    }
    public void SetRewardID (int RewardID, GoodsFactory.Types goodType)
    {
        this.RewardID = RewardID;
        this.goodType = goodType;
        model.AddLocalData (id, (int)state, RewardID, (int)goodType);
    }
}
