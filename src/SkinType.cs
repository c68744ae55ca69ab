/// <summary>
/// 皮肤类型
/// </summary>
public enum SkinType
{
    /// <summary>
    /// None is zero, so an unassigned SkinType reads as None by default.
    /// </summary>
    None,
    Coin,
    Integral,
    GoalCount,
    StageCount,
    JumpCount,
    PlayCount,
    LoginCount
}
