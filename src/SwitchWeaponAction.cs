/*
 * Runs a guide step that equips the weapon named by param and waits for a click on the guide
 * background. The weapon comes from the first row of the weapon table whose name matches. The
 * click hides the background, runs the post actions and reports the sub-step finished.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SwitchWeaponAction : GuideBaseAction
{

    GameObject clickObject;

    public SwitchWeaponAction()
    {
    }

    public override void InitGuideAttr(GuideAttr attr)
    {
        guideAttr = attr;
    }

    public override void PerformAction(string param)
    {
        base.PerformAction(param);
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.PlayGuideClip(guideAttr.voice);
        }
        string btnPath = "Guide/" + "bg";
        string path = "UI Root/" + btnPath;
        clickObject = GameObject.Find("Client").transform.Find(path).gameObject;
        clickObject.SetActive(true);
        UIEventListener.Get(clickObject).onClick += ClickListener;

        //更换武器
        StringBuilder queryBuilder = LuaInterface.StringBuilderCache.Acquire(256);
        queryBuilder.Append("select * from ");
        queryBuilder.Append(WeaponConfig.tableName);
        queryBuilder.Append(" where weaponName = \"");
        // Double quotes are doubled so the name stays inside the quoted literal, e.g. He"ro
        // becomes He""ro. A null param appends nothing, which gives an empty name.
        queryBuilder.Append(param == null ? null : param.Replace("\"", "\"\""));
        queryBuilder.Append("\"");
        string queryStr = LuaInterface.StringBuilderCache.GetStringAndRelease(queryBuilder);
        
        List<WeaponConfig> weaponList = DataCenter.Instance.WeaponConfigDB.Query(queryStr);
        // With no matching row the weapon is left unchanged, but the click still finishes the
        // step.
        if (weaponList.Count > 0)
        {
            GunData weapon = new GunData();
            weapon.Init((ObscuredInt)weaponList[0].id, 1, 1, 1);
            PlayerControlsMobile.OnChangeWeapon(weapon);
        }
    }

    public override void FreeAction()
    {
        base.FreeAction();
        if (guideAttr.voice != null)
        {
            SoundMgr.Instance.StopGuideVoice();
        }
    }

    public void ClickListener(GameObject go)
    {
        clickObject.SetActive(false);
        // Unsubscribing stops later clicks on the reused background from finishing the step again.
        UIEventListener.Get(go).onClick -= ClickListener;
        GuideActionMgr.Instance.DealPostAction(guideAttr);
        GuideMgr.Instance.on_Trigger_SubStep_Finish(guideAttr.guideStep, guideAttr.guideSubStep);
    }
}
