/*
 * Caches the mode and map labels, the close mask and every UIMatchInfoItem under Grid when the
 * panel awakes.
 */
using UnityEngine;

public class UIMatchInfo : UIBase
{
	public UILabel lblMode;

	public UILabel lblMapName;

	public UIMatchInfoItem[] matchInfoItems;

	public GameObject btnClose;

	private Transform caechTr;

	public UIMatchInfo()
	{
	}

	private void Awake()
	{
		base.Awake();
		this.caechTr = base.transform;
		this.lblMode = this.caechTr.Find("lblMode").GetComponent<UILabel>();
		this.lblMapName = this.caechTr.Find("lblMapName").GetComponent<UILabel>();
		this.matchInfoItems = this.caechTr.Find("Grid").GetComponentsInChildren<UIMatchInfoItem>();
		this.btnClose = this.caechTr.Find("sprMask").gameObject;
	}
}
