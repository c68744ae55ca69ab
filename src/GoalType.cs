/// <summary>
/// 进球类型
/// </summary>
public enum GoalType
{
    /// <summary>
    /// None is 0, the value of an unset GoalType.
    /// </summary>
    None,
    General,
    Perfect,
    SurPerfect
}
