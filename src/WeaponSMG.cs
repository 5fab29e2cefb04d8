/*
 * SMG variant whose only addition to base setup is showing the MuzzleLight node for the owning
 * agent and hiding it for others, if present.
 */
using UnityEngine;

public class WeaponSMG : WeaponBase
{
  public Transform FireLight;
  public override void Initialize(Agent agent, GunData gunData)
	{
		base.Initialize(agent, gunData);
		FireLight = UnGfx.FindNode(transform, "MuzzleLight");
		if (Owner.IsOwner && FireLight != null)
		{
			FireLight.gameObject.SetActive(true);
		}
		else if (!Owner.IsOwner && FireLight != null)
		{
			FireLight.gameObject.SetActive(false);
		}
    }
}
