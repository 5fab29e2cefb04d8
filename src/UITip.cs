/*
 * Shows a short text tip whose background widens to fit long text, and can re-register itself with
 * UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITip : UIBase
{
	//弹出的文字内容
	private UISprite tipBg;
	public UILabel tipLabel;

	private void Awake()
	{
		base.Awake();
		InitComp();
	}

	private void InitComp()
	{
		tipBg = transform.Find("show").GetComponent<UISprite>();
		tipLabel = transform.Find("show/Label").GetComponent<UILabel>();
	}

	/// <summary>
	/// 初始化tip
	/// </summary>
	/// <param name="tipContent">提示内容.</param>
	public void InitTip(string tipContent)
	{
		tipLabel.text = tipContent;

		// Backgrounds only grow once the label is wider than 356; for example, a width of 400
		// gives a background width of 440. Narrower text keeps the current background size.
		if (tipLabel.width > 356)
		{
			tipBg.SetDimensions(tipLabel.width + 40, tipBg.height);
		}
	}
	public void ReStart()
	{
		// Removes the tip from UIManager's list, then adds it again.
		UIManager.Instance.RemoveFromList(this);
		UIManager.Instance.AddToList(this);
	}
}
