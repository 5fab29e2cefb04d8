/// <summary>
/// PVP 对手缺省的模型（EnemyAttr 与 ModelRes 的 id）。
/// </summary>
public enum PlayerModel
{
    police_1 = 200001,
    bandit_1 = 200002,
}
