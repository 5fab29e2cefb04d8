/*
 * Finds the nearest Agent up the hierarchy on Start, and on each Roll action shows rollEfx and
 * registers a Timer callback (0.5) that hides it again.
 */
using System;
using UnityEngine;

public class RollEffectTemp : MonoBehaviour
{
	[SerializeField]
	private GameObject rollEfx;

	private Agent Owner;

	private void Start()
	{
		Owner = UnGfx.GetFirstComponentUpward<Agent>(base.gameObject);
		Owner.BlackBoard.ActionHandler += HandleAction;
	}

	private void HandleAction(AgentAction action)
	{
		if (action.Type == AgentActionFactory.Type.Roll && rollEfx != null)
		{
			rollEfx.SetActive(true);
			Timer.Instance.Add(0.5f, 0, delegate
			{
				rollEfx.SetActive(false);
			});
		}
	}
}
