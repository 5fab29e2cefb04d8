using UnityEngine;
using ConstData;

/// <summary>
/// 对话脚本
/// </summary>
public class UITargetDialogue : MonoBehaviour
{
	/// <summary>
	/// 对话文本内容
	/// </summary>
	public UILabel lblDes;

	/// <summary>
	/// 底侧底
	/// </summary>
	public UISprite sprBg;

	/// <summary>
	/// 顶侧底
	/// </summary>
	public UISprite sprHook;

	/// <summary>
	/// 大点的
	/// </summary>
	public UIPanel panel;

	/// <summary>
	/// 是否可见
	/// </summary>
	private bool beShow = false;

	/// <summary>
	/// 对话内容组合
	/// </summary>
	private string[] contentArray;
	
	/// <summary>
	/// 当前时间
	/// </summary>
	private float curTime;
	
	/// <summary>
	/// 间隔时间
	/// </summary>
	private float intervalTime;
	
	/// <summary>
	/// 文本行数记录
	/// </summary>
	private int curContentIndex;

	void Awake()
	{
		lblDes = transform.Find("lblDes").GetComponent<UILabel>();
		sprBg = transform.Find("sprBg").GetComponent<UISprite>();
		sprHook = transform.Find("sprHead").GetComponent<UISprite>();
		panel = gameObject.GetComponent<UIPanel>();
	}

	/// <summary>
	/// 显示数据框背景
	/// </summary>
	public void ShowFrame(bool isShow)
	{
		sprBg.gameObject.SetActive(isShow);
		sprHook.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	public void SetContent(string content, float showTime)
	{
		// Each part between ':' is one page, shown for showTime seconds. Setting curTime to now
		// makes the first page appear on the next Update.
		contentArray = content.Split(':');
		intervalTime = showTime;
		curTime = Time.timeSinceLevelLoad;
		curContentIndex = 0;
	}

	/// <summary>
	/// 显示功能
	/// </summary>
	public void Show()
	{
		// SetContent must run before the first Update after Show, because Update reads
		// contentArray.
		beShow = true;
		if(panel == null)
		{
			// Show may run before Awake, so the panel is also fetched here.
			panel = gameObject.GetComponent<UIPanel>();
		}
		panel.Show();
	}

	/// <summary>
	/// 隐藏功能
	/// </summary>
	public void Hide()
	{
		beShow = false;
		panel.Hide();
	}
	
	void Update()
	{
		if(!beShow)return;
		if(curContentIndex < contentArray.Length)
		{
			if(curTime <= Time.timeSinceLevelLoad)
			{
				// "{n}" in the text marks a line break. The background is kept 124 wider than the
				// label.
				string temp = contentArray[curContentIndex].Replace("{n}", "\n");
				lblDes.text = temp;
				sprBg.width = lblDes.width + 124;
				
				curTime = Time.timeSinceLevelLoad + intervalTime;
				curContentIndex ++;
			}
		} else {
			// After the last page it stays one more interval and then hides. For example, "A:B"
			// with 2 seconds shows A, shows B after 2 seconds and hides after 4.
			if(curTime <= Time.timeSinceLevelLoad)
				Hide();
		}
	}
}
