/*
 * Shows this object for time seconds with a warning sound, then raises the static Finish event and
 * hides it; Show ignores calls while the object is already active.
 */
using UnityEngine;
using System.Collections;

public class Branch : MonoBehaviour
{
	public delegate void UIBranch();
	public static event UIBranch Finish;

	public  float time = 2;

	public void Show()
	{
		if(gameObject.activeSelf)
			return;
		time = 2;
		ShowBranchInfo();
	}

	private void ShowBranchInfo()
	{
		SoundMgr.Instance.PlayClip("BOSS_warning");
		gameObject.SetActive(true);
			StartCoroutine(ShowTime());
	}
	
	private IEnumerator ShowTime()
	{
		yield return new WaitForSeconds(time);
		if(Finish != null)
			Finish();
		gameObject.SetActive(false);
	}
}
