/*
 * Weapon pickup switch. Initilize looks up the player gun for param1 and places a spinning model
 * of it under this object. When the local owner agent enters the trigger, it gains the weapon and
 * is switched to it. The switch then fires both notifies, finishes and deactivates.
 */
using UnityEngine;
using LuaInterface;


public class SwitchGiveGun : BaseSwitch {

    private Agent agent;
    private  int weaponID;
    GunData gun;
    Transform gunTransform;


    public override void Initilize()
    {
        base.Initilize();

        try
        {
            // param1 packs the weapon id. Its thousands part selects the GunData; for example,
            // 12305 / 1000 = 12.
            int.TryParse(Attr.param1,out weaponID);
        }
        catch
        {
            Debugger.Log("SwitchGiveGun---参数没有配置:" + Attr.param1  +  "_" + Attr.param2);
        }

        GunMgr.Instance.AllPlayerGun.TryGetValue(weaponID / 1000,out gun);

        if(gun!=null)
        {
            GameObject gunObj = (Object.Instantiate(Resources.Load(gun.WeaponConfig.weaponModel)) as GameObject);
            gunTransform = gunObj.transform;

            gunTransform.parent = this.transform;
            UnGfx.Identity(gunTransform);
            // The tilt is applied after resetting the local transform. Copying the parent's layer
            // keeps the model rendered like the switch.
            gunTransform.localEulerAngles = new Vector3(-90, 0, 0);
            UnGfx.SetLayerRecursively(gunTransform, gunTransform.parent.gameObject.layer);
        }

        SetFinish(false);

    }

    public override void OnTriggerEnter(Collider other)
    {
        agent = other.gameObject.GetComponent<Agent>();
        if (agent != null&& agent.IsOwner)
        {
            
            if (gun != null)
            {
                BattleMgr.Ins.AddItemToWeaponList(gun);
                // Weapons is keyed by the full packed id, while AddWeapon gets it split into
                // parts. For example, 12305 gives 12, 3 (305 / 100) and 5 (305 % 100).
                if (!agent.WeaponComponent.Weapons.ContainsKey(weaponID))
                {
                    agent.WeaponComponent.AddWeapon(weaponID/(int)1E3, 1, weaponID % 1000/100, weaponID % 1000 % 100);
                }

                AgentActionWeaponChange agentWeaponChange = AgentActionFactory.Create(AgentActionFactory.Type.WeaponChange) as AgentActionWeaponChange;
                agentWeaponChange.weaponID = gun.WeaponConfig.id;

                // Both blackboard slots get the same GunData before the change action is queued.
                agent.BlackBoard.GunData = gun;
                agent.BlackBoard.TempGunData = gun;
                agent.BlackBoard.ActionAdd(agentWeaponChange);
            }
            if (clips.Count > 0)
            {
                SoundPlayOneShot(clips[0], true);
            }
            BeginToNotify();
            EndToNotify();
            SetFinish(true);
            this.gameObject.SetActive(false);
        }
    }

    public override void Update()
    {
        base.Update();
        if (gunTransform != null)
        {
            // The angle is applied per frame, so spin speed follows the frame rate.
            gunTransform.RotateAround(this.transform.position, Vector3.up, 0.7f);
        }
    }





}
