/*
 * Shows how many enemy kills remain toward a target by counting every MSG_ENEMY_DEATH message from
 * Awake until OnDestroy.
 */
using UnityEngine;

public class UIKillNumberForWin : MonoBehaviour
{
	private int curKillNum;
	private int needKillNum;

	private UILabel lblNum;

	void Awake()
	{
		curKillNum = 0;

		lblNum = transform.Find("lblNum").GetComponent<UILabel>();

		Messenger.AddListener<Agent,AgentActionDeath>("MSG_ENEMY_DEATH",OnEnemyDeath);
	}

	void OnDestroy ()
	{
		Messenger.RemoveListener<Agent, AgentActionDeath> ("MSG_ENEMY_DEATH", OnEnemyDeath);
	}

	void OnEnemyDeath(Agent arg1, AgentActionDeath arg2){
		curKillNum ++;

		// Once kills exceed the target, the label keeps its last value of 0 and never shows a
		// negative number.
		if(curKillNum > needKillNum){
			return;
		}

		lblNum.text = ConstStringTable.GetNumIntern(needKillNum - curKillNum);
	}

	/// <summary>
	/// Kills counted before this call still apply: with 2 kills already and num 5, the label reads
	/// 3.
	/// </summary>
	public void SetNeedKillNumber(int num){
		needKillNum = num;
		lblNum.text = ConstStringTable.GetNumIntern(needKillNum - curKillNum);
	}
}
