using UnityEngine;

/// <summary>
/// Reload bar of the battle screen: a slider that fills while the gun reloads.
/// </summary>
public class UIReload : MonoBehaviour
{
	private UISlider slider;

	/// <summary>
	/// Shows the bar filled by the part of reloadTime already done: 0.5 s left of 2 s shows 0.75.
	/// reloadTime is the gun's base time, and bonuses may make the reload longer, so the bar starts
	/// at 0 until the time left falls below it.
	/// </summary>
	public void UpdatePro(float timeLeft, float reloadTime)
	{
		if (slider == null)
		{
			slider = GetComponent<UISlider>();
		}
		gameObject.SetActive(true);
		slider.value = Mathf.Clamp01(1f - timeLeft / reloadTime);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
