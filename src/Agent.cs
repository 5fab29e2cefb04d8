using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using LuaInterface;

[RequireComponent(typeof(AudioSource))]
public abstract class Agent : MonoBehaviour, IHitZoneOwner
{
    [Serializable]
    public class SoundInfo
    {
        public AudioClip[] Steps = { };
        public AudioClip[] StepsMetal = { };
        public AudioClip[] StepsWater = { };
        public AudioClip[] Injuries = { };
        public AudioClip[] Deaths = { };
        public AudioClip[] Throw = { };
        public AudioClip[] Use = { };
        public AudioClip[] Heal = { };
        public AudioClip[] Melee = { };
        public AudioClip[] Knockdown = { };
        /// <summary>
        /// 玩家受伤声音
        /// </summary>
        public AudioClip[] InjuriesPlayer = { };

        /// <summary>
        /// 玩家死亡声音
        /// </summary>
        public AudioClip[] DeathPlayer = { };
        /// <summary>
        /// 玩家心跳声音
        /// </summary>
        public AudioClip[] HeartBeat = { };
    }

    // Used for time debugging in editor
    public static float AgentUpdateTime = 0.001f;

    public EAgentType AgentType = EAgentType.Player;
    public Transform TransformEye;
    public Transform TransformTarget;
    public Transform TransformStomach;
    public GameObject RagdollRoot;
    public Rigidbody RigidBodyForce;
    public Collider[] Colliders;
    public SoundInfo SoundSetup = new SoundInfo();

    [HideInInspector]
    public Material SpecialMaterial;
    
    [HideInInspector]
    public AgentBlackBoard BlackBoard = new AgentBlackBoard();

    public TeamType Team = TeamType.Good;
    public List<Material> CurMaterials = new List<Material>();
    [SerializeField]
    public bool IsCanAimAssit = true;//能否瞄准吸附

    public bool debugAnims;
    public bool debugGOAP;
    [HideInInspector]
    [SerializeField]
    public string DeathFX;

    protected SkinnedMeshRenderer[] bodySkinnerMeshs;

    public AudioClip InjuriesSound
    {
        get
        {
            // An empty list gives null, so callers must handle a missing clip. Random.Range with
            // ints never returns the upper bound.
            if (SoundSetup.Injuries.Length == 0)
            {
                return null;
            }
            return SoundSetup.Injuries[UnityEngine.Random.Range(0, SoundSetup.Injuries.Length)];
        }
    }

    public AudioClip StepSound
    {
        get
        {
            if (SoundSetup.Steps.Length == 0)
            {
                return null;
            }
            return SoundSetup.Steps[UnityEngine.Random.Range(0, SoundSetup.Steps.Length)];
        }
    }
    public AudioClip StepMetalSound
    {
        get
        {
            if (SoundSetup.StepsMetal.Length == 0)
            {
                return null;
            }
            return SoundSetup.StepsMetal[UnityEngine.Random.Range(0, SoundSetup.StepsMetal.Length)];
        }
    }
    public AudioClip StepWaterSound
    {
        get
        {
            if (SoundSetup.StepsWater.Length == 0)
            {
                return null;
            }
            return SoundSetup.StepsWater[UnityEngine.Random.Range(0, SoundSetup.StepsWater.Length)];
        }
    }

    /// <summary>
    /// 玩家受伤声音
    /// </summary>
    public AudioClip InjuriesPlayer
    {
        get
        {
            if (SoundSetup.InjuriesPlayer.Length == 0)
            {
                return null;
            }
            return SoundSetup.InjuriesPlayer[UnityEngine.Random.Range(0, SoundSetup.InjuriesPlayer.Length)];
        }
    }
    /// <summary>
    /// 玩家死亡声音
    /// </summary>
    public AudioClip DeathPlayerSound
    {
        get
        {
            if (SoundSetup.DeathPlayer.Length == 0)
            {
                return null;
            }
            return SoundSetup.DeathPlayer[UnityEngine.Random.Range(0, SoundSetup.DeathPlayer.Length)];
        }
    }
    /// <summary>
    /// 玩家心跳声音
    /// </summary>
    public AudioClip HeartBeatSound
    {
        get
        {
            if (SoundSetup.HeartBeat.Length == 0)
            {
                return null;
            }
            return SoundSetup.HeartBeat[UnityEngine.Random.Range(0, SoundSetup.HeartBeat.Length)];
        }
    }
    public AudioClip DeathSound
    {
        get
        {
            if (SoundSetup.Deaths.Length == 0)
            {
                return null;
            }
            return SoundSetup.Deaths[UnityEngine.Random.Range(0, SoundSetup.Deaths.Length)];
        }
    }

    public SkinnedMeshRenderer[] BodySkinnerMeshs
    {
        get { return bodySkinnerMeshs; }
        set { bodySkinnerMeshs = value; }
    }

    public abstract bool IsAlive { get; }
    public abstract bool IsVisible { get; }
    public abstract Vector3 ChestPosition { get; }
    public abstract bool IsFriend(Agent target);
    public abstract Transform GetTransformTarget();
    public abstract void TransMoveDirection(ref Vector3 dir);
    public abstract void SoundPlay(AudioClip clip);
    public bool IsOwner { get; set; }
    public bool IsProxy { get; set; }

    public abstract void EnableCollisions(bool isActive);
    public abstract void EnableRagdoll(bool enable);
    public abstract void Activate();

    public Transform Transform { get; private set; }
    public Transform CameraFPPNode { get;set; }
    public GameObject GameObject { get; private set; }
    public AudioSource Audio { get; private set; }
    public Animation Animation { get; private set; }
    public NavMeshAgent NavMeshAgent { get; private set; }
    public NavMeshObstacle NavMeshObstacle { get; private set; }

    public Vector3 Position
    {
        get { return Transform.position; }
    }


    public Vector3 Forward
    {
        get { return Transform.forward; }
    }

    public Vector3 Right
    {
        get { return Transform.right; }
    }

    public Vector3 EyePosition
    {
        get { return TransformEye.position; }
    }

    public float RunSpeedModifier
    {
        get
        {
            // Speed is forced to zero for InjureStagnantTime seconds after the last injury. For
            // example, an injury at 10.0 s with a stagnant time of 0.5 s gives 0 until 10.5 s,
            // then 1.
            if ((BlackBoard != null) && (Time.timeSinceLevelLoad < BlackBoard.LastInjuryTime + BlackBoard.InjureStagnantTime))
            {
                return 0.0F;
            }
            return 1.0F;
        }
    }

    public float BuffRunSpeedModifier
    {
        get;set;
    }

    [SerializeField]
    private Vector3 BoundsSizes = new Vector3(0.82f, 1.86f, 0.5f);
    [SerializeField]
    private Vector3 BoundsCenter = Vector3.zero;

    [NonSerialized]
    private Bounds bounds = new Bounds();
    public Bounds Bounds
    {
        get
        {
            bounds.center = BoundCenter;
            bounds.size = BoundSize;
            return bounds;
        }
    }

    public Vector3 BoundCenter
    {
        // Only lossyScale.x scales the bounds, so the shape assumes uniform scale. At scale 2 the
        // default size becomes (1.64, 3.72, 1.0).
        get { return transform.rotation * BoundsCenter * transform.lossyScale.x + transform.position; }
    }

    public Vector3 BoundSize
    {
        get { return transform.lossyScale.x * BoundsSizes; }
    }
    public WorldState WorldState { get; private set; }

    public Memory Memory
    {
        get;
        private set;
    }

    public virtual float HealthPercent
    {
        get
        {
            return 1f;
        }
    }

    public int DiffModeAIId{ get; set; } 

    #region Components

    public ComponentWeapons WeaponComponent
    {
        get; protected set;
    }

    public ComponentSensors SensorsComponent
    {
        get; set;
    }

    public ComponentPlayer PlayerComponent
    {
        get;
        private set;
    }

    #endregion Components

    public AnimSet AnimSet { get; protected set; }

    public CameraBehaviour CameraBehaviour
    {
        get;
        private set;
    }

    public virtual void Stop(bool stop)
    {
        // The NavMeshAgent is touched only while it is enabled, but BlackBoard.Stop is always set.
        // That flag alone halts UpdateAgent.
        if (NavMeshAgent != null && NavMeshAgent.enabled)
        {
            if (stop)
            {
                NavMeshAgent.Stop();
            }
            else
            {
                NavMeshAgent.Resume();
            }
        }
        BlackBoard.Stop = stop;
    }

    public virtual void EnableSkinnerMesh(bool isTPS)
    {

    }

    protected string dominantAnimName = "";
    protected float dominantAnimTimer = 0f;
    protected bool dominantAnimSampled = false;

    public virtual void SetDominantAnimName(string name)
    {
        // Changing the name resets the timer and sample flag. Setting the same name again keeps
        // them.
        if (dominantAnimName != name)
        {
            dominantAnimName = name;
            dominantAnimTimer = 0;
            dominantAnimSampled = false;
        }
    }
    public virtual void SampleAnimations()
    {
        // Hack. Adds support for empty animations which are used to lock playback on
        // certain frames. Samples all animation layers.
        Animation[] anims = GameObject.GetComponents<Animation>();
        // Samples every Animation on the object, so that empty lock animations hold their frame.
        foreach (Animation n in anims)
        {
            n.Sample();
        }
    }

    public float RemainingDistance
    {
        get
        {
            if (NavMeshAgent && !NavMeshAgent.pathPending && NavMeshAgent.enabled)
            {
                return NavMeshAgent.remainingDistance;
            }
            // Returns MaxValue while a path is pending or the agent is off, so distance checks
            // never pass early.
            return float.MaxValue;
        }
    }

    public bool CanFire()
    {
        if (!IsAlive || BlackBoard.BusyAction)
        {
            return false;
        }
        // An agent with no weapon component may always fire once the alive and busy checks pass.
        if (WeaponComponent == null)
        {
            return true;
        }

        if (WeaponComponent.GetCurrentWeapon().ClipAmmo == 0)
        {
            return false;
        }

        return true;
    }

    public bool CanSprint()
    {
        if (!IsAlive)
        {
            return false;
        }
        if (BlackBoard.BusyAction)
        {
            return false;
        }
        return true;
    }

    public bool CanMelee()
    {
        if (!IsAlive)
        {
            return false;
        }
        if (BlackBoard.BusyAction)
        {
            return false;
        }
        // No melee while rolling or sprinting.
        if (BlackBoard.MotionType == MotionEnumType.Roll)
        {
            return false;
        }
        else if (BlackBoard.MotionType == MotionEnumType.Sprint)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Indexed directly by the GOAPActionType value, so every action type must have a numeric value
    /// below 28.
    /// </summary>
    protected GOAPAction[] actions = new GOAPAction[28];
    public GOAPAction GetAction(GOAPActionType type)
    {
        return actions[(int)type];
    }
    public void AddGOAPAction(GOAPActionType type)
    {
        int index = (int)type;
        // The old action's world-state sets are cleared before the slot is overwritten.
        if (actions[index] != null)
        {
            actions[index].WorldPreconditions.Reset();
            actions[index].WorldEffects.Reset();
        }
        actions[index] = GOAPActionFactory.CreateAction(this, type);
    }

    public void AddGOAPGoal(GOAPGoalType goal) { 
        GoalManager.AddGoal(goal);
    }

    public GOAPGoal GetGOAPGoal(GOAPGoalType goal)
    {
        if (GoalManager == null)
            return null;
        return GoalManager.GetGoal(goal);
    }

    public void InitializeGOAP()
    {
        GoalManager.Initialize();
    }

    protected GOAPManager GoalManager;
    protected void UpdateAgent()
    {
        // Agent not under the Control of AI? Don't update it!
        if (BlackBoard.DontUpdate || BlackBoard.Stop)
        {
            return;
        }

        BlackBoard.Update();
   
        if (!BlackBoard.BusyAction)
        {
            GoalManager.UpdateCurrentGoal();
            GoalManager.ManageGoals();
        }

        Memory.Update();
        BlackBoard.PostUpdate();

        // Set Self_Start  = True if Agent does nothing, else False
        WorldState.SetProperty(PropertyKey.Start, GoalManager.CurrentGoal == null);
    }

    protected void Initialize()
    {
        Memory = new Memory();

        Transform = transform;
        GameObject = gameObject;
        Audio = transform.GetComponent<AudioSource>();
        Animation = GetComponent<Animation>();
        NavMeshAgent = GetComponent<NavMeshAgent>();
        NavMeshObstacle = GetComponent<NavMeshObstacle>();
        WeaponComponent = GetComponent<ComponentWeapons>();
        SensorsComponent = GetComponent<ComponentSensors>();
        PlayerComponent = GetComponent<ComponentPlayer>();
        CameraBehaviour = GetComponent<CameraBehaviour>();
         
        // A NavMeshObstacle is required whenever a NavMeshAgent is present. The agent starts
        // disabled with the obstacle carving, so the two are never both active at once.
        if (NavMeshAgent != null)
        {
            NavMeshAgent.updateRotation = false;
            NavMeshAgent.enabled = false;
            NavMeshObstacle.enabled = true;
        }

        bodySkinnerMeshs = GetComponentsInChildren<SkinnedMeshRenderer>();

        if (bodySkinnerMeshs != null && bodySkinnerMeshs.Length > 0)
        {
            CurMaterials.Clear();
            for (var i = 0; i < bodySkinnerMeshs.Length; i++)
            {
                // Reading .material gives each renderer its own instance. These copies are what
                // the respawn timer puts back.
                CurMaterials.Add(bodySkinnerMeshs[i].material);
            }
             
            Shader rimShper = Shader.Find("TFire/Diffuse Rim");
            SpecialMaterial = new Material(rimShper);
            // The rim material borrows only the first mesh's texture. It is shared by all body
            // meshes during invincibility.
            SpecialMaterial.mainTexture = bodySkinnerMeshs[0].material.mainTexture;
            SpecialMaterial.SetColor("_RimColor", new Color32(255, 000, 000, 8));
        }

        BlackBoard.Owner = this;
        BlackBoard.GameObject = GameObject;
        WorldState = new WorldState();
        GoalManager = new GOAPManager(this);
    }

    public void Realive()
    {
        BlackBoard.Health = BlackBoard.BaseSetup.MaxHealth;

        float addenTime = 0;
        if (LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
        {
            addenTime = BlackBoard.TalentAddenData.PvpInvincibleAdden();
        }

        // The talent amount is added to the base window for this respawn only.
        float invincibleTime = BlackBoard.baseInvincibleAdden + addenTime;

        // SendMessage and the respawn broadcast happen only while the object is active. An
        // inactive agent still gets health, material and the invincibility timer.
        if (GameObject.activeSelf)
        {
            GameObject.SendMessage("Activate");

            Messenger.Broadcast("MSG_PLAYER_REALIVE", this);
        }

        if (bodySkinnerMeshs != null)
        {
            for (var i = 0; i < bodySkinnerMeshs.Length; i++)
            {
                // The rim material stays on until the timer fires. It marks the invincible state
                // visually.
                bodySkinnerMeshs[i].material = SpecialMaterial;
            }
        }        
        BlackBoard.bRealiving = true;

        // The earlier timer is cancelled first, so that a respawn during an active window is not
        // cut short by the old callback.
        if (realiveTimer != null)
        {
            Timer.Instance.Remove(realiveTimer);
            realiveTimer = null;
        }
        // Restores materials by index, so CurMaterials must stay in the same order and at least
        // the same length as bodySkinnerMeshs. Initialize fills it that way, but the
        // BodySkinnerMeshs setter can break it.
        realiveTimer = Timer.Instance.Add(invincibleTime, 1, () =>
        {
            if (bodySkinnerMeshs != null)
            {
                for (var i = 0; i < bodySkinnerMeshs.Length; i++)
                {
                    bodySkinnerMeshs[i].material = CurMaterials[i];
                }
            }
            BlackBoard.bRealiving = false;
        });
    } 

    
    object realiveTimer;

    public int GetID()
    {
        return 0;
    }

    protected virtual void OnDisable()
    {
        if (realiveTimer != null && Timer.Instance != null)
        {
            Timer.Instance.Remove(realiveTimer);
            realiveTimer = null;
        }
        // Pending invincibility is cancelled on disable. Timer.Instance may already be gone during
        // shutdown, hence the null check.
        GoalManager.Reset();
    }

    public virtual void UnInitialize()
    { 
    }

    protected virtual void OnDestroy()
    {
        UnInitialize();
        // Every action's precondition and effect sets are cleared before the blackboard, so no
        // action keeps state into a pooled reuse.
        WorldState.Reset();
        GoalManager.Reset();
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i] != null)
            {
                actions[i].WorldPreconditions.Reset();
                actions[i].WorldEffects.Reset();
            }
        }
        BlackBoard.Reset();
    }

    public void AddFactToMemory(Fact fact)
    {
        Memory.AddFact(fact);
        BlackBoard.UpdateCombatSetting(fact);
        // The fact's type becomes the current Event property, replacing whatever event was set
        // before.
        WorldState.SetProperty(PropertyKey.Event, fact.Type);
    }

    public void AddFactToMemory(EventTypes eventType, Agent agent, float lifetime, float delay)
    {
        Fact fact = FactFactory.Create(eventType);
        fact.Agent = agent;
        fact.Delay = delay;
        fact.LiveTime = lifetime;
        // agent must not be null, since its position is read here.
        fact.Position = agent.Position;
        AddFactToMemory(fact);
    }

    public virtual void OnProjectileHit(Projectile projectile, HitZone zone)
    {
        // Don't let dead people die twice!
        if (!IsAlive)
        {
            return;
        }

        if (BlackBoard.bRealiving)
        {
            return;
        }

        if (IsFriend(projectile.Agent))
        {
            // No friendly injuries!
            projectile.IgnoreThisHit = true;
            return;
        }

        float damage = (float)projectile.Gundata.curAttr.firePower;

        // Hit effects are turned off for every non-friendly hit that gets this far.
        projectile.SpawnHitEffects = false;

        float armorReduce = BlackBoard.defense;
        if (zone.HitBodyPart == BodyPart.Head)
        {
            armorReduce *= 0.1f;
        }
        else if (zone.HitBodyPart == BodyPart.Head
            || zone.HitBodyPart == BodyPart.LeftArm
            || zone.HitBodyPart == BodyPart.RightArm
            || zone.HitBodyPart == BodyPart.Leg)
        {
            armorReduce *= 0.4f;
        }
        else
        {
            armorReduce *= 0.5f;
        }

        float critMulty = projectile.CritDamage;

        float dMulty = 1f;
        DamageType dType = DamageType.Normal;
        DamageWayType oType = DamageWayType.Normal;//伤害来源
        
        if (zone.HitBodyPart == BodyPart.Head)
        {
            dMulty = projectile.Gundata.curAttr.headshotDamage;
            if (critMulty > 1f)
                dType = DamageType.HeadCirt;
            else
                dType = DamageType.HeadShot;
        }
        else if (critMulty > 1)
            dType = DamageType.Crit;
        
        // Armour is subtracted before any multiplier, and the result never drops below 1. For
        // example, firePower 100 and defense 40 on a body hit give an armour cut of 20; with crit
        // 1.5 that is (100 - 20) * 1.5 = 120. A headshot cuts armour by only 4, and with headshot
        // multiplier 2 and no crit it gives (100 - 4) * 2 = 192.
        damage = Mathf.Max(1f, (damage - armorReduce) * critMulty * dMulty);
        
        if (projectile.Agent != null)
        {
            // PVP排名战 加伤害，减伤
            int preffix = LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type ? 2 : 1;
            // A larger talent defense reduces damage further, after the attacker's bonus for this
            // weapon type is added.
            float damageReduce = BlackBoard.TalentAddenData.DefenseDamageAdden(preffix);
            
            int itemType = projectile.Gundata.WeaponConfig.weaponType;
            damage += projectile.Agent.BlackBoard.TalentAddenData.DamageAdden(itemType, preffix);
            damage -= damageReduce;
            // Talent bonuses can push the value under 1, so the floor of 1 is applied again. A hit
            // that passes every check always deals at least 1.
            damage = Mathf.Max(1f, damage);
        }
 
        BodyPart hitPart = zone.HitBodyPart;
        // Apply Damage
        
        Vector3 impulse = projectile.transform.forward * projectile.Impulse;
        // Impulse runs along the projectile's flight direction, scaled by its Impulse value.
        TakeDamage(projectile.Agent, damage, dType, oType, projectile.HitPosition, impulse , projectile.WeaponID, projectile.ItemID, hitPart);

        
        
        // A projectile buff is queued as a skill action even if this hit killed the agent.
        if (projectile.BuffID > 0)
        {
            AgentActionReleaseSkill act = (AgentActionReleaseSkill)AgentActionFactory.Create(AgentActionFactory.Type.ReleaseSkill);
            act.SkillId = projectile.BuffID;
            // Projectile buffs are queued with AutoRelease false. Explosion buffs leave the
            // factory default.
            act.AutoRelease = false;
           this.BlackBoard.ActionAdd(act);
        }
    }

    public virtual void OnExplosionHit(ExplosionImpulse explosion)
    {
        // Don't let dead people die twice!
        if (!IsAlive)
        {
            return;
        }

        if (BlackBoard.bRealiving)
        {
            return;
        }

        if (IsFriend(explosion.Agent))
        {
            return;
        }

        float armorReduce = 0;
        armorReduce = BlackBoard.defense;

        float damage = explosion.Damage;
        // Explosions take off the full defense value, with no body-part scaling, and are floored
        // at 1 before any bonus is added.
        damage = Mathf.Max(1f, damage - armorReduce);

        if(explosion.Agent != null && explosion.Agent.IsOwner && explosion.WeaponID > 9900/*武器道具的ID*/)
        {

            int wLevle = ExpLevelMgr.Instance.GetLevel();//获取玩家的等级
            // Applies only when the local owner's weapon ID is above 9900. At player level 3 this
            // adds 1500 before the talent adjustments.
            damage += wLevle * 500;//计算 玩家的x等级，添加 x*500 点伤害
        }

        if (explosion.Agent != null)
        {
            // PVP排名战 加伤害，减伤
            int preffix = LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type ? 2 : 1;
            float damageReduce = BlackBoard.TalentAddenData.DefenseDamageAdden(preffix);

            int itemType = explosion.WeaponType;
            damage += explosion.Agent.BlackBoard.TalentAddenData.DamageAdden(itemType, preffix);
            damage -= damageReduce;
            damage = Mathf.Max(1f, damage);
        }
            
        BodyPart hitPart = BodyPart.Body;

        // Explosion damage is always reported as Crit and always hits BodyPart.Body.
        DamageType dType = DamageType.Crit;
        DamageWayType oType =  explosion.oDamage;

            // Apply Damage
        TakeDamage(explosion.Agent, damage, dType, oType, explosion.HitPosition,explosion.Impulse,explosion.WeaponID, 0,   hitPart);

        if (explosion.BuffID > 0)
        {
            AgentActionReleaseSkill act = (AgentActionReleaseSkill)AgentActionFactory.Create(AgentActionFactory.Type.ReleaseSkill);
            act.SkillId = explosion.BuffID;
             this.BlackBoard.ActionAdd(act);
        }
    }
    
    /// <summary>
    /// Take damage
    /// </summary>
    /// <param name="pos">位置</param>
    /// <param name="attacker">伤害源</param>
    /// <param name="damage">伤害值</param>
    /// <param name="weapon">伤害来源，枪，手榴弹，或其它被装备的物品</param>
    public void TakeDamage(Agent attacker, float damage, DamageType type, DamageWayType od, Vector3 pos, Vector3 inImpuls, int weapon,int item, BodyPart bodyPart, bool ignoreSpawnedRecentlyFlag = false)
    {
        // Ignore self-inflicted damage
        if (this.BlackBoard.bRealiving || attacker == this)
        {
            return;
        }
        this.BlackBoard.LastHitPart = bodyPart;

        if (attacker == null)
        {
            Debugger.LogWarning("AgentHuman.TakeDamage() : null inAttacker. Victim : " + this);
        }

        // Damage that leaves exactly 0 health kills. For example, 50 health and 50 damage goes to
        // Die. An agent already at 0 health takes neither branch, so it cannot die a second time
        // from here.
        if (BlackBoard.Health - damage > 0)
        {
            Injure(attacker, damage, type, od, pos, inImpuls, bodyPart);
        }
        else if (BlackBoard.Health > 0 )
        {
            Die(attacker, pos, inImpuls, damage, type, bodyPart, od, weapon);
        }
    }

    public virtual void Injure(Agent humanAttacker, float damage, DamageType dType, DamageWayType od, Vector3 pos, Vector3 impulse, BodyPart bodyPart)
    {
        BlackBoard.LastInjuryTime = Time.timeSinceLevelLoad;
        // Health is clamped so it never goes negative. Damage is rounded up for the action, so
        // 12.2 is reported as 13.
        BlackBoard.Health = Mathf.Max(0.0F, BlackBoard.Health - damage);
        
        WorldState.SetProperty(PropertyKey.Event, EventTypes.EnemyInjuredMe);
        AgentActionInjury act = (AgentActionInjury)AgentActionFactory.Create(AgentActionFactory.Type.Injury);

        act.Attacker = humanAttacker;
        act.Impulse = impulse;
        act.Pos = pos;
        act.Damage = Mathf.CeilToInt(damage);
        act.BodyPart = bodyPart;
        act.DamageType = dType;
        act.OtherDamage = od;

        // The owner gets the player-damage message. Other players and objects hit by the owner get
        // enemy-damage, and only Normal damage also sends the hit-slide message.
        if (IsOwner)
        {
            Messenger.Broadcast<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", this, act);
        }
        else if (AgentType == EAgentType.Player || AgentType == EAgentType.Objects)
        {
            if (humanAttacker != null && humanAttacker.IsOwner)
            {
                Messenger.Broadcast<Agent, AgentActionInjury>("MSG_ENEMY_DAMAGE", this, act);
                if (od == DamageWayType.Normal)
                {
                    Messenger.Broadcast("MSG_HITSPLIDE_DAMAGE");
                }
            }
        }

        if (BlackBoard.ReactOnHits)
        {
            // The injury action is queued only when ReactOnHits is set. Health is already reduced
            // either way.
            BlackBoard.ActionAdd(act);
        }
 
    }

    public virtual void Die(Agent attacker, Vector3 pos, Vector3 impuls, float damage, DamageType dType, BodyPart bodyPart, DamageWayType od, int weaponID, float disappearTime = -1)
    {
        WorldState.SetProperty(PropertyKey.Event, EventTypes.Died);
        BlackBoard.Health = 0;
        // The trigger is released so that a dead agent stops firing.
        BlackBoard.Desires.WeaponTriggerOn = false;

        AgentActionDeath act = (AgentActionDeath)AgentActionFactory.Create(AgentActionFactory.Type.Death);
        act.Attacker = attacker;
        act.Impulse = impuls;
        act.Pos = pos;
        act.Damage = Mathf.CeilToInt(damage);
        act.DamageType = dType;
        act.BodyPart = bodyPart;
        act.WeaponID = weaponID;

        // Disappear time is taken from the argument first, then from BaseSetup, then defaults to 3
        // s. Zero or a negative value counts as unset.
        if (disappearTime > 0)
        {
            act.DisappearTime = disappearTime;
        }
        else if (BlackBoard.BaseSetup.disappearTime > 0)
        {
            act.DisappearTime = BlackBoard.BaseSetup.disappearTime;
        }
        else
        {
            act.DisappearTime = 3.0f;
        }

        BlackBoard.ActionAdd(act);
        
        if (IsOwner)
        {
            Messenger.Broadcast<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", this, act);
        }
        else
        {
            Messenger.Broadcast<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", this, act);
            // Non-owner deaths always broadcast enemy-death. The hit-slide message is sent only
            // for Normal damage by the owner.
            if (attacker != null && attacker.IsOwner && od == DamageWayType.Normal)
            {
                Messenger.Broadcast("MSG_HITSPLIDE_DAMAGE");
            }
        }
        
    }

    public virtual void Reset()
    {

    }

    #region gizmo


    [SerializeField]
    public Vector2 directionAngle = new Vector2(120f, 120f);

    [SerializeField]
    public Vector4 directionSpeed = new Vector4(1.0f, 0.667f, 0.833f, 0.833f);
    #endregion


    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        var center = BoundCenter;


        // These eight corners of the oriented box are joined by the twelve edge lines below.
        Vector3 p1 = center - transform.right * BoundSize.x / 2 + transform.forward * BoundSize.z / 2 - transform.up * BoundSize.y / 2;
        Vector3 p2 = center - transform.right * BoundSize.x / 2 - transform.forward * BoundSize.z / 2 - transform.up * BoundSize.y / 2;

        Vector3 p3 = center - transform.right * BoundSize.x / 2 + transform.forward * BoundSize.z / 2 + transform.up * BoundSize.y / 2;
        Vector3 p4 = center - transform.right * BoundSize.x / 2 - transform.forward * BoundSize.z / 2 + transform.up * BoundSize.y / 2;


        Vector3 p5 = center + transform.right * BoundSize.x / 2 + transform.forward * BoundSize.z / 2 - transform.up * BoundSize.y / 2;
        Vector3 p6 = center + transform.right * BoundSize.x / 2 - transform.forward * BoundSize.z / 2 - transform.up * BoundSize.y / 2;

        Vector3 p7 = center + transform.right * BoundSize.x / 2 + transform.forward * BoundSize.z / 2 + transform.up * BoundSize.y / 2;
        Vector3 p8 = center + transform.right * BoundSize.x / 2 - transform.forward * BoundSize.z / 2 + transform.up * BoundSize.y / 2;

        Gizmos.DrawLine(p1, p2);
        Gizmos.DrawLine(p2, p4);
        Gizmos.DrawLine(p4, p3);
        Gizmos.DrawLine(p3, p1);

        Gizmos.DrawLine(p1, p5);
        Gizmos.DrawLine(p2, p6);


        Gizmos.DrawLine(p3, p7);
        Gizmos.DrawLine(p4, p8);
        Gizmos.DrawLine(p5, p6);
        Gizmos.DrawLine(p6, p8);
        Gizmos.DrawLine(p8, p7);
        Gizmos.DrawLine(p7, p5);


        Gizmos.DrawWireSphere(center, 0.1f);
    }

}
