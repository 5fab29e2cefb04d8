/*
 * Opens pop-up windows chosen by POPTYPE; only ChangeName is handled. The first request loads the
 * ChangeName prefab through UIManager and caches the instance in a static field. Later requests
 * while it is cached just update its name. Closing it fires the shared static callBack and clears
 * the cache.
 */
using UnityEngine;
using Net;
using rallario;
using System;
public class POPMgr
{

    public enum POPTYPE
    {
        ChangeName,
    }
    static UIChangeName uiChangeName;

    public static Action callBack;
    public static void POPWindow(POPTYPE type, params string[] args)
    {
        Action<UIBase> call = null;
        switch (type)
        {
            case POPTYPE.ChangeName:
                if (uiChangeName == null)
                {
                    call = (uiObj) =>
                    {
                        uiChangeName = uiObj as UIChangeName;
                        // args[0] is read unconditionally, so callers must pass at least one
                        // string.
                        uiChangeName.SetName(args[0]);
                        uiChangeName.OnUIClosed += (ui) => {
                           if(callBack!=null)
                            {
                                callBack();
                            }
                            uiChangeName = null;
                        };
                    };
                    UIManager.Instance.LoadUI("UI/Prefab/ChangeName", call);
                }
                else
                {
                    uiChangeName.SetName(args[0]);
                }
                break;
        }
        
    }

}
