/*
 * A lazily created singleton holding two cheat flags, unlock-all-levels and unlock-all-modes. The
 * debug panel sets them, and other code can read them through the Is methods.
 */
using UnityEngine;

public class GM
{
    static private GM inst = null;

    /// <summary>
    /// Both flags start false and stay false until a setter is called; nothing here resets them.
    /// </summary>
    private bool bUnlockAllLevel = false;
    private bool bUnlockAllMode = false;

    public static GM Instance
    {
        get
        {
            if (null == inst)
            {
                inst = new GM();
            }
            return inst;
        }
    }

    public void SetUnlockAllLevel(bool bUnlock)
    {
        bUnlockAllLevel = bUnlock;
    }

    public bool IsUnlockAllLevel()
    {
        return bUnlockAllLevel;
    }

    public void SetUnlockAllMode(bool bUnlock)
    {
        bUnlockAllMode = bUnlock;
    }

    public bool IsUnlockAllMode()
    {
        return bUnlockAllMode;
    }
}
