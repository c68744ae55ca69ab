/// <summary>
/// 战斗类型
/// </summary>
public enum BattleType {
    /// <summary>
    /// None is 0, the value of an unset BattleType field.
    /// </summary>
    None,
    Normal,
    Shake,
    Sky,
    Back,
    Dunk,
    Swing
}
