/*
 * Debug hook: pressing Y logs a marker and adds 300 experience. A second component only holds a
 * renderer and a transform, both hidden in the inspector.
 */
using UnityEngine;

public class WeaponAdjust : MonoBehaviour
{	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Y))
		{
			Debug.Log("mmm----------------");
			ExpLevelMgr.Instance.AddExp(300);
		}
	}
}

public class T4MBillBObjSC : MonoBehaviour
{
	[HideInInspector]
    public Renderer Render;
    
    [HideInInspector]
    public Transform Transf;
}
