/*
 * Stand-and-wait switch. While the local owner agent is in the trigger, a shared progress bar
 * labelled with param2 fills over param1 seconds. Leaving hides the bar and resets it. A full bar
 * wakes the end target, finishes the switch and deactivates it.
 */
using UnityEngine;
using LuaInterface;

public class SwitchReadLine : BaseSwitch {

    GameObject timeGo;

    float countdown;

    float begin;

    private Agent agent;

    public override void Initilize()
    {
        base.Initilize();

        try
        {
            float.TryParse(Attr.param1,out countdown);
        }
        catch
        {
            Debugger.Log("SwitchReadLine---参数没有配置:" + Attr.param1  + "_" + Attr.param2);
        }

        // The bar object is fetched only once per instance.
        if (timeGo == null)

        {
            timeGo = BattleMgr.Ins.GetReadline();
        }
       
        SetFinish(false);
    }

    public override void OnTriggerEnter(Collider other)
    {
        agent = other.gameObject.GetComponent<Agent>();
        if (agent == null || !agent.IsOwner)
        {
            return;
        }

        if (timeGo != null)
        {
            timeGo.SetActive(true);
            begin = 0;
            timeGo.transform.Find("name").GetComponent<UILabel>().text = Attr.param2;
            BeginToNotify();
        }
    }

    public override void OnTriggerExit(Collider other)
    {
        // Any collider leaving hides the bar and restarts progress; no owner check is made.
        base.OnTriggerExit(other);

        if(timeGo!=null)
        {
            timeGo.SetActive(false);
            begin = 0;
        }
    }

    public override void Update()
    {
        if(!isStop)
        {
            if (timeGo && timeGo.activeSelf)
            {
                if (begin >= countdown)
                {
                    timeGo.SetActive(false);
                    EndToNotify();
                    SetFinish(true);
                    this.gameObject.SetActive(false);
                }
                else
                {
                    // Fill is elapsed time over total time; for example, 1.5 of 3 seconds gives
                    // 0.5.
                    timeGo.GetComponent<UISlider>().value = begin / countdown;
                    begin += Time.deltaTime;
                }
            }
        }
        
    }

}
