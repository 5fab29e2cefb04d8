/*
 * Skip button overlay: Awake wires "btn_skip" to OnClickSkip, which runs the action SetCallback
 * last stored, or does nothing if none is stored.
 */
using UnityEngine;
using ConstData;

public class UISkip : UIBase
{	
	private System.Action callback = null;

	void Awake()
	{
		base.Awake();
		
		UIHelper.AddClickCallback(transform, "btn_skip", OnClickSkip);
	}

	void OnClickSkip(GameObject go)
	{
		if(callback != null)
		{
			callback();
		}
	}

	public void Show(bool isShow)
	{
		gameObject.SetActive(isShow);
	}

	public void SetCallback(System.Action action)
	{
		callback = action;
	}
}
