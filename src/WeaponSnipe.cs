/*
 * Sniper variant: after base setup it shows MuzzleLight only for the owner, then fixes
 * defaultSplashTime at 0.1 s, replacing the base value of 80% of the fire interval.
 */
using UnityEngine;

public class WeaponSnipe : WeaponBase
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
    defaultSplashTime = 0.1f;
  }
 
}
