/*
 * Opens the master weapon panel for a gun ID. If the panel is already open, it is reused and its
 * timer is reset. Change-button clicks are forwarded to ClickChange subscribers with the gun ID.
 * Closing unsubscribes the button and clears the panel reference.
 */
using System;
using UnityEngine;

public class UIMasterWeaponMgr
{
	private static UIMasterWeaponMgr instance;

	private UIMasterWeapon master;

	private bool isExist;

	private int gunID;

    /// <summary>
    /// Starts with an empty handler so invoking it needs no subscribers.
    /// </summary>
    private Action<int> clickChange = delegate (int a)
    {
    };

    public event Action<int> ClickChange
    {
        add
        {
            this.clickChange = (Action<int>)Delegate.Combine(this.clickChange, value);
        }
        remove
        {
            this.clickChange = (Action<int>)Delegate.Remove(this.clickChange, value);
        }
    }

    public static UIMasterWeaponMgr Instance
	{
		get
		{
			if (UIMasterWeaponMgr.instance == null)
			{
				UIMasterWeaponMgr.instance = new UIMasterWeaponMgr();
			}
			return UIMasterWeaponMgr.instance;
		}
	}

	public void LoadUI(int id)
	{
		this.gunID = id;
		if (this.isExist)
		{
			// The weapon ID is the gun ID divided by 1000, so 12003 shows weapon 12.
			this.master.SetWeaponTxt(this.gunID / 1000);
			this.master.ResetTimer();
		}
		else
		{
			// Set before the asynchronous load, so further LoadUI calls take the reuse branch.
			this.isExist = true;
			UIManager.Instance.LoadUI("UI/Prefab/MasterWeapon", new Action<UIBase>(this.OnloadMaster));
		}
	}

	public void Close()
	{
		if (this.master != null)
		{
			UIEventListener.Get(this.master.btnChange).onClick -= new UIEventListener.VoidDelegate(this.Click);
			this.master.Close(20f);
			this.master = null;
		}
		this.isExist = false;
	}

	private void OnloadMaster(UIBase obj)
	{
		this.master = (obj as UIMasterWeapon);
		UIEventListener.Get(this.master.btnChange).onClick += new UIEventListener.VoidDelegate(this.Click);
		this.master.SetWeaponTxt(this.gunID / 1000);
		this.master.StartTimer();
	}

	private void Click(GameObject go)
	{
		// StopTimer closes the panel through Close, which clears master; gunID is kept and is
		// passed to subscribers.
		this.master.StopTimer();
		if (this.clickChange != null)
		{
			this.clickChange(this.gunID);
		}
	}
}
