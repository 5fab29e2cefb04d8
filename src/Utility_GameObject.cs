using UnityEngine;

/// <summary>
/// 关卡物体的摆放工具
/// </summary>
public class Utility_GameObject
{
    /// <summary>
    /// 落地检测从上方这个高度连线到下方 LandCheckDistance 处
    /// </summary>
    private const float LandCheckHeight = 2f;
    /// <summary>
    /// For a position at y = 10 the line runs from y = 12 down to y = -90; ground outside that span
    /// is missed.
    /// </summary>
    private const float LandCheckDistance = 100f;

    public static void SetObjectPosion(GameObject go, Vector3 position, Vector3 rotate, Vector3 scale)
    {
        Transform t = go.transform;
        t.position = position;
        // Position and angles are set in world space, but scale is relative to the parent.
        t.eulerAngles = rotate;
        t.localScale = scale;
    }

    /// <summary>
    /// 已有 T 时直接返回，否则添加
    /// </summary>
    public static T AddMonoBehaviour<T>(GameObject go) where T : MonoBehaviour
    {
        return go.GetSafeComponent<T>();
    }

    /// <summary>
    /// 把位置贴到下方的场景地面上，下方没有地面时原样返回
    /// </summary>
    public static Vector3 AdjustPosition(Vector3 position)
    {
        RaycastHit hit;
        // The first surface from the top wins, so a collider up to 2 units above the position is
        // taken; triggers never count.
        if (Physics.Linecast(position + Vector3.up * LandCheckHeight, position + Vector3.down * LandCheckDistance, out hit, ObjectLayerMask.PhysicsScene, QueryTriggerInteraction.Ignore))
        {
            return hit.point;
        }
        return position;
    }

    public static void AdjustCharacterToLand(GameObject go)
    {
        go.transform.position = AdjustPosition(go.transform.position);
    }

    /// <summary>
    /// 敌人表（EnemyAttr）中有这一行的角色即为敌人
    /// </summary>
    public static bool IsEnemy(int roleID)
    {
        return DataCenter.Instance.EnemyAttrDB[roleID] != null;
    }
}
