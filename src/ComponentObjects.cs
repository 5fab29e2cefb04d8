/*
 * Activate and Deactivate are empty hooks with no effect.
 */
using UnityEngine;

public class ComponentObjects : MonoBehaviour
{
	public void Activate()
	{
	}

	public void Deactivate()
	{
	}
}
