using System;
using UnityEngine;

/// <summary>
/// 玩家操作状态，PlayerControlsMobile 把触屏操作转给它。
/// Move 和 View 可以分别关闭；动作通过委托交给当前控制的角色。
/// </summary>
public class PlayerControlStates
{
    public class MoveState
    {
        public bool Enabled = true;
        /// <summary>
        /// 摇杆方向，x 向右，y 向前，长度不超过 1
        /// </summary>
        public Vector2 Direction;
    }

    public class ViewState
    {
        public bool Enabled = true;
        /// <summary>
        /// 正在拖动屏幕转视角
        /// </summary>
        public bool IsControling;
        public float Yaw;
        public float Pitch;

        /// <summary>
        /// This adds deltas to the stored angles rather than replacing them, so pass only the
        /// change since the last call.
        /// </summary>
        public void SetNewRotation(float yaw, float pitch)
        {
            Yaw += yaw;
            Pitch += pitch;
        }
    }

    public MoveState Move = new MoveState();
    public ViewState View = new ViewState();

    public Action JumpDelegate;
    public Action<int> UseItemDelegate;
    public Action CrouchDelegate;
    public Action FireDownDelegate;
    public Action FireUpDelegate;
    public Action ReloadDelegate;
    public Action<GunData> ChangeWeaponDelegate;

    /// <summary>
    /// The input is stored as given. Callers keep its length within 1 and check Move.Enabled, which
    /// is not read here.
    /// </summary>
    public void TransMoveDirectionByInput(Vector2 input)
    {
        Move.Direction = input;
    }
}
