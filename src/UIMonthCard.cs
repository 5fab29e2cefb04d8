/*
 * Binds the monthly card prefab's nodes in Awake: the Mianu subtree holds the purchase view and
 * the Receive subtree holds the claim and notice views. It forwards Unity's OnEnable and OnDisable
 * to the onEnable and onDisable actions that MonthCardMode sets. It also clones the template item
 * into the prize grid for each reward row.
 */
using System;
using UnityEngine;

public class UIMonthCard : UIBase
{
	private Transform _transform;

	[HideInInspector]
	public GameObject m_btnCloseB;

	[HideInInspector]
	public GameObject m_btnSubscribeB;

	[HideInInspector]
	public GameObject m_btnCancelB;

	[HideInInspector]
	public UISprite m_btnYesB;

	[HideInInspector]
	public GameObject m_btnbuyB;

	[HideInInspector]
	public UILabel m_receiveBtnT;

	[HideInInspector]
	public UILabel m_lblRemindT;

	[HideInInspector]
	public UILabel m_btnYesLabelT;

	[HideInInspector]
	public UILabel m_LblRemindT;

	[HideInInspector]
	public UITexture m_ico;

	[HideInInspector]
	public GameObject m_mianu;

	[HideInInspector]
	public GameObject m_receive;

	[HideInInspector]
	public UIGrid m_prize;

	private GameObject m_item;

	public Action onEnable;

	public Action onDisable;

	public UIMonthCard()
	{
	}

	public new void Awake()
	{
		// Base Awake runs first; every lookup after it assumes these child paths exist in the
		// prefab.
		base.Awake();
		this._transform = base.transform;
		this.m_btnCloseB = this._transform.Find("Mianu/BtnClose").gameObject;
		this.m_btnSubscribeB = this._transform.Find("Mianu/BtnSubscribe").gameObject;
		this.m_btnCancelB = this._transform.Find("Receive/BtnCancel").gameObject;
		this.m_btnYesB = this._transform.Find("Receive/BtnYes").GetComponent<UISprite>();
		this.m_btnbuyB = this._transform.Find("Mianu/Btnbuy").gameObject;
		this.m_item = this._transform.Find("Receive/Prize/item").gameObject;
		this.m_receiveBtnT = this._transform.Find("Receive/BtnYes/ReceiveBtn").GetComponent<UILabel>();
		this.m_lblRemindT = this._transform.Find("Receive/LblRemind").GetComponent<UILabel>();
		this.m_btnYesLabelT = this._transform.Find("Mianu/Btnbuy/BtnYesLabel").GetComponent<UILabel>();
		// Same node as m_lblRemindT; one reference toggles its visibility and the other sets its
		// text.
		this.m_LblRemindT = this._transform.Find("Receive/LblRemind").GetComponent<UILabel>();
		this.m_ico = this._transform.Find("Mianu/Ico").GetComponent<UITexture>();
		this.m_mianu = this._transform.Find("Mianu").gameObject;
		this.m_receive = this._transform.Find("Receive").gameObject;
		this.m_prize = this._transform.Find("Receive/Prize").GetComponent<UIGrid>();
	}

	private void OnEnable()
	{
		// The null check lets the window enable before MonthCardMode assigns its hooks.
		if (this.onEnable != null)
		{
			this.onEnable();
		}
	}

	private void OnDisable()
	{
		if (this.onDisable != null)
		{
			this.onDisable();
		}
	}

	public GameObject CreateItem()
	{
		// NGUITools.AddChild instantiates the template under the grid, and the copy is activated
		// so it shows.
		GameObject gameObject = NGUITools.AddChild(this.m_prize.gameObject, this.m_item.gameObject);
		gameObject.gameObject.SetActive(true);
		return gameObject;
	}
}
