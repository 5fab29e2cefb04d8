/*
 * Gatling variant that spins its barrel while firing. Each Fire call eases rotation speed toward
 * rotMaxSpeed, and Update rotates GatGuan each frame and eases the speed back toward zero when no
 * Fire call came since the last Update. Initialize also shows the muzzle light only for the owning
 * agent.
 */
using UnityEngine;

public class WeaponGatling : WeaponBase
{
  public Transform GatGuan;
  public Transform FireLight;
  public float rotMaxSpeed = 30f;
  public int rotInA = 5;
  public int rotOutA = 5;
  private float rotSpeed = 0;

  private bool isFiring = false;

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

  public override void Fire(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    isFiring = true;

    rotSpeed = Mathf.Lerp(rotSpeed, rotMaxSpeed, rotInA * Time.deltaTime);
    base.Fire(fromPos, direction, desiredTargetPos);
  }

  protected override void Update()
  {
    base.Update();
    if (GatGuan != null)
    {
      if (rotSpeed > 0.05f)
      {
        // Rotate takes degrees per call, so spin speed follows frame rate, and rotation stops once
        // speed drops to 0.05 or below.
        GatGuan.Rotate(0f, rotSpeed, 0);
        if (!isFiring)
        {
          rotSpeed = Mathf.Lerp(rotSpeed, 0, rotOutA * Time.deltaTime);
        }
      }
    }
    // A Fire call keeps the barrel spun up only until the next Update clears this flag.
    isFiring = false;
  }
}
