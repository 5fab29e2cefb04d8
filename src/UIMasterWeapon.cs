/*
 * Shows a weapon icon with a countdown that drains a fill sprite and prints the remaining seconds
 * to one decimal. When the count reaches zero the timer stops and the manager closes the panel.
 */
using UnityEngine;

public class UIMasterWeapon : UIBase
{
	/// <summary>
	/// Remaining seconds while counting; storeTime keeps the full length for ResetTimer and the
	/// fill ratio.
	/// </summary>
	private float allTime = 5f;

	private float storeTime;

	private bool startTime;

	private UITexture weaponIcon;

	private UISprite sprTime;

	private UILabel lblTime;

	public GameObject btnChange;

	private string[] dict;

	public UIMasterWeapon()
	{
	}

	private void Awake()
	{
		base.Awake();
		this.weaponIcon = base.transform.Find("bg/icon").GetComponent<UITexture>();
		this.sprTime = base.transform.Find("time/Sprite").GetComponent<UISprite>();
		this.lblTime = base.transform.Find("time/Label").GetComponent<UILabel>();
		this.btnChange = base.transform.Find("btnChange").gameObject;
		this.storeTime = this.allTime;
		// Precomputes labels from 0.0 to 5.0 in steps of 0.1 (51 entries), so Update reuses
		// strings instead of formatting each frame.
		this.dict = new string[(int)this.allTime * 10 + 1];
		for (int i = 0; i < (int)this.dict.Length; i++)
		{
			float num = (float)i / 10f;
			this.dict[i] = string.Intern(num.ToString("F1"));
		}
	}

	public void SetWeaponTxt(int weaponID)
	{
		UIHelper.SetTexture(this.weaponIcon, DataCenter.Instance.WeaponConfigDB[weaponID].weaponPic, false);
	}

	public void StartTimer()
	{
		this.startTime = true;
	}

	public void StopTimer()
	{
		this.startTime = false;
		UIMasterWeaponMgr.Instance.Close();
	}

	public void ResetTimer()
	{
		this.startTime = true;
		this.allTime = this.storeTime;
		this.sprTime.fillAmount = 1f;
	}

	private void Update()
	{
		if (this.startTime)
		{
			this.allTime -= Time.deltaTime;
			this.lblTime.text = this.GetIntern(this.allTime);
			this.sprTime.fillAmount = this.allTime / this.storeTime;
			if (this.allTime <= 0f)
			{
				this.StopTimer();
			}
		}
	}

	private string GetIntern(float time)
	{
		// Floors to tenths and clamps: 3.27 gives index 32 and "3.2", and a negative time gives
		// "0.0".
		int num = Mathf.Clamp(Mathf.FloorToInt(time * 10f), 0, this.dict.Length - 1);
		return this.dict[num];
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		this.dict = null;
	}
}
