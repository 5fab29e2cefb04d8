/*
 * Hides the UI objects named in a comma-separated parameter, looking each one up under "Client/UI
 * Root/" and deactivating it if found. AI stays paused through the base class. HideCoroutine does
 * the same after waiting through two end-of-frame points. Nothing here finishes the sub-step.
 */
using UnityEngine;
using System.Collections;

public class HideUIAction : GuideBaseAction
{

	public override void InitGuideAttr (GuideAttr attr)
	{
		guideAttr=attr;
	}


	public override void PerformAction (string param)
	{
		base.PerformAction (param);

        // Example: "Battle/A,Battle/B" hides "Client/UI Root/Battle/A" and "Client/UI
        // Root/Battle/B"; names that are not found are skipped.
        string[] actionParamSplit = param.Split(',');
        for (int i = 0; i < actionParamSplit.Length; ++i)
        {
            GameObject go = GameObject.Find("Client/UI Root/" + actionParamSplit[i]);
            if (go != null)
            {
                go.SetActive(false);
            }
        }
	}



	public override void FreeAction ()
	{
		base.FreeAction ();
	}



    IEnumerator HideCoroutine(string param)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        string[] actionParamSplite = param.Split(',');
        for (int i = 0; i < actionParamSplite.Length; i++)
        {
            GameObject go = GameObject.Find("Client/UI Root/" + actionParamSplite[i]);
            if (go != null)
            {
                go.SetActive(false);
            }
        }

    }

}
