/*
 * Opens one package-contents window: LoadUI loads the prefab, passes title, name, description,
 * goods and business type to its Init and wires the close button; CloseSelf unwires the button and
 * allows the next load.
 */
using UnityEngine;
using System;
using rallario;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPackageMgr
{
    #region 单例模式
    private static UIPackageMgr instance = null;

    private UIPackageMgr() { }

    public static UIPackageMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPackageMgr();
            }
            return instance;
        }
    }
    #endregion

    private UIPackage ui = null;

    private bool isExist = false;
    private string Title = "打开宝箱";

    public void LoadUI(string name, string desc, System.Collections.Generic.List<GoodsInfo> packageData, int busiType)
    {
        // A call made while a window is loading or open is dropped along with its data.
        if (isExist)
        {
            return;
        }

        LoadUI(
            delegate(UIBase obj)
            {
                OnLoad(obj, Title, name, desc, packageData, busiType);
            }
         );
    }

    private void OnLoad(UIBase obj, string title, string name, string desc, System.Collections.Generic.List<GoodsInfo> packageData, int busiType)
    {
        this.ui = (UIPackage)obj;
        this.ui.Init(title, name, desc, packageData, busiType);

        this.AddEvent();
    }

    private void LoadUI(Action<UIBase> onLoad)
    {
        // Set before loading, so a second call during the load is dropped.
        isExist = true;
        UIManager.Instance.LoadUI(UIManager.RESPTH + "UIPackage", onLoad);
    }


    //----------------------事件处理函数---------------------//
    private void AddEvent()
    {
        UIEventListener.Get(ui.btnClose).onClick += CloseUI;
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(ui.btnClose).onClick -= CloseUI;
    }

    private void CloseUI(GameObject go)
    {
        CloseSelf();
    }

    /// <summary>
    /// Needs ui to have been set by OnLoad; ui is not cleared after closing.
    /// </summary>
    public void CloseSelf()
    {
        RemoveEvent();
        ui.Close(20);
        isExist = false;
    }
}
