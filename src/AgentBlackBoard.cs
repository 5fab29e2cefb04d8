using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An agent's shared data: its settings and stats, what it wants to do (Desires), what its sensors
/// found, and the actions put on it. ActionAdd hands each action to every ActionHandler; Update
/// gives finished actions back to AgentActionFactory.
/// </summary>
[Serializable]
public class AgentBlackBoard
{
    public delegate void AgentActionHandler(AgentAction action);

    [Serializable]
    public class DesiresInfo
    {
        public Quaternion Rotation = Quaternion.identity;
        public Vector3 MoveDirection;
        public Vector3 FireShotPos;
        public Vector3 FireTargetPlace;
        public bool WeaponTriggerOn;
        public bool WeaponTriggerUpDisabled;
    }

    [Serializable]
    public class BaseSetupInfo
    {
        public float MaxHealth = 100;
        public float MaxWalkSpeed = 1.5f;
        public float MaxRunSpeed = 4;
        public float RollDistance = 4;
        /// <summary>
        /// Seconds a body stays after death; zero or less leaves the choice to Agent.Die.
        /// </summary>
        public float disappearTime;
    }

    [Serializable]
    public class StepsSetupInfo
    {
        public float RunMinDelay = 0.3f;
        public float RunMaxDelay = 0.4f;
    }

    [Serializable]
    public class GoapSetupInfo
    {
        /// <summary>
        /// Seconds between two searches for a new target.
        /// </summary>
        public float ChangeTargetDelay = 1;
        /// <summary>
        /// Shortest and longest burst of fire, in seconds.
        /// </summary>
        public Vector2 AttackTime = new Vector2(1, 2);
        /// <summary>
        /// Shortest and longest pause between bursts, in seconds.
        /// </summary>
        public Vector2 AttackInterval = new Vector2(1, 2);
    }

    public class GlobalSettings
    {
        /// <summary>
        /// Set while AISystem holds every AI.
        /// </summary>
        public bool StopAI;
    }

    public static readonly GlobalSettings BaseSettings = new GlobalSettings();

    [field: NonSerialized]
    public event AgentActionHandler ActionHandler;

    [NonSerialized]
    public Agent Owner;
    [NonSerialized]
    public GameObject GameObject;

    public BaseSetupInfo BaseSetup = new BaseSetupInfo();
    public StepsSetupInfo StepsSetup = new StepsSetupInfo();
    public GoapSetupInfo GoapSetup = new GoapSetupInfo();

    [NonSerialized]
    public DesiresInfo Desires = new DesiresInfo();

    [NonSerialized]
    public RoleAttr ModelData;
    [NonSerialized]
    public GunData GunData;
    [NonSerialized]
    public GunData TempGunData;
    [NonSerialized]
    public TalentAddenData TalentAddenData = new TalentAddenData();

    public float Health = 100;
    public float defense;
    public float baseInvincibleAdden;
    public bool bRealiving;

    // AI ranges, in metres and degrees.
    public float SightRange = 30;
    public float SightFov = 60;
    public float WeaponRange = 15;
    public float MeleeRange = 2;
    public float LockTargetTime = 5;
    /// <summary>
    /// Seconds an injury holds the agent still.
    /// </summary>
    public float InjureStagnantTime;

    [NonSerialized]
    public bool DontUpdate;
    [NonSerialized]
    public bool Stop;
    [NonSerialized]
    public bool BusyAction;
    [NonSerialized]
    public bool ReactOnHits = true;
    [NonSerialized]
    public bool ActionPointOn;
    [NonSerialized]
    public bool AimAnimationsEnabled;
    [NonSerialized]
    public bool isFirstFps;

    [NonSerialized]
    public MotionEnumType MotionType;
    [NonSerialized]
    public float Speed;
    [NonSerialized]
    public Vector3 MoveDir;
    [NonSerialized]
    public Vector3 FireDir;
    [NonSerialized]
    public float ReloadEndTime;
    [NonSerialized]
    public float radiusDistant;
    [NonSerialized]
    public float LastInjuryTime = -1000;
    [NonSerialized]
    public BodyPart LastHitPart;

    [NonSerialized]
    public Agent VisibleTarget;
    [NonSerialized]
    public Vector3 VisibleTargetPosition;
    [NonSerialized]
    public float DistanceToTarget;
    /// <summary>
    /// The enemy that last showed itself to, fired near or hurt this agent.
    /// </summary>
    [NonSerialized]
    public Agent DangerousEnemy;

    [NonSerialized]
    public Vector3[] PatrolPoint;
    [NonSerialized]
    public float PatrolRadius;
    /// <summary>
    /// Indices into PatrolPoint where the agent halts.
    /// </summary>
    [NonSerialized]
    public List<int> StayPoints = new List<int>();

    [NonSerialized]
    private List<AgentAction> actions = new List<AgentAction>();
    [NonSerialized]
    private List<AgentAction> finished = new List<AgentAction>();
    [NonSerialized]
    private List<float> finishedTimes = new List<float>();

    public float sqrWeaponRange
    {
        get { return WeaponRange * WeaponRange; }
    }

    /// <summary>
    /// Run speed after injury stops and speed buffs: a buff of -0.5 halves it.
    /// </summary>
    public float RealMaxRunSpeed
    {
        get
        {
            float buff = Owner != null ? Owner.BuffRunSpeedModifier : 0;
            float modifier = Owner != null ? Owner.RunSpeedModifier : 1;
            return Mathf.Max(0, BaseSetup.MaxRunSpeed * modifier * (1 + buff));
        }
    }

    public void ActionAdd(AgentAction action)
    {
        actions.Add(action);
        if (ActionHandler != null)
        {
            ActionHandler(action);
        }
        if (action.IsActive() && AgentActionFactory.IsInstant(action.Type))
        {
            action.SetSuccess();
        }
    }

    /// <summary>
    /// A finished action goes back to the pool a second after it ended, so that whoever holds it
    /// has seen how it ended before it is handed out again.
    /// </summary>
    public void Update()
    {
        for (int i = finished.Count - 1; i >= 0; i--)
        {
            if (Time.time - finishedTimes[i] > 1)
            {
                AgentActionFactory.Return(finished[i]);
                finished.RemoveAt(i);
                finishedTimes.RemoveAt(i);
            }
        }
        for (int i = actions.Count - 1; i >= 0; i--)
        {
            if (!actions[i].IsActive())
            {
                finished.Add(actions[i]);
                finishedTimes.Add(Time.time);
                actions.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Forgets targets that have died or gone.
    /// </summary>
    public void PostUpdate()
    {
        if (DangerousEnemy != null && !DangerousEnemy.IsAlive)
        {
            DangerousEnemy = null;
        }
        if (VisibleTarget != null && !VisibleTarget.IsAlive)
        {
            VisibleTarget = null;
        }
    }

    /// <summary>
    /// A sighting, shot or hit by another agent makes it the dangerous enemy.
    /// </summary>
    public void UpdateCombatSetting(Fact fact)
    {
        switch (fact.Type)
        {
            case EventTypes.EnemySee:
            case EventTypes.EnemyFire:
            case EventTypes.EnemyInjuredMe:
                if (fact.Agent != null && fact.Agent != Owner && fact.Agent.IsAlive)
                {
                    DangerousEnemy = fact.Agent;
                }
                break;
        }
    }

    /// <summary>
    /// Clears what happened to the agent; its settings, owner and action handlers stay.
    /// </summary>
    public void Reset()
    {
        actions.Clear();
        finished.Clear();
        finishedTimes.Clear();
        Desires = new DesiresInfo();
        Health = BaseSetup.MaxHealth;
        bRealiving = false;
        DontUpdate = false;
        Stop = false;
        BusyAction = false;
        ReactOnHits = true;
        ActionPointOn = false;
        MotionType = MotionEnumType.None;
        Speed = 0;
        MoveDir = FireDir = Vector3.zero;
        ReloadEndTime = 0;
        LastInjuryTime = -1000;
        VisibleTarget = null;
        DangerousEnemy = null;
        DistanceToTarget = 0;
    }
}
