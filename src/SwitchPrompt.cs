/*
 * Shows the shared NPC tip with param2 text when any collider enters, and wakes the begin target.
 * While the tip is visible it counts param1 seconds down, then hides the tip, wakes the end target
 * and deactivates.
 */
using UnityEngine;
using LuaInterface;

public class SwitchPrompt : BaseSwitch {

    private GameObject tipGo;
    private string des;
    float  delay;

    

    public override void Initilize()
    {
        base.Initilize();
        tipGo = BattleMgr.Ins.GetNPCTip();

        try
        {
            float.TryParse(Attr.param1,out delay);
            des = Attr.param2;
        }
        catch
        {
            Debugger.Log("SwitchPrompt---参数没有配置:" + Attr.param1 + "_" + Attr.param2);
        }

        SetFinish(false);

    }



    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);

        // No agent or owner check is made on entry.
        if (tipGo != null)
        {
            tipGo.SetActive(true);
            tipGo.transform.Find("lbl_des").GetComponent<UILabel>().text = des;
            BeginToNotify();
        }
    }

    public override void Update()
    {
        if(!isStop)
        {
            if (tipGo && tipGo.activeSelf)
            {
                // delay itself is consumed, so it is not restored between showings.
                delay -= Time.deltaTime;
                if (delay <= 0)
                {
                    tipGo.SetActive(false);
                    EndToNotify();
                    SetFinish(true);
                    this.gameObject.SetActive(false);
                }
            }
        }
        
    }



}
