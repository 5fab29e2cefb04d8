using UnityEngine;

/// <summary>
/// Crosshair of the battle screen. One child per sight type: "normal" for hand-held guns, "tank"
/// for the vehicle's big gun. Show and Hide keep the chosen sight's child in step with the screen,
/// which also hides the whole object during close-ups.
/// </summary>
public class MuzzleSight : MonoBehaviour
{
	public enum SightType
	{
		Normal,
		VehiclerBigGun,
	}

	private static readonly string[] sightPaths = { "normal", "tank" };

	private SightType sightType = SightType.Normal;
	private bool bShow = true;
	private UIWidget[] widgets;

	/// <summary>
	/// Takes the sight of the agent's gun.
	/// </summary>
	public void SetAgentBlackBoard(AgentBlackBoard blackBoard)
	{
		DectSightType(blackBoard.GunData);
	}

	public void SetSightType(SightType type)
	{
		sightType = type;
		Refresh();
	}

	/// <summary>
	/// The sight for a gun in the hand, after leaving a vehicle.
	/// </summary>
	public void DectSightType(GunData gunData)
	{
		SetSightType(SightType.Normal);
	}

	public void Show()
	{
		bShow = true;
		Refresh();
	}

	public void Hide()
	{
		bShow = false;
		Refresh();
	}

	/// <summary>
	/// Tints every sprite of the sight, e.g. red while a threat is aimed at.
	/// </summary>
	public void SetColor(Color color)
	{
		if (widgets == null)
		{
			widgets = GetComponentsInChildren<UIWidget>(true);
		}
		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].color = color;
		}
	}

	private void Refresh()
	{
		for (int i = 0; i < sightPaths.Length; i++)
		{
			transform.Find(sightPaths[i]).gameObject.SetActive(bShow && i == (int)sightType);
		}
	}
}
