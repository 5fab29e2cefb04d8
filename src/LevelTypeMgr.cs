/*
 * Decides whether a mode is unlocked: every mode is unlocked while GM.Instance.IsUnlockAllMode()
 * is true; otherwise the level named in the mode's ModeRuleDB row must have been cleared, and an
 * id of -1 keeps the mode locked without showing a tip.
 */
using UnityEngine;
using rallario;

public class LevelTypeMgr
{
    public static bool IsModeUnLock(LevelType type, bool needTip = true)
    {
        if (GM.Instance.IsUnlockAllMode())
            return true;

        int unlockId = DataCenter.Instance.ModeRuleDB[(int)type].unlockLevelID;
        if(unlockId != -1 && LevelPatternMgr.Instance.IslevelSuccess(unlockId))
        {
            return true;
        }

        if(unlockId != -1)
        {
            LevelAttr mapAttr = DataCenter.Instance.LevelAttrDB[unlockId];
            if (needTip)
                TipMgr.Instance.setTipInfo("通关" + mapAttr.name + "解锁");
        }
        return false;
    }
}
