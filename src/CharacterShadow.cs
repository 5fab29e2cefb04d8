/*
 * Feeds a shadow plane's material with three spheres taken from the skeleton. After a successful
 * Start, each LateUpdate writes the pelvis and both feet as xyz centre plus w radius into _Sphere0
 * to _Sphere2. Start finds any unassigned shadow or bones by node name and reparents the shadow
 * under the character. Enabling and disabling the component toggles the shadow object. A Death
 * action shrinks the pelvis sphere, and the next OnEnable restores the radius captured in Awake.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
    public GameObject shadow;
    public Transform pelvis;
    public Transform leftFoot;
    public Transform rightFoot;

	bool beInit = false;
	private Material _material = null;
    public float pelvisAOSphereRadius = 0.5f;
    public float footAOSphereRadius = 0.2f;
    
    private float  _pelvis = 0.5f;

    void OnEnable()
    {
        if (null != shadow)
        {
            shadow.SetActive(true);
            // Undoes the Death shrink, so a reused character starts with its configured radius.
            pelvisAOSphereRadius = _pelvis;
        }
    }
    void OnDisable()
    {
        if (null != shadow)
            shadow.SetActive(false);
    }

    void Awake()
    {
        _pelvis = pelvisAOSphereRadius;
    }

	void Start()
	{
		beInit = DoInit();

		Agent agent = gameObject.GetComponent<Agent>();
		if (agent != null)
		{
			agent.BlackBoard.ActionHandler += HandleAction;
		}
    }

	void HandleAction(AgentAction action)
	{
        if (action.Type == AgentActionFactory.Type.Death)
        {
            // The smaller radius lasts until the next OnEnable.
            pelvisAOSphereRadius = 0.2f;
        }
	}

	/// <summary>
	/// A plain method rather than Object.Destroy; it is reached from OnDestroy and
	/// OnApplicationQuit, and nulling the field makes a second call do nothing.
	/// </summary>
	void Destroy()
	{
		if (_material != null)
		{
			Object.Destroy(_material);
			_material = null;
		}
    }

	void OnDestroy()
	{
		Destroy();
	}
	
	void OnApplicationQuit()
	{
		Destroy();
	}

	bool DoInit()
	{
		if(null == shadow)
		{
			Transform shadowHode = UnGfx.FindNode(transform, "ShadowPlane");
			shadow = shadowHode.gameObject;
		}

		Transform shadowTran = shadow.transform;
		shadowTran.parent = transform;
		shadowTran.localEulerAngles = new Vector3(-90, 0, 180);

        MeshRenderer mr   = (MeshRenderer)shadow.GetComponent(typeof(MeshRenderer));

        // Reading renderer.material gives this renderer its own material instance, which is why
        // Destroy frees it.
        _material = mr.material;

		if(null == pelvis)
		{
			pelvis = UnGfx.FindNode(transform, "Bip001 Pelvis");
		}
		
		if(null == leftFoot)
		{
			leftFoot = UnGfx.FindNode(pelvis, "Bip001 L Foot");
		}
		
		if (null == rightFoot)
		{
			rightFoot = UnGfx.FindNode(pelvis, "Bip001 R Foot");
		}

		// If any bone is missing, beInit stays false and LateUpdate skips all updates.
		if(!pelvis || !leftFoot || !rightFoot)
		{
			return false;
		}
		
		return true;
    }

	void LateUpdate()
	{
		if (!beInit)
		{
			return;
		}

		UpdateAOBasedShadow();
	}

    private void UpdateAOBasedShadow()
    {
        Vector3 p0pos = Vector3.zero;
        Vector3 l0pos = Vector3.zero;
        Vector3 r0pos = Vector3.zero;

        p0pos = pelvis.position;
        l0pos = leftFoot.position;
        r0pos = rightFoot.position;
        
        if (_material)
        {
            Vector4 vEachPelvis;
            vEachPelvis.x = p0pos.x;
            // The pelvis centre stays at least 0.8 of a radius above zero. Example: a pelvis at y
            // 0.3 with radius 0.5 gives 0.4.
            vEachPelvis.y = Mathf.Max(p0pos.y , pelvisAOSphereRadius *0.8f);
            vEachPelvis.z = p0pos.z;
            vEachPelvis.w = pelvisAOSphereRadius;

            Vector4 vEachLeft;
            vEachLeft.x = l0pos.x;
            // Feet are raised by 0.8 of a radius. Example: a foot at y 0 with radius 0.2 gives
            // 0.16.
            vEachLeft.y = l0pos.y + footAOSphereRadius * 0.8f;
            vEachLeft.z = l0pos.z;
            vEachLeft.w = footAOSphereRadius;

            Vector4 vEachRight;
            vEachRight.x = r0pos.x;
            vEachRight.y = r0pos.y + footAOSphereRadius * 0.8f;
            vEachRight.z = r0pos.z;
            vEachRight.w = footAOSphereRadius;
            _material.SetVector("_Sphere0", vEachPelvis);
            _material.SetVector("_Sphere1", vEachLeft);
            _material.SetVector("_Sphere2", vEachRight);
        }
       
    }
   
}
