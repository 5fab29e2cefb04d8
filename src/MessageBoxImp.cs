/*
 * Lazily created singleton that loads the message box prefab through UIManager in Init and keeps
 * the resulting MessageBox for Attach to hand out. Attach returns null until OnUIReady has run,
 * and UnInit closes the box and drops it.
 */
using UnityEngine;


public class MessageBoxImp
{
    private static MessageBoxImp m_Instance = null;

    private MessageBox msgBox = null;

    static MessageBoxImp()
    {
    }

    public static MessageBoxImp Ins
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MessageBoxImp();
            }
            return m_Instance;
        }
    }

    public MessageBox Attach()
    {
        return msgBox;
    }

    public void Init()
    {
        UIManager.Instance.LoadUI("UI/Prefab/message_box",OnUIReady);
    }

    public void UnInit()
    {

        msgBox.Close(20f);
        msgBox = null;
    }

    void OnUIReady(UIBase ui)
    {
        msgBox = ui as MessageBox;
    }

}
