/*
 * Drop-item component that subscribes to enemy deaths and exposes a dictionary keyed by
 * DropItemData. The death handler and FlushDropData have empty bodies, and nothing here adds to
 * the dictionary.
 */
using System.Collections.Generic;


public class DropItemComp : ModeCompBase
{
    /// <summary>
    /// DropItemData does not override equality, so as a dictionary key each instance counts as
    /// distinct by reference.
    /// </summary>
    public class DropItemData
    {
        public int goodID;
        public int type;
        public int num;
    }
    public DropItemComp()
    {

    }
    
    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_DROPITEM;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
    }

    public override void Uninitialize()
    {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
    }

    public void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath damage)
    {

    }

    public Dictionary<DropItemData, int> GetDropItemList()
    {
        return dropItemList;
    }

    public void FlushDropData()
    {

    }

    Dictionary<DropItemData, int> dropItemList = new Dictionary<DropItemData, int>();
}
