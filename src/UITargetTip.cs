using UnityEngine;
using DG.Tweening;
using ConstData;

/// <summary>
/// 目标提示
/// </summary>
public class UITargetTip : MonoBehaviour
{
	/// <summary>
	/// 提示文本
	/// </summary>
	public UILabel lblDes;

	/// <summary>
	/// 底侧底
	/// </summary>
	public UISprite sprBg;
	
	/// <summary>
	/// 文本侧边栏
	/// </summary>
	public UISprite sprHead;

	/// <summary>
	/// 大点的
	/// </summary>
	public UIPanel panel;

	public void Awake()
	{
		lblDes = transform.Find("lbl_des").GetComponent<UILabel>();
		sprBg = transform.Find("sprBG").GetComponent<UISprite>();
		sprHead = transform.Find("sprHead").GetComponent<UISprite>();
		panel = gameObject.GetComponent<UIPanel>();
	}

	/// <summary>
	/// 显示数据框背景
	/// </summary>
	public void ShowFrame(bool isShow)
	{
		sprBg.gameObject.SetActive(isShow);
		sprHead.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	public void SetContent(string content)
	{
		if(lblDes == null)
		{
			// SetContent may run before Awake, so the label is looked up here when needed.
			lblDes = transform.Find("lbl_des").GetComponent<UILabel>();
		}

		lblDes.text = content;
	}

	/// <summary>
	/// 显示动画
	/// </summary>
	public void ShowAnimation()
	{
		// Starts at 1.5 times size and settles to normal over one second with an elastic ease.
		transform.localScale = Vector3.one * 1.5f;
		transform.DOScale(Vector3.one, 1f).SetEase(Ease.InOutElastic);
	}
	
	/// <summary>
	/// 显示
	/// </summary>
	public void Show()
	{
		if(panel == null)
		{
			panel = gameObject.GetComponent<UIPanel>();
		}
		panel.Show();
	}
	
	/// <summary>
	/// 隐藏
	/// </summary>
	public void Hide()
	{
		// Killing the tween leaves the scale wherever it was at that moment.
		transform.DOKill();
		panel.Hide();
	}
}
