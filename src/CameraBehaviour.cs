using UnityEngine;

/// <summary>
/// 角色上的相机挂点标记，Agent 在初始化时取得它。
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
}
