/*
 * On notify, shows the optional particle object with a one-time clips[0] sound, wakes the begin
 * target and starts a param1-second timer. When the timer runs out, the switch wakes its end
 * target, finishes and deactivates.
 */
using UnityEngine;
using LuaInterface;

public class SwitchPlayEffect : BaseSwitch {

    public GameObject particle;

    float delay;

    float begin;

    bool notified;

    public override void Initilize()
    {
        base.Initilize();

        try
        {
            float.TryParse(Attr.param1, out delay);
        }
        catch
        {
            Debugger.Log("SwitchPlayEffect---参数没有配置:" + Attr.param1 + "_" + Attr.param2);
        }
        SetFinish(false);
    }

    public override void BeNotify()
    {
        if(particle!=null)
        {
            particle.SetActive(true);
            SoundPlay(clips[0],false);
        }

        BeginToNotify();
        begin = 0;
        notified = true;
    }

    public override void Update()
    {
        if(!notified)
            return;
        // While isStop is set the timer still advances; only the finish step waits.
        if(!isStop && begin>=delay)
        {
            EndToNotify();
            SetFinish(true);
            gameObject.SetActive(false);
            return;
        }

        begin += Time.deltaTime;
    }

}
