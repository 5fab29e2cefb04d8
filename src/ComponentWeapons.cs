/*
 * Tracks every weapon an agent carries, keyed by weapon ID, along with which one is current. Awake
 * creates the empty tables and finds the throw launcher under the owner's transform. Activate then
 * runs InitWeapons, which picks a starting GunData, binds it to a weapon under the hand, and sets
 * up the serialized equip weapons and the throw launcher. Every weapon goes through
 * AddWeaponToHand, which records it in Weapons and also in EquipWeapons, grouped by parent
 * transform name. ActiveWeapon and SwitchWeapons show or hide weapons and push the current
 * weapon's data and loaded state to the owner. Awake must run before Activate, because InitWeapons
 * reads Owner and both tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ComponentWeapons : MonoBehaviour
{
    [SerializeField]
    private List<WeaponBase> equipWeapons;
    [SerializeField]
    protected WeaponLauncher throwLauncher;

    public Transform hand;

	public WeaponLauncher ThrowLauncher { get { return throwLauncher; } }
    /// <summary>
    /// The outer key is the name of the weapon's parent transform, read after LinkToOwner has run.
    /// The inner key is the weapon ID, as in Weapons.
    /// </summary>
    public Dictionary<string, Dictionary<int, WeaponBase>> EquipWeapons { get; protected set; }
    public Dictionary<int, WeaponBase> Weapons { get; protected set; }
    public int LastWeapon { get; protected set; }
	/// <summary>
	/// Key into Weapons. GetCurrentWeapon treats a negative value as no weapon, and the owner
	/// subclass treats -1 the same way.
	/// </summary>
	public int CurrentWeapon { get; protected set; }
    protected Agent Owner { get; private set; }

	/// <summary>
	/// Only stores the ID. Unlike ActiveWeapon, it neither checks Weapons nor shows or hides
	/// anything.
	/// </summary>
	public void SetCurrentWeapon( int id )
	{
		CurrentWeapon = id;
	}

	/// <summary>
	/// A negative ID returns null. Any other ID that is not a key in Weapons makes the dictionary
	/// indexer throw KeyNotFoundException.
	/// </summary>
	public WeaponBase GetCurrentWeapon() { return CurrentWeapon < 0 ? null : Weapons[CurrentWeapon]; }

	protected virtual void Awake()
	{
        Owner = GetComponent<Agent>();
		Weapons = new Dictionary<int, WeaponBase>();
        EquipWeapons = new Dictionary<string, Dictionary<int, WeaponBase>>();
		// InitWeapons checks for 0 to pick the first default weapon for a locally owned actor. If
		// SetCurrentWeapon runs between Awake and Activate, the gun-manager lookup is used
		// instead.
		CurrentWeapon = 0;

		if ( throwLauncher == null )
		{
			// Owner must already be fetched at this point, because the search runs under
			// Owner.Transform.
			Transform trans = UnGfx.FindNode( Owner.Transform, "ThrowWeaponLauncher" );
			if ( trans != null ) {
				throwLauncher = trans.GetComponent<WeaponLauncher>();
			}
		}
	}

	public virtual void Activate()
	{
		InitWeapons();
	}

	private void InitWeapons()
	{
		GunData _datagun = null;
		// A locally owned actor takes a single starting gun and adds nothing else here. Every
		// other agent takes the model's default weapon list.
		if ( Owner.IsOwner && Owner.AgentType == EAgentType.Actor )
		{
            if (CurrentWeapon == 0)
            {
                _datagun = Owner.BlackBoard.ModelData.defaultWeapons[0];
            }
            else
            {
                // A nonzero ID is resolved through GunMgr. If that returns null, the blackboard's
                // TempGunData is used.
                _datagun = GunMgr.Instance.GetGunByWeaponID(CurrentWeapon);
                if (_datagun == null)
                {
                    _datagun = Owner.BlackBoard.TempGunData;
                }
            }

            // Camera shake is configured only when the shake singleton exists and a gun was found.
            if  ( CameraFireShake.Instance != null && _datagun != null)
            {
                CameraFireShake.Instance.InitState(_datagun);
            }
			
		}
		else
        {
			// The first entry is the starting gun. Entries from index 1 onward are created through
			// AddWeapon with zero quality, and IDs already in Weapons are skipped. For example, a
			// list [A, B, B] starts with A and adds B once.
			List<GunData> list = Owner.BlackBoard.ModelData.defaultWeapons;
			_datagun = list[0];
            for (int i = 1; i < list.Count; ++i)
            {
                if (!Weapons.ContainsKey((int)list[i].WeaponID))
                {
                    AddWeapon((int)list[i].WeaponID, (int)list[i].WeaponLv, 0, 0);//为怪物添加武器 读取怪物enemy中的武器id Lv数值
                }
            }
		}

		if ( _datagun != null )
		{
            // CurrentWeapon is then taken from the gun's config ID, replacing whatever ID was used
            // to choose the gun.
            _datagun.Reset ();
			CurrentWeapon = _datagun.WeaponConfig.id;
            LastWeapon = CurrentWeapon;

			WeaponBase mWeaponBase = null;

			// If no weapon with this ID is registered yet, the first WeaponBase under hand is
			// used, including inactive ones, and it receives this GunData.
			if ( !Weapons.TryGetValue( CurrentWeapon, out mWeaponBase ) )
			{
                //从某个对象的所有子组件中查找类型为<WeaponBase>的组件，这里返回的是第一个可用组件，isIncludeInactive设置为true表示即便是禁用组件或禁用游戏物体也做考虑
				mWeaponBase = hand.GetComponentInChildren<WeaponBase>( true );
				mWeaponBase.GunAttr = _datagun;
			}

			mWeaponBase.Initialize( Owner, _datagun );
            AddWeaponToHand( mWeaponBase, hand );

            Owner.BlackBoard.GunData = _datagun;


			// A locally owned agent changes weapon by queuing a WeaponChange action on the
			// blackboard. Other agents switch directly.
			if ( Owner.IsOwner )
			{
				AgentActionWeaponChange changeWeaponAction = AgentActionFactory.Create( AgentActionFactory.Type.WeaponChange ) as AgentActionWeaponChange;
				changeWeaponAction.weaponID = _datagun.WeaponConfig.id;
				Owner.BlackBoard.ActionAdd( changeWeaponAction );
            }
            else
            {
                //active weapon
                SwitchWeapons(_datagun.WeaponConfig.id);
			}

           
        }

		// A locally owned agent sets up equip weapons with Init and both extra arguments set to 1.
		// Other agents use EnemyInit with only ID and level.
		for ( int i = 0; i < equipWeapons.Count; ++i )
		{
			if ( equipWeapons[i] != null )
			{
                
                GunData gd = new GunData();
				if ( Owner.IsOwner )
				{
					gd.Init((ObscuredInt)equipWeapons[i].WeaponID, (ObscuredInt)equipWeapons[i].WeaponLv, 1, 1);
				}
				else
				{
					gd.EnemyInit((ObscuredInt)equipWeapons[i].WeaponID, (ObscuredInt)equipWeapons[i].WeaponLv);
				}

                equipWeapons[i].Initialize(Owner, gd);
				AddWeaponToHand( equipWeapons[i], equipWeapons[i].transform.parent );
            }

        }
		
		// The launcher uses the model's grenade data, or else data built from its own ID and
		// level. IsFullAuto is set to false, so the owner's LateUpdate releases the trigger after
		// one queued attack.
		if ( throwLauncher != null )
		{
			GunData launcherData = Owner.BlackBoard.ModelData.GrenadeData;
			if ( launcherData == null )
			{
				launcherData = new GunData();
				launcherData.EnemyInit( (ObscuredInt)throwLauncher.WeaponID, (ObscuredInt)throwLauncher.WeaponLv );
			}

			throwLauncher.Initialize( Owner, launcherData );
			throwLauncher.IsFullAuto = false;
			AddWeaponToHand( throwLauncher, throwLauncher.transform.parent );
			throwLauncher.gameObject.SetActive( false );
		}

		// This runs after every registration, so the starting gun's ID is found. It shows that gun
		// and publishes its loaded state and data.
		ActiveWeapon( CurrentWeapon );
	}

	/// <summary>
	/// A null weapon is ignored. A later weapon with the same ID replaces the earlier one in both
	/// maps. WeaponLoaded is set from this weapon's ClipAmmo even when it is not current, until
	/// ActiveWeapon sets it again.
	/// </summary>
	protected void AddWeaponToHand( WeaponBase weapon, Transform weaponhand ) {
		if ( weapon == null ) {
			return;
		}
        
        Weapons[weapon.WeaponID] = weapon;
		Owner.WorldState.SetProperty( PropertyKey.WeaponLoaded, weapon.ClipAmmo > 0 );
		weapon.LinkToOwner( Owner, weaponhand );
        
        Transform trans = weapon.transform.parent;
        Dictionary<int, WeaponBase> weaponList = null;
        if ( !EquipWeapons.TryGetValue( trans.name, out weaponList ) )
        {
            weaponList = new Dictionary<int, WeaponBase>();
            EquipWeapons[ trans.name ] = weaponList;
        }
        weaponList[ weapon.WeaponID ] = weapon;
    }

    /// <summary>
    /// Instantiates the prefab named by the config's weaponModel from Resources and initialises it.
    /// It becomes current only when the table is empty, and it starts hidden.
    /// </summary>
    public void AddWeapon(GunData data)
    {
        //把枪加进武器在手上，不显示
        GameObject weaponRes = UnityEngine.Object.Instantiate(Resources.Load(data.WeaponConfig.weaponModel) as GameObject) as GameObject;
        WeaponBase newweapon = weaponRes.GetComponent<WeaponBase>();
        newweapon.Initialize(Owner, data);

        // The first weapon added to an empty table becomes CurrentWeapon, so that GetCurrentWeapon
        // has a key to resolve.
        if (Weapons.Count <= 0)
        {
            CurrentWeapon = data.WeaponConfig.id;
        }
        AddWeaponToHand(newweapon, hand);
        newweapon.ShowWeapon(false);
    }

    /// <summary>
    /// Builds the GunData the same way InitWeapons does for equip weapons. For non-owned agents,
    /// EnemyInit ignores quality and qualityGrade.
    /// </summary>
    public void AddWeapon( int weaponID, int level, int quality, int qualityGrade)
    {
        GunData gd = new GunData();
        if ( Owner.IsOwner )
        {
            gd.Init( ( ObscuredInt )weaponID, ( ObscuredInt )level, ( ObscuredInt )quality, ( ObscuredInt )qualityGrade );
        }
        else
        {
            gd.EnemyInit( ( ObscuredInt )weaponID, ( ObscuredInt )level );
        }

        GameObject weaponRes = UnityEngine.Object.Instantiate( Resources.Load( gd.WeaponConfig.weaponModel ) as GameObject ) as GameObject;
        WeaponBase newweapon = weaponRes.GetComponent<WeaponBase>();
        // GunAttr is assigned before Initialize, matching the order InitWeapons uses for the
        // weapon under hand.
        newweapon.GunAttr = gd;
        newweapon.Initialize( Owner, gd );

        if (Weapons.Count <= 0)
        {
            CurrentWeapon = weaponID;
        }
        AddWeaponToHand(newweapon, hand);
        newweapon.ShowWeapon(false);
    }

    /// <summary>
    /// Unknown IDs are ignored. This does not hide the previously shown weapon, because
    /// SwitchWeapons hides it before calling here.
    /// </summary>
    public void ActiveWeapon(int id)
    {
        if (!Weapons.ContainsKey(id))
            return;

        CurrentWeapon = id;
        Weapons[ CurrentWeapon ].ShowWeapon( true );
        Owner.WorldState.SetProperty( PropertyKey.WeaponLoaded, Weapons[id].ClipAmmo > 0 );
		Owner.BlackBoard.GunData = Weapons[ CurrentWeapon ].WeaponData;
    }

    public void SwitchWeapons(int id)
    {
        if (!Weapons.ContainsKey(id))
        {
            return;
        }

        // LastWeapon takes the previous current ID. For example, if current is 5 and the switch is
        // to 7, then LastWeapon becomes 5 and CurrentWeapon becomes 7.
        if (LastWeapon != CurrentWeapon)
        {
            LastWeapon = CurrentWeapon;
        }

        // The old weapon is hidden before the new one is shown. Switching to the current ID hides
        // that weapon and then shows it again.
        Weapons[ CurrentWeapon ].ShowWeapon( false );
        ActiveWeapon(id);
    }

    /// <summary>
    /// Returns false while the blackboard reports Stop or BusyAction, or when at most one weapon is
    /// registered. The throw launcher counts toward that total because it is in Weapons.
    /// </summary>
    public virtual bool CanChangeWeapon()
    {
        if (Owner.BlackBoard.Stop||Owner.BlackBoard.BusyAction)
        {
            return false;
        }

        if (Weapons.Count <= 1)
            return false;

        return true;
    }


}
