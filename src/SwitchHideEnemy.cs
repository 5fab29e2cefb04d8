/*
 * When notified, wakes its begin target at once, then hides the first alive NPC whose enemy config
 * id equals param1. Only if one is found does it wake its end target, finish and deactivate.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class SwitchHideEnemy : BaseSwitch {

    int enemyID;
    Agent enemyAgent;

    public override void Initilize()
    {
        base.Initilize();

        try
        {
            int.TryParse(Attr.param1,out enemyID);
           
        }
        catch
        {
            Debugger.Log("SwitchPlayEffect---参数没有配置:" + Attr.param1 + "_" + Attr.param2);
        }

        SetFinish(false);

    }

    public override void BeNotify()
    {
        BeginToNotify();
        List<Agent> agents = LevelSys.Instance.GetAllAliveNPC();
        for(int i=0;i<agents.Count;i++)
        {
            EnemyAttr eAttr = agents[i].BlackBoard.ModelData.EAttr;

            // NPCs without enemy config are skipped.
            if(eAttr!=null)
            {
                if (eAttr.id == enemyID)
                {
                    enemyAgent = agents[i];
                    break;
                }
            }

           
        }

        // With no match the switch stays active and unfinished.
        if(enemyAgent!=null)
        {
            enemyAgent.GameObject.SetActive(false);
            EndToNotify();
            SetFinish(true);
            this.gameObject.SetActive(false);
        }

    }



}
