/*
 * Chooses a target each frame and turns what the owner perceives of it into world-state flags and
 * memory facts. Update clears the flags through Reset, asks FindClosestEnemy for a target, then
 * measures eye-to-target range and angle to set DistanceToTarget and the range and facing flags.
 * FindClosestEnemy holds a target for LockTargetTime and lets a valid injury fact override it when
 * FightBack is set. Otherwise it searches the hero and GameZone's enemies through EnmeyInMySight,
 * at most once per ChangeTargetDelay. SendSeeEvent and SendLostEvent swap EnemySee and EnemyLost
 * facts and keep SeeEnemy, LossTarget and RotateShoot in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class SensorEyesMaster : SensorBase
{
    public float fieldOfView = 120;

    Agent enemy = null;

    /// <summary>
    /// Time.time of the last full target search, which is spaced by GoapSetup.ChangeTargetDelay.
    /// </summary>
    float lastGuardTime = 0;
    //enemy target

    bool bFirst = true;
    /// <summary>
    /// Together with bFirst, remembers the target announced by the ray-hit branch of Update. A
    /// first or new target there gets SendSeeEvent, and the same target on a later hit frame gets
    /// SendLostEvent.
    /// </summary>
    Agent curTarget;

    float NowTime = 0;
    /// <summary>
    /// ChangeTime is replaced by the blackboard's lock time in the constructor. NowTime advances
    /// with frame time and is reset when a new search runs, so the lock ends after ChangeTime.
    /// </summary>
    float ChangeTime = 100;
    public SensorEyesMaster(Agent agent)
        : base(agent)
    {
        Owner.BlackBoard.VisibleTarget = null;
        ChangeTime = Owner.BlackBoard.LockTargetTime;
    }

    public override void Reset()
    {
        Owner.WorldState.SetProperty(PropertyKey.SeeEnemy, false);
        Owner.WorldState.SetProperty(PropertyKey.LookingAtTarget, false);
        Owner.WorldState.SetProperty(PropertyKey.AheadOfEnemy, false);
        Owner.WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, false);
        Owner.WorldState.SetProperty(PropertyKey.InWeaponRange, false);
        Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, false);
        Owner.WorldState.SetProperty(PropertyKey.InMeleeRange, false);
        Owner.WorldState.SetProperty(PropertyKey.LossTarget, false);
        Owner.WorldState.SetProperty(PropertyKey.RotateShoot, false);
        Owner.BlackBoard.VisibleTarget = null;
    }

    public override void Update()
    {
        Reset();

        enemy = FindClosestEnemy();

        if (enemy != null && enemy.IsAlive)
        {

            UnityEngine.Vector3 ownerForward = Owner.BlackBoard.Desires.Rotation * UnityEngine.Vector3.forward;
            UnityEngine.Vector3 start = Owner.TransformEye.position;
            UnityEngine.Vector3 v = enemy.TransformTarget.position - start;
            float range = v.magnitude;
            Owner.BlackBoard.DistanceToTarget = range;

            v.Normalize();

            // SightFov is compared with the angle from forward, so it is a half-angle: SightFov 45
            // gives a 90 degree cone. Leaving range or cone counts as lost only while
            // GetEnemysTarget returns null.
            if (range > Owner.BlackBoard.SightRange || UnityEngine.Vector3.Angle(ownerForward, v) > Owner.BlackBoard.SightFov)
            {
                if (LevelSys.Instance.GetEnemysTarget() == null)
                {
                    Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                    SendLostEvent(enemy);
                    Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, true);
                    return;
                }
            }

            Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, false);

            if (range < Owner.BlackBoard.WeaponRange)
            {
                Owner.WorldState.SetProperty(PropertyKey.InWeaponRange, true);
            }
            if (range < Owner.BlackBoard.MeleeRange)
            {
                Owner.WorldState.SetProperty(PropertyKey.InMeleeRange, true);
            }
            
            int count = UnityEngine.Physics.RaycastNonAlloc(start, v, UnGfx.rayHits, range, ObjectLayerMask.CheckLostMask, UnityEngine.QueryTriggerInteraction.Ignore);
            // If GetEnemysTarget is non-null, a hit is ignored and the see path below runs.
            if (count > 0 && LevelSys.Instance.GetEnemysTarget()==null)
            {
                // Example: on the first hit frame for a newly chosen target, See is sent and the
                // target is recorded. On the next hit frame for that target, Lost is sent and
                // InPatrolRange is set, but VisibleTarget is still written.
                if (bFirst == true || curTarget == null || curTarget != enemy)
                {
                    Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                    SendSeeEvent(enemy);
                    bFirst = false;
                    curTarget = enemy;
                }
                else
                {
                    Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                    SendLostEvent(enemy);
                    Owner.BlackBoard.VisibleTarget = enemy;
                    Owner.WorldState.SetProperty(PropertyKey.InWeaponRange, false);
                    Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, true);
                }

                return;
            }
            v.Normalize();

            {
                SendSeeEvent(enemy);
                if (Owner.WorldState.GetProperty(PropertyKey.SeeEnemy).GetBool())
                {
                    Owner.BlackBoard.VisibleTarget = enemy;
                    Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                    if (UnityEngine.Vector3.Angle(ownerForward, v) < 10)
                    {
                        Owner.WorldState.SetProperty(PropertyKey.LookingAtTarget, true);
                    }

                    if (UnityEngine.Vector3.Angle(enemy.Forward, -v) < 10)
                    {
                        Owner.WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, true);
                    }

                    // An enemy facing the owner head-on gives 180. The EnemyLookingAtMe test,
                    // within 10 degrees of head-on, therefore always implies AheadOfEnemy.
                    float angleToEnemyForward = UnityEngine.Vector3.Angle(v, enemy.Forward);

                    if (angleToEnemyForward > 135 && angleToEnemyForward < 225)
                    {
                        Owner.WorldState.SetProperty(PropertyKey.AheadOfEnemy, true);
                    }
                }
            }
            
            return;
        }
        else
        {
            Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, true);
            Owner.WorldState.SetProperty(PropertyKey.LossTarget, true);
        }
    }

    void SendLostEvent(Agent target)
    {
        if (Owner.Memory.GetFact(EventTypes.EnemySee) != null)
        {
            Owner.Memory.RemoveFact(EventTypes.EnemySee);
            Fact fact = FactFactory.Create(EventTypes.EnemyLost);
            fact.Agent = target;
            fact.Position = target.Position;
            fact.LiveTime = 180;
            fact.Delay = UnityEngine.Random.Range(0.2f, 0.6f);
            Owner.AddFactToMemory(fact);
        }
        // Set on every call, even when no EnemySee fact existed to convert.
        Owner.WorldState.SetProperty(PropertyKey.LossTarget, true);
    }

    void SendSeeEvent(Agent target)
    {
        Owner.Memory.RemoveFact(EventTypes.EnemyLost);
        Fact fct = FactFactory.Create(EventTypes.EnemySee);
        fct.Position = target.Position;
        fct.Delay = 0;
        fct.LiveTime = 100;
        fct.Agent = target;
        Owner.AddFactToMemory(fct);

        Owner.WorldState.SetProperty(PropertyKey.SeeEnemy, true);
        // Besides SeeEnemy, a sighting clears LossTarget and sets RotateShoot, undoing what Reset
        // and SendLostEvent set.
        Owner.WorldState.SetProperty(PropertyKey.LossTarget, false);
        Owner.WorldState.SetProperty(PropertyKey.RotateShoot, true);
    }

    /// <summary>
    /// Picks a target in priority order. First comes the agent of a valid EnemyInjuredMe fact when
    /// FightBack is set, then the current enemy while it is alive and the lock has not run out,
    /// then a throttled search. If the search is throttled, the previous enemy is returned
    /// unchanged, even if it is dead or null.
    /// </summary>
    Agent FindClosestEnemy()
    {
        Agent target = enemy;
        NowTime += UnityEngine.Time.deltaTime;
        bool fightBack = Owner.WorldState.GetProperty(PropertyKey.FightBack).GetBool();
        Fact fact = Owner.Memory.GetValidFact(EventTypes.EnemyInjuredMe);
        // Returning here skips the NowTime reset below, so the lock keeps counting during
        // fight-back.
        if (fightBack && fact != null)
        {
            target = fact.Agent;
            return target;
        }


        if (enemy!=null && enemy.IsAlive && NowTime < ChangeTime)
        {
            target = enemy;
            return target;
        }

        // Restarting the timer here gives whatever this method returns a full ChangeTime before it
        // is reconsidered.
        NowTime = 0;

        float dtime = UnityEngine.Time.time - lastGuardTime;
        bool findSee = false;
        if (dtime >= Owner.BlackBoard.GoapSetup.ChangeTargetDelay && Owner.WorldState.GetProperty(PropertyKey.SeeEnemy).GetBool() == false)
        {
            List<Agent> Enemies = GameZone.Instance.Enemies;
            float distance = float.MaxValue;
            lastGuardTime = UnityEngine.Time.time;
            
            //player
            Agent hero = LevelSys.Instance.GetHero();
            // A living hero seeds the search: its squared distance is the bar to beat, and findSee
            // says whether it is in sight.
            if (hero.IsAlive)
            {
                distance = (Owner.Position - hero.Position).sqrMagnitude;
                target = hero;

                if (EnmeyInMySight(hero))
                {
                    findSee = true;
                }
            }

            for (int i = 0; i < Enemies.Count; ++i)
            {
                // This local shadows the enemy field, so the loop never changes the field; Update
                // assigns the field from the return value.
                Agent enemy = Enemies[i];
                if (enemy.IsAlive && enemy != Owner)
                {
                    UnityEngine.Vector3 offset = Owner.Position - enemy.Position;
                    
                    // A visible candidate yields only to a visible one under half its squared
                    // distance. With the hero visible at 100, a visible enemy at 60 is skipped and
                    // one at 40 wins. A visible enemy beats a hidden candidate at any distance.
                    if (offset.sqrMagnitude < distance)
                    {
                        if(EnmeyInMySight(enemy))
                        {
                            if(findSee && offset.sqrMagnitude < distance/2)
                            {
                                target = Enemies[i];
                                distance = offset.sqrMagnitude;
                                findSee = true;
                            }
                            else if(!findSee)
                            {
                                target = Enemies[i];
                                distance = offset.sqrMagnitude;
                                findSee = true;
                            }
                        }
                        else if(findSee == false)
                        {
                            findSee = false;
                            target = Enemies[i];
                            distance = offset.sqrMagnitude;
                        }
                    }
                    else if (!findSee && EnmeyInMySight(enemy))//no player
                    {
                        // A farther enemy still wins if it is in sight and the current candidate
                        // is not.
                        findSee = true;
                        target = Enemies[i];
                        distance = offset.sqrMagnitude;
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// 目标在我的视线里面
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public bool EnmeyInMySight(Agent enemy)
    {
        UnityEngine.Vector3 start = Owner.TransformEye.position;
        UnityEngine.Vector3 v = enemy.TransformTarget.position - start;
        float range = v.magnitude;

        UnityEngine.Vector3 ownerForward = Owner.BlackBoard.Desires.Rotation * UnityEngine.Vector3.forward;
        // Uses the same range and cone test as Update. Failing it means not in sight only while
        // GetEnemysTarget returns null.
        if (range > Owner.BlackBoard.SightRange || UnityEngine.Vector3.Angle(ownerForward, v) > Owner.BlackBoard.SightFov)
        {
            if (LevelSys.Instance.GetEnemysTarget() == null)
            {
                return false;
            }
        }

        // Any hit on CheckLostMask between the eye and the target transform, triggers ignored,
        // means not in sight.
        int count = UnityEngine.Physics.RaycastNonAlloc(start, v, UnGfx.rayHits, range, ObjectLayerMask.CheckLostMask, UnityEngine.QueryTriggerInteraction.Ignore);
        if (count > 0)
        {
            return false;
        }

        return true;
    }
}
