/*
 * Keeps a counted blocking overlay: each Show raises the count and each Close lowers it, so nested
 * callers keep input blocked until the last one closes. Init loads the prefab and resets the
 * count.
 */
using UnityEngine;

public class UIBlocking
{
	private GameObject go;
	private int count;

	public UIBlocking()
	{
		Instance = this;
	}

	public static UIBlocking Instance
	{
		get;
		private set;
	}

	private void OnReady(UIBase ui)
	{
		go = ui.gameObject;
		// Calls to Show made before the prefab arrives only raise the count, so the overlay starts
		// active if any are still pending.
		go.SetActive(count != 0 ? true : false);
	}

	public void Init()
	{
		count = 0;
		UIManager.Instance.LoadUI("UI/Prefab/Blocking" , OnReady);
	}

	public void Show()
	{
		count ++;
		if( go != null && !go.activeSelf)
		{
			go.SetActive(true);
			UIManager.Instance.BlockInput(true);
		}
	}

	public void Close()
	{
		count --;
		// Input is released and the overlay hidden only when the count drops back to exactly zero.
		if(go != null && count == 0)
		{
			UIManager.Instance.BlockInput(false);
			go.SetActive(false);
		}
	}

	public void Dispose()
	{
		Instance = null;
		count = 0;
		go = null;
	}
}
