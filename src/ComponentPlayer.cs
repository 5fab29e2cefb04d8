using UnityEngine;

/// <summary>
/// Puts the owned hero under the player's hand. Activate hands PlayerControlsMobile a fresh
/// PlayerControlStates whose delegates fire, reload, change weapon and use items; every frame the
/// stick becomes the move direction and the dragged view the desired rotation and aim, and the
/// hero walks through its character controller.
/// </summary>
public class ComponentPlayer : MonoBehaviour
{
    private const int CureItemID = 1001;
    private const int GrenadeItemID = 1002;

    /// <summary>
    /// How far up or down the view turns, in degrees.
    /// </summary>
    public float MaxPitch = 60;
    public float AimDistance = 100;

    private AgentHuman Owner;
    private PlayerControlStates states;

    void Awake()
    {
        Owner = GetComponent<AgentHuman>();
    }

    public void Activate()
    {
        if (!Owner.IsOwner)
        {
            return;
        }
        Player.SetLocal(Owner);
        states = new PlayerControlStates();
        states.View.Yaw = Owner.Transform.eulerAngles.y;
        states.FireDownDelegate = () => Owner.BlackBoard.Desires.WeaponTriggerOn = true;
        states.FireUpDelegate = () => Owner.BlackBoard.Desires.WeaponTriggerOn = false;
        states.ReloadDelegate = Reload;
        states.ChangeWeaponDelegate = ChangeWeapon;
        states.UseItemDelegate = UseItem;
        PlayerControlsMobile.SetStates(states);
    }

    void OnDestroy()
    {
        if (states != null)
        {
            PlayerControlsMobile.SetStates(null);
            if (Player.LocalInstance != null && Player.LocalInstance.Owner == Owner)
            {
                Player.SetLocal(null);
            }
        }
    }

    void Update()
    {
        if (states == null || !Owner.IsAlive)
        {
            return;
        }
        AgentBlackBoard bb = Owner.BlackBoard;

        Vector3 dir = Vector3.zero;
        if (states.Move.Enabled && !bb.Stop)
        {
            dir = new Vector3(states.Move.Direction.x, 0, states.Move.Direction.y);
            Owner.TransMoveDirection(ref dir);
        }
        bb.Desires.MoveDirection = dir;

        if (states.View.Enabled)
        {
            states.View.Pitch = Mathf.Clamp(states.View.Pitch, -MaxPitch, MaxPitch);
            bb.Desires.Rotation = Quaternion.Euler(states.View.Pitch, states.View.Yaw, 0);
        }

        WeaponBase weapon = Owner.WeaponComponent != null ? Owner.WeaponComponent.GetCurrentWeapon() : null;
        bb.Desires.FireShotPos = (weapon != null && weapon.ShotTransform != null) ? weapon.ShotTransform.position : Owner.EyePosition;
        bb.Desires.FireTargetPlace = Owner.EyePosition + bb.Desires.Rotation * Vector3.forward * AimDistance;

        // A roll or another busy action moves the hero itself.
        if (bb.BusyAction)
        {
            return;
        }
        if (dir == Vector3.zero)
        {
            bb.MotionType = MotionEnumType.None;
            bb.Speed = 0;
            return;
        }
        Vector3 velocity = dir * bb.RealMaxRunSpeed;
        if (Owner.CharacterController != null)
        {
            Owner.CharacterController.Move(velocity * Time.deltaTime);
        }
        else
        {
            Owner.Transform.position += velocity * Time.deltaTime;
        }
        bb.MotionType = MotionEnumType.Run;
        bb.Speed = velocity.magnitude;
        bb.MoveDir = dir;
    }

    private void Reload()
    {
        WeaponBase weapon = Owner.WeaponComponent.GetCurrentWeapon();
        if (weapon == null || weapon.IsBusy() || weapon.IsFullyLoaded || weapon.WeaponAmmo <= 0)
        {
            return;
        }
        Owner.BlackBoard.ActionAdd(AgentActionFactory.Create(AgentActionFactory.Type.Reload));
    }

    private void ChangeWeapon(GunData gun)
    {
        if (gun == null || !Owner.WeaponComponent.CanChangeWeapon())
        {
            return;
        }
        AgentActionWeaponChange action = AgentActionFactory.Create(AgentActionFactory.Type.WeaponChange) as AgentActionWeaponChange;
        action.weaponID = gun.WeaponID;
        Owner.BlackBoard.ActionAdd(action);
    }

    /// <summary>
    /// A cure heals the hero to full health; a grenade is thrown from the throw launcher at the aim
    /// point. Each use takes one item from the bag.
    /// </summary>
    private void UseItem(int itemID)
    {
        AgentBlackBoard bb = Owner.BlackBoard;
        if (itemID == CureItemID)
        {
            if (!LevelSys.Instance.CanUseCure() || bb.Health >= bb.BaseSetup.MaxHealth || !ItemMgr.Instance.UseItem(itemID, 1))
            {
                return;
            }
            bb.Health = bb.BaseSetup.MaxHealth;
        }
        else if (itemID == GrenadeItemID)
        {
            WeaponLauncher launcher = Owner.WeaponComponent.ThrowLauncher;
            if (launcher == null || !LevelSys.Instance.CanUseGrenades() || !ItemMgr.Instance.UseItem(itemID, 1))
            {
                return;
            }
            Vector3 from = launcher.ShotTransform != null ? launcher.ShotTransform.position : Owner.EyePosition;
            launcher.SetAmmo(1, 0);
            launcher.Fire(from, bb.Desires.FireTargetPlace - from, bb.Desires.FireTargetPlace);
        }
        else
        {
            return;
        }
        Messenger.Broadcast<Agent>("MSG_BATTLEITEM_USE", Owner);
    }
}
