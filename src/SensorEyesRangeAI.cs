/*
 * Watches one opponent from a cone fixed to the eye's facing at the first Reset, spanning
 * viewAngle on either side. Each Update while Stop is clear reruns Reset and measures range from
 * the eye. It treats the opponent as lost when outside the cone, or when beyond SightRange or
 * closer than 10 while GetEnemysTarget returns null; otherwise it ray-tests the line of sight.
 * Results become EnemySee or EnemyLost facts plus the SeeEnemy, range and facing flags. While Stop
 * is set nothing is updated.
 */
using UnityEngine;

public class SensorEyesRangeAI : SensorBase
{
    Agent enemy = null;

    Vector3 birthForward;
    private float viewAngle = 60;
    public SensorEyesRangeAI(Agent agent)
        : base(agent)
    {
        Owner.BlackBoard.VisibleTarget = null;
        viewAngle = 60;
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
        Owner.BlackBoard.VisibleTarget = null;
        // Reselected on every Reset, falling back to the local player's agent when LevelSys has no
        // current owner.
        enemy = LevelSys.Instance.GetCurOwner();
        if (enemy == null)
        {
            enemy = Player.LocalInstance.Owner;
        }

        // Captured only while still zero, so the view cone stays tied to the first facing even as
        // the agent turns.
        if (birthForward == Vector3.zero)
            birthForward = Owner.TransformEye.forward;
    }

    public override void Update()
    {
        if (Owner.BlackBoard.Stop == false)
        {
            Reset();
            if (enemy != null && enemy.IsAlive)
            {
                Vector3 ownerForward = Owner.BlackBoard.Desires.Rotation * Vector3.forward;
                Vector3 start = Owner.TransformEye.position;
                Vector3 v = enemy.TransformTarget.position - start;
                float range = v.magnitude;
                Owner.BlackBoard.DistanceToTarget = range;

                v.Normalize();

                float angle = Vector3.Angle(birthForward, v);
                // Example with SightRange 40: an opponent 8 away fails range < 10 and one 45 away
                // fails the range test, but both only while GetEnemysTarget returns null. One 70
                // degrees off birthForward is lost regardless.
                if (((range > Owner.BlackBoard.SightRange || range < 10) && LevelSys.Instance.GetEnemysTarget() == null) || angle > viewAngle || angle < -1*viewAngle)
                {
                    SendLostEvent(enemy);
                    Owner.WorldState.SetProperty(PropertyKey.InPatrolRange, true);
                    return;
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
                v.Normalize();

                int count = Physics.RaycastNonAlloc(start, v, UnGfx.rayHits, range, ObjectLayerMask.CheckLostMask, QueryTriggerInteraction.Ignore);
                // A ray hit counts as lost only while GetEnemysTarget returns null; otherwise the
                // opponent is treated as seen.
                if (count > 0 && LevelSys.Instance.GetEnemysTarget() == null)
                {
                    SendLostEvent(enemy);
                    return;
                }
                else
                {
                    SendSeeEvent(enemy);
                    if (Owner.WorldState.GetProperty(PropertyKey.SeeEnemy).GetBool())
                    {
                        Owner.BlackBoard.VisibleTarget = enemy;
                        // Looking at the target uses the desired facing, not birthForward, within
                        // 10 degrees.
                        if (Vector3.Angle(ownerForward, v) < 10)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.LookingAtTarget, true);
                        }

                        if (Vector3.Angle(enemy.Forward, -v) < 10)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, true);
                        }

                        float angleToEnemyForward = Vector3.Angle(v, enemy.Forward);

                        // 180 here means the opponent faces the owner head-on; EnemyLookingAtMe
                        // implies this case.
                        if (angleToEnemyForward > 135 && angleToEnemyForward < 225)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.AheadOfEnemy, true);
                        }
                    }
                }
            }
        }
    }

    void SendLostEvent(Agent target)
    {
        // Only an existing EnemySee fact becomes EnemyLost, so later lost frames add nothing once
        // it has been removed.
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
    }
}
