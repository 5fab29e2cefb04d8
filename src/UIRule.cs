/*
 * Finds the title label, scrolling text list and close button under this panel on wake, so
 * UIRuleMgr can fill them.
 */
using UnityEngine;

public class UIRule : UIBase
{
	//标题文本
	public UILabel lblTitle;
	//内容滚动列表
	public UITextList textList;
	//关闭
	public GameObject btnClose;

	private void Awake()
	{
		base.Awake();

		lblTitle = transform.Find("title").GetComponent<UILabel>();
		textList = transform.Find("background").GetComponent<UITextList>();
		btnClose = transform.Find("btn_close").gameObject;
	}
}
