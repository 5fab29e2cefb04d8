/*
 * Finds the address and phone inputs, title, submit and close buttons under this panel on wake,
 * for other code to read and wire.
 */
using UnityEngine;
public class UIUploadPhone : UIBase
{
	//地址
	public UIInput iptAddress;
	//电话号码
	public UIInput  iptPhone;
	public UILabel lblTitle;
	//提交按钮
	public GameObject btnCommit;
	//退出按钮
	public GameObject btnClose;

	Transform caechTr;

	private void Awake()
	{
		base.Awake();

		caechTr = transform;
		iptAddress = caechTr.Find("inputAddress").GetComponent<UIInput>();
		iptPhone = caechTr.Find("Input").GetComponent<UIInput>();
		lblTitle = caechTr.Find("lblTitle").GetComponent<UILabel>();
		btnCommit = caechTr.Find("Commite").gameObject;
		btnClose = caechTr.Find("btnClose").gameObject;
	}
}
