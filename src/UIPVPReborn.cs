/*
 * Drives a respawn countdown panel. StartCountDown stores the total and remaining time and arms
 * the timer. Each Update then subtracts the frame time, shrinks the fill sprite to remaining over
 * total, and shows the whole seconds left. When time runs out, the timer disarms itself and
 * invokes OnFinish once. For example, with t = 5, after 2.3 s the fill is 2.7 / 5 = 0.54 and the
 * label shows 2.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class UIPVPReborn : UIBase
{
    Transform caechTr;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel lblLevel;
    /// <summary>
    /// 被击杀人姓名
    /// </summary>
    public UILabel lblName;
    /// <summary>
    /// 武器名
    /// </summary>
    public UILabel lblGunName;
    /// <summary>
    /// 连杀数
    /// </summary>
    public UILabel lblKillNumber;
    /// <summary>
    /// 倒计时显示
    /// </summary>
    public UILabel lblTime;
    /// <summary>
    /// 倒计时进度条
    /// </summary>
    public UISprite sprTime;
    /// <summary>
    /// 武器图片
    /// </summary>
    public UITexture txtGun;
    

    private bool CanStart;
    private float tempTime;
    private float needTime;
    
    public Action OnFinish;

    void Awake()
    {
        base.Awake();
        
        caechTr = transform;
        lblLevel = caechTr.Find("lblLevel").GetComponent<UILabel>();
        lblName = caechTr.Find("lblName").GetComponent<UILabel>();
        lblGunName = caechTr.Find("lblGunName").GetComponent<UILabel>();
        lblKillNumber = caechTr.Find("lblKillNumber").GetComponent<UILabel>();
        lblTime = caechTr.Find("lblTime").GetComponent<UILabel>();
        sprTime = caechTr.Find("TimePanel/sprTime").GetComponent<UISprite>();
        txtGun = caechTr.Find("txtGun").GetComponent<UITexture>();
        CanStart = false;
        // Awake clears OnFinish, so a finish handler has to be assigned after Awake has run.
        OnFinish = null;
    }

    public void StartCountDown(float t)
    {
        needTime = t;
        tempTime = t;
        lblTime.text = ConstStringTable.GetNumIntern((int)t);
        CanStart = true;
    }

    void Update()
    {
        if (CanStart)
        {
            tempTime -= Time.deltaTime;
            sprTime.fillAmount = tempTime / needTime;
            // The cast truncates toward zero, so the label reads 0 for the whole last second.
            lblTime.text = ConstStringTable.GetNumIntern((int)tempTime);
            if (tempTime <= 0)
            {
                CanStart = false;
                if(OnFinish != null)
                {
                    OnFinish();
                }
            }
        }
    }
}
