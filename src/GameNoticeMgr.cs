/*
 * Shows the hall notice popup through a lazily created shared instance. LoadUI requests the
 * prefab, and the load callback fills the label from the hall's pending notice, clears that notice
 * and wires the close button. Closing runs the one-shot m_Close callback, closes the view and
 * resets state so the popup can be loaded again.
 */
using System;


public class GameNoticeMgr
{
    private static GameNoticeMgr instance;

    private UIGameNotice uiNotice;

    public Action m_Close;

    /// <summary>
    /// True from the moment a load is requested until the popup is closed.
    /// </summary>
    public bool m_Activation;
    /*****************************
     * 构造函数
     * ***************************/
    public GameNoticeMgr()
    {

    }
    /*****************************
     * 获取实例
     * ***************************/
    public static GameNoticeMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameNoticeMgr();
            }
            return instance;
        }
    }

    public void LoadUI()
    {
        if (uiNotice == null)
        {
            UIManager.Instance.LoadUI("UI/Prefab/GameNotice", loadSign);
            m_Activation = true;
        }
    }

    private void loadSign(UIBase obj)
    {
        uiNotice = obj as UIGameNotice;
        uiNotice.lblContent.text = HallSys.Instance.noticeInfo.content;
        HallSys.Instance.noticeInfo = null;
        UIEventListener.Get(uiNotice.btnclose).onClick += CloseSelf;
    }

    private void CloseSelf(UnityEngine.GameObject go)
    {
        if (m_Close != null)
        {
            m_Close();
            m_Close = null;
        }
        uiNotice.Close(20);
        uiNotice = null;
        m_Activation = false;
    }
}
