using System;
using UnityEngine;

public class UIMasterWeaponMgr
{
	private static UIMasterWeaponMgr instance;

	private UIMasterWeapon master;

	private bool isExist;

	private int gunID;

    private Action<int> ug = delegate (int a)
    {
    };

    public event Action<int> ClickChange
    {
        add
        {
            this.ug = (Action<int>)Delegate.Combine(this.ug, value);
        }
        remove
        {
            this.ug = (Action<int>)Delegate.Remove(this.ug, value);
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
			this.master.SetWeaponTxt(this.gunID / 1000);
			this.master.ResetTimer();
		}
		else
		{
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
		this.master.StopTimer();
		if (this.ug != null)
		{
			this.ug(this.gunID);
		}
	}
}
