/// <summary>
/// 颜色类型
/// </summary>
public enum ColorType
{
    /// <summary>
    /// SDKTool passes White for every message it shows.
    /// </summary>
    Pink,
    Blue,
    Yellow,
    Red,
    Green,
    White,
    Purple
}
