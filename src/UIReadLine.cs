/*
 * Progress bar with a caption. SetDes writes the label found under "name", and SetTime sets the
 * slider to elapsed time over total time.
 */
using UnityEngine;
using ConstData;

public class UIReadLine : MonoBehaviour 
{
	private Transform cacheTr = null;

	private UISlider sldSelf = null;
	private UILabel lblDes = null;

	void Awake()
	{
		cacheTr = this.transform;
		sldSelf = cacheTr.GetComponent<UISlider>();
		lblDes = cacheTr.Find("name").GetComponent<UILabel>();
	}

	public void Set(string des,float allTime,float passTime)
	{
		SetDes(des);
	}

	public void SetDes(string des)
	{
		lblDes.text = (des);
	}

	public void SetTime(float passTime,float allTime)
	{
		// For example, 5 of 20 seconds gives a slider value of 0.25.
		sldSelf.value = passTime / allTime;
	}
}
