/*
 * Marker component that, when flagged, removes itself from its GameObject during Awake.
 */
using UnityEngine;

//预热数据类
public class LevelEnemyPrehot : MonoBehaviour
{
    public bool bDestroySelfAfterAwake = false;

    void Awake()
    {
        if (bDestroySelfAfterAwake)
        {
            GameObject.Destroy(this);
        }
    }
} 
