/*
 * Wraps one activity tag. Awake binds its labels, red dot, icon and toggle, and the setters fill
 * them. The manager clones cacheGo and keeps the tag's activity record in mData.
 */
using UnityEngine;

public class UIActiveTagItem : MonoBehaviour
{
	public object mData;
	public GameObject cacheGo;
	private Transform cacheTr;
	public UILabel lblTitle;
	private UISprite sprRed = null;
	public UILabel lblChoseTitle = null;
	public UIToggle tglSelf;
	private UISprite sprIcon;
	void Awake ()
	{
		cacheGo = gameObject;
		cacheTr = transform;
		sprRed = cacheTr.Find("sprRed").GetComponent<UISprite>();
		sprIcon = cacheTr.Find("sprIcon").GetComponent<UISprite>();
		lblTitle = cacheTr.Find("lblTitle").GetComponent<UILabel>();
		lblChoseTitle = cacheTr.Find("sprChose/lblChoseTitle").GetComponent<UILabel>();
		tglSelf = cacheTr.GetComponent<UIToggle>();
	}
	public void SetTitle(string title)
	{
		lblTitle.text = title;
		// Both labels get the same text, so the manager can restore lblTitle from lblChoseTitle
		// when the selection moves.
		lblChoseTitle.text = title;
	}
	public void EnableRed(bool isShow)
	{
		sprRed.enabled = isShow;
	}
	public void SetIcon(int num)
	{
		// Values outside the three tag types leave the sprite name unchanged.
		switch ((OperateCenter.eActiveTagType)num)
		{
			case OperateCenter.eActiveTagType.Limit:			
			sprIcon.spriteName = "xianshi";
			break;
			case OperateCenter.eActiveTagType.Hot:			
			sprIcon.spriteName = "remen";
			break;
			case OperateCenter.eActiveTagType.New:			
			sprIcon.spriteName = "xin";
			break;
		}
	}
}
