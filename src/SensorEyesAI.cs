/// <summary>
/// Rebuilds the owner's perception flags each frame for one opponent. Reset clears the world-state
/// flags and VisibleTarget, then takes LevelSys's current owner or, if there is none, the local
/// player's agent. Update measures range and angle from the eye to the opponent, writes
/// DistanceToTarget and the range and facing flags, and records sightings and losses as memory
/// facts through SendSeeEvent and SendLostEvent. While the blackboard's Stop is set, Update instead
/// clears isSeeEnemy and re-arms Wait with a new random WaitTime.
/// </summary>
public class SensorEyesAI : SensorBase
{
    public float fieldOfView = 120;

    Agent enemy = null;

    /// <summary>
    /// Set on the first frame whose ray hits something, so that frame sends a See event and later
    /// hit frames take the lost path. The Stop branch of Update clears it.
    /// </summary>
    bool isSeeEnemy;
    public SensorEyesAI(Agent agent)
        : base(agent)
    {
        Owner.BlackBoard.VisibleTarget = null;
        Owner.WorldState.SetProperty(PropertyKey.WaitTime, UnityEngine.Random.Range(0f, 1f));
        Owner.WorldState.SetProperty(PropertyKey.Wait, true);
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
        // The opponent is chosen again on every Reset, so a change of LevelSys's current owner
        // takes effect on the next Update.
        enemy = LevelSys.Instance.GetCurOwner();
        if (enemy == null)
        {
            enemy = Player.LocalInstance.Owner;
        }
    }

    public override void Update()
    {
        if (Owner.BlackBoard.Stop == false)
        {
            // Clearing first means each flag set below holds only for this frame. The Stop branch
            // skips this, so flags from the last active frame stay set while stopped.
            Reset();
            if (enemy != null && enemy.IsAlive)
            {

                UnityEngine.Vector3 ownerForward = Owner.BlackBoard.Desires.Rotation * UnityEngine.Vector3.forward;
                UnityEngine.Vector3 start = Owner.TransformEye.position;
                UnityEngine.Vector3 v = enemy.TransformTarget.position - start;
                float range = v.magnitude;
                Owner.BlackBoard.DistanceToTarget = range;

                v.Normalize();

                // SightFov is compared with the angle from forward, so it acts as a half-angle:
                // SightFov 60 gives a 120 degree cone. Being out of range or outside the cone
                // counts as lost only while GetEnemysTarget returns null; otherwise the checks
                // below run as if the opponent were visible.
                if (range > Owner.BlackBoard.SightRange || UnityEngine.Vector3.Angle(ownerForward, v) > Owner.BlackBoard.SightFov)
                {
                    if (LevelSys.Instance.GetEnemysTarget() == null)
                    {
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
                if(range < Owner.BlackBoard.MeleeRange)
                {
                    Owner.WorldState.SetProperty(PropertyKey.InMeleeRange, true);
                }
                v.Normalize();
                // Casts from the eye toward the opponent over exactly the measured range against
                // CheckLostMask, ignoring triggers. Only the hit count is used.
                int count = UnityEngine.Physics.RaycastNonAlloc(start, v, UnGfx.rayHits, range, ObjectLayerMask.CheckLostMask, UnityEngine.QueryTriggerInteraction.Ignore);
                if (count > 0)
                {
                    if(!isSeeEnemy)
                    {
                        Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                        SendSeeEvent(enemy);
                        isSeeEnemy = true;
                    }
                    else
                    {
                        if(LevelSys.Instance!=null && LevelSys.Instance.GetEnemysTarget() != null)
                            isSeeEnemy = LevelSys.Instance.GetEnemysTarget().IsAlive;
                        Owner.BlackBoard.VisibleTargetPosition = enemy.transform.position;
                        SendLostEvent(enemy);
                        Owner.BlackBoard.VisibleTarget = enemy;
                        Owner.WorldState.SetProperty(PropertyKey.InWeaponRange, false);
                    }
                    return;
                }
                else
                {
                    SendSeeEvent(enemy);
                    if(Owner.WorldState.GetProperty(PropertyKey.SeeEnemy).GetBool())
                    {
                        Owner.BlackBoard.VisibleTarget = enemy;
                        if (UnityEngine.Vector3.Angle(ownerForward, v) < 10)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.LookingAtTarget, true);
                        }
                        // Angle(enemy.Forward, -v) under 10 is the same as the angle to v being
                        // over 170, so EnemyLookingAtMe always comes with AheadOfEnemy.
                        if (UnityEngine.Vector3.Angle(enemy.Forward, -v) < 10)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.EnemyLookingAtMe, true);
}

                        float angleToEnemyForward = UnityEngine.Vector3.Angle(v, enemy.Forward);

                        // An opponent facing straight at the owner gives 180 here; one facing
                        // directly away gives 0.
                        if (angleToEnemyForward > 135 && angleToEnemyForward < 225)
                        {
                            Owner.WorldState.SetProperty(PropertyKey.AheadOfEnemy, true);
                        }
                    }
                }
            }
        }
        else
        {
            isSeeEnemy = false;

            Owner.WorldState.SetProperty(PropertyKey.Wait, true);

            Owner.WorldState.SetProperty(PropertyKey.WaitTime, UnityEngine.Random.Range(0f, 1f));
        }
    }

    void SendLostEvent(Agent target)
    {
        // Only an existing EnemySee fact is turned into EnemyLost. Once it is removed, later calls
        // add nothing until SendSeeEvent runs again.
        if (Owner.Memory.GetFact(EventTypes.EnemySee) != null)
        {
            Owner.Memory.RemoveFact(EventTypes.EnemySee);
            Fact fact = FactFactory.Create(EventTypes.EnemyLost);
            fact.Agent = target;
            fact.Position = target.Position;
            fact.LiveTime = 180;
            // A lost fact waits a random 0.2 to 0.6 and lives 180, while a see fact waits 0 and
            // lives 100.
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
