/*
 * Clears its UITexture in Awake, then loads the minimap texture through UnGfx in Start.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour {
	
	UITexture minimap;
	UISprite  sprDirect;
	Transform player;

	void Awake()
	{
		minimap = GetComponent<UITexture>();
		minimap.mainTexture = null;
	}

	void Start () 
	{
		minimap.mainTexture = UnGfx.Load<Texture>("Texture/MiniMap");
	}
	
	void Update () 
	{
	
	}
}
