/*
 * Base class for trigger components, with helpers that recognise the object tagged Player and test
 * whether that object stands inside the trigger's bounds.
 */
using UnityEngine;

public class TriggerBehaviour : MonoBehaviour {

    private Collider _otherCollider;

    #region protected method

    /// <summary>
    /// Turns the trigger's collider on just long enough to measure, and on every return where a
    /// collider exists it leaves the collider disabled. The hero counts as inside when the distance
    /// from its position to the closest point of the collider's bounds is below the controller
    /// radius. For example, a player 0.3 outside the bounds with radius 0.5 is inside, and a player
    /// within the bounds has distance 0. A hit stores the controller for GetController.
    /// </summary>
    protected bool IsHeroInTriggerArea()
    {
        bool inArea = false;
        GameObject mainObj = GameObject.FindGameObjectWithTag("Player");
        Collider triggerCollier = gameObject.GetComponent<Collider>();

        if (mainObj == null || triggerCollier == null)
        {
            if (triggerCollier != null)
            {
                triggerCollier.enabled = false;
            }
            return false;
        }
        Transform ccTrans = mainObj.GetComponentInChildren<CharacterController>().transform;
        if (ccTrans == null)
        {
            triggerCollier.enabled = false;
            return false;
        }

        if (!triggerCollier.enabled)
        {
            triggerCollier.enabled = true;
        }

        CharacterController cc = ccTrans.GetComponent<CharacterController>();

        if (cc == null)
        {
            triggerCollier.enabled = false;
            return false;
        }

        float offsetToEdge = 0.0f;
        Vector3 triggerPointPos = triggerCollier.ClosestPointOnBounds(mainObj.transform.position);
        offsetToEdge = Vector3.Distance(mainObj.transform.position, triggerPointPos);
        if (offsetToEdge < cc.radius)
        {
            inArea = true;
            _otherCollider = cc;
           
        }       
        triggerCollier.enabled = false;
        return inArea;
    }
	/// <summary>
	/// True only when the collider's own object is tagged Player.
	/// </summary>
	protected bool IsHeroCollider(Collider other)
	{
		bool result = false;
		Transform ccTrans = other.gameObject.transform;
		if (ccTrans != null)
		{
			result = ccTrans.gameObject.CompareTag ("Player");
		}
		return result;
	}
    protected bool IsHero(Transform trans)
    {
        return trans != null ? trans.gameObject.CompareTag("Player") : false;
    }
    /// <summary>
    /// Returns the parent of the collider stored by IsHeroInTriggerArea or SetCollider, or null
    /// when none is stored.
    /// </summary>
    protected GameObject GetController()
    {
        GameObject result = null;
        if (_otherCollider != null)
        {
            result = _otherCollider.gameObject.transform.parent.gameObject;
        }
        return result;
    }
    #endregion

    protected void SetCollider(Collider other)
    {
        _otherCollider = other;
    }

}
