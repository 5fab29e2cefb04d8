using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auto fire for the owned hero: while the EnableAutoFire setting is on, the trigger is held for as
/// long as the aim line passes through an enemy's body. The settings screen switches it through
/// MSG_AUTOFIRE_CONTROL.
/// </summary>
public class ComponentAutoFireOwner : MonoBehaviour
{
    public float AimRange = 100;

    private Agent Owner;
    private bool autoFire;
    private bool firing;

    void Awake()
    {
        Owner = GetComponent<Agent>();
        autoFire = CVar.GetSafeCvar(GameSet.EnableAutoFire, true).Boolean;
        Messenger.AddListener<bool>("MSG_AUTOFIRE_CONTROL", OnAutoFireControl);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("MSG_AUTOFIRE_CONTROL", OnAutoFireControl);
    }

    void OnDisable()
    {
        Release();
    }

    private void OnAutoFireControl(bool isOn)
    {
        autoFire = isOn;
        Release();
    }

    void Update()
    {
        // The battle screen's switch only writes the setting, so it is read again every frame.
        bool on = CVar.GetSafeCvar(GameSet.EnableAutoFire, true).Boolean;
        if (on != autoFire) OnAutoFireControl(on);
        if (!autoFire || !Owner.IsOwner || !Owner.IsAlive || LevelSys.Instance == null)
        {
            return;
        }
        bool aimed = IsAimingAtEnemy();
        if (aimed)
        {
            Owner.BlackBoard.Desires.WeaponTriggerOn = true;
        }
        else
        {
            Release();
        }
        firing = aimed;
    }

    private void Release()
    {
        if (firing)
        {
            Owner.BlackBoard.Desires.WeaponTriggerOn = false;
            firing = false;
        }
    }

    private bool IsAimingAtEnemy()
    {
        Vector3 from = Owner.BlackBoard.Desires.FireShotPos;
        Vector3 aim = (Owner.BlackBoard.Desires.FireTargetPlace - from).normalized;
        List<Agent> enemies = LevelSys.Instance.GetAllEnemysUnObj();
        for (int i = 0; i < enemies.Count; i++)
        {
            Agent enemy = enemies[i];
            if (enemy == null || !enemy.IsAlive || enemy.IsFriend(Owner))
            {
                continue;
            }
            Vector3 to = enemy.BoundCenter - from;
            float along = Vector3.Dot(to, aim);
            // The line's point nearest the body's centre lies inside the body's box.
            if (along > 0 && along < AimRange && enemy.Bounds.Contains(from + aim * along))
            {
                return true;
            }
        }
        return false;
    }
}
