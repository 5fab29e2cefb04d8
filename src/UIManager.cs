/*
 * Loads UI prefabs through AssetFileMgr and tracks the spawned panels in two lists. Panels flagged
 * beKeepDepth keep their own depth, and the others are stacked with spaced depths. A closing panel
 * fires OnUIClosed, which removes it and renumbers the stack. BlockInput gates events on the UI
 * layer with a nesting counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Class that manages UI panels: loading, depth ordering, closing and input blocking.
/// </summary>
public class UIManager
{
	/// <summary>
	/// Gap added after each panel's returned depth.
	/// </summary>
	private const int delta = 10;
	public static UIManager Instance;
	protected int blockCount;
	protected int maxDepth2D = 1;

	protected List<UIBase> noDepthList = new List<UIBase>();

	protected List<UIBase> uiList = new List<UIBase>();
	public UIManager()
	{
		Instance = this;
	}

	public void Dispose()
	{
		Instance = null;
		DestroyList(uiList);
		DestroyList(noDepthList);
	}

	public void LoadUI(string name)
	{
		// The path is trimmed only inside the callback. Open receives the full path, but the
		// prefab is loaded by its last segment, so "ui/Login" becomes "Login".
		Action<AssetFile> OnLoad = delegate (AssetFile file) {
			name = name.Substring(name.LastIndexOf('/') + 1);
			Instantiate(file, name); ;
		};
		AssetFileMgr.Instance.Open(name, OnLoad);
	}

	public void LoadUI(string name, Action<UIBase> OnLoad)
	{
		Action<AssetFile> OnLoadFile = delegate (AssetFile file) {
			name = name.Substring(name.LastIndexOf('/') + 1);
			var ui = Instantiate(file, name); ;
			OnLoad(ui);
		};
		AssetFileMgr.Instance.Open(name, OnLoadFile);
	}

	/// <summary>
	/// Close the specified UI object.
	/// </summary>
	public void CloseUI(UIBase ui, float time = 10)
	{
		ui.Close(time);
	}

	public void CloseUI(string name)
	{
		// Only stacked panels are searched, so a beKeepDepth panel can't be closed by name.
		UIBase ui = uiList.Find(p => p.name == name);
		if (ui == null)
			return;
		ui.Close(20);
	}

	public void BlockInput(bool flag)
	{
		// Calls nest: two true calls and then one false leave the count at 1, so input stays
		// blocked. At 0 or below, only the UI layer receives events.
		blockCount += flag ? 1 : -1;
		var eventHandler = UICamera.eventHandler;
		if (blockCount <= 0)
		{
			eventHandler.eventReceiverMask = 1 << LayerMask.NameToLayer("UI");
		}
		else
		{
			eventHandler.eventReceiverMask = 0;
		}
	}

	public void AddToList(UIBase ui)
	{
		if (ui.beKeepDepth)
			return;

		// SetDepth returns the panel's resulting depth, and the next panel starts delta above it.
		// For example, a return of 5 makes the next panel start at 15.
		maxDepth2D = ui.SetDepth(maxDepth2D) + delta;
		uiList.Add(ui);
	}

	public void RemoveFromList(UIBase ui)
	{
		if (ui.beKeepDepth)
		{
			noDepthList.Remove(ui);
			return;
		}

		if (!uiList.Remove(ui))
			return;

		// Depths are reassigned from 1 in list order, which closes the gap left by the removed
		// panel.
		int depth = 1;
		for (int i = 0; i < uiList.Count; i++)
		{
			depth = uiList[i].SetDepth(depth) + delta;
		}
		maxDepth2D = depth;
	}

	private void DestroyList(List<UIBase> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
			{
				list[i].Quit();
			}
		}
		list.Clear();
	}

	private UIBase Instantiate(AssetFile file, string uiName)
	{
		var prefab = file.Load<GameObject>(uiName);
		GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
		obj.GetSafeComponent<DestroyAsset>().file = file;
		UIBase ui = obj.GetComponent<UIBase>();
		ui.Init();
		ui.OnUIClosed += OnUIClosed;
		AddUIToList(ui);
		return ui;
	}

	private void OnUIClosed(UIBase ui)
	{
		RemoveFromList(ui);
	}

	private void AddUIToList(UIBase ui)
	{
		if (ui.beKeepDepth)
		{
			noDepthList.Add(ui);
		}
		else
		{
			AddToList(ui);
		}
	}
}
