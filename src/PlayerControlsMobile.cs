/*
 * Static bridge from mobile touch controls (joystick, rockers and buttons) to the
 * PlayerControlStates passed to SetStates. Move input is passed to TransMoveDirectionByInput after
 * a dead zone, fire input goes to the FireDown and FireUp delegates, and drag deltas are scaled by
 * the sensitivity cvar and passed to View.SetNewRotation. OnRockerEvent dispatches by rocker name,
 * and the fire rocker goes through sniper UI handling when the current weapon type is Sniper.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class PlayerControlsMobile 
{
    private static PlayerControlStates states;
    /// <summary>
    /// Set to the last joystick that passed the move-enabled check in OnJoystickHolding.
    /// </summary>
    public static joystick thisJoyStick;
    public static void SetStates( PlayerControlStates Istate) {
        states = Istate;
    }
    public static void EnableMouse( bool bEnabled ) { }

    public static void OnJoystickMoveStart( joystick joy )
    {
    }

    public static void OnJoystickHolding( joystick joy )
    {
        if ( states == null || !states.Move.Enabled ) return;

        thisJoyStick = joy;

        float magnitude = joy.JoystickAxis.magnitude;
        // Dead zone: an axis of (0.03, 0.02) has a magnitude of about 0.036, which is below 0.05,
        // so zero is sent and movement stops.
        if (magnitude > 0.05f)
        {
            states.TransMoveDirectionByInput(joy.JoystickAxis);
        }
        else
        {
            states.TransMoveDirectionByInput(Vector2.zero);
        }
    }

    public static void OnJoystickMoveEnd( joystick joy )
    {
    }
    public static void Jump( GameObject go )
    {
        if ( states != null && states.JumpDelegate != null) states.JumpDelegate();
    }
    public static void UseItem( GameObject go )
    {
        if ( states != null && states.UseItemDelegate != null)
        {
            // A button whose name ends with "btn_bomb" passes 1002. Any other button passes 1001.
            if ( go.name.EndsWith( "btn_bomb" ) )
                states.UseItemDelegate(1002);
            else
                states.UseItemDelegate(1001);
        }
    }
    public static void Crouch( GameObject go )
    {
        if ( states != null && states.CrouchDelegate != null) states.CrouchDelegate();
    }
    public static void Fire(System.Action call = null)
    {
        if (states != null && states.FireDownDelegate != null)
            states.FireDownDelegate();

        // Simulates a tap by pressing now and releasing once after twice the frame's deltaTime.
        // The callback runs only if FireUpDelegate exists at release time.
        Timer.Instance.Add(Time.deltaTime * 2.0f, 1, delegate
        {
            if (states != null && states.FireUpDelegate != null)
            {
                states.FireUpDelegate();

                if (call != null)
                {
                    call();
                }
            }
        });
    }

    public static void OnReload( GameObject go )
    {
        if ( states != null && states.ReloadDelegate != null ) 
        {
            // The reload count is recorded only when a reload delegate exists, and before that
            // delegate is called.
            GuideRecordMgr.Instance.AddChangeClicpTimes(1);
            states.ReloadDelegate();
        }
    }
    public static void OnChangeWeapon( GunData gunData )
    {
        if ( states != null && states.ChangeWeaponDelegate != null )
        {
            states.ChangeWeaponDelegate( gunData );
            // The sight change is broadcast only when a change delegate handled the gun.
            Messenger.Broadcast<GunData>("WEAPON_SIGHT_CHANGE", gunData);
        }
    }
    public static void OnRockerMoveEvent(Rocker.RockerData data)
    {
        if (states == null || !states.Move.Enabled) return;
        // The rocker dead zone is 0.08, wider than the joystick's 0.05.
        if (data.offset.magnitude > 0.08f)
        {
            states.TransMoveDirectionByInput(data.offset);
           
        }
        else
        {
            states.TransMoveDirectionByInput(Vector2.zero);
        }
    }
    /// <summary>
    /// Start and Holding each send FireDown on every event, and End sends FireUp.
    /// </summary>
    private static void OnRockerFire(Rocker.RockerData data)
    {
        if (data.state == ERockerState.Start)
        {
            if (states != null && states.FireDownDelegate != null)
                states.FireDownDelegate();
        }

        if (data.state == ERockerState.Holding)
        {

            if (states != null && states.FireDownDelegate != null)
                states.FireDownDelegate();
                
        }
        else if (data.state == ERockerState.End)
        {
            if (states != null && states.FireUpDelegate != null)
                states.FireUpDelegate();
        }
    }

   

    /// <summary>
    /// While reloading, this only closes the scope. Otherwise, with the sniper UI enabled, Start
    /// opens the scope, Holding keeps it open and aims, and End closes it and blocks it for the
    /// gun's FireInterval. This path sends no FireDown or FireUp itself.
    /// </summary>
    private static void OnRockerFireSniper(Rocker.RockerData data)
    {
        UIBattle ibttl = BattleMgr.Ins.uiBattle;
        if (!ibttl.bReloadProj)
        {
            if (ibttl.m_IsSniperUi)
            {
                if (data.state == ERockerState.Start)
                {
                    ibttl.SniperUI();
                }
                else if (data.state == ERockerState.Holding)
                {
                    ibttl.SniperContinueUI();

                    FireoFfset(data);
                }
                else if (data.state == ERockerState.End)
                {
                    ibttl.CloseSniper(true);
                    ibttl.m_IsSniperUi = false;
                    Timer.Instance.Add(ibttl.m_BlackBoard.GunData.FireInterval, 1, delegate
                    {
                        ibttl.m_IsSniperUi = true;
                    });
                }
            }
           
        }
        else
        {
            ibttl.CloseSniper(true);
        }
    }
    public static void OnRockerFireEvent(Rocker.RockerData data)
    {
      
           

        UIBattle battle = BattleMgr.Ins.uiBattle;
        // This is computed before OnRockerFireSniper runs, so an End event that clears
        // m_IsSniperUi does not change it. Sniper Holding already aims inside that handler, so
        // aiming is skipped here to avoid applying it twice.
        bool bSniperTurns = battle.m_CurWeaponType == (int)EWeaponType.Sniper && !battle.bReloadProj && battle.m_IsSniperUi;
        if (battle.m_CurWeaponType == (int)EWeaponType.Sniper)
        {
            OnRockerFireSniper(data);
        }
        else
        {
            
            OnRockerFire(data);
        }

        //开启水平或则垂直屏幕的位移
        if (data.state == ERockerState.Holding && !bSniperTurns)
        {

            FireoFfset( data );
        }
    }

    /// <summary>
    /// The default cvar value of 71 gives a sensitivity of 0.71. At a dt of 1/60, t = (0.71 + 0.3)
    /// × 10 × dt × 1.1 ≈ 0.185, and the clamped Lerp scales the delta by t. A delta of (10, 2)
    /// becomes (1.85, 0.37); because 0.37 &lt; 1.85/2, y is divided by 3, giving about 0.12. Y is
    /// negated for the pitch.
    /// </summary>
    public static void FireoFfset(Rocker.RockerData data)
    {
        if (states != null && states.View.Enabled )
        {

            Vector2 otherDalta = Vector2.zero;
               
     
                otherDalta = data.delta;
                float sensitivity = (CVar.GetSafeCvar("SetSensitivity",71).Floating / 100f) ;
                float other_sensitiivty =0.3f;
                otherDalta = Vector2.Lerp(Vector2.zero, otherDalta, (sensitivity + other_sensitiivty  ) * 10f * Time.unscaledDeltaTime * 1.1f);
                if (Mathf.Abs(otherDalta.y) < Mathf.Abs(otherDalta.x) / 2f)
                {
                    otherDalta.y = otherDalta.y / 3f;
                }
                if (Mathf.Abs(otherDalta.x) < Mathf.Abs(otherDalta.y) / 2)
                {
                    otherDalta.x = otherDalta.x / 3f;
                }
              
                states.View.SetNewRotation(otherDalta.x, -otherDalta.y);
            
        }
    }

    /// <summary>
    /// Uses the same scaling as FireoFfset. IsControling stays true during the drag and is cleared
    /// on End, and guideaction is invoked on every event.
    /// </summary>
    public static void OnRockerCrossScreenEvent(Rocker.RockerData data)
    {
        if ( states != null && states.View.Enabled )
        {

            states.View.IsControling = true;

            Vector2 otherDalta;

            otherDalta = data.delta;
            float sensitivity = (CVar.GetSafeCvar("SetSensitivity", 71).Floating / 100f);
            float other_sensitiivty = 0.3f;
            otherDalta = Vector2.Lerp(Vector2.zero, otherDalta, (sensitivity + other_sensitiivty) * 10f * Time.unscaledDeltaTime * 1.1f);
            if (Mathf.Abs(otherDalta.y) < Mathf.Abs(otherDalta.x) / 2f)
            {
                otherDalta.y = otherDalta.y / 3f;
            }
            if (Mathf.Abs(otherDalta.x) < Mathf.Abs(otherDalta.y) / 2)
            {
                otherDalta.x = otherDalta.x / 3f;
            }

            states.View.SetNewRotation(otherDalta.x, -otherDalta.y);

            if (data.state == ERockerState.End)
            {
                 states.View.IsControling = false;
                
            }

            if ( guideaction != null) {
               
                guideaction();
            }
          
        }
    }
    /// <summary>
    /// Optional hook that OnRockerCrossScreenEvent invokes after each view rotation.
    /// </summary>
    public static GuideDelegate guideaction;
    public delegate void GuideDelegate();
    /// <summary>
    /// Matches rocker names exactly and case-sensitively. Unknown names are ignored.
    /// </summary>
    public static void OnRockerEvent(Rocker.RockerData data)
    {
        if (data.name.Equals("Move"))
        {
            OnRockerMoveEvent(data);
        }

        if (data.name.Equals("Fire"))
        {
            OnRockerFireEvent(data);
        }

        if (data.name.Equals("CrossScreen"))
        {
            OnRockerCrossScreenEvent(data);
        }

    }
}
