/*
 * Robot info window with no behavior beyond running UIBase's Awake.
 */
using UnityEngine;
using DG.Tweening;

public class UIRobotInfo : UIBase
{
    void Awake()
    {
        base.Awake();
    }
}
