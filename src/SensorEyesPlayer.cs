/// <summary>
/// While the owner is visible, sets SeeEnemy true as soon as any living agent in GameZone's Enemies
/// for which IsFriend(Owner) returns true lies within EyeRange. It sets the flag false otherwise,
/// or when there is no GameZone. While the owner is not visible, the flag is left unchanged.
/// </summary>
public class SensorEyesPlayer : SensorBase
{
    private float eyeRange = 6f;
    private float sqrEyeRange = 36f;

    public SensorEyesPlayer(Agent agent)
        : base(agent)
    {

    }

    public float EyeRange
    {
        get { return eyeRange; }
        // Keeps sqrEyeRange in step, so Update can compare squared distances; the default 6 gives
        // 36.
        set
        {
            eyeRange = value;
            sqrEyeRange = eyeRange * eyeRange;
        }
    }

    public override void Reset()
    {
    }

    public override void Update()
    {
        if (Owner.IsVisible)
        {
            if(GameZone.Instance == null)
            {
                Owner.WorldState.SetProperty(PropertyKey.SeeEnemy, false);
                return;
            }
            var enemies = GameZone.Instance.Enemies;
            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                if (enemy.IsAlive && enemy.IsFriend(Owner))
                {
                    var v = Owner.Position - enemy.Position;
                    if (v.sqrMagnitude < sqrEyeRange)
                    {
                        Owner.WorldState.SetProperty(PropertyKey.SeeEnemy, true);
                        return;
                    }
                }
            }

            Owner.WorldState.SetProperty(PropertyKey.SeeEnemy, false);
        }
    }
}
