/*
 * Trigger volume for one flock. On Start it announces MSG_LEVEL_TRIGGER_READY with its group and
 * flock ids. The first time the hero touches it, it hides itself and broadcasts a done message,
 * using the script variant when controledByScript is set.
 */
using UnityEngine;

public class LevelEnemyFlockTrigger : TriggerBehaviour {

    public int nFlockID;
    public int nGroupID;
    public int nTriggerCount;
    public bool controledByScript = false;
    public bool bInter = false;
	// Use this for initialization
	void Start () {
        Messenger.Broadcast<int,int>("MSG_LEVEL_TRIGGER_READY", nGroupID, nFlockID);
	}
	void OnTriggerEnter(Collider other)
	{
		// bInter ensures the done broadcast happens at most once.
		if (bInter)
		{
			return;
		}
        if (IsHeroCollider(other))
        {
            gameObject.SetActive(false);
            if (!controledByScript)
            {
                Messenger.Broadcast("MSG_LEVEL_TRIGGER_DONE", nGroupID, nFlockID,nTriggerCount);
            }
            else
            {
                Messenger.Broadcast("MSG_LEVEL_TRIGGER_DONE_SCRIPT", nGroupID, nFlockID, nTriggerCount);
            }
			bInter = true;
        }
	}

    void OnControllerColliderHitPost(Collider other)
    {        
        OnTriggerEnter(other);
    }
}
