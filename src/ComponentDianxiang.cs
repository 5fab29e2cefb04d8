/*
 * Tints the mesh material red when the owner is injured and turns it white once m_fModifyLastTime
 * (0.1 s) has passed. Update checks elapsed time each frame.
 */
using UnityEngine;

public class ComponentDianxiang : MonoBehaviour
{
	private MeshRenderer render;

	private bool m_bModifyParam;

	private float m_fBeginTime;

	private float m_fModifyLastTime = 0.1f;

	protected Agent Owner { get; private set; }

	private void Awake()
	{
		Owner = GetComponent<Agent>();
		render = GetComponent<MeshRenderer>();
	}

	private void Start()
	{
        Owner.BlackBoard.ActionHandler += new AgentBlackBoard.AgentActionHandler(HandleAction);
	}

	private void HandleAction(AgentAction a)
	{
		if (a.Type == AgentActionFactory.Type.Injury)
		{
			OpenModifyParam();
		}
	}

	private void Update()
	{
		UpdateModify();
	}

	public void OpenModifyParam()
	{
		// Restarting the clock before the early return means repeated hits keep the tint on.
		m_fBeginTime = Time.time;
		if (m_bModifyParam)
		{
			return;
		}
		if (render != null)
		{
			render.material.color = Color.red;
		}
		m_bModifyParam = true;
	}

	private void CloseModify()
	{
		m_bModifyParam = false;
		if (render != null)
		{
			render.material.color = Color.white;
		}
	}

	private void UpdateModify()
	{
		if (m_bModifyParam)
		{
			// For example, 0.15 s elapsed over 0.1 s gives 1.5, which ends the tint.
			float progress = (Time.time - m_fBeginTime) / m_fModifyLastTime;
			if (progress > 1f)
			{
				CloseModify();
			}
		}
	}
}
