/*
 * Places a task marker over a target in the UI each frame. It scales the marker by comparing the
 * target's current distance from the main camera with the distance at start.
 */
using UnityEngine;

public class task_sign : MonoBehaviour
{
    public Transform taskobject;
    public Transform UI_tasksign;

    //当前的默认摄像机距离 enemy的距离
    private float distance;

    private Transform taskobject_head;

    void Start()
    {
        taskobject_head = taskobject.Find(string.Empty);

        //相机默认距离
        distance = Vector3.Distance(taskobject_head.position, Camera.main.transform.position);
    }

    void Update()
    {
        // Scale is start distance over current distance: 8 then 4 gives 2, so the marker grows as
        // the camera gets closer.
        float scale = distance / Vector3.Distance(taskobject_head.position, Camera.main.transform.position);
        UI_tasksign.position = WorldToUI(taskobject_head.position);
        UI_tasksign.localScale = scale * Vector3.one;
    }


    public static Vector3 WorldToUI(Vector3 pos)
    {
        Vector3 tarPos = Camera.main.WorldToScreenPoint(pos);
        // Projects onto UICamera.mainCamera, the main UI camera, not
        // UICamera.currentCamera.
        Vector3 wordPos = UICamera.mainCamera.ScreenToWorldPoint(tarPos);
        wordPos.z = 0;
        return wordPos;
    }
}
