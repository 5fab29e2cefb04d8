/*
 * Lazily created singleton that opens and closes the challenge-level panel through UIManager.
 * isExist blocks duplicate loads from the moment a load is requested, and the panel reference only
 * arrives later through the load callback. returnUP closes the panel and then reopens the
 * challenge screen through ChalenMgr.
 */
using UnityEngine;

public class ChaLevelMgr
{
    private static ChaLevelMgr instance;

    private UIChaLevel bullets;

    private bool isExist;

    public static ChaLevelMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChaLevelMgr();
            }
            return instance;
        }
    }

    public void LoadUI()
    {
        if (isExist == false)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/ChalgMode", OnloadBullets);
        }
    }

    private void OnloadBullets(UIBase obj)
    {
        this.bullets = obj as UIChaLevel;
    }

    public void returnUP()
    {
        if (bullets != null)
        {
            bullets.Close(20);
            bullets = null;
        }
        isExist = false;

        ChalenMgr.Instance.ReturnThisUI();
    }

    public void Close()
    {
        if (bullets != null)
        {
            bullets.Close(20);
            bullets = null;
        }
        isExist = false;
    }

    void Update()
    {

    }
}
