/*
 * Raises a lift in two stages between fixed world positions once all enemies of the level are
 * dead. A TweenPosition ride starts either when a level batch ends with the hero close enough, or
 * when the owning hero enters the box trigger. Each finished ride advances Step from 0 to 1 to 2
 * and snaps the lift to that stage's end point. During a batch-started ride the hero's skinWidth
 * is shrunk, and TweenFinish restores it.
 */
using UnityEngine;

public class TrapElevator : MonoBehaviour {

	//0：1个上升 1：2个的上升  2：上升完
	private int Step = 0;
    private TweenPosition tween;

	//上升距离
	private Vector3 pos2 = new Vector3 (-16.11f, 10.22f, -19.7f);
	private Vector3 pos3 = new Vector3 (-16.11f, 19.91f, -19.7f);
    /// <summary>
    /// Set on the first qualifying entry and never cleared here, so OnTriggerEnter starts a ride at
    /// most once per instance.
    /// </summary>
    private bool isTrigger = false;

    public Collider Coller;
    public Collider TrrigerColler;

    public Transform door;

	void Awake()
	{
		Messenger.AddListener<int, int> ("MSG_LEVEL_BATCH_OVER", BacthOver);

		tween = transform.GetComponent<TweenPosition>();

		Coller = transform.Find("er_dianti").GetComponent<MeshCollider> ();
		TrrigerColler = transform.GetComponent<BoxCollider> ();

		door = transform.Find ("door");
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int, int> ("MSG_LEVEL_BATCH_OVER", BacthOver);
	}

	private void BacthOver(int key1, int key2){
		bool flag = LevelSys.Instance.IsAllEnemyDied ();
		if(flag){
			Vector3 p1 = Vector3.one,p2=Vector3.one;
			if (Step == 0) {
				p1 = transform.position;
				p2 = pos2;
			} else if (Step == 1) {
				transform.position = pos2;
				p1 = pos2;
				p2 = pos3;
			}
			if (Step < 2) {
				Vector3 dis = transform.position - LevelSys.Instance.GetHero ().transform.position;
				//强制2维
				dis = Vector3.Cross(dis, Vector3.up);
				// Crossing with up keeps only the horizontal distance. For example, a lift 3 units
				// east of and 10 above the hero gives (0, 0, 3), squared 9, which is within 7
				// squared (49).
				if(dis.sqrMagnitude<=7*7){
					tween.from = p1;
					tween.to = p2;
					tween.duration = 2;
					tween.delay = 1;
					tween.SetOnFinished (TweenFinish);
					tween.enabled=true;
					tween.PlayForward ();
					door.gameObject.SetActive (true);

					//这样处理穿透BUG 
					AgentHuman p = LevelSys.Instance.GetHero () as AgentHuman;
					if (null != p) {
                        // Saves the current value into the field so TweenFinish can put it back.
                        skinWidth = p.CharacterController.skinWidth;
						p.CharacterController.skinWidth = 0.01f;
					}
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other){
		//这关所有怪都死亡
		if (LevelSys.Instance.IsAllEnemyDied () && !isTrigger && Step < 2 && IsHeroEnter(other))
		{
			isTrigger = true;
		
			tween.enabled=true;
			if (Step == 0) {
				tween.from = transform.position;
				tween.to = pos2;
			}
			else 
			{
				tween.from = pos2;
				tween.to = pos3;
			}
			tween.duration = 2;
			tween.delay = 1;
			tween.SetOnFinished (TweenFinish);
			tween.PlayForward ();

            door.gameObject.SetActive(true);
		}
	}

    float skinWidth = 0.08f;

    void TweenFinish()
    {
		tween.ResetToBeginning ();
		tween.enabled = false;
        // Step reaches 1 after the first ride and 2 after the second, which blocks both start
        // paths.
        Step++;
		if (Step == 1) {
			transform.position = pos2;
		}
		else 
			transform.position = pos3;

		//玩家恢复原值
		AgentHuman p = LevelSys.Instance.GetHero () as AgentHuman;
		if(null != p){
			p.CharacterController.skinWidth = skinWidth;
		}
		
    }

    public bool IsHeroEnter(Collider other)
    {
        Agent a = other.gameObject.GetComponent<Agent>();
        if (a && a.IsOwner)
        {
            return true;
        }
        return false;
    }
}
