/*
 * Lazily created singleton that shows short text tips on a UITip loaded through UIManager. Each
 * setter stores the text first. If the tip is not loaded yet it requests the prefab, and OnloadTip
 * applies the stored text once the UI arrives. Otherwise the existing tip gets the text and
 * replays its alpha tween, which hides the tip when it finishes. Close releases the tip, so the
 * next setter loads it again.
 */
using UnityEngine;

public class TipMgr 
{
    public UITip tip = null;
    private string tipInfo = null;

    private static TipMgr instance = null;

    public static TipMgr Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new TipMgr();
            }

            return instance;
        }
    }

    //加载UI
    public void LoadUI()
    {
        UIManager.Instance.LoadUI ("UI/Prefab/Tip", OnloadTip);
    }

    //关闭tip
    public void Close()
    {
        if (tip != null)
        {
            tip.Close (20f);
            tip = null;
        }
    }

    //设置提示文本
    public void setTipInfo(string info)
    {
        // Stored before loading so OnloadTip can show it; a second call before loading finishes
        // replaces the text and requests the prefab again.
        tipInfo = info;

        if (tip == null)
        {
            LoadUI();
        }
        else
        {
            tip.InitTip (tipInfo);

            TweenAlpha ta = tip.GetComponent<TweenAlpha>();
            // Rewinding before PlayForward restarts the fade from its beginning for every new tip.
            ta.ResetToBeginning();
            ta.PlayForward();

            // SetOnFinished replaces the previous finish handler, so handlers do not accumulate
            // across tips.
            ta.SetOnFinished(delegate 
            {
                tip.gameObject.SetActive(false);
            });

            tip.ReStart();
            tip.gameObject.SetActive (true);
        }
    }

    void OnloadTip(UIBase obj)
    {
        this.tip = obj as UITip;
        tip.InitTip (tipInfo);

        // The first display fades alpha to 0 over 1 second after a 1.25 second delay, then hides
        // the tip.
        TweenAlpha ta = TweenAlpha.Begin(tip.gameObject, 1f, 0f);
        ta.SetOnFinished(delegate 
        {
            tip.gameObject.SetActive(false);
        });
        ta.delay = 1.25f;
    }

    /// <summary>
    /// Every tip kind shows as a plain tip.
    /// </summary>
    public void setTipInfo(string info, TipType type)
    {
        setTipInfo(info);
    }

    public void setTipInfo(string info, int size)
    {
        tipInfo = info;

        if (tip == null)
        {
            LoadUI();
        }
        else
        {
            // The font size is set only on the already-loaded path and is restored to 30 when the
            // fade finishes.
            this.tip.tipLabel.fontSize = size;
            tip.InitTip (tipInfo);

            TweenAlpha ta = tip.GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            ta.PlayForward();

            ta.SetOnFinished(delegate 
                {
                    tip.gameObject.SetActive(false);
                    this.tip.tipLabel.fontSize = 30;
                });

            tip.ReStart();
            tip.gameObject.SetActive (true);
        }
    }
    /// <summary>
    /// 设置网络错误提示 客户端错误
    /// </summary>
    public void SetNetTipInfo(int retcode)
    {
        // Codes -1 and 2 share one message; any code not listed leaves the text empty, and the tip
        // is still shown.
        tipInfo = string.Empty;
        switch (retcode)
        {
            case -1:
            case 2:
                tipInfo = "服务器繁忙";
                break;
            case 1:
                tipInfo = "请求参数错误";
                break;
            case 3:
                tipInfo = "含有敏感字";
                break;
            case 4:
                tipInfo = "上传积分数据异常";
                break;
            case 5:
                tipInfo = "重复领取";
                break;
            case 6:
                tipInfo = "荣誉币不足";
                break;
            case 7:
                tipInfo = "奖品已经被人抢光了";
                break;
            case 8:
                tipInfo = "未达到条件";
                break;
            case 9:
                tipInfo = "活动已经结束";
                break;
            case 10:
                tipInfo = "没有注册昵称";
                break;
            case 12:
                tipInfo = "破解版无法参与活动，请支持正版！";
                break;
        }
        if (tip == null)
        {
            LoadUI();
        }
        else
        {
            tip.InitTip(tipInfo);

            TweenAlpha ta = tip.GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            ta.PlayForward();

            ta.SetOnFinished(delegate
            {
                tip.gameObject.SetActive(false);
            });

            tip.ReStart();
            tip.gameObject.SetActive(true);
        }
    }
}
