using UnityEngine;
using System;

/// <summary>
/// Base of every screen that UIManager loads. The screen hangs under "Client/UI Root" by its prefab
/// name, so guide paths such as "Client/UI Root/Battle/RockerFire" reach it. UIManager stacks the
/// screen's panels through SetDepth unless beKeepDepth is set.
/// </summary>
public class UIBase : MonoBehaviour
{
	/// <summary>
	/// Keeps the prefab's own panel depths; UIManager then never restacks this screen.
	/// </summary>
	public bool beKeepDepth;

	/// <summary>
	/// Raised once by Close, before the screen hides. UIManager removes the screen from its stack here.
	/// </summary>
	public event Action<UIBase> OnUIClosed;

	private UIPanel[] panels;
	private int[] panelDepths;
	private int minDepth;

	protected virtual void Awake()
	{
		Place();
	}

	/// <summary>
	/// Hangs the screen under the UI root by its prefab name. Init does it again for a screen whose
	/// own Awake hides this one.
	/// </summary>
	private void Place()
	{
		// "Bag(Clone)" becomes "Bag", the name UIManager.CloseUI(string) and the guide paths use.
		name = name.Replace("(Clone)", string.Empty);
		GameObject root = GameObject.Find("Client/UI Root");
		if (root != null)
		{
			// The prefab's local position and scale are kept under the root.
			transform.SetParent(root.transform, false);
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Called by UIManager after Awake. Records the panels and their prefab depths, which SetDepth
	/// shifts as one block.
	/// </summary>
	public void Init()
	{
		Place();
		panels = GetComponentsInChildren<UIPanel>(true);
		panelDepths = new int[panels.Length];
		minDepth = int.MaxValue;
		for (int i = 0; i < panels.Length; i++)
		{
			panelDepths[i] = panels[i].depth;
			minDepth = Mathf.Min(minDepth, panelDepths[i]);
		}
	}

	/// <summary>
	/// Moves the lowest panel to depth and the others by the same offset, keeping their order. Returns
	/// the top depth used: panels at 0, 1 and 2 given depth 1 end at 1, 2 and 3, and 3 is returned.
	/// </summary>
	public int SetDepth(int depth)
	{
		if (panels == null)
		{
			Init();
		}
		int top = depth;
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].depth = depth + panelDepths[i] - minDepth;
			top = Mathf.Max(top, panels[i].depth);
		}
		return top;
	}

	/// <summary>
	/// Leaves the stack, hides the screen at once and destroys it after time seconds (0 destroys it at
	/// the end of this frame) together with its asset file.
	/// </summary>
	public void Close(float time = 20f)
	{
		if (OnUIClosed != null)
		{
			OnUIClosed(this);
			OnUIClosed = null;
		}
		gameObject.SetActive(false);
		GetComponent<DestroyAsset>().Destroy(time);
	}

	/// <summary>
	/// Destroys the screen at the end of this frame without raising OnUIClosed, for UIManager.Dispose,
	/// which empties its lists itself.
	/// </summary>
	public void Quit()
	{
		Destroy(gameObject);
	}
}
