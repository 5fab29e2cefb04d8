/*
 * Keeps the object turned about the vertical axis to face the main camera. It skips the work while
 * no camera renders it, and it caches the camera transform once in Awake.
 */
using UnityEngine;


public class Billboard : MonoBehaviour {

    void Awake()
    {
        cameraNode = Camera.main.transform;
        beUpdate = true;
    }

	// Update is called once per frame
	void Update () {

        if (!beUpdate)
            return;

        Vector3 cameraPos = cameraNode.position;

        Vector3 forward = cameraPos - transform.position;
        forward.y = 0;
        forward.Normalize();
        transform.rotation= Quaternion.LookRotation(forward);
	}

    private void OnBecameVisible()
    {
         
        beUpdate = true;
    }

    void OnBecameInvisible()
    {
        beUpdate = false;
    }

    bool beUpdate;
    Transform cameraNode;
};
