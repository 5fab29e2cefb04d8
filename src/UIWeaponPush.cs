/*
 * Shows the recommended-gun panel. It pauses play by setting Time.timeScale to 0 while open, and
 * it displays the icon named by a PushGunConfig.
 */
using System;
using UnityEngine;

public class UIWeaponPush : UIBase
{
    public UITexture gunTexture;
    public GameObject clickUse;

    float timeScale;
    void InitComp()
    {
        gunTexture = transform.Find("blackbg/Texture").GetComponent<UITexture>();
        clickUse = transform.Find("blackbg/clickUse").gameObject;
    }

    void Awake()
    {
        base.Awake();

        InitComp();

        timeScale = Time.timeScale;
        Time.timeScale = 0;
    }

    void OnDestroy()
    {
        base.OnDestroy();
        // Restores the saved scale only if it wasn't 0.
        if (timeScale != 0)
            Time.timeScale = timeScale;
    }

    public void RefreshData(PushGunConfig config)
    {
        SetMainIcon(config.icon);
    }

    public void SetMainIcon(string name)
    { 
        Action<Texture> lfunc = (txt) =>
        {
            gunTexture.mainTexture = txt;
        };
        UIHelper.LoadTexture(name, lfunc);
    }
}
