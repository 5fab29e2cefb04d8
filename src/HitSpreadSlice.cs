/*
 * Shows panel on each MSG_HITSPLIDE_DAMAGE message and hides it after hits stop;
 * SetAgentBlackBoard supplies the gun fire interval that sets the timeout.
 */
using UnityEngine;

public class HitSpreadSlice : MonoBehaviour {

	public Transform leftup;
	public Transform leftdown;
	public Transform rightdown;
	public Transform rightup;

	public UIPanel panel;

	bool isShow = false;

	float shootInter = 0;
	float hitTime = 0;

	float reactRate = 0;

	void Awake()
	{
		Messenger.AddListener("MSG_HITSPLIDE_DAMAGE",SpreadSlicp);
		ShowUIState(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isShow)
		{

			// With a 0.2 s fire interval, the panel closes 0.3 s after the last hit; with a zero
			// interval it closes on the next frame.
			if((Time.timeSinceLevelLoad - hitTime) > 1.5 * shootInter)
			{
				isShow = false;
			}
		}
		else
		{
			ShowUIState(false);
		}
	}

	void SpreadSlicp()
	{
		hitTime = Time.timeSinceLevelLoad;

		ShowUIState(true);
		isShow = true;
	}

	void  ShowUIState(bool state)
	{
		if(state)
		{
			panel.Show();
		}
		else
		{
			panel.Hide();
		}
	}

	public void SetAgentBlackBoard(AgentBlackBoard BlackBoard)
	{
		shootInter = BlackBoard.GunData.FireInterval;
	}
	
	
	void OnDestroy()
	{
		Messenger.RemoveListener("MSG_HITSPLIDE_DAMAGE",SpreadSlicp);
	}

}
