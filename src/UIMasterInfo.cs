/*
 * Caches the achievement button and its red-dot child when the panel awakes.
 */
using UnityEngine;

public class UIMasterInfo : UIBase
{
	public GameObject btnTask;

	public GameObject redDot;

	public UIMasterInfo()
	{
	}

	private void Awake()
	{
		base.Awake();
		this.btnTask = base.transform.Find("btnAchieve").gameObject;
		this.redDot = base.transform.Find("btnAchieve/Dot").gameObject;
	}
}
