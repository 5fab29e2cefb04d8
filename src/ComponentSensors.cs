using UnityEngine;

/// <summary>
/// Gives an agent its eyes and updates them every UpdateInterval seconds, starting at a random
/// moment so that agents activated together do not all look on the same frame. The owned hero gets
/// the player's eyes, a FixedPost unit the fixed-post eyes, any other agent the AI eyes.
/// </summary>
public class ComponentSensors : MonoBehaviour
{
    public float UpdateInterval = 0.1f;
    public bool FixedPost;

    protected Agent Owner { get; private set; }

    private SensorBase eyes;
    private float nextUpdateTime;

    protected virtual void Awake()
    {
        Owner = GetComponent<Agent>();
    }

    public void Activate()
    {
        if (eyes == null)
        {
            eyes = CreateEyes();
        }
        eyes.Reset();
        nextUpdateTime = Time.timeSinceLevelLoad + Random.Range(0f, UpdateInterval);
    }

    protected virtual SensorBase CreateEyes()
    {
        if (Owner.IsOwner)
        {
            return new SensorEyesPlayer(Owner);
        }
        if (FixedPost)
        {
            return new SensorEyesRangeAI(Owner);
        }
        return new SensorEyesAI(Owner);
    }

    void Update()
    {
        // The eyes also run while the agent is stopped, so that they can note it; a dead agent
        // sees nothing.
        if (eyes == null || !Owner.IsAlive || Time.timeSinceLevelLoad < nextUpdateTime)
        {
            return;
        }
        nextUpdateTime = Time.timeSinceLevelLoad + UpdateInterval;
        eyes.Update();
    }
}
