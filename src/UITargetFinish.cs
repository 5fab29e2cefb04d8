using UnityEngine;
using DG.Tweening;
using ConstData;

/// <summary>
/// 目标完成脚本
/// </summary>
public class UITargetFinish : MonoBehaviour
{
	/// <summary>
	/// 文本信息
	/// </summary>
	public UILabel lblDes;
	
	/// <summary>
	/// 底侧的
	/// </summary>
	public UISprite sprBg;
	
	/// <summary>
	/// 顶侧的
	/// </summary>
	public UISprite sprHook;
	
	/// <summary>
	/// 容器
	/// </summary>
	public UIPanel panel;

	void Awake()
	{
		lblDes = transform.Find("lblDes").GetComponent<UILabel>();
		sprBg = transform.Find("sprBg").GetComponent<UISprite>();
		sprHook = transform.Find("sprHook").GetComponent<UISprite>();
		panel = gameObject.GetComponent<UIPanel>();
	}

	/// <summary>
	/// 显示
	/// </summary>
	public void Show()
	{
		// Pops in from zero to full scale over one second.
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 1f);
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
		panel.Hide();
		// Alpha goes back to 1 after a fade so the next Show is visible. DOKill stops any scale
		// or fade tween still running.
		lblDes.alpha = 1f;
		sprBg.alpha = 1f;
		sprHook.alpha = 1f;
		transform.DOKill();
	}

	/// <summary>
	/// 逐渐隐藏自己
	/// </summary>
	public void FadeMe(float tweenTime)
	{
		DOTween.To(()=>lblDes.alpha, (x)=>lblDes.alpha = x, 0f, tweenTime).SetTarget(transform);
		DOTween.To(()=>sprBg.alpha, (x)=>sprBg.alpha = x, 0f, tweenTime).SetTarget(transform);
		// All three fades share one duration, so only the last one needs the OnComplete that hides
		// the banner.
		DOTween.To(()=>sprHook.alpha, (x)=>sprHook.alpha = x, 0f, tweenTime).SetTarget(transform).OnComplete(()=>
		                                                                                 {
			Hide();
		});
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
	public void SetContent(string content)
	{
		if(lblDes != null)
		{
			lblDes.text = content;
		}
	}
}
