/*
 * Keeps at most one rule panel open at a time. LoadUI stores the title and content and requests
 * the Rule prefab only when none is open or loading; UIManager then calls LoadRule with the loaded
 * panel, which wires the close button and fills the text. Close unhooks the button, closes the
 * panel and clears isExist so the next LoadUI loads again.
 */
using UnityEngine;
using System;

public class UIRuleMgr
{
	//UIRule界面单例
	private static UIRuleMgr instance;
	//要加载的
	private UIRule rule;
	//是否存在
	private bool isExist;

	private string ruleTitle;
	private string ruleContent;
	//单例的标准写法
	public static UIRuleMgr Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UIRuleMgr();
			}

			return instance;
		}
	}
	/// <summary>
	/// 加载UI界面
	/// </summary>
	/// <param name="title">标题.</param>
	/// <param name="content">内容.</param>
	public void LoadUI(string title, string content)
	{
		ruleTitle = title;
		ruleContent = content;

		// A call while a panel is open or still loading only replaces the stored text. LoadRule
		// reads it if the load is still pending, but an already open panel is not refreshed.
		if (isExist)
		{
			return;
		}

		isExist = true;

		UIManager.Instance.LoadUI("UI/Prefab/Rule", LoadRule);
	}

	/// <summary>
	/// 加载UI
	/// </summary>
	/// <param name="obj">Object.需要转成对应的游戏UI</param>
	private void LoadRule(UIBase obj)
	{
		rule = obj as UIRule;

		// Close removes this handler again, so each load adds it once to the fresh panel's button.
		UIEventListener.Get(rule.btnClose).onClick += Close;

		rule.lblTitle.text = ruleTitle;

		// Clearing first means the list shows only the new content.
		rule.textList.Clear();
		rule.textList.Add(ruleContent);
	}

	public void Close(GameObject obj)
	{
		if (rule != null)
		{
			UIEventListener.Get(rule.btnClose).onClick -= Close;
			rule.Close();
			rule = null;
		}
		isExist = false;
	}
}
