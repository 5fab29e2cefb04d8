/*
 * Shows full-screen effect objects for a set time: ShowEfx indexes efxs by the UIEfxType value,
 * activates that entry and records its end time, and Update deactivates entries whose time has
 * passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFullScreenEfx : MonoBehaviour
{
	public GameObject[] efxs;

	private float[] efxEndTimes;

	private List<int> showIndexs;

	private int Length;

	private void Awake()
	{
		if (efxs != null)
		{
			this.Length = efxs.Length;
		}
		this.efxEndTimes = new float[this.Length];
		this.showIndexs = new List<int>();
	}

	public void ShowEfx(UIEfxType type, float time)
	{
		int num = (int)type;
		if (num >= this.Length)
		{
			return;
		}
		if (null == this.efxs[num])
		{
			LuaInterface.Debugger.Log("UIEfxType：" + type + " efx is NULL!");
		}
		else
		{
			this.efxs[num].SetActive(true);
			this.efxEndTimes[num] = Time.timeSinceLevelLoad + time;
			this.showIndexs.Add(num);
		}
	}

	private void Update()
	{
		for (int i = this.showIndexs.Count - 1; i >= 0; i--)
		{
			int num = this.showIndexs[i];
			// Showing an active effect again adds its index twice, and the latest end time governs
			// both entries.
			if (Time.timeSinceLevelLoad > this.efxEndTimes[num])
			{
				this.efxs[num].SetActive(false);
				this.showIndexs.RemoveAt(i);
			}
		}
	}
}
