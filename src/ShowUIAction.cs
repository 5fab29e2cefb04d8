/*
 * Activates each UI object named in a comma-separated param under Client's UI Root. For example,
 * "Battle/Fire,Battle/Jump" turns on two objects, and any path that is not found is skipped.
 */
using UnityEngine;

public class ShowUIAction : GuideBaseAction {

    public ShowUIAction() 
    {
    }

    public override void InitGuideAttr(GuideAttr attr)
    {
        guideAttr = attr;
    }

    public override void PerformAction(string param)
    {
        base.PerformAction(param);
        string[] uis = param.Split(',');
        for (int i=0;i<uis.Length;i++)
        {
            Transform ui = GameObject.Find("Client").transform.Find("UI Root/" + uis[i]);
            if (ui != null)
            {
                ui.gameObject.SetActive(true);
            }
        }
    }

    public override void FreeAction()
    {
        base.FreeAction();
    }
}
