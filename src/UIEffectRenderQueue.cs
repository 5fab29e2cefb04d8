/*
 * Sets this renderer's shared material render queue just past a UI panel's draw calls so the
 * effect draws over that panel; in play mode it stops updating after a few frames.
 */
using UnityEngine;


[ExecuteInEditMode]
public class UIEffectRenderQueue : MonoBehaviour
{
	public UIPanel panel;
	public int offset;
	private Material material;

	private int runOnlyOnce = 2;

	void Awake()
	{
		Renderer renderer = this.gameObject.GetComponent<Renderer>();
		material = renderer.sharedMaterial;	
		material.renderQueue = 2900;		
		runOnlyOnce = 2;
	}

	void Update () 
	{
		if(panel == null)
			return;

		if (panel != null && material != null)
		{
			// For example, startingRenderQueue 3000 + 4 draw calls + offset 1 = 3005.
			var newRenderQueue = panel.startingRenderQueue + panel.drawCalls.Count + offset;
			
			material.renderQueue = newRenderQueue;			
		}

		// With a panel set, play mode disables this component on its third Update, while edit mode
		// keeps updating.
		if (runOnlyOnce <= 0)
		{
			if (Application.isPlaying)
			{

				enabled = false;

			}
		}
		runOnlyOnce--;

	}

	void OnDestroy()
	{
	}
}
