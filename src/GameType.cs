/// <summary>
/// 游戏状态类型
/// </summary>
public enum GameType
{
    ///<summary>
    /// 1.关卡模式
    /// </summary>
    Stage,
    ///<summary>
    /// 2.无尽模式
    /// </summary>
    EndLess
}
