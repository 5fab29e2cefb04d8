/*
 * Picks a target each frame and turns what the owner perceives of it into world-state flags and
 * EnemySee or EnemyLost facts. Update advances the lock timer, and only while the blackboard's
 * Stop is clear does it call Reset, ask FindClosestEnemy for a target and test range, cone and
 * line of sight from the eye. FindClosestEnemy keeps a target for LockTargetTime and switches to
 * the agent of a valid injury fact when FightBack is set. Otherwise it searches the hero and
 * GameZone's enemies through EnmeyInMySight, at most once per ChangeTargetDelay. The two Send
 * methods keep SeeEnemy, LossTarget and RotateShoot in step with the facts.
 */
using System.Collections.Generic;
using UnityEngine;

public class SensorEyesMelee : SensorBase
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
    /// Overwritten by LockTargetTime in the constructor. A target is kept while NowTime stays below
    /// it.
    /// </summary>
    float ChangeTime = 100;
    public SensorEyesMelee(Agent agent)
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
        // Counted before the Stop check, so the lock keeps running while stopped and a target can
        // expire meanwhile.
        NowTime += UnityEngine.Time.deltaTime;

        // When Stop is set nothing else runs, so Reset is skipped and the last active frame's
        // flags stay.
        if (Owner.BlackBoard.Stop == false)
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

                // SightFov is compared with the angle from forward, so it is a half-angle:
                // SightFov 45 gives a 90 degree cone. Leaving range or cone is handled as lost
                // only while GetEnemysTarget returns null.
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
                    // Example: on the first hit frame for a new target, See is sent and the target
                    // is recorded. On the next hit frame for that target, Lost is sent,
                    // InPatrolRange is set and InWeaponRange is cleared, but VisibleTarget is
                    // still written.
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

                        // An opponent facing the owner head-on gives 180 here. The
                        // EnemyLookingAtMe test above, within 10 degrees of head-on, therefore
                        // also implies AheadOfEnemy.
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
        Owner.WorldState.SetProperty(PropertyKey.LossTarget, false);
        Owner.WorldState.SetProperty(PropertyKey.RotateShoot, true);
    }

    /// <summary>
    /// Priority order: the agent of a valid EnemyInjuredMe fact when FightBack is set, then the
    /// current enemy while it is alive and NowTime is under ChangeTime, then a throttled search. If
    /// the search is throttled, the previous enemy comes back unchanged, even if it is dead or
    /// null.
    /// </summary>
    Agent FindClosestEnemy()
    {
        Agent target = enemy;
        bool fightBack = Owner.WorldState.GetProperty(PropertyKey.FightBack).GetBool();
        Fact fact = Owner.Memory.GetValidFact(EventTypes.EnemyInjuredMe);
        if (fightBack && fact != null)
        {
            target = fact.Agent;
            return target;
        }


        if (enemy != null && enemy.IsAlive && NowTime < ChangeTime)
        {
            target = enemy;
            return target;
        }

        // Restarted whenever the lock is passed, so whatever this returns starts a full
        // ChangeTime. The fight-back return above skips this.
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
                // Shadows the enemy field; the field is only updated by Update from the return
                // value.
                Agent enemy = Enemies[i];
                if (enemy.IsAlive && enemy != Owner)
                {
                    UnityEngine.Vector3 offset = Owner.Position - enemy.Position;

                    // A visible candidate yields only to a visible one under half its squared
                    // distance. With the hero visible at 100, a visible enemy at 60 is skipped and
                    // one at 40 wins. A visible enemy beats a hidden candidate at any distance.
                    if (offset.sqrMagnitude < distance)
                    {
                        if (EnmeyInMySight(enemy))
                        {
                            if (findSee && offset.sqrMagnitude < distance / 2)
                            {
                                target = Enemies[i];
                                distance = offset.sqrMagnitude;
                                findSee = true;
                            }
                            else if (!findSee)
                            {
                                target = Enemies[i];
                                distance = offset.sqrMagnitude;
                                findSee = true;
                            }
                        }
                        else if (findSee == false)
                        {
                            findSee = false;
                            target = Enemies[i];
                            distance = offset.sqrMagnitude;
                        }
                    }
                    else if (!findSee && EnmeyInMySight(enemy))//no player
                    {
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
        // means not in sight; only the count is read.
        int count = UnityEngine.Physics.RaycastNonAlloc(start, v, UnGfx.rayHits, range, ObjectLayerMask.CheckLostMask, UnityEngine.QueryTriggerInteraction.Ignore);
        if (count > 0)
        {
            return false;
        }

        return true;
    }
}
