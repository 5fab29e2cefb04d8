/*
 * Drives one selectable activity entry. Awake binds its label, toggle and three badge sprites and
 * hooks its own click. UpdateItem stores a type and ID along with the title, and a click hands
 * that pair to whoever set SelectActiveCall.
 */
using UnityEngine;

public class UIActiveItem : MonoBehaviour
{
	public delegate void SelectActiveDelegate(int type,int id);
	public SelectActiveDelegate SelectActiveCall;
	public UILabel lblTitle;
	public UIToggle tglSelf;
	private int activeType;
	private int activeID;
	private Transform caechTr;
	private UISprite sprHot;
	private UISprite sprNew;
	private UISprite sprLimit;
	void Awake ()
	{
		caechTr = transform;
		tglSelf = caechTr.GetComponent<UIToggle>();
		lblTitle = caechTr.Find("lblTitle").GetComponent<UILabel>();
		sprHot = caechTr.Find("sprHot").GetComponent<UISprite>();
		sprNew =  caechTr.Find("sprNew").GetComponent<UISprite>();
		sprLimit =  caechTr.Find("sprLimit").GetComponent<UISprite>();
		UIEventListener.Get (gameObject).onClick += ClickSelf;
	}
	void OnDestroy()
	{
		// Removes the same click handler that Awake added.
		UIEventListener.Get (gameObject).onClick -= ClickSelf;
	}
	void ClickSelf(GameObject go)
	{
		if (SelectActiveCall != null)
		{
			SelectActiveCall (activeType,activeID);
		}
	}
	public void UpdateItem(int actType,int actID,string title,int label_Type)
	{
		activeType = actType;
		activeID = actID;
		lblTitle.text = title;
		// At most one badge shows; a label type matching none of the three hides them all.
		sprHot.enabled = label_Type == (int)OperateCenter.eActiveTagType.Hot;
		sprNew.enabled = label_Type == (int)OperateCenter.eActiveTagType.New;
		sprLimit.enabled = label_Type == (int)OperateCenter.eActiveTagType.Limit;
	}
}
