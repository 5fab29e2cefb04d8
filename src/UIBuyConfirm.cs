/*
 * Caches the confirm dialog's remind label and three buttons by child name in Awake, after base
 * setup, so UIBuyConfirmMgr can set the text and attach click handlers.
 */
using UnityEngine;

public class UIBuyConfirm : UIBase
{

	public UILabel lblRemind;
	public UIButton btnYes;
	public UIButton btnNo;
	public UIButton btnCancel;
	public Transform cacheTrans;

	void Awake()
	{

		base.Awake();

		cacheTrans = this.transform;

		lblRemind = cacheTrans.Find("lblRemind").GetComponent<UILabel>();
		btnYes = cacheTrans.Find("btnYes").GetComponent<UIButton>();
		btnNo = cacheTrans.Find("btnNo").GetComponent<UIButton>();
		btnCancel = cacheTrans.Find("btnCancel").GetComponent<UIButton>();
	}
}
