/*
 * Lazily created singleton that keeps at most one buy-confirm dialog: isExist blocks further loads
 * until CloseSelf runs. OnLoadUI fills the label with remind and hooks the buttons. Yes runs
 * OnClickCall; No and Cancel run onCloseCall and then close the dialog.
 */
using UnityEngine;

public class UIBuyConfirmMgr 
{
	public delegate void OnClickButtonYes(GameObject go);

	private static UIBuyConfirmMgr instance;

	public static UIBuyConfirmMgr Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new UIBuyConfirmMgr();
			}

			return instance;
		}
	}

	public UIBuyConfirm ui;
	public string remind;
	public OnClickButtonYes OnClickCall;
	public OnClickButtonYes onCloseCall;

	private bool isExist;

	public void LoadUI()
	{
		if(isExist) return;
		isExist = true;

		UIManager.Instance.LoadUI ("UI/Prefab/BuyConfirm", OnLoadUI);
	}

	public void LoadUI(string remind)
	{
		// The text is stored before the isExist check, but an already loaded label is not
		// rewritten, because OnLoadUI does not run again.
		this.remind = remind;

		if(isExist) return;

		isExist = true;
		
		UIManager.Instance.LoadUI ("UI/Prefab/BuyConfirm", OnLoadUI);
	}

	void OnLoadUI(UIBase obj)
	{
		ui = obj as UIBuyConfirm;
		
		ui.lblRemind.text = remind;
		
		AddEvent ();
	}

	void AddEvent()
	{
		UIEventListener.Get (ui.btnYes.gameObject).onClick += OnClickYes;
		UIEventListener.Get (ui.btnNo.gameObject).onClick += OnClickNo;
		UIEventListener.Get (ui.btnCancel.gameObject).onClick += OnClickNo;
	}

	void RemoveEvent()
	{
		UIEventListener.Get (ui.btnYes.gameObject).onClick -= OnClickYes;
		UIEventListener.Get (ui.btnNo.gameObject).onClick -= OnClickNo;
		UIEventListener.Get (ui.btnCancel.gameObject).onClick -= OnClickNo;
	}

	/// <summary>
	/// Only the callback runs here; the dialog stays open until CloseSelf is called.
	/// </summary>
	void OnClickYes(GameObject go)
	{
		if(OnClickCall != null)
		{
			OnClickCall(go);
		}
	}

	void OnClickNo(GameObject go)
	{
		if(onCloseCall != null)
		{
			onCloseCall(go);
		}

		CloseSelf ();
	}

	public void CloseSelf()
	{
		RemoveEvent ();

		if(ui != null)
		{
			ui.Close(20f);
			ui = null;
		}

		// Cleared last so that the next LoadUI call can open a fresh dialog.
		isExist = false;
	}
}
