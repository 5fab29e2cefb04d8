/*
 * Swaps guns after kills in the master battle mode. On the kill message, SwitchGunHandle reads the
 * killer's kill count from MasterBattleComp and asks MasterActorMgr for a gun for that count,
 * where 0 means no swap. An AI killer is re-armed at once. For the player, the gun is only offered
 * through UIMasterWeaponMgr, and SwitchPlayerGun equips it when that UI raises ClickChange.
 * lastGunID and lastWeapon carry the player's previous offer and equipped weapon between these
 * calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 师父来了模式下击杀后的换枪处理
/// </summary>
public class MasterAchieveComp : ModeCompBase
{
    private MasterBattleComp masterBattleComp;

    /// <summary>
    /// Gun ID last offered to the player, so that consecutive offers differ; 0 means none yet.
    /// </summary>
    private int lastGunID;
    /// <summary>
    /// Weapon ID whose model is hidden when the player switches while dead; it starts as the hero's
    /// weapon at Initialize.
    /// </summary>
    private int lastWeapon;
    public override void Initialize()
    {

        m_type = ModeComponentType.COMP_STATISTICS;
        lastGunID = 0;
        lastWeapon = LevelSys.Instance.GetHero().WeaponComponent.CurrentWeapon;
        masterBattleComp = LevelSys.Instance.GetPlayMode().GetComponent<MasterBattleComp>(ModeComponentType.COMP_MASTER_BATTLE);
        UIMasterWeaponMgr.Instance.ClickChange += SwitchPlayerGun;
        Messenger.AddListener<Agent>("MSG_MASTER_BATTLE_KILL", SwitchGunHandle);
    }



    public override void Uninitialize()
    {
        lastGunID = 0;
        UIMasterWeaponMgr.Instance.ClickChange -= SwitchPlayerGun;
        Messenger.RemoveListener<Agent>("MSG_MASTER_BATTLE_KILL", SwitchGunHandle);
    }


    void SwitchGunHandle(Agent agent)
    {
        // The dictionary is keyed by the agent's DiffModeAIId, and its kill list length selects
        // the rule; a list of 3 asks for the rule with killNum 3.
        int killNum = masterBattleComp.GetMasterBattleDic()[agent.DiffModeAIId].killList.Count;
        int gunID = MasterActorMgr.Instance.GetRandomGunID(killNum);

        if (gunID != 0)
        {
            if (agent.DiffModeAIId == 0)//玩家
            {
                // Rerolls until the gun differs from the previous offer.
                while (lastGunID == gunID)
                {
                    gunID = MasterActorMgr.Instance.GetRandomGunID(killNum);
                }
                lastGunID = gunID;
                UIMasterWeaponMgr.Instance.LoadUI(gunID);
            }
            else//非玩家
            {

                SwitchAgentGun(agent, gunID);
            }
        }
    }
    /// <summary>
    /// 切换agent换枪
    /// </summary>
    void SwitchAgentGun(Agent agent, int gunID)
    {
        GunData enemyEquipGun = new GunData();
        // An AI gun uses weapon ID gunID / 1000 with 99 as the second argument and no parts; for
        // gunID 12345 that is weapon 12.
        enemyEquipGun.EnemyInit(((ObscuredInt)(gunID / 1000)), ((ObscuredInt)99));


        if (!agent.WeaponComponent.Weapons.ContainsKey((int)enemyEquipGun.WeaponID))
        {
            agent.WeaponComponent.AddWeapon(gunID / 1000, 99, 0, 0);
            // Inserted at index 0 so the new gun comes first in the agent's default weapon list.
            agent.BlackBoard.ModelData.defaultWeapons.Insert(0, enemyEquipGun);
        }

        // A living agent switches through a queued weapon change action; a dead one has its weapon
        // switched directly.
        if (agent.IsAlive)
        {
            AgentActionWeaponChange agentAction = (AgentActionWeaponChange)AgentActionFactory.Create(AgentActionFactory.Type.WeaponChange);
            agentAction.weaponID = (int)enemyEquipGun.WeaponID;
            agent.BlackBoard.GunData = enemyEquipGun;
            agent.BlackBoard.ActionAdd(agentAction);
        }
        else
        {
            agent.WeaponComponent.SwitchWeapons((int)enemyEquipGun.WeaponID);
        }
    }
    /// <summary>
    /// 切换玩家换枪
    /// </summary>
    void SwitchPlayerGun(int gunID)
    {
        Agent hero = LevelSys.Instance.GetHero();
        GunData player = new GunData();
        // The gun ID packs the weapon and two parts, with 1 as the second argument: 12345 gives
        // weapon 12, then 3 and 45.
        player.Init(((ObscuredInt)(gunID / 1000)), (ObscuredInt)1, ((ObscuredInt)((gunID % 1000) / 100)), ((ObscuredInt)((gunID % 1000) % 100)));


        if (!hero.WeaponComponent.Weapons.ContainsKey((int)player.WeaponID))
        {
            hero.WeaponComponent.AddWeapon(gunID / 1000, 1, (gunID % 1000) / 100, (gunID % 1000) % 100);
        }

        if (hero.IsAlive)
        {
            AgentActionWeaponChange agentAction = (AgentActionWeaponChange)AgentActionFactory.Create(AgentActionFactory.Type.WeaponChange);
            agentAction.weaponID = (int)player.WeaponID;
            hero.BlackBoard.GunData = player;
            // TempGunData is set in both branches, so the chosen gun is recorded even when the
            // hero is dead.
            hero.BlackBoard.TempGunData = player;
            hero.BlackBoard.ActionAdd(agentAction);
            lastWeapon = (int)player.WeaponID;
        }
        else
        {
            hero.BlackBoard.TempGunData = player;
            // While the hero is dead, only the previously tracked weapon's model is hidden;
            // lastWeapon then moves to the new weapon.
            hero.WeaponComponent.Weapons[lastWeapon].ShowWeapon(false);
            lastWeapon = (int)player.WeaponID;
        }
        BattleMgr.Ins.ChangeWeaponShow(gunID / 1000);
    }

}
