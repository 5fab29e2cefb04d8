/*
 * Adds per-frame firing to the weapon set. Awake subscribes HandleAction to the blackboard's
 * action handler. LateUpdate turns the trigger desire into Attack actions queued on the
 * blackboard. HandleAction then fires the current weapon, flags UseGadget when the throw launcher
 * is current, and handles Reload. Update watches the last attack and, once it has ended with the
 * current weapon out of ammo, calls WeaponAutoSwitch when CanChangeWeapon allows it.
 */
using System;
using UnityEngine;

public class ComponentWeaponsOwner : ComponentWeapons
{
    /// <summary>
    /// The last Attack action HandleAction fired. Update polls it for success or failure.
    /// </summary>
    private AgentActionAttack attackAction;
    ComponentPlayer player;

    public ComponentWeaponsOwner()
    {
    }

    /// <summary>
    /// -1 means no switch is pending. Any other value is the ID of the weapon that ran dry.
    /// </summary>
    int autoSwitchWeapon = -1;
    protected override void Awake()
    {
        base.Awake();

        // This subscription must follow base.Awake, which is where Owner is assigned.
        Owner.BlackBoard.ActionHandler += new AgentBlackBoard.AgentActionHandler(HandleAction);
    }

    protected void Start()
    {
         player = Owner.PlayerComponent;
    }

    void Update()
    {
        if (attackAction != null)
        {
            if (attackAction.IsSuccess() || attackAction.IsFailed())
            {
                WeaponBase weapon = Weapons[CurrentWeapon];

				if (!weapon.HasAnyAmmo)
                {
					autoSwitchWeapon = CurrentWeapon;
				}
			}
        }

		// A pending switch is dropped if the current weapon has changed or player is null. If
		// CanChangeWeapon returns false, the switch stays pending and is retried next frame.
		if ( autoSwitchWeapon != -1 )
        {
			if ( CurrentWeapon == autoSwitchWeapon && player != null)
            {
                if(Owner.WeaponComponent.CanChangeWeapon())
                {
				    WeaponAutoSwitch();
				    autoSwitchWeapon = -1;
                }
			} 
            else
            {
				autoSwitchWeapon = -1;
			}
		}
    }

    void LateUpdate()
    {
		// Nothing happens when there is no current weapon or its ID is not registered.
		if ( CurrentWeapon == -1 ||
			!Weapons.ContainsKey( CurrentWeapon ) )
		{
			return;
		}

		WeaponBase weapon = Weapons[CurrentWeapon];
		AgentBlackBoard bb = Owner.BlackBoard;
		// A busy weapon is taken out of prepared state. If it is not firing, the camera FOV is set
		// back to the default with SetFov(default, 60f).
		if ( weapon.IsBusy() ) {
			weapon.PrepareForFire( false );
            if (!weapon.IsFiring())
            {
                float defaultCameraFov = GameCamera.Instance.DefaultFOV;
                if (!Mathf.Approximately(GameCamera.Instance.DesiredCameraFov, defaultCameraFov))
                    GameCamera.Instance.SetFov(defaultCameraFov, 60f);
            }
			return;
		}

        // The first trigger frame on an unprepared or empty weapon only calls PrepareForFire(true)
        // and returns. A later frame, once ClipAmmo > 0 and PreparedForFire, queues an Attack
        // built from the desired shot position, target and FireDir.
        if (bb.Desires.WeaponTriggerOn)
        {
            if ( weapon.ClipAmmo > 0 && weapon.PreparedForFire )
            {
                AgentActionAttack attackAction = AgentActionFactory.Create( AgentActionFactory.Type.Attack ) as AgentActionAttack;
            
                attackAction.FromPos = Owner.BlackBoard.Desires.FireShotPos;
                attackAction.TargetPos = Owner.BlackBoard.Desires.FireTargetPlace;
                attackAction.AttackDir = Owner.BlackBoard.FireDir;   
                    Owner.BlackBoard.ActionAdd(attackAction);

            } 
            else
            {
				weapon.PrepareForFire( true );
                return;
            }
            // Non-automatic weapons clear the trigger after queuing one attack, so each press
            // yields a single attack.
            if(!weapon.IsFullAuto)
            {
                Owner.BlackBoard.Desires.WeaponTriggerOn = false;
            }
        }
        else
        {
			// With the trigger released, the weapon is unprepared, and the FOV is restored only
			// while the owner is alive.
			weapon.PrepareForFire( false );
            if (Owner.IsAlive)
            {
                float defaultCameraFov = GameCamera.Instance.DefaultFOV;

                if (!Mathf.Approximately(GameCamera.Instance.DesiredCameraFov, defaultCameraFov))
                    GameCamera.Instance.SetFov(defaultCameraFov, 60f);
            }
        }
    }

    public void HandleAction(AgentAction action)
    {
        // Failed actions are ignored for every action type.
        if (action.IsFailed())
            return;

        if (action.Type == AgentActionFactory.Type.Attack)
        {
			// The current weapon is fired unless the throw launcher is current, in which case
			// UseGadget is set instead. When a shot empties the clip, WeaponLoaded is cleared.
			if ( throwLauncher == null || CurrentWeapon != throwLauncher.WeaponID )
			{
				attackAction = action as AgentActionAttack;
				WeaponBase weapon = Weapons[CurrentWeapon];
				weapon.Fire( attackAction.FromPos, attackAction.AttackDir, attackAction.TargetPos );

				if ( weapon.ClipAmmo == 0 ) {
					Owner.WorldState.SetProperty( PropertyKey.WeaponLoaded, false );
				}
			}
			else
			{
				//extend: throw down grenade
				Owner.WorldState.SetProperty( PropertyKey.UseGadget, true );
			}
        }

        else if (action.Type == AgentActionFactory.Type.Reload)
        {	
			// stop fire before reload weapon
			Owner.BlackBoard.Desires.WeaponTriggerOn = false;
            // This runs after the trigger has been cleared. It reloads, marks the weapon loaded,
            // and completes the action only for non-actor agents.
            WeaponBase weapon = Weapons[CurrentWeapon];
            weapon.Reload();
			Owner.WorldState.SetProperty( PropertyKey.WeaponLoaded, true );

            if (Owner.AgentType != EAgentType.Actor)
            {
                action.SetSuccess();
            }
        }
    }

    protected void WeaponAutoSwitch()
    {
    }
}
