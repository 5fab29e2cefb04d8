/*
 * Countdown switch. When notified it shows the shared countdown panel from BattleMgr with the
 * param2 title and counts param1 seconds in Update. When time runs out it hides the panel, wakes
 * its end target, stops its sound, marks itself finished and deactivates.
 */
using UnityEngine;
using LuaInterface;

public class SwitchCountDown : BaseSwitch {

    private GameObject countdownGo;

    float begin;

    float countdown;

    string des;

    bool lessTen;

    UILabel timeLabel;

    public override void Initilize()
    {
        base.Initilize();

        try
        {
            // TryParse leaves countdown at 0 for non-numeric text, so the count ends on the first
            // active frame.
            float.TryParse(Attr.param1, out countdown);
            des = Attr.param2;
        }
        catch
        {
            Debugger.Log("SwitchCountDown---参数没有配置:" + Attr.param1 + "_" + Attr.param2);
        }

        

        countdownGo = BattleMgr.Ins.GetCountDown();

        timeLabel = countdownGo.transform.Find("time").GetComponent<UILabel>();
        SetFinish(false);
    }

    public override void BeNotify()
    {
        if (countdownGo != null)
        {
            countdownGo.SetActive(true);
            countdownGo.transform.Find("title").GetComponent<UILabel>().text = des;
            begin = 0;

            if(clips.Count>0)
            {
                // clips[0] loops for the whole count.
                SoundPlay(clips[0],true);
            }
            
        }
    }

    public override void Update()
    {
        base.Update();
        if(!isStop)
        {
            // Counting only runs while the shared panel is shown.
            if (countdownGo && countdownGo.activeSelf)
            {
                if (begin >= countdown)
                {
                    countdownGo.SetActive(false);
                    EndToNotify();
                    SoundReset();
                    SetFinish(true);
                    this.gameObject.SetActive(false);

                }
                else
                {
                    // Truncates the remaining seconds. For example, countdown 15 and begin 4.6
                    // give 10, which already takes the red branch.
                    int value = (int)(countdown - begin);

                    if (value > 10)
                    {
                        timeLabel.text = ConstStringTable.GetNumIntern(value);
                    }
                    else
                    {
                        // lessTen is never cleared, so the clips[1] loop starts once, when three
                        // or fewer whole seconds remain.
                        if (!lessTen&&value<=3)
                        {
                            lessTen = true;
                            SoundPlay(clips[1], true);
                        }
                        timeLabel.color = Color.red;
                        timeLabel.text = ConstStringTable.GetNumIntern(value);
                    }

                    begin += Time.deltaTime;
                }
            }
        }
    }
}
