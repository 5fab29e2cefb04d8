/*
 * Countdown panel that caches its description label and progress slider in Awake. SetTime shows
 * elapsed time as a fraction of the total.
 */
using UnityEngine;
using ConstData;

public class UICountDown : UIBase
{
	private GameObject cacheGo = null;
	private Transform cacheTr = null;
	private UILabel lblDes = null;
	private UISlider sldLine = null;

	void Awake()
	{
		base.Awake();

		cacheGo = this.gameObject;
		cacheTr = this.transform;
		lblDes = cacheTr.Find("lblDes").GetComponent<UILabel>();
		sldLine = cacheTr.Find("Slider").GetComponent<UISlider>();
	}

	public bool GetActiveState()
	{
		return cacheGo.activeSelf;
	}

	public void SetDes(string str)
	{
		lblDes.text = str;
	}

	public void SetTime(float passTime, float allTime)
	{
		// For example, a passTime of 3 and an allTime of 12 give a slider value of 0.25.
		sldLine.value = passTime / allTime;
	}
}
